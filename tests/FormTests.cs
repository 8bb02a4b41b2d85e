/*
 * Checks what the main form's two grids show after refreshes of the block log. Each test gets its
 * own temporary log file, named through the PFNETWORK_LOG variable, and a new form. It writes
 * lines of "id address grade state type", calls RefreshBlockLog, then reads cells through the grid
 * indexer, where row 0 holds captions. Dispose closes the form and deletes the file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WebBlock.Tests
{
    public class FormTests : IDisposable
    {
        private readonly string log = Path.GetTempFileName();
        private readonly frmMain form = new frmMain();

        public FormTests()
        {
            // GetBlockLog reads this variable on every call, so each refresh reads this test's
            // file.
            Environment.SetEnvironmentVariable("PFNETWORK_LOG", log);
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(log);
        }

        private static object[] Row(C1.Win.C1FlexGrid.C1FlexGrid grid, int row)
        {
            // Reads columns 1 to 4 only, since column 0 has no caption.
            return Enumerable.Range(1, 4).Select(col => grid[row, col]).ToArray();
        }

        private static DataGridViewCellStyle Style(DataGridView grid, int row, int col)
        {
            // Grid row r is DataGridView row r - 1 because the caption row is not a DataGridView
            // row.
            return grid.Rows[row - 1].Cells[col].Style;
        }

        [Fact]
        public void BlockLogListsNewestFirstAndHighlightsOnlyNewEntries()
        {
            var grid = form.c1FlexGridLog;
            File.WriteAllText(log, "1 a.example 2 Blocked Temporary\n\n2 b.example 9 Opened Permanent\n");
            form.RefreshBlockLog();
            // The count is the caption row plus two entries, since the blank line gives none.
            // Grade 2 shows as Middle, while 9 has no BlockGrade name and keeps its digits.
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal(new object[] { "2", "b.example", "9", "Opened connection" }, Row(grid, 1));
            Assert.Equal(new object[] { "1", "a.example", "Middle", "Blocked connection" }, Row(grid, 2));
            Assert.Equal(Color.Green, Style(grid, 1, 4).ForeColor);
            Assert.All(new[] { 1, 2 }, row => Assert.Equal(Color.White, Style(grid, row, 4).BackColor));

            File.AppendAllText(log, "3 c.example 1 Blocked Permanent\n4 d.example 3 Opened Temporary\n");
            form.RefreshBlockLog();
            Assert.Equal(new[] { "4", "3", "2", "1" }, Enumerable.Range(1, 4).Select(row => grid[row, 1]));
            // Only the two entries added since the last refresh are light blue.
            Assert.Equal(new[] { Color.LightBlue, Color.LightBlue, Color.White, Color.White },
                Enumerable.Range(1, 4).Select(row => Style(grid, row, 4).BackColor));
            Assert.Equal(Color.Red, Style(grid, 2, 4).ForeColor);

            // A refresh with nothing new leaves every row white.
            form.RefreshBlockLog();
            Assert.All(Enumerable.Range(1, 4), row => Assert.Equal(Color.White, Style(grid, row, 1).BackColor));
        }

        [Fact]
        public void BlockRowsShowEachBlockByItsNewestEntry()
        {
            var grid = form.c1FlexGrid1;
            File.WriteAllText(log, "7 x.example 1 Opened Temporary\n5 y.example 3 Opened Temporary\n5 y.example 3 Blocked Permanent\n");
            form.RefreshBlockLog();
            Assert.Equal(3, grid.Rows.Count);
            // Id 5's row takes grade and type from its newest entry, and Count 2 counts both
            // entries.
            Assert.Equal(new object[] { "5", "2", "High", "Permanent" }, Row(grid, 1));
            Assert.Equal(new object[] { "7", "1", "Low", "Temporary" }, Row(grid, 2));
            Assert.Equal(new[] { Color.White, Color.LightSalmon }, new[] { Style(grid, 1, 1).BackColor, Style(grid, 1, 4).BackColor });
            // Id 7, whose newest entry is Opened and Temporary, is gray in all five columns.
            Assert.All(Enumerable.Range(0, 5), col => Assert.Equal(Color.LightGray, Style(grid, 2, col).BackColor));
        }
    }
}

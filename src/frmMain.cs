/*
 * Shows the packet filter's block log on a form, refreshing it on load and each time a timer
 * fires. RefreshBlockLog copies the log into BlockLogs with 1-based keys in log order and records
 * the old and new entry counts in BlockCount, then redraws the grids. LoadBlocks runs on the UI
 * thread, switching to it when needed, and gives c1FlexGrid1 one row per distinct block id. It
 * then hands each id to DisplayBlockInfo, which finds that row by its id text and fills it from
 * the newest entry for that id, using styles made in the constructor and in itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using PFNetwork;
using System.Timers;
using C1.Win.C1FlexGrid;


namespace WebBlock
{
    public partial class frmMain : Form
    {
        private static readonly Color BlockedForeColor = Color.Red;
        private static readonly Color OpenedForeColor = Color.Green;
        private static readonly Color NormalBackColor = Color.White;
        private static readonly Color NewBackColor = Color.LightBlue;

        // The filter's log, keyed by each entry's number in it, so a newer entry has a higher key.
        private Dictionary<int, BlockLog> BlockLogs;
        /// <summary>
        /// Total is the entry count of the latest read and Previous is the one before it, so going
        /// from 10 entries to 12 gives (12, 10).
        /// </summary>
        private (int Total, int Previous) BlockCount;

        private static class StyleName
        {
            public const string BLOCKED_NORMAL = "BLOCKED_NORMAL";
            public const string OPENED_NORMAL = "OPENED_NORMAL";
            public const string NEW_BLOCKED = "NEW_BLOCKED";
            public const string NEW_OPENED = "NEW_OPENED";
            public const string NEW_NORMAL = "NEW_NORMAL";
            public const string NORMAL = "NORMAL";
            public const string NEW_CHECKBOX = "NEW_CHECKBOX";
            public const string CHECKBOX = "CHECKBOX";
        }

        private static class GridText
        {
            public const string DESCR_BLOCKED_CONNECTION = "Blocked connection";
            public const string DESCR_OPENED_CONNECTION = "Opened connection";
        }

        public frmMain()
        {
            // Must come first, since the styles below are added to c1FlexGrid1's style collection.
            InitializeComponent();

            // DisplayBlockInfo looks these up by name and adds only its own two.
            AddBlockStyle("SStyle_Active_Check", typeof(bool), Color.White);
            AddBlockStyle("SStyle_Active", typeof(string), Color.White);
            AddBlockStyle("SStyle_Inactive_Check", typeof(bool), Color.LightGray);
            AddBlockStyle("SStyle_Inactive", typeof(string), Color.LightGray);
            AddBlockStyle("SStyle_Inactive_Type", typeof(string), Color.LightGray);
        }

        /// <summary>
        /// Adds a named grid style that sets only the cell data type and the background color.
        /// </summary>
        private void AddBlockStyle(string name, Type dataType, Color backColor)
        {
            var style = c1FlexGrid1.Styles.Add(name);
            style.DataType = dataType;
            style.BackColor = backColor;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Fills the grids once before the timer starts, so the form shows data without waiting
            // for the first interval.
            RefreshBlockLog();
            timer1.Start();
        }

        private void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            RefreshBlockLog();
        }

        // Reads the filter's log on the calling thread (the timer's), then refreshes both grids.
        internal void RefreshBlockLog()
        {
            var log = PacketFilter.GetBlockLog();
            // Keys run from 1 to Count in log order, so the last entry of the log gets the highest
            // key and counts as newest.
            BlockLogs = Enumerable.Range(1, log.Count).ToDictionary(key => key, key => log[key - 1]);
            // Previous takes the old Total before it is overwritten, and both start at 0.
            BlockCount = (log.Count, BlockCount.Total);
            LoadTable();
            LoadBlocks();
        }

        // Gives c1FlexGrid1 a row per block of the log, in order of id, and fills each.
        private void LoadBlocks()
        {
            if (c1FlexGrid1.InvokeRequired)
            {
                // When called off the grid's thread, as from the timer, Invoke reruns this method
                // on the grid's thread and waits for it, and the return skips the work here.
                c1FlexGrid1.Invoke(new Action(LoadBlocks));
                return;
            }

            // Repeated ids collapse to one row, so entries with ids 7, 3, 7 give [3, 7].
            var ids = BlockLogs.Values.Select(blockLog => blockLog.Id).Distinct().OrderBy(id => id).ToList();
            // Row 0 stays as the header, so the ids fill rows 1 to Count; for [3, 7] the grid gets
            // 3 rows, with "3" in row 1 and "7" in row 2.
            c1FlexGrid1.Rows.Count = ids.Count + 1;
            for (var row = 1; row <= ids.Count; row++)
                c1FlexGrid1[row, 1] = ids[row - 1].ToString();
            // Runs only after every id is written, since DisplayBlockInfo locates its row by that
            // text.
            ids.ForEach(DisplayBlockInfo);
        }

        /// <summary>
        /// Picks the entry with the highest key among those with this id, which is the latest in
        /// the log; the ids LoadBlocks passes all come from BlockLogs, so at least one entry
        /// matches.
        /// </summary>
        private BlockLog NewestEntry(int id)
        {
            return BlockLogs.Where(kvp => kvp.Value.Id == id).OrderBy(kvp => kvp.Key).Last().Value;
        }

        /// <summary>
        /// Count covers every entry with this id, while Grade and Type come from the newest one;
        /// two entries for id 5 graded 1 and then 2 give (5, 2, 2, the second entry's type).
        /// </summary>
        private (int Id, int Count, int Grade, BlockType Type) GetBlockInfo(int id)
        {
            var newest = NewestEntry(id);
            return (id, BlockLogs.Values.Count(blockLog => blockLog.Id == id), newest.Grade, newest.Type);
        }

        /// <summary>
        /// A block counts as active only when its newest entry's State is Blocked, whatever earlier
        /// entries say.
        /// </summary>
        private bool IsBlockActive(int id)
        {
            return NewestEntry(id).State == BlockState.Blocked;
        }

        private void DisplayBlockInfo(int id)
        {
            if (c1FlexGrid1.InvokeRequired)
            {
                c1FlexGrid1.Invoke(new Action<int>(DisplayBlockInfo), new object[] { id });
                return;
            }

            // Keeps the last row whose column 1 text equals the id; row 0 is checked too, and it
            // stays the result if nothing matches.
            int row = 0;
            for (int r = 0; r < c1FlexGrid1.Rows.Count; r++)
            {
                if (id.ToString() == c1FlexGrid1[r, 1].ToString())
                {
                    row = r;
                }
            }

            var info = GetBlockInfo(id);

            // These two styles color the type cell of active rows: salmon for permanent blocks and
            // yellow otherwise.
            CellStyle csPermanent = c1FlexGrid1.Styles.Add("SStyle_Data_Permanent");
            csPermanent.DataType = typeof(string);
            csPermanent.BackColor = Color.LightSalmon;

            CellStyle csTemporary = c1FlexGrid1.Styles.Add("SStyle_Data_Temporary");
            csTemporary.DataType = typeof(string);
            csTemporary.BackColor = Color.LightYellow;

            // Column 0 holds the checkbox, which is reset to unchecked on every refresh.
            c1FlexGrid1[row, 0] = false;
            c1FlexGrid1[row, 1] = info.Id.ToString();
            c1FlexGrid1[row, 2] = info.Count.ToString();
            // Shows the grade as its BlockGrade name rather than as a number.
            c1FlexGrid1[row, 3] = ((BlockGrade)info.Grade).ToString();
            c1FlexGrid1[row, 4] = info.Type == BlockType.Permanent ? "Permanent" : "Temporary";

            CellRange rgCheck = c1FlexGrid1.GetCellRange(row, 0);
            CellRange rgId = c1FlexGrid1.GetCellRange(row, 1);
            CellRange rgCount = c1FlexGrid1.GetCellRange(row, 2);
            CellRange rgGrade = c1FlexGrid1.GetCellRange(row, 3);
            CellRange rgType = c1FlexGrid1.GetCellRange(row, 4);

            // Active rows get white styles and a colored type cell, while inactive rows are gray
            // throughout.
            if (IsBlockActive(info.Id))
            {
                rgCheck.Style = c1FlexGrid1.Styles["SStyle_Active_Check"];
                rgId.Style = c1FlexGrid1.Styles["SStyle_Active"];
                rgCount.Style = c1FlexGrid1.Styles["SStyle_Active"];
                rgGrade.Style = c1FlexGrid1.Styles["SStyle_Active"];
                if (info.Type == BlockType.Permanent)
                    rgType.Style = c1FlexGrid1.Styles["SStyle_Data_Permanent"];
                else
                    rgType.Style = c1FlexGrid1.Styles["SStyle_Data_Temporary"];
            }
            else
            {
                rgCheck.Style = c1FlexGrid1.Styles["SStyle_Inactive_Check"];
                rgId.Style = c1FlexGrid1.Styles["SStyle_Inactive"];
                rgCount.Style = c1FlexGrid1.Styles["SStyle_Inactive"];
                rgGrade.Style = c1FlexGrid1.Styles["SStyle_Inactive"];
                rgType.Style = c1FlexGrid1.Styles["SStyle_Inactive_Type"];
            }
        }
    }
}

// Stand-in for ComponentOne's C1FlexGrid, which no registry serves: a DataGridView with only the members
// WebBlock calls. As in C1, row 0 is the fixed row of column captions and data rows start at 1.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : DataGridView
    {
        public C1FlexGrid()
        {
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            Rows = new GridCount { Read = () => RowCount + 1, Write = count => RowCount = count - 1 };
            Cols = new GridCount { Read = () => ColumnCount, Write = count => ColumnCount = count };
        }

        public new GridCount Rows { get; }

        public GridCount Cols { get; }

        public CellStyleCollection Styles { get; } = new CellStyleCollection();

        public new object this[int row, int col]
        {
            get { return row == 0 ? Columns[col].HeaderText : base[col, row - 1].Value; }
            set
            {
                if (row == 0)
                    Columns[col].HeaderText = value.ToString();
                else
                    base[col, row - 1].Value = value;
            }
        }

        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(base.Rows[row - 1], col);
        }
    }

    public class GridCount
    {
        internal Func<int> Read;
        internal Action<int> Write;

        public int Count
        {
            get { return Read(); }
            set { Write(value); }
        }
    }

    public class CellStyleCollection : Dictionary<string, CellStyle>
    {
        // The form adds its styles again at every refresh, so a known name returns the style it has.
        public CellStyle Add(string name)
        {
            if (!ContainsKey(name))
                this[name] = new CellStyle();
            return this[name];
        }
    }

    public class CellStyle
    {
        public Type DataType { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class CellRange
    {
        private readonly DataGridViewRow row;
        private readonly int col;

        internal CellRange(DataGridViewRow row, int col)
        {
            this.row = row;
            this.col = col;
        }

        public CellStyle Style
        {
            set
            {
                // Mono's cell setter inserts instead of replacing, so the text cell goes first.
                if (value.DataType == typeof(bool) && !(row.Cells[col] is DataGridViewCheckBoxCell))
                {
                    var check = new DataGridViewCheckBoxCell { Value = row.Cells[col].Value };
                    row.Cells.RemoveAt(col);
                    row.Cells.Insert(col, check);
                }
                row.Cells[col].Style.BackColor = value.BackColor;
                row.Cells[col].Style.ForeColor = value.ForeColor;
                // Mono repaints no cell whose style alone changed.
                row.DataGridView.InvalidateCell(col, row.Index);
            }
        }
    }
}

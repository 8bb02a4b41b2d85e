#pragma warning disable CS0108

using System;
using System.Drawing;
using System.Windows.Forms;
using PFNetwork;
using System.Timers;
using C1.Win.C1FlexGrid;


namespace WebBlock
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Fills the row whose column 1 holds id and colours it by whether the block is active.
        /// </summary>
        private void DisplayBlockInfo(int id)
        {
            if (c1FlexGrid1.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the UI thread has
                // finished the update.
                c1FlexGrid1.Invoke(new Action<int>(DisplayBlockInfo), new object[] { id });
                return;
            }

            // If no row matches, row 0 is written; with duplicate ids the last match is used,
            // since the loop never breaks.
            int row = 0;
            for (int r = 0; r < c1FlexGrid1.Rows.Count; r++)
            {
                if (id.ToString() == c1FlexGrid1[r, 1].ToString())
                {
                    row = r;
                }
            }

            var info = GetBlockInfo(id);

            CellStyle csPermanent = c1FlexGrid1.Styles.Add("SStyle_Data_Permanent");
            csPermanent.DataType = typeof(string);
            csPermanent.BackColor = Color.LightSalmon;

            CellStyle csTemporary = c1FlexGrid1.Styles.Add("SStyle_Data_Temporary");
            csTemporary.DataType = typeof(string);
            csTemporary.BackColor = Color.LightYellow;

            // The check column is cleared on every refresh.
            c1FlexGrid1[row, 0] = false;
            c1FlexGrid1[row, 1] = info.Id.ToString();
            c1FlexGrid1[row, 2] = info.Count.ToString();
            // A grade with no BlockGrade member prints as its number.
            c1FlexGrid1[row, 3] = ((BlockGrade)info.Grade).ToString();
            c1FlexGrid1[row, 4] = info.Type == BlockType.Permanent ? "Permanent" : "Temporary";

            CellRange rgCheck = c1FlexGrid1.GetCellRange(row, 0);
            CellRange rgId = c1FlexGrid1.GetCellRange(row, 1);
            CellRange rgCount = c1FlexGrid1.GetCellRange(row, 2);
            CellRange rgGrade = c1FlexGrid1.GetCellRange(row, 3);
            CellRange rgType = c1FlexGrid1.GetCellRange(row, 4);

            // Only active rows show permanent and temporary blocks in different colours.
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

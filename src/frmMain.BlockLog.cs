/*
 * Fills the log grid from BlockLogs, one row per entry below a top row, with the newest entries
 * first. It first defines eight named cell styles. It then writes each entry's checkbox, id,
 * address, grade and description, choosing each cell's style by whether the row counts as new and
 * whether the entry is Blocked. BlockCount decides how many of the top rows count as new. The
 * method must run on the grid's thread and calls itself there when it is not.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PFNetwork;

namespace WebBlock
{
    public partial class frmMain : Form
    {
        private void LoadTable()
        {
            // Off the UI thread, this hands over to itself on the grid's thread and returns,
            // so none of the table is built on the calling thread.
            if (c1FlexGridLog.InvokeRequired)
            {
                c1FlexGridLog.Invoke(new Action(LoadTable));
                return;
            }

            // Styles come in a new-background set and a normal-background set, and only the
            // description column's styles add a state-specific foreground color.
            var blockedStyle = c1FlexGridLog.Styles.Add(StyleName.BLOCKED_NORMAL);
            blockedStyle.DataType = typeof(string);
            blockedStyle.ForeColor = BlockedForeColor;
            blockedStyle.BackColor = NormalBackColor;

            var openedStyle = c1FlexGridLog.Styles.Add(StyleName.OPENED_NORMAL);
            openedStyle.DataType = typeof(string);
            openedStyle.ForeColor = OpenedForeColor;
            openedStyle.BackColor = NormalBackColor;

            var newBlockedStyle = c1FlexGridLog.Styles.Add(StyleName.NEW_BLOCKED);
            newBlockedStyle.DataType = typeof(string);
            newBlockedStyle.ForeColor = BlockedForeColor;
            newBlockedStyle.BackColor = NewBackColor;

            var newOpenedStyle = c1FlexGridLog.Styles.Add(StyleName.NEW_OPENED);
            newOpenedStyle.DataType = typeof(string);
            newOpenedStyle.ForeColor = OpenedForeColor;
            newOpenedStyle.BackColor = NewBackColor;

            var newNormalStyle = c1FlexGridLog.Styles.Add(StyleName.NEW_NORMAL);
            newNormalStyle.DataType = typeof(string);
            newNormalStyle.BackColor = NewBackColor;

            var normalStyle = c1FlexGridLog.Styles.Add(StyleName.NORMAL);
            normalStyle.DataType = typeof(string);
            normalStyle.BackColor = NormalBackColor;

            // Checkbox styles use a bool data type, so column 0 holds a check value rather than
            // text.
            var newCheckboxStyle = c1FlexGridLog.Styles.Add(StyleName.NEW_CHECKBOX);
            newCheckboxStyle.DataType = typeof(bool);
            newCheckboxStyle.BackColor = NewBackColor;

            var checkboxStyle = c1FlexGridLog.Styles.Add(StyleName.CHECKBOX);
            checkboxStyle.DataType = typeof(bool);
            checkboxStyle.BackColor = NormalBackColor;

            // The extra row leaves row 0 above the data, so entries fill rows 1 through
            // BlockLogs.Count.
            c1FlexGridLog.Rows.Count = BlockLogs.Count + 1;

            var idx = 0;
            // For example, a Total of 12 and a Previous of 9 give 3, so rows 1 to 3 are
            // highlighted.
            var newRowCount = BlockCount.Total - BlockCount.Previous;
            // When Previous is 0, nothing is highlighted, so a first load shows every row in
            // normal style; nothing is highlighted either when Total does not exceed Previous.
            var highlightNew = BlockCount.Previous > 0 && BlockCount.Total > BlockCount.Previous;

            // Highlighting counts from the top, so the newest entries (highest keys) are listed first.
            foreach (var blockLog in BlockLogs.OrderByDescending(kvp => kvp.Key))
            {
                // Incrementing before use puts the first entry at row 1.
                idx++;
                var isNew = highlightNew && idx <= newRowCount;
                var isBlocked = blockLog.Value.State == BlockState.Blocked;

                // Each row's checkbox is reset to unchecked on every reload.
                c1FlexGridLog[idx, 0] = false;
                c1FlexGridLog[idx, 1] = blockLog.Value.Id.ToString();
                c1FlexGridLog[idx, 2] = blockLog.Value.Address.ToString();
                // The cast to BlockGrade makes the cell show the enum member's name, or the plain
                // number when no member matches.
                c1FlexGridLog[idx, 3] = ((BlockGrade)blockLog.Value.Grade).ToString();
                c1FlexGridLog[idx, 4] = isBlocked ? GridText.DESCR_BLOCKED_CONNECTION : GridText.DESCR_OPENED_CONNECTION;

                var cellRange0 = c1FlexGridLog.GetCellRange(idx, 0);
                var cellRange1 = c1FlexGridLog.GetCellRange(idx, 1);
                var cellRange2 = c1FlexGridLog.GetCellRange(idx, 2);
                var cellRange3 = c1FlexGridLog.GetCellRange(idx, 3);

                cellRange0.Style = c1FlexGridLog.Styles[isNew ? StyleName.NEW_CHECKBOX : StyleName.CHECKBOX];
                cellRange1.Style = c1FlexGridLog.Styles[isNew ? StyleName.NEW_NORMAL : StyleName.NORMAL];
                cellRange2.Style = c1FlexGridLog.Styles[isNew ? StyleName.NEW_NORMAL : StyleName.NORMAL];
                cellRange3.Style = c1FlexGridLog.Styles[isNew ? StyleName.NEW_NORMAL : StyleName.NORMAL];

                // Only this column's style depends on the entry's state as well as on whether the
                // row is new.
                var cellRange4 = c1FlexGridLog.GetCellRange(idx, 4);
                if (isBlocked)
                {
                    cellRange4.Style = c1FlexGridLog.Styles[isNew ? StyleName.NEW_BLOCKED : StyleName.BLOCKED_NORMAL];
                }
                else
                {
                    cellRange4.Style = c1FlexGridLog.Styles[isNew ? StyleName.NEW_OPENED : StyleName.OPENED_NORMAL];
                }
            }
        }
    }
}

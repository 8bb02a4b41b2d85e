using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace WebBlock
{
    partial class frmMain
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            c1FlexGrid1 = new C1FlexGrid();
            c1FlexGridLog = new C1FlexGrid();
            timer1 = new System.Timers.Timer();
            components.Add(timer1);

            c1FlexGrid1.Cols.Count = 5;
            c1FlexGrid1[0, 1] = "Id";
            c1FlexGrid1[0, 2] = "Count";
            c1FlexGrid1[0, 3] = "Grade";
            c1FlexGrid1[0, 4] = "Type";
            c1FlexGrid1.Dock = DockStyle.Top;
            c1FlexGrid1.Height = 150;

            c1FlexGridLog.Cols.Count = 5;
            c1FlexGridLog[0, 1] = "Id";
            c1FlexGridLog[0, 2] = "Address";
            c1FlexGridLog[0, 3] = "Grade";
            c1FlexGridLog[0, 4] = "Connection";
            c1FlexGridLog.Dock = DockStyle.Fill;

            timer1.Interval = 3000;
            timer1.Elapsed += timer1_Elapsed;

            ClientSize = new Size(640, 480);
            Controls.Add(c1FlexGridLog);
            Controls.Add(c1FlexGrid1);
            Text = "WebBlock";
            Load += frmMain_Load;
        }

        internal C1FlexGrid c1FlexGrid1;
        internal C1FlexGrid c1FlexGridLog;
        private System.Timers.Timer timer1;
    }
}

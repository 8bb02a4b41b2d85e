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
            OF6aYie92y = new C1FlexGrid();
            timer1 = new System.Timers.Timer();
            components.Add(timer1);

            c1FlexGrid1.Cols.Count = 5;
            c1FlexGrid1[0, 1] = "Id";
            c1FlexGrid1[0, 2] = "Count";
            c1FlexGrid1[0, 3] = "Grade";
            c1FlexGrid1[0, 4] = "Type";
            c1FlexGrid1.Dock = DockStyle.Top;
            c1FlexGrid1.Height = 150;

            OF6aYie92y.Cols.Count = 5;
            OF6aYie92y[0, 1] = "Id";
            OF6aYie92y[0, 2] = "Address";
            OF6aYie92y[0, 3] = "Grade";
            OF6aYie92y[0, 4] = "Connection";
            OF6aYie92y.Dock = DockStyle.Fill;

            timer1.Interval = 3000;
            timer1.Elapsed += timer1_Elapsed;

            ClientSize = new Size(640, 480);
            Controls.Add(OF6aYie92y);
            Controls.Add(c1FlexGrid1);
            Text = "WebBlock";
            Load += frmMain_Load;
        }

        internal C1FlexGrid c1FlexGrid1;
        internal C1FlexGrid OF6aYie92y;
        private System.Timers.Timer timer1;
    }
}

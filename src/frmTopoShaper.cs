using System;
using System.Windows.Forms;

namespace Dravora
{
    /// <summary>
    /// Main Topo Shaper dialog: shows the picked topography and lines, takes the number of points
    /// or the spacing, and raises events that SolriBex handles to modify or export the topography.
    /// </summary>
    public class frmTopoShaper : System.Windows.Forms.Form
    {
        public event EventHandler BtnModifyTopoClick;
        public event EventHandler BtnSaveAs_Click;
        public event EventHandler ToolStripLabel1_Click;

        public frmTopoShaper()
        {
            this.InitializeComponent();
        }

        #region "  INITIALIZE COMPONENT "

        private System.Windows.Forms.Label lblSelectedTopo;
        private System.Windows.Forms.Label lblModelLines;
        private System.Windows.Forms.Button btnModifyTopo;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.TextBox txtSelectedTopo;
        public System.Windows.Forms.TextBox txtModelLines;
        public System.Windows.Forms.RadioButton rbtByNumberOfPoints;
        public System.Windows.Forms.NumericUpDown numNumberOfPoints;
        public System.Windows.Forms.RadioButton rbtByDistance;
        public System.Windows.Forms.TextBox txtDistance;
        public System.Windows.Forms.Label lblUnitSymbol;
        public System.Windows.Forms.Button btnSaveAs;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusInfo;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

        private void InitializeComponent()
        {
            this.lblSelectedTopo = new System.Windows.Forms.Label();
            this.txtSelectedTopo = new System.Windows.Forms.TextBox();
            this.lblModelLines = new System.Windows.Forms.Label();
            this.txtModelLines = new System.Windows.Forms.TextBox();
            this.rbtByNumberOfPoints = new System.Windows.Forms.RadioButton();
            this.numNumberOfPoints = new System.Windows.Forms.NumericUpDown();
            this.rbtByDistance = new System.Windows.Forms.RadioButton();
            this.txtDistance = new System.Windows.Forms.TextBox();
            this.lblUnitSymbol = new System.Windows.Forms.Label();
            this.btnModifyTopo = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnInfo = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.numNumberOfPoints)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectedTopo
            // 
            this.lblSelectedTopo.AutoSize = true;
            this.lblSelectedTopo.Location = new System.Drawing.Point(12, 18);
            this.lblSelectedTopo.Text = "Topography id";
            // 
            // txtSelectedTopo
            // 
            this.txtSelectedTopo.Location = new System.Drawing.Point(190, 15);
            this.txtSelectedTopo.ReadOnly = true;
            this.txtSelectedTopo.Size = new System.Drawing.Size(110, 22);
            // 
            // lblModelLines
            // 
            this.lblModelLines.AutoSize = true;
            this.lblModelLines.Location = new System.Drawing.Point(12, 48);
            this.lblModelLines.Text = "Selected model lines";
            // 
            // txtModelLines
            // 
            this.txtModelLines.Location = new System.Drawing.Point(190, 45);
            this.txtModelLines.ReadOnly = true;
            this.txtModelLines.Size = new System.Drawing.Size(110, 22);
            // 
            // rbtByNumberOfPoints
            // 
            this.rbtByNumberOfPoints.AutoSize = true;
            this.rbtByNumberOfPoints.Checked = true;
            this.rbtByNumberOfPoints.Location = new System.Drawing.Point(12, 88);
            this.rbtByNumberOfPoints.Text = "By number of points";
            // 
            // numNumberOfPoints
            // 
            this.numNumberOfPoints.Location = new System.Drawing.Point(190, 86);
            this.numNumberOfPoints.Maximum = SolriBex.maxNumOfDivisions;
            this.numNumberOfPoints.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numNumberOfPoints.Size = new System.Drawing.Size(110, 22);
            this.numNumberOfPoints.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // rbtByDistance
            // 
            this.rbtByDistance.AutoSize = true;
            this.rbtByDistance.Location = new System.Drawing.Point(12, 118);
            this.rbtByDistance.Text = "By distance";
            // 
            // txtDistance
            // 
            this.txtDistance.Location = new System.Drawing.Point(190, 116);
            this.txtDistance.Size = new System.Drawing.Size(110, 22);
            // 
            // lblUnitSymbol
            // 
            this.lblUnitSymbol.AutoSize = true;
            this.lblUnitSymbol.Location = new System.Drawing.Point(306, 119);
            // 
            // btnModifyTopo
            // 
            this.btnModifyTopo.Location = new System.Drawing.Point(12, 158);
            this.btnModifyTopo.Size = new System.Drawing.Size(396, 32);
            this.btnModifyTopo.Text = "Modify Topography";
            this.btnModifyTopo.Click += new System.EventHandler(this.btnModifyTopo_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(12, 200);
            this.btnSaveAs.Size = new System.Drawing.Size(310, 32);
            this.btnSaveAs.Text = "Save Current Topography as CSV";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.Location = new System.Drawing.Point(328, 200);
            this.btnInfo.Size = new System.Drawing.Size(80, 32);
            this.btnInfo.Text = "Info";
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusInfo,
            this.toolStripStatusLabel1});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.statusStrip1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.SizingGrip = false;
            // 
            // toolStripStatusInfo
            // 
            this.toolStripStatusInfo.Text = "Save the current topography before modifying it.";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Enabled = false;
            this.toolStripStatusLabel1.Click += new System.EventHandler(this.toolStripStatusLabel1_Click);
            // 
            // frmTopoShaper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 290);
            this.Controls.Add(this.lblSelectedTopo);
            this.Controls.Add(this.txtSelectedTopo);
            this.Controls.Add(this.lblModelLines);
            this.Controls.Add(this.txtModelLines);
            this.Controls.Add(this.rbtByNumberOfPoints);
            this.Controls.Add(this.numNumberOfPoints);
            this.Controls.Add(this.rbtByDistance);
            this.Controls.Add(this.txtDistance);
            this.Controls.Add(this.lblUnitSymbol);
            this.Controls.Add(this.btnModifyTopo);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTopoShaper";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Topo Shaper";
            ((System.ComponentModel.ISupportInitialize)(this.numNumberOfPoints)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region "  EVENTS  "

        // Each button hands its click on to the command, which does the work.
        private void btnModifyTopo_Click(object sender, EventArgs e)
        {
            if (BtnModifyTopoClick != null)
                BtnModifyTopoClick(sender, e);
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            if (BtnSaveAs_Click != null)
                BtnSaveAs_Click(sender, e);
        }

        private void toolStripStatusLabel1_Click(object sender, EventArgs e)
        {
            if (ToolStripLabel1_Click != null)
                ToolStripLabel1_Click(sender, e);
        }

        // Opens the About dialog over this one.
        private void btnInfo_Click(object sender, EventArgs e)
        {
            using (frmInfo info = new frmInfo())
            {
                info.ShowDialog(this);
            }
        }

        #endregion
    }
}

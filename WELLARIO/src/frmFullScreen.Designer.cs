namespace WELLARIO
{
    partial class frmFullScreen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFullScreen));
            this.pnlContentShows = new System.Windows.Forms.Panel();
            this.pbX3 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.dgvShowContent = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.pnlContentShows.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShowContent)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlContentShows
            // 
            this.pnlContentShows.Controls.Add(this.pbX3);
            this.pnlContentShows.Controls.Add(this.dgvShowContent);
            this.pnlContentShows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContentShows.Location = new System.Drawing.Point(0, 0);
            this.pnlContentShows.Name = "pnlContentShows";
            this.pnlContentShows.Size = new System.Drawing.Size(497, 266);
            this.pnlContentShows.TabIndex = 1;
            // 
            // pbX3
            // 
            this.pbX3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pbX3.BackgroundStyle.Class = "";
            this.pbX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pbX3.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Paused;
            this.pbX3.Location = new System.Drawing.Point(111, 239);
            this.pbX3.Name = "pbX3";
            this.pbX3.Size = new System.Drawing.Size(299, 24);
            this.pbX3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pbX3.TabIndex = 15;
            this.pbX3.Text = "Loading Data...";
            this.pbX3.TextVisible = true;
            // 
            // dgvShowContent
            // 
            this.dgvShowContent.AllowUserToAddRows = false;
            this.dgvShowContent.AllowUserToDeleteRows = false;
            this.dgvShowContent.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgvShowContent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvShowContent.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvShowContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvShowContent.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.dgvShowContent.HighlightSelectedColumnHeaders = false;
            this.dgvShowContent.Location = new System.Drawing.Point(0, 0);
            this.dgvShowContent.Name = "dgvShowContent";
            this.dgvShowContent.PaintEnhancedSelection = false;
            this.dgvShowContent.RowHeadersVisible = false;
            this.dgvShowContent.Size = new System.Drawing.Size(497, 266);
            this.dgvShowContent.TabIndex = 23;
            this.dgvShowContent.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvShowContent_CellPainting);
            this.dgvShowContent.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvShowContent_DataError);
            this.dgvShowContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvShowContent_KeyDown);
            // 
            // frmFullScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(497, 266);
            this.Controls.Add(this.pnlContentShows);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFullScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MBus Reader";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmFullScreen_Load);
            this.pnlContentShows.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvShowContent)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlContentShows;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbX3;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgvShowContent;
    }
}

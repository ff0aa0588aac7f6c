/*
 * Shows comma- and tilde-delimited text in a maximized grid. A caller sets strGridColumn,
 * strGridRow and intType before the form loads. The Load handler passes them to FillDataGridview,
 * which builds one column per comma-separated header, lays the columns out through
 * LoadSlaveListGrid, then adds one row per '~'-separated record while a progress bar counts up.
 * Column headers are painted by hand: CellPainting draws a resource bitmap, the header text and a
 * red sort arrow, and marks each header cell as handled. Copy and paste keys are swallowed in the
 * grid, and grid data errors are kept from surfacing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;


namespace WELLARIO
{
    public partial class frmFullScreen : Form
    {
        public frmFullScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Comma-separated header texts. It must be set before the form loads, because Load reads
        /// it, and each entry becomes both a column name and its header text.
        /// </summary>
        public string strGridColumn;
        /// <summary>
        /// Records are separated by '~' and fields within a record by ','. An empty string leaves
        /// the grid without rows.
        /// </summary>
        public string strGridRow;
        /// <summary>
        /// Chooses how many fields are copied per record: 1 copies nine, 2 copies fourteen, and any
        /// other value adds no rows.
        /// </summary>
        public int intType;

        private void dgvShowContent_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //Prevent user from ctrl+c or ctrl+v
            if (e.Control && (e.KeyCode == System.Windows.Forms.Keys.C || e.KeyCode == System.Windows.Forms.Keys.V))
            {
                // SuppressKeyPress also marks the event as handled, and the KeyPress event that
                // would follow is not raised.
                e.SuppressKeyPress = true;
            }
        }

        private void frmFullScreen_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception from filling is swallowed, such as one from a null header string
                // or from a record with too few fields. The form still opens, showing whatever was
                // added before the failure.
                try
                {
                    // Fill Data into Datagridview
                    FillDataGridview(strGridColumn, strGridRow, intType);
                }
                catch (System.Exception)
                {

                }
            }
            finally
            {
                // Resets the form's cursor whether or not filling succeeded.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Scratch arrays holding the last split results; each call to FillDataGridview overwrites
        /// them.
        /// </summary>
        private string[] strArrGridColumn;
        private string[] strArrGridRow;
        private string[] strArrGridRowContent;
        private string strGridRowContent;

        public void FillDataGridview(string strGridColumnField, string strGridRowValue, int intType)
        {

            // Repeats the designer's docking so the grid fills the panel and, through it, the
            // maximized window.
            pnlContentShows.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvShowContent.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlContentShows.Controls.Add(dgvShowContent);

            // Create Column                
            strArrGridColumn = strGridColumnField.Split(',');
            // Clearing first means a second call replaces the columns instead of appending to
            // them.
            dgvShowContent.Columns.Clear();
            if (strArrGridColumn.Length > 0)
            {
                for (int i = 0; i <= strArrGridColumn.Length - 1; i++)
                {
                    // Columns.Add(name, header) gets the same text for both, so "Id,Name,Value"
                    // gives three columns headed Id, Name and Value.
                    dgvShowContent.Columns.Add(strArrGridColumn[i], strArrGridColumn[i]);
                }
                // Must follow the column loop, because LoadSlaveListGrid sets fill sizing only on
                // columns that already exist.
                LoadSlaveListGrid();
            }


            pbX3.Text = "Loading data...";
            pbX3.Visible = true;
            // Refresh paints the bar at once, before the loop below keeps the UI thread busy.
            pbX3.Refresh();
            pbX3.Value = 0;

            // Create Row
            if (strGridRowValue.Length > 0)
            {
                // For example, "a~b~c" yields three records and a progress maximum of 3.
                strArrGridRow = strGridRowValue.Split('~');
                pbX3.Maximum = strArrGridRow.Length;
                if (intType == 1)
                {
                    // Clearing rows first keeps Rows[i] pointing at the row just added. With user
                    // row adding off, no placeholder row shifts the index.
                    dgvShowContent.Rows.Clear();
                    for (int i = 0; i <= strArrGridRow.Length - 1; i++)
                    {
                        strGridRowContent = strArrGridRow[i];
                        strArrGridRowContent = strGridRowContent.Split(',');
                        dgvShowContent.Rows.Add();

                        // Fields map to cells by position. A record with fewer than nine fields
                        // throws IndexOutOfRangeException here, which Load swallows, and extra
                        // fields are ignored. At least nine columns must exist.
                        dgvShowContent.Rows[i].Cells[0].Value = strArrGridRowContent[0];
                        dgvShowContent.Rows[i].Cells[1].Value = strArrGridRowContent[1];
                        dgvShowContent.Rows[i].Cells[2].Value = strArrGridRowContent[2];
                        dgvShowContent.Rows[i].Cells[3].Value = strArrGridRowContent[3];
                        dgvShowContent.Rows[i].Cells[4].Value = strArrGridRowContent[4];
                        dgvShowContent.Rows[i].Cells[5].Value = strArrGridRowContent[5];
                        dgvShowContent.Rows[i].Cells[6].Value = strArrGridRowContent[6];
                        dgvShowContent.Rows[i].Cells[7].Value = strArrGridRowContent[7];
                        dgvShowContent.Rows[i].Cells[8].Value = strArrGridRowContent[8];

                        // With two records the text reads "Loading Data 1 / 2" and then "Loading
                        // Data 2 / 2", and Value reaches Maximum.
                        pbX3.Value += 1;
                        pbX3.Text = "Loading Data " + (i + 1) + " / " + strArrGridRow.Length;
                    }
                }
                else if (intType == 2)// Slave Reading
                {
                    dgvShowContent.Rows.Clear();
                    for (int i = 0; i <= strArrGridRow.Length - 1; i++)
                    {
                        strGridRowContent = strArrGridRow[i];
                        strArrGridRowContent = strGridRowContent.Split(',');
                        dgvShowContent.Rows.Add();

                        // Same positional mapping with fourteen fields, so both each record and
                        // the column list need at least fourteen entries.
                        dgvShowContent.Rows[i].Cells[0].Value = strArrGridRowContent[0];
                        dgvShowContent.Rows[i].Cells[1].Value = strArrGridRowContent[1];
                        dgvShowContent.Rows[i].Cells[2].Value = strArrGridRowContent[2];
                        dgvShowContent.Rows[i].Cells[3].Value = strArrGridRowContent[3];
                        dgvShowContent.Rows[i].Cells[4].Value = strArrGridRowContent[4];
                        dgvShowContent.Rows[i].Cells[5].Value = strArrGridRowContent[5];
                        dgvShowContent.Rows[i].Cells[6].Value = strArrGridRowContent[6];
                        dgvShowContent.Rows[i].Cells[7].Value = strArrGridRowContent[7];
                        dgvShowContent.Rows[i].Cells[8].Value = strArrGridRowContent[8];
                        dgvShowContent.Rows[i].Cells[9].Value = strArrGridRowContent[9];
                        dgvShowContent.Rows[i].Cells[10].Value = strArrGridRowContent[10];
                        dgvShowContent.Rows[i].Cells[11].Value = strArrGridRowContent[11];
                        dgvShowContent.Rows[i].Cells[12].Value = strArrGridRowContent[12];
                        dgvShowContent.Rows[i].Cells[13].Value = strArrGridRowContent[13];

                        pbX3.Value += 1;
                        pbX3.Text = "Loading Data " + (i + 1) + " / " + strArrGridRow.Length;
                    }
                }
            }

            // Other intType values also reach here, leaving a grid with columns only.
            pbX3.Visible = false;
        }

        public void LoadSlaveListGrid()
        {
            dgvShowContent.EnableHeadersVisualStyles = true;
            // GridDrawCustomHeaderColumns reads this alignment when it draws header text, so
            // headers come out centered.
            dgvShowContent.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dgvShowContent.RowHeadersWidth = 40;
            dgvShowContent.ColumnHeadersHeight = 30;

            for (int i = 0; i <= dgvShowContent.ColumnCount - 1; i++)
            {
                // Fill mode shares the grid's width among all columns; with the default fill
                // weights each gets an equal share.
                dgvShowContent.Columns[i].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            }

            dgvShowContent.ClearSelection();
        }

        /// <summary>
        /// Stretch is given 0, the same value as Default, so the two are equal. FillCell through
        /// Tile then take 1 to 5, and value 0 has no case label, so it falls to the switch's
        /// default branch.
        /// </summary>
        private enum DGVHeaderImageAlignments
        {
            Default,
            Stretch = 0,
            FillCell,
            SingleCentered,
            SingleLeft,
            SingleRight,
            Tile
        }

        private void dgvShowContent_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            // Row index -1 is the header row, including the top-left corner cell, whose column
            // index is also -1.
            if (e.RowIndex == -1)
            {
                System.Resources.ResourceManager res = MBus_Reader.Properties.Resources.ResourceManager;
                // GetObject returns null when the name is missing. The cast then gives null, and
                // the header is drawn without an image. Each call gives a new bitmap, so it is
                // released after drawing.
                // The header is painted first so the sort marker drawn next is not covered by the
                // background fill.
                using (Bitmap b = (Bitmap)res.GetObject("Button_Gray_Stripe_01_050"))
                    GridDrawCustomHeaderColumns(dgvShowContent, e, b, DGVHeaderImageAlignments.SingleRight);

                DataGridView dgv = (DataGridView)sender;
                Color sortColor = Color.Red;
                // With no sorted column the null-conditional gives null, and null compared with an
                // int is false, so no marker is drawn. The corner cell's index of -1 never matches
                // a real column.
                bool newColumn = dgv.SortedColumn?.Index == e.ColumnIndex;

                if (newColumn)
                {
                    // The sort glyph is drawn by hand because GridDrawCustomHeaderColumns sets
                    // Handled, which skips the grid's own header painting, glyph included.
                    string sortSign = (dgv.SortOrder == System.Windows.Forms.SortOrder.Ascending) ? "▲" : "▼";
                    TextRenderer.DrawText(e.Graphics, sortSign, e.CellStyle.Font, e.CellBounds, sortColor,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
            }
        }

        private void GridDrawCustomHeaderColumns(System.Windows.Forms.DataGridView dgv, System.Windows.Forms.DataGridViewCellPaintingEventArgs e, System.Drawing.Image img, DGVHeaderImageAlignments Style)
        {
            Graphics g = e.Graphics;

            // Covers the whole cell with the header back color, so no earlier paint shows under a
            // smaller or transparent image.
            using (var back = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle.BackColor))
                g.FillRectangle(back, e.CellBounds);

            if (img != null)
            {
                switch (Style)
                {
                    case DGVHeaderImageAlignments.FillCell:
                        {
                            g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                            break;
                        }

                    case DGVHeaderImageAlignments.SingleCentered:
                        {
                            g.DrawImage(img, (e.CellBounds.Width - img.Width) / 2 + e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                            break;
                        }

                    case DGVHeaderImageAlignments.SingleLeft:
                        {
                            g.DrawImage(img, e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                            break;
                        }

                    case DGVHeaderImageAlignments.SingleRight:
                        {
                            // Right-aligned and vertically centered. With CellBounds X=100, Y=0,
                            // width 80, height 30 and a 16x16 image, the image lands at (164, 7).
                            g.DrawImage(img, e.CellBounds.Width - img.Width + e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                            break;
                        }

                    case DGVHeaderImageAlignments.Tile:
                        {
                            // The texture brush tiles from the graphics origin, not from the
                            // cell's corner.
                            using (var tb = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.Tile))
                                g.FillRectangle(tb, e.ClipBounds);

                            break;
                        }

                    default:
                        {
                            // Reached by Default and Stretch, which share value 0.
                            g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                            break;
                        }
                }
            }

            // Cells without a value, such as the corner cell, get only the background and the
            // image.
            if (e.Value == null)
            {
                e.Handled = true;
                return;
            }

            using (var stringF = new StringFormat())
            {
                // Maps the grid's default header alignment to horizontal and vertical string
                // alignment. Values not listed, such as NotSet, keep StringFormat's near, near
                // default, which is top-left.
                switch (dgv.ColumnHeadersDefaultCellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.BottomCenter:
                        {
                            stringF.Alignment = StringAlignment.Center;
                            stringF.LineAlignment = StringAlignment.Far;
                            break;
                        }

                    case DataGridViewContentAlignment.BottomLeft:
                        {
                            stringF.Alignment = StringAlignment.Near;
                            stringF.LineAlignment = StringAlignment.Far;
                            break;
                        }

                    case DataGridViewContentAlignment.BottomRight:
                        {
                            stringF.Alignment = StringAlignment.Far;
                            stringF.LineAlignment = StringAlignment.Far;
                            break;
                        }

                    case DataGridViewContentAlignment.MiddleCenter:
                        {
                            stringF.Alignment = StringAlignment.Center;
                            stringF.LineAlignment = StringAlignment.Center;
                            break;
                        }

                    case DataGridViewContentAlignment.MiddleLeft:
                        {
                            stringF.Alignment = StringAlignment.Near;
                            stringF.LineAlignment = StringAlignment.Center;
                            break;
                        }

                    case DataGridViewContentAlignment.MiddleRight:
                        {
                            stringF.Alignment = StringAlignment.Far;
                            stringF.LineAlignment = StringAlignment.Center;
                            break;
                        }

                    case DataGridViewContentAlignment.TopCenter:
                        {
                            stringF.Alignment = StringAlignment.Center;
                            stringF.LineAlignment = StringAlignment.Near;
                            break;
                        }

                    case DataGridViewContentAlignment.TopLeft:
                        {
                            stringF.Alignment = StringAlignment.Near;
                            stringF.LineAlignment = StringAlignment.Near;
                            break;
                        }

                    case DataGridViewContentAlignment.TopRight:
                        {
                            stringF.Alignment = StringAlignment.Far;
                            stringF.LineAlignment = StringAlignment.Near;
                            break;
                        }
                }
                // With no hotkey prefix, an ampersand in a header shows as itself instead of
                // underlining the next letter.
                stringF.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                stringF.Trimming = StringTrimming.None;

                // Per-column header styles are not read; every header uses the grid's default
                // header font and fore color.
                var colStyle = dgv.ColumnHeadersDefaultCellStyle;

                using (var text = new SolidBrush(colStyle.ForeColor))
                    g.DrawString(e.Value.ToString(), colStyle.Font, text, e.CellBounds, stringF);
            }

            // Handled stops the grid from painting its own header over the custom one.
            e.Handled = true;
        }

        private void dgvShowContent_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // A negative row index means the click landed on a header; this branch takes no
            // action.
            if (e.RowIndex < 0)
            {
            }
        }

        private void dgvShowContent_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            // Keeps the grid from throwing or showing its default error dialog when a cell value
            // cannot be formatted or parsed.
            e.ThrowException = false;
        }
    }
}

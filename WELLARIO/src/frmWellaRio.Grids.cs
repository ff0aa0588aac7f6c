/*
 * Handles the slave-list grids on the main form: filtering that hides rows with no matching cell,
 * a select-all checkbox for the first column, immediate commit of cell edits, silently swallowed
 * data errors and custom header painting for dgvSlaveList1. Header painting goes from the
 * CellPainting handler into GridDrawCustomHeaderColumns, which fills the background, places an
 * image, draws the caption and marks the cell handled. The handler can then still draw a sort
 * arrow on top. EnableComponents separately switches the form's command buttons and menu items on
 * and resets the polling state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
        /// <summary>
        /// Puts the form into its ready state: nearly every command control is enabled, btn6 alone
        /// is disabled, and the polling state is cleared. It only assigns fixed values, so calling
        /// it more than once gives the same result.
        /// </summary>
        private void EnableComponents()
        {
            btn1.Enabled = true;
            btn3.Enabled = true;
            btn4.Enabled = true;
            btn5.Enabled = true;
            btn7.Enabled = true;
            btn8.Enabled = true;
            btn6.Enabled = false;
            buttonItem1.Enabled = true;
            buttonItem2.Enabled = true;
            buttonItem3.Enabled = true;
            buttonItem4.Enabled = true;
            buttonItem5.Enabled = true;
            buttonItem6.Enabled = true;
            buttonItem7.Enabled = true;
            buttonItem8.Enabled = true;
            buttonItem9.Enabled = true;
            buttonItem10.Enabled = true;
            insertSlaveToolStripMenuItem.Enabled = true;
            appendSlaveToolStripMenuItem.Enabled = true;
            deleteSlaveToolStripMenuItem.Enabled = true;
            readSlaveToolStripMenuItem.Enabled = true;
            clearSlavelistToolStripMenuItem.Enabled = true;
            setPrAddrViaSecondaryIDToolStripMenuItem.Enabled = true;
            setSecondaryIDViaPrimaryAddressToolStripMenuItem.Enabled = true;
            appResetToPrimaryAddrToolStripMenuItem.Enabled = true;
            appResetToAllAddrToolStripMenuItem.Enabled = true;
            readPrimaryAddr01SlaveToolStripMenuItem.Enabled = true;
            cmbSearch1.Enabled = true;
            btnimport1.Enabled = true;
            btnSend1.Enabled = true;
            buttonX2.Enabled = true;
            buttonX4.Enabled = true;
            chkMFID.Enabled = true;
            // groupBox2 is only switched on when chkMFID is checked; when it is unchecked,
            // groupBox2 keeps whatever Enabled state it already had.
            if (chkMFID.Checked) groupBox2.Enabled = true;
            superTabItem1.Visible = true;
            superTabControl1.Refresh();
            pbX2.Visible = false;
            // Clearing both poll flags, zeroing pbX3 and disabling TimerPoll together stop the
            // poll cycle, so no further timer tick fires after the controls are handed back.
            PollClicked = false;
            PollCompleted = false;
            pbX3.Value = 0;
            txtPollSec.Enabled = true;
            TimerPoll.Enabled = false;
            btnSend5.Enabled = true;
            btnSend6.Enabled = true;
            btnSend7.Enabled = true;
            btnSend4.Enabled = true;
            btnSend8.Enabled = true;
        }
        /// <summary>
        /// Filters dgvSlaveList as the user types: a row stays visible when any cell after column 0
        /// contains the search text, ignoring case. Empty text is contained in every string, so
        /// clearing the box shows all rows again. Example: searching "ab" keeps a row whose column
        /// 2 holds "xAbc" but hides one where only column 0 matches.
        /// </summary>
        private void textSearch_TextChanged(System.Object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // x is a found flag, reset for each row; the inner loop does not stop at the first
            // match, so every cell of the row is scanned.
            byte x = 0;
            for (int i = 0; i <= dgvSlaveList.Rows.Count - 1; i++)
            {
                x = 0;
                for (int j = 0; j <= dgvSlaveList.Columns.Count - 1; j++)
                {
                    // Column 0 is skipped. checkBox1_CheckedChanged writes true or false there, so
                    // without this check a search such as "tru" would match every checked row.
                    if (j > 0)
                    {
                        // Convert.ToString turns a null cell value into an empty string, so empty
                        // cells do not throw here and only match empty search text.
                        if (Convert.ToString(dgvSlaveList.Rows[i].Cells[j].Value).ToUpper().Contains(txtSearch.Text.ToUpper()))
                        {
                            x = 1;
                        }
                    }
                }
                if (x == 0)
                {
                    dgvSlaveList.Rows[i].Visible = false;
                }
                else
                {
                    dgvSlaveList.Rows[i].Visible = true;
                }
            }

            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Does nothing, so dgvSlaveList keeps the grid's default cell painting.
        /// </summary>
        private void dgvSlaveList_CellPainting(System.Object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {

        }
        /// <summary>
        /// Placement modes for the header image in GridDrawCustomHeaderColumns; Default falls to
        /// the switch's default branch, which stretches the image exactly as FillCell does.
        /// </summary>
        private enum DGVHeaderImageAlignments
        {
            Default,
            FillCell,
            SingleCentered,
            SingleLeft,
            SingleRight,
            Tile
        }
        /// <summary>
        /// Paints one header cell by hand. It fills the cell with the header back colour, draws img
        /// according to Style, then draws e.Value in the header font and fore colour. The text is
        /// aligned by ColumnHeadersDefaultCellStyle.Alignment. Setting e.Handled stops the grid's
        /// own painting, but the caller can still draw over the cell after this returns.
        /// </summary>
        private void GridDrawCustomHeaderColumns(System.Windows.Forms.DataGridView dgv, System.Windows.Forms.DataGridViewCellPaintingEventArgs e, Image img, DGVHeaderImageAlignments Style)
        {
            Graphics g = e.Graphics;
            using (var back = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle.BackColor))
                g.FillRectangle(back, e.CellBounds);
            if (img != null)
            {
                switch (Style)
                {
                    case DGVHeaderImageAlignments.FillCell:
                        g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                        break;
                    case DGVHeaderImageAlignments.SingleCentered:
                        // Centering uses integer division. Example: a 100x24 cell at (0,0) with a
                        // 16x16 image draws it at (42, 4). An image larger than the cell gets
                        // negative offsets and overhangs on both sides.
                        g.DrawImage(img, e.CellBounds.X + (e.CellBounds.Width - img.Width) / 2, e.CellBounds.Y + (e.CellBounds.Height - img.Height) / 2, img.Width, img.Height);
                        break;
                    case DGVHeaderImageAlignments.SingleLeft:
                        g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y + (e.CellBounds.Height - img.Height) / 2, img.Width, img.Height);
                        break;
                    case DGVHeaderImageAlignments.SingleRight:
                        // Right alignment puts the image flush with the right edge: the same
                        // 100x24 cell and 16x16 image place it at (84, 4).
                        g.DrawImage(img, e.CellBounds.X + (e.CellBounds.Width - img.Width), e.CellBounds.Y + (e.CellBounds.Height - img.Height) / 2, img.Width, img.Height);
                        break;
                    case DGVHeaderImageAlignments.Tile:
                        // Tile fills e.ClipBounds, the area being repainted, rather than
                        // CellBounds.
                        using (var brush = new TextureBrush(img, WrapMode.Tile))
                            g.FillRectangle(brush, e.ClipBounds);
                        break;
                    default:
                        g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                        break;
                }
            }

            // A header with no caption still counts as handled, so the background and image drawn
            // above are not painted over.
            if (e.Value == null)
            {
                e.Handled = true;
                return;
            }
            using (StringFormat sf = new StringFormat())
            {
                // Maps the grid's header alignment onto the horizontal and vertical StringFormat
                // settings. A value with no case here, such as NotSet, keeps StringFormat's
                // default Near/Near, which is top-left.
                switch (dgv.ColumnHeadersDefaultCellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.BottomCenter:
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Far;
                        break;
                    case DataGridViewContentAlignment.BottomLeft:
                        sf.Alignment = StringAlignment.Near;
                        sf.LineAlignment = StringAlignment.Far;
                        break;
                    case DataGridViewContentAlignment.BottomRight:
                        sf.Alignment = StringAlignment.Far;
                        sf.LineAlignment = StringAlignment.Far;
                        break;
                    case DataGridViewContentAlignment.MiddleCenter:
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        break;
                    case DataGridViewContentAlignment.MiddleLeft:
                        sf.Alignment = StringAlignment.Near;
                        sf.LineAlignment = StringAlignment.Center;
                        break;
                    case DataGridViewContentAlignment.MiddleRight:
                        sf.Alignment = StringAlignment.Far;
                        sf.LineAlignment = StringAlignment.Center;
                        break;
                    case DataGridViewContentAlignment.TopCenter:
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Near;
                        break;
                    case DataGridViewContentAlignment.TopLeft:
                        sf.Alignment = StringAlignment.Near;
                        sf.LineAlignment = StringAlignment.Near;
                        break;
                    case DataGridViewContentAlignment.TopRight:
                        sf.Alignment = StringAlignment.Far;
                        sf.LineAlignment = StringAlignment.Near;
                        break;
                }
                // With no hotkey prefix, an ampersand in a caption is drawn as a literal character
                // rather than underlining the next letter.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                sf.Trimming = StringTrimming.None;
                using (var text = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle.ForeColor))
                    g.DrawString(e.Value.ToString(), dgv.ColumnHeadersDefaultCellStyle.Font, text, e.CellBounds, sf);
            }
            // Without this the grid would draw its standard header over the custom painting.
            e.Handled = true;
        }
        /// <summary>
        /// With ThrowException false, the grid raises no exception for a value it cannot format or
        /// parse, so such errors pass silently.
        /// </summary>
        private void dgvSlaveList_DataError(System.Object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }
        /// <summary>
        /// Commits an edit as soon as the current cell becomes dirty. A check box click in the grid
        /// then updates the cell value at once, instead of only when the user leaves the cell.
        /// </summary>
        private void dgvSlaveList_CurrentCellDirtyStateChanged(System.Object sender, EventArgs e)
        {
            if (dgvSlaveList.IsCurrentCellDirty)
            {
                dgvSlaveList.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void dgvSlaveList_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// Copies checkBox1's state into column 0 of every row. Rows hidden by the search filter
        /// are set too, because the loop walks all rows regardless of Visible.
        /// </summary>
        private void checkBox1_CheckedChanged(System.Object sender, EventArgs e)
        {
            if (checkBox1.Checked == true)
            {
                for (int i = 0; i <= dgvSlaveList.RowCount - 1; i++)
                {
                    dgvSlaveList.Rows[i].Cells[0].Value = true;
                }
            }
            else
            {
                for (int i = 0; i <= dgvSlaveList.RowCount - 1; i++)
                {
                    dgvSlaveList.Rows[i].Cells[0].Value = false;
                }
            }
        }
        /// <summary>
        /// Refreshes txtLog and moves keyboard focus to it when this tab is clicked.
        /// </summary>
        private void superTabItem3_Click(object sender, EventArgs e)
        {
            txtLog.Refresh();
            txtLog.Focus();
        }
        #region "Slave Tab Events"
        /// <summary>
        /// Custom-paints only the header row (RowIndex -1) of dgvSlaveList1. Data cells keep the
        /// default painting, because e.Handled stays false for them.
        /// </summary>
        private void dgvSlaveList1_CellPainting(System.Object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                System.Resources.ResourceManager my = MBus_Reader.Properties.Resources.ResourceManager;
                // The header image is drawn at the right edge, the same place the sort glyph below
                // uses with right alignment, so the arrow is drawn over it. GetObject gives a new
                // bitmap on each call, so it is released after drawing.
                using (Bitmap imgheader = (Bitmap)my.GetObject("Button_Gray_Stripe_01_050"))
                    GridDrawCustomHeaderColumns(dgvSlaveList1, e, imgheader, DGVHeaderImageAlignments.SingleRight);
                // Ok, now add our special sorting glyph.
                DataGridView gridView = (DataGridView)sender;
                System.Drawing.Color CustomHeaderSortingglyphColor = Color.Red;

                // SortedColumn is null when the grid is unsorted; the null-conditional then
                // compares null with the index, which is false, so no arrow is drawn. The top-left
                // corner cell, with ColumnIndex -1, never matches either.
                if (gridView.SortedColumn?.Index == e.ColumnIndex)
                {
                    // Any order other than Ascending gets the down arrow.
                    string glyph = gridView.SortOrder == SortOrder.Ascending ? "▲" : "▼";
                    // Render as either up or down arrow.
                    TextRenderer.DrawText(e.Graphics, glyph, e.CellStyle.Font, e.CellBounds, CustomHeaderSortingglyphColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
            }
        }
        /// <summary>
        /// Does nothing when a dgvSlaveList1 cell is clicked.
        /// </summary>
        private void dgvSlaveList1_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// As in dgvSlaveList_DataError, data errors in dgvSlaveList1 raise no exception.
        /// </summary>
        private void dgvSlaveList1_DataError(System.Object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }
        #endregion
        /// <summary>
        /// Same filtering as textSearch_TextChanged, but for dgvSlaveList1 and driven by textBoxX1.
        /// Here every column is searched, column 0 included. Example: the text "5" keeps a row
        /// whose first cell is "15", and empty text shows all rows.
        /// </summary>
        private void textBoxX1_TextChanged(System.Object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            byte x = 0;
            for (int i = 0; i <= dgvSlaveList1.Rows.Count - 1; i++)
            {
                x = 0;
                for (int j = 0; j <= dgvSlaveList1.Columns.Count - 1; j++)
                {
                    if (Convert.ToString(dgvSlaveList1.Rows[i].Cells[j].Value).ToUpper().Contains(textBoxX1.Text.ToUpper()))
                    {
                        x = 1;
                    }

                }

                if (x == 0)
                {
                    dgvSlaveList1.Rows[i].Visible = false;
                }
                else
                {
                    dgvSlaveList1.Rows[i].Visible = true;
                }
            }

            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Does nothing, so changing the protocol selection triggers no action from this handler.
        /// </summary>
        private void cmbProtocol_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

        }
    }
}

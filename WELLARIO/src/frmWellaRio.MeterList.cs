/*
 * Manages the slave-list grid (dgvSlaveList): importing rows from a comma-separated file,
 * exporting them, clearing, adding, inserting and deleting rows, showing them in a full-screen
 * form, and starting timed polling. Import, export and the full-screen view share one layout,
 * where grid columns 1 to 9 hold CSV fields 0 to 8 and column 0 holds the check value that
 * deleting and polling read. Adding rows and importing stop at SMARTBILLAMR.GlobalData._NoofSlaves
 * rows, and DemoVersion with radioButton2 checked limits importing further. Polling starts in
 * btn4_Click, which sets up the serial or TCP port and enables TimerPoll; each tick then advances
 * pbX3 and calls btn3_Click once the bar reaches the interval in txtPollSec. The handlers share
 * form fields such as strFileContent and strArrFieldValue as scratch state, and btn3 and btn4 are
 * enabled only while the grid has rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace WELLARIO
{
    public partial class frmWellaRio : Form 
    { 
        #region Import CSV File
        /// <summary>
        /// Imports a comma-separated file into the grid, with a header line first and one slave per
        /// later line. If the grid already has rows, new rows are appended; if it is empty, it is
        /// loaded from scratch. The two branches differ in how the demo limit is counted and in
        /// whether a rejected primary address is reported.
        /// </summary>
        private void btn5_Click(object sender, EventArgs e)
        {
            // Refused before the file dialog opens, so nothing is read.
            if (DemoVersion && radioButton2.Checked == true) { MessageBox.Show("Demo Version of TCP has No Option to Import...Process Terminated...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            int n = 0;
            // Lets the catch block tell whether this import added a row that then failed partway.
            int _RowsBefore = dgvSlaveList.Rows.Count;
            DialogResult response = OFDImportCSVFile.ShowDialog();

            try 
            {
                if (response == System.Windows.Forms.DialogResult.OK) // Test result.
                {
                    strFileContent = System.IO.File.ReadAllText(OFDImportCSVFile.FileName);
                    // Records end at "\r\n" only. Trailing separators and whitespace are trimmed
                    // so a final line break adds no empty record. Example: "H\r\nA\r\n" becomes
                    // "H~A~", then "H~A", which splits into ["H","A"]. A '~' inside the data would
                    // also split a record.
                    strFileContentOnly = strFileContent.Replace("\r\n", "~").TrimEnd(new char[] { '~' }).Trim();
                    strArrFieldValue = strFileContentOnly.Split('~');

                    // A non-empty grid takes the append branch, and an empty grid takes the
                    // clear-and-load branch below.
                    if (dgvSlaveList.RowCount > 0)
                    {
                        // Tested once, against the rows present before the import, so rows added
                        // by this branch are not counted against the 50.
                        if (dgvSlaveList.RowCount > 50 && DemoVersion == true && radioButton2.Checked == true) { MessageBox.Show("Demo Version Can only Import 50 Nodes for TCP/IP.. Process Terminated after 50 Rows...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                        
                        for (intFieldRowValue = 0; intFieldRowValue <= (strArrFieldValue.Length-1); intFieldRowValue++)
                        {
                            // The first line must be the header. A trailing comma is trimmed, so
                            // a header that ends in one is read as well. The check
                            // runs on each pass, but only the header line is tested.
                            strArrFileHeader = strArrFieldValue[0].TrimEnd(new char[] { ',' }).Split(',');

                            // The header needs at least nine fields with these exact texts. A
                            // header with fewer fields throws an index exception, which the catch
                            // block reports as a wrong file.
                            if (strArrFileHeader[0] != "Location" || strArrFileHeader[1] != "Primary Address" || strArrFileHeader[2] != "Secondary ID"||
                            strArrFileHeader[3] != "State / Error-Code" || strArrFileHeader[4] != "Manufacture" ||strArrFileHeader[5] != "Version" ||
                            strArrFileHeader[6] != "Medium" || strArrFileHeader[7] != "No of Parameters" || strArrFileHeader[8] != "COM / TCP")
                            { MessageBox.Show("Choose the Correct File or Data Error...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

                            // Index 0 is the header, so only later records become rows.
                            if (intFieldRowValue != 0)
                            {
                                strRowFieldValue = strArrFieldValue[intFieldRowValue];
                                // A plain comma split with no quote handling, so a field that
                                // contains a comma shifts every later field. A record with fewer
                                // than nine fields throws at the first missing field after its row
                                // was already added.
                                strArrRowFieldValueOnly = strRowFieldValue.Split(',');                                    
                                    // The primary address must parse as an integer from 0 to 250.
                                    // Non-numeric text throws a FormatException, which is caught.
                                    // In this branch an out-of-range record is skipped with no
                                    // message.
                                    if (Convert.ToInt32(strArrRowFieldValueOnly[1]) <= 250 && Convert.ToInt32(strArrRowFieldValueOnly[1]) >= 0)
                                    {
                                        // Once the grid holds the allowed number of slaves, the
                                        // import ends quietly. No success message is shown and
                                        // btn3/btn4 are not updated.
                                        if(dgvSlaveList.Rows.Count >= SMARTBILLAMR.GlobalData._NoofSlaves) { return; }
                                        dgvSlaveList.Rows.Add();
                                        // The row just added is the last row, so its index is
                                        // RowCount - 1.
                                        intAppendRow = dgvSlaveList.RowCount - 1;
                                        dgvSlaveList.Rows[intAppendRow].Cells[1].Value = strArrRowFieldValueOnly[0];
                                        dgvSlaveList.Rows[intAppendRow].Cells[2].Value = strArrRowFieldValueOnly[1];

                                        // Left-pads the secondary ID with zeros to eight
                                        // characters, choosing the pad by the trimmed length.
                                        // Example: "123" has length 3 and becomes "00000123";
                                        // empty becomes "00000000". An ID longer than eight
                                        // characters matches no branch, so cell 3 is left unset.
                                        if (strArrRowFieldValueOnly[2].Trim() == "")
                                        {
                                            strSecondaryId = "00000000";
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 1)
                                        {
                                            strSecondaryId = "0000000" + strArrRowFieldValueOnly[2];
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 2)
                                        {
                                            strSecondaryId = "000000" + strArrRowFieldValueOnly[2];
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 3)
                                        {
                                            strSecondaryId = "00000" + strArrRowFieldValueOnly[2];
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 4)
                                        {
                                            strSecondaryId = "0000" + strArrRowFieldValueOnly[2];
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 5)
                                        {
                                            strSecondaryId = "000" + strArrRowFieldValueOnly[2];
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 6)
                                        {
                                            strSecondaryId = "00" + strArrRowFieldValueOnly[2];
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 7)
                                        {
                                            strSecondaryId = "0" + strArrRowFieldValueOnly[2];
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strSecondaryId;
                                        }
                                        else if (strArrRowFieldValueOnly[2].Trim().Length == 8)
                                            dgvSlaveList.Rows[intAppendRow].Cells[3].Value = strArrRowFieldValueOnly[2];
                                            
                                        // Fields 3 to 8 are copied as text, unchanged, into
                                        // columns 4 to 9.
                                        dgvSlaveList.Rows[intAppendRow].Cells[4].Value = strArrRowFieldValueOnly[3];
                                        dgvSlaveList.Rows[intAppendRow].Cells[5].Value = strArrRowFieldValueOnly[4];
                                        dgvSlaveList.Rows[intAppendRow].Cells[6].Value = strArrRowFieldValueOnly[5];
                                        dgvSlaveList.Rows[intAppendRow].Cells[7].Value = strArrRowFieldValueOnly[6];
                                        dgvSlaveList.Rows[intAppendRow].Cells[8].Value = strArrRowFieldValueOnly[7];
                                        dgvSlaveList.Rows[intAppendRow].Cells[9].Value = strArrRowFieldValueOnly[8];
                                    }                       
                            }                          
                        }
                        // Shown even when records were skipped for their primary address.
                        MessageBox.Show("Data Imported Successfully!...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {

                        // The grid is already empty here; clearing it makes sure the load starts
                        // at row 0.
                        dgvSlaveList.Rows.Clear();
                        for (intFieldRowValue = 0; intFieldRowValue <= (strArrFieldValue.Length - 1); intFieldRowValue++)
                        {
                            strArrFileHeader = strArrFieldValue[0].TrimEnd(new char[] { ',' }).Split(',');
                            if (strArrFileHeader[0] != "Location" || strArrFileHeader[1] != "Primary Address" || strArrFileHeader[2] != "Secondary ID" ||
                            strArrFileHeader[3] != "State / Error-Code" || strArrFileHeader[4] != "Manufacture" ||strArrFileHeader[5] != "Version" ||
                            strArrFileHeader[6] != "Medium" || strArrFileHeader[7] != "No of Parameters" || strArrFileHeader[8] != "COM / TCP")
                            { MessageBox.Show("Choose the Correct File or Data Error...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                            // The header record is checked but never added as a row.
                            if (intFieldRowValue != 0)
                            {
                                strRowFieldValue = strArrFieldValue[intFieldRowValue];
                                strArrRowFieldValueOnly = strRowFieldValue.Split(',');
                               
                                // Same 0 to 250 rule as the append branch, but here a rejected
                                // record gets the message in the else block.
                                if (Convert.ToInt32(strArrRowFieldValueOnly[1]) <= 250 && Convert.ToInt32(strArrRowFieldValueOnly[1]) >= 0)
                                {
                                    // The row about to be added is the grid's next index, also
                                    // after a skipped line.
                                    intGridRowIterator = dgvSlaveList.Rows.Count;
                                    // The cap is tested before adding, so the grid never goes past
                                    // _NoofSlaves rows on this path.
                                    if(dgvSlaveList.Rows.Count >= SMARTBILLAMR.GlobalData._NoofSlaves){return;}
                                    dgvSlaveList.Rows.Add();
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[1].Value = strArrRowFieldValueOnly[0];
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[2].Value = strArrRowFieldValueOnly[1];

                                    if (strArrRowFieldValueOnly[2].Trim()=="")
                                    {
                                        strSecondaryId = "00000000" ;
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 1)
                                    {
                                        strSecondaryId = "0000000" + strArrRowFieldValueOnly[2];
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 2)
                                    {
                                        strSecondaryId = "000000" + strArrRowFieldValueOnly[2];
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 3)
                                    {
                                        strSecondaryId = "00000" + strArrRowFieldValueOnly[2];
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 4)
                                    {
                                        strSecondaryId = "0000" + strArrRowFieldValueOnly[2];
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 5)
                                    {
                                        strSecondaryId = "000" + strArrRowFieldValueOnly[2];
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 6)
                                    {
                                        strSecondaryId = "00" + strArrRowFieldValueOnly[2];
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 7)
                                    {
                                        strSecondaryId = "0" + strArrRowFieldValueOnly[2];
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strSecondaryId;
                                    }
                                    else if (strArrRowFieldValueOnly[2].Trim().Length == 8)
                                        dgvSlaveList.Rows[intGridRowIterator].Cells[3].Value = strArrRowFieldValueOnly[2];
                                       
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[4].Value = strArrRowFieldValueOnly[3];
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[5].Value = strArrRowFieldValueOnly[4];
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[6].Value = strArrRowFieldValueOnly[5];
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[7].Value = strArrRowFieldValueOnly[6];
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[8].Value = strArrRowFieldValueOnly[7];
                                    dgvSlaveList.Rows[intGridRowIterator].Cells[9].Value = strArrRowFieldValueOnly[8];
                                    // n counts the rows added by this run. Example: the 51st added
                                    // row makes n 51, the demo message appears and break ends the
                                    // loop, so 51 rows stay in the grid.
                                    n++;
                                    if (n > 50 && DemoVersion == true && radioButton2.Checked == true) { MessageBox.Show("Demo Version Can only Import 50 Nodes for TCP/IP.. Process Terminated after 50 Rows...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); break; }
                                }
                                else
                                {
                                    // intFieldRowValue is the record's index with the header at 0,
                                    // so the first data line is reported as row 1. The same text
                                    // is shown for negative addresses.
                                    MessageBox.Show("The Row " + intFieldRowValue + " of Primary Address is Greater than 250", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                }
                            }
                        }
                        MessageBox.Show("Data Imported Successfully!...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Same enable rule as EnableDisableBtn.
                    if (dgvSlaveList.Rows.Count > 0)
                    {
                        btn3.Enabled = true;btn4.Enabled = true;
                    }
                    else
                    {
                        btn3.Enabled = false;btn4.Enabled = false;
                    }

                } 
            }
            catch (Exception ex) 
            {
                // A row this import added before its cells failed to fill is removed again.
                if (dgvSlaveList.Rows.Count > _RowsBefore) dgvSlaveList.Rows.RemoveAt(dgvSlaveList.Rows.Count - 1);
                // Sorted by message text, not by exception type: "Input string" comes from a
                // non-numeric primary address and "Index" from too few fields. Any other error
                // shows its own message.
                if (ex.Message.Contains("Input string") || ex.Message.Contains("Index"))
                {
                    MessageBox.Show("Wrong File Selected for Import" + Environment.NewLine + "Please do Cross Verify the File by Opening Manually...", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                }
                else
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);               
            }
        }
        #endregion


        #region Export CSV File
        /// <summary>
        /// Writes the grid to a CSV file in the layout the import reads back: a header line, then
        /// one line per row with columns 1 to 9.
        /// </summary>
        private void btn7_Click(object sender, EventArgs e)
        {
            // Nothing is written for an empty grid, and no dialog is shown.
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Rows to Export!..." + Environment.NewLine +
                          "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The default name carries a date and time. "hh" is a 12-hour clock with no AM/PM
            // marker, so 14:05:09 gives "020509", the same text as 02:05:09.
            SFDExportCSVFile.FileName = "MBus Reader NodeList" + DateTime.Now.ToString("dd-MM-yyyy hhmmss");
            DialogResult response = SFDExportCSVFile.ShowDialog();


            try 
            {
                if (response == System.Windows.Forms.DialogResult.OK) // Test result.
                {
                    // The wait cursor is reset in the finally block on every path, including the
                    // early return after the Yes/No question.
                    this.Cursor = Cursors.WaitCursor;
                    if (dgvSlaveList.RowCount > 0)
                    {
                        strFileColumn = string.Empty;
                        // Columns with an empty header are left out. For a file to import again,
                        // the remaining headers must be the nine names the import checks, in the
                        // same order.
                        foreach (DataGridViewColumn dgvc in dgvSlaveList.Columns)
                        {
                            if (dgvc.HeaderText != "")
                            {
                                strFileColumn = strFileColumn + dgvc.HeaderText + ",";
                            }
                        }
                        strFileContent = string.Empty;
                        foreach (DataGridViewRow dgvr in dgvSlaveList.Rows)
                        {
                            // Values are joined with commas and no quoting. A null cell
                            // concatenates as empty text, so its field is blank rather than
                            // missing.
                            strFileContent = strFileContent + dgvr.Cells[1].Value + "," + dgvr.Cells[2].Value + "," + dgvr.Cells[3].Value + ",";
                            strFileContent = strFileContent + dgvr.Cells[4].Value + "," + dgvr.Cells[5].Value + "," + dgvr.Cells[6].Value + ",";
                            strFileContent = strFileContent + dgvr.Cells[7].Value + "," + dgvr.Cells[8].Value + "," + dgvr.Cells[9].Value + "\r\n";
                        }
                        // The header's trailing comma is removed, and the content is trimmed so
                        // the file does not end in a line break. The import accepts either form.
                        System.IO.File.WriteAllText(SFDExportCSVFile.FileName, strFileColumn.Trim().TrimEnd(',') + "\r\n");
                        System.IO.File.AppendAllText(SFDExportCSVFile.FileName, strFileContent.Trim());
                        MessageBox.Show("Data Exported Successfully!...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Answering No returns right away; the cursor is still reset by the
                        // finally block.
                        if (MessageBox.Show("Do you want to Open the Exported .csv File now ?  ", ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                        // The saved path is passed to Process.Start to open it.
                        System.Diagnostics.Process.Start(SFDExportCSVFile.FileName);
                    }
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
         }
        #endregion

        #region Clear Button
        /// <summary>
        /// Removes all rows after checking that there is something to remove, then updates
        /// btn3/btn4 by the usual row-count rule.
        /// </summary>
        private void btn8_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Rows to Clear!..." + Environment.NewLine +
                          "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            dgvSlaveList.Rows.Clear();
            if (dgvSlaveList.Rows.Count > 0)
            {
                btn3.Enabled = true;btn4.Enabled = true;
            }
            else
            {
                btn3.Enabled = false;btn4.Enabled = false;
            }
            
        }
        #endregion

        #region Full-Screen clcik

        /// <summary>
        /// Builds the grid as text for frmFullScreen: headers joined by commas, fields by commas
        /// and rows by '~'. It then shows the form modally.
        /// </summary>
        private void btn9_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Rows to View in Full-Screen!..." + Environment.NewLine +
                          "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                frmFullScreen frmfullScreenView = new frmFullScreen();
                strGridViewColumn = string.Empty;
                if (dgvSlaveList.RowCount > 0)
                {
                    foreach (DataGridViewColumn dgvc in dgvSlaveList.Columns)
                    {
                        // Every header is joined, including empty ones, giving a leading comma
                        // when the first header is empty.
                        strGridViewColumn = strGridViewColumn + dgvc.HeaderText + ",";
                    }

                    // Strips the outer commas. Example: headers "", "Location", "Primary Address"
                    // give ",Location,Primary Address," and then "Location,Primary Address". An
                    // empty header in the middle would still leave ",,".
                    strGridViewColumn = strGridViewColumn.TrimEnd(new char[] { ',' }).TrimStart(new char[] { ',' });
                    strGridViewRow = string.Empty;
                    foreach (DataGridViewRow dgvr in dgvSlaveList.Rows)
                    {
                        strGridViewRow = strGridViewRow + dgvr.Cells[1].Value + "," + dgvr.Cells[2].Value + "," + dgvr.Cells[3].Value + ",";
                        strGridViewRow = strGridViewRow + dgvr.Cells[4].Value + "," + dgvr.Cells[5].Value + "," + dgvr.Cells[6].Value + ",";
                        strGridViewRow = strGridViewRow + dgvr.Cells[7].Value + "," + dgvr.Cells[8].Value + "," + dgvr.Cells[9].Value + "~";
                    }
                    // Drops the separator after the last row, so the row count equals the number
                    // of '~'-separated parts.
                    strGridViewRow = strGridViewRow.TrimEnd(new char[] { '~' });
                    frmfullScreenView.strGridColumn = strGridViewColumn;
                    frmfullScreenView.strGridRow = strGridViewRow;
                    frmfullScreenView.intType = 1;
                    // Any exception in building or showing the view is swallowed by the empty
                    // catch, with no message.
                    frmfullScreenView.ShowDialog();
                }
            }
            catch (Exception) { }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion
        
        #region Ethernet / Serial Port 

        /// <summary>
        /// Starts timed polling of the checked slaves. It needs at least one row and at least one
        /// checked row, sets the progress range, opens the chosen port, and runs the first poll at
        /// once.
        /// </summary>
        private void btn4_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count <= 0)
            {

                MessageBox.Show("No Slave's to Poll!..." + Environment.NewLine +
                          "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Refreshes _checkCount from the column-0 checks just before it is tested.
            FindCheckCount();

            if (_checkCount <= 0)
            {
                MessageBox.Show("No Slave's Selected for Polling, Check and Select Slaves !..." + Environment.NewLine +
                          "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The progress bar counts up to the poll interval entered in txtPollSec. A
            // non-numeric entry throws here, before the port is opened or the timer started,
            // because this method has no catch.
            pbX3.Maximum = Convert.ToInt32 (txtPollSec.Text)   ;
            // radioButton1 selects the serial port; otherwise the TCP setup runs.
            if (radioButton1.Checked == true)
                setSerialPort();
            else
                setTCPPort(0,0);
            // Polling starts only when _PortError is 0 after the setup call; otherwise nothing
            // else changes.
            if (_PortError == 0)//No Port Error
            {
                TimerPoll.Enabled = true;
                // PollCompleted must be true for TimerPoll_Tick to start later polls.
                PollCompleted = true;
                PollClicked = true;
                pbX3.Value = 0;
                // Locking the interval box keeps the value the tick handler converts the same as
                // pbX3.Maximum.
                txtPollSec.Enabled = false;
                // The first poll runs now instead of waiting a full interval.
                btn3_Click(sender, e);
            }
        }

        /// <summary>
        /// Counts ticks on pbX3, and every txtPollSec ticks starts a poll if the last one is marked
        /// completed. Example: with txtPollSec at 10, btn3_Click is called on every 10th tick and
        /// the bar restarts at 0.
        /// </summary>
        private void TimerPoll_Tick(object sender, EventArgs e)
        {
            pbX3.Value = pbX3.Value + 1;
            // An exact match, so the bar has to land on the interval value. That value is also the
            // bar's Maximum, set in btn4_Click.
            if (pbX3.Value == Convert.ToInt32 (txtPollSec.Text.ToString ()))
            {
                // When the previous poll is not marked completed, this interval passes without a
                // new poll, but the bar still resets.
                if (PollCompleted)
                    btn3_Click(sender, e);
                pbX3.Value = 0;
            }

        }

        #endregion

        private void superTabControlPanel1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ctrl+C and Ctrl+V are swallowed so the grid gets no copy or paste from the keyboard.
        /// </summary>
        private void dgvSlaveList_KeyDown(object sender, KeyEventArgs e)
        {            
            if (e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.V))
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Applies the same Ctrl+C / Ctrl+V block to dgvSlaveList1.
        /// </summary>
        private void dgvSlaveList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.V))
            {
                e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Adds txtAppendSlaveCount default rows. An empty grid gets them appended at the end;
        /// otherwise they are inserted at the current cell's row. The loop runs count times, so 0
        /// or a negative count adds nothing, and non-numeric text throws. Only the empty-grid
        /// branch warns when the slave cap is reached.
        /// </summary>
        private void buttonItem1_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count <= 0)
            {
                for (int i = 0; i <= Convert.ToInt64 (txtAppendSlaveCount.Text) - 1; i++)
                {
                    if (dgvSlaveList.Rows.Count >= SMARTBILLAMR.GlobalData._NoofSlaves)
                    {
                        MessageBox.Show("Option Not Available in Demo Version!..." + Environment.NewLine +
                            "Operation Terminated, Can Search & Read Upto upto "+SMARTBILLAMR.GlobalData._NoofSlaves+" Slaves !.. ", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        EnableDisableBtn();
                        return;
                    }
                    // The row is added here, so AddAppendRows is called with mode 0 and only fills
                    // it in.
                    dgvSlaveList.Rows.Add(1);
                    int ck = dgvSlaveList.Rows.Count - 1;
                    AddAppendRows(ck, 0);
                }      

            }
            else
            {
                for (int i = 0; i <= Convert.ToInt64(txtAppendSlaveCount.Text) - 1; i++)
                {
                    if (dgvSlaveList.Rows.Count >= SMARTBILLAMR.GlobalData._NoofSlaves)                    
                    {
                        EnableDisableBtn();
                        return;
                    }
                    // Needs a current cell in a non-empty grid. Each pass inserts at that cell's
                    // row index through mode 2.
                    int ck = dgvSlaveList.CurrentCell.RowIndex;
                    AddAppendRows(ck, 2);
                }
            }
        }        
        /// <summary>
        /// Appends txtAppendSlaveCount default rows at the end, moving the current cell to each new
        /// row, and stops with a warning at the slave cap.
        /// </summary>
        private void buttonItem2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= Convert.ToInt64(txtAppendSlaveCount.Text) - 1; i++)
            {
                if (dgvSlaveList.Rows.Count >= SMARTBILLAMR.GlobalData._NoofSlaves)
                {
                    MessageBox.Show("Option Not Available in Demo Version!..." + Environment.NewLine +
                           "Operation Terminated, Can Search & Read Upto upto "+SMARTBILLAMR.GlobalData._NoofSlaves+" Slaves !.. ", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    EnableDisableBtn();
                    return;
                }
                // Taken before the add, the row count is the index the appended row will get.
                int ck = dgvSlaveList.Rows.Count;
                AddAppendRows(ck, 1);
                dgvSlaveList.CurrentCell = dgvSlaveList.Rows[ck].Cells[0];
            }

            // Reached only when every row was added; the cap path updates the buttons before its
            // return.
            EnableDisableBtn();
        }


        



        /// <summary>
        /// Fills one row with defaults after optionally creating it. _addrow 1 appends, 2 inserts
        /// at index, and any other value expects the row to exist already.
        /// </summary>
        private void AddAppendRows(int index,byte _addrow)
        {
            if (_addrow == 1)
                dgvSlaveList.Rows.Add(1);
            else if (_addrow == 2)
                dgvSlaveList.Rows.Insert(index);

            // Column 1 gets the total row count after the add, not the row's position. Example:
            // inserting into a 3-row grid gives the new row 4, wherever it sits.
            dgvSlaveList.Rows[index].Cells[1].Value = dgvSlaveList.Rows.Count;
            dgvSlaveList.Rows[index].Cells[2].Value = "0";
            dgvSlaveList.Rows[index].Cells[3].Value = "00000000";
            // Columns 4 to 8 are set to empty text.
            for (int i = 4; i <= 8; i++)
            {
                dgvSlaveList.Rows[index].Cells[i].Value = "";
            }

            // Column 9 takes the selected COM port name in serial mode, otherwise the IP address
            // from ipAddressInput1.
            if (radioButton1.Checked == true)
                dgvSlaveList.Rows[index].Cells[9].Value = cmbComport.Text;
            else
                dgvSlaveList.Rows[index].Cells[9].Value = ipAddressInput1.Value.ToString();
        }

        /// <summary>
        /// Deletes every row whose check cell in column 0 holds true, then updates the buttons.
        /// </summary>
        private void buttonItem3_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Rows to Delete!..." + Environment.NewLine +
                          "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            // Walks from the last row to the first, so removing row i does not shift rows that are
            // still to be checked.
            for (int i = dgvSlaveList.Rows.Count - 1; i >= 0; i--)
            {
                    if (dgvSlaveList.Rows[i].Cells[0].Value != null)
                    {
                        // A checked bool cell reads as "True" through ToString; null or unchecked
                        // cells are kept.
                        if (dgvSlaveList.Rows[i].Cells[0].Value.ToString() == "True")
                        {
                            dgvSlaveList.Rows.RemoveAt(i);
                        }
                    }                
            }
            EnableDisableBtn();
        }

        /// <summary>
        /// Enables btn3 and btn4 only while the grid has at least one row.
        /// </summary>
        private void EnableDisableBtn()
        {
            if (dgvSlaveList.Rows.Count > 0)
            {
                btn3.Enabled = true; btn4.Enabled = true;
            }
            else
            {
                btn3.Enabled = false; btn4.Enabled = false;
            }
        }

        /// <summary>
        /// Counts the rows whose selection cell (column 0) is checked into _checkCount.
        /// </summary>
        private void FindCheckCount()
        {
            // Reset first so repeated calls do not add to an earlier count. btn4_Click reads the
            // result to decide whether polling can start.
            _checkCount = 0;
            foreach (DataGridViewRow row in dgvSlaveList.Rows)
            {
                if (row.Cells[0].Value != null && row.Cells[0].Value.ToString() == "True")
                    _checkCount++;
            }
        }
    }
}

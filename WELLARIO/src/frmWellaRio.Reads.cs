/*
 * Loads meter readings from a CSV file into the result grid dgvSlaveList1, edits the slave list
 * dgvSlaveList through menu commands, and reads meters by M-Bus telegrams over a serial port or a
 * TCP stream. A single read starts in readSlaveToolStripMenuItem_Click: it parses the delays,
 * disables the controls, opens the port chosen by radioButton1 and hands the current row to
 * ReadSingleCommand through an async void wrapper, so the click returns at once. ReadCommand and
 * ReadSingleCommand share form fields. rxBuff holds the last reply as hex, and after ParseMBUSData
 * has been given that reply, tempstring and fields such as _priAddr, _man and _medium go to
 * FillSlaveListGrid1 as a result row. A _retvalue of 1 after StopPolling ends a read early. Each
 * telegram is written, then the code waits _WaitDelay for the acknowledge and _WaitDelay1 for the
 * data reply before reading.
 */
using System;
using System.Net.Sockets;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.Threading.Tasks;
using SMARTBILLAMR;

namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
        #region ImportFile
        /// <summary>
        /// Imports a CSV whose first line must carry the fourteen expected column names, and copies
        /// the first fourteen fields of each later line into the fourteen cells of a new
        /// dgvSlaveList1 row. With chkAppenddata unchecked the grid is emptied first; otherwise the
        /// rows go after the existing ones. A wrong header stops with an error before any row is
        /// added, because the header is checked while record 0 is handled, and record 0 adds
        /// nothing.
        /// </summary>
        private void btnimport1_Click(object sender, EventArgs e)
        {
                    DialogResult result = OFDImportCSVFile.ShowDialog();
                    // Grid row count before this import; the catch compares against it to tell
                    // whether the failing record had already added its row.
                    int _RowsBefore = 0;
                    try
                    {
                    if (result == DialogResult.OK)
                    {
                        // Without append mode the previous contents are discarded, so the grid
                        // ends up holding only this file's records.
                        if (chkAppenddata.Checked == false)
                        {
                            dgvSlaveList1.Rows.Clear();

                        }
                        _RowsBefore = dgvSlaveList1.Rows.Count;

                        // The whole file is read into memory at once; a failed read lands in the
                        // catch and its message is shown.
                        strFileContent = System.IO.File.ReadAllText(OFDImportCSVFile.FileName);

                        // Only CRLF pairs become the '~' record separator, so a file with bare LF
                        // line ends stays one record. TrimEnd drops separators left by trailing
                        // blank lines, so no empty record follows the last row. Example:
                        // "H\r\nA\r\nB\r\n\r\n" becomes "H~A~B~~" and then "H~A~B".
                        strFileContentOnly = strFileContent.Replace("\r\n", "~").TrimEnd('~').Trim();

                        // Record 0 is the header; records 1 onward are data rows.
                        strArrFieldValue = strFileContentOnly.Split('~');
                        // Both branches parse the same way and differ only in how the target grid
                        // row index is worked out.
                        if (dgvSlaveList1.RowCount > 0)
                        {

                            for (intFieldRowValue = 0; intFieldRowValue <= strArrFieldValue.Length - 1; intFieldRowValue++)
                            {

                                // The header is split again for every record. Trailing commas are
                                // removed first, so a header such as "...,Tariff,,," still
                                // matches. A header with fewer than fourteen fields throws
                                // IndexOutOfRangeException in the comparison below, which the
                                // catch reports as a wrong file.
                                strArrFileHeader = strArrFieldValue[0].TrimEnd(',').Split(',');

                                // Columns are matched by exact, case-sensitive text in this order.
                                // Header fields past the fourteenth are ignored.
                                if (strArrFileHeader[0] == "Location" &&
                                    strArrFileHeader[1] == "Date" &&
                                    strArrFileHeader[2] == "Time" &&
                                    strArrFileHeader[3] == "Addr." &&
                                    strArrFileHeader[4] == "Id.No" &&
                                    strArrFileHeader[5] == "Man." &&
                                    strArrFileHeader[6] == "No." &&
                                    strArrFileHeader[7] == "Value" &&
                                    strArrFileHeader[8] == "Unit" &&
                                    strArrFileHeader[9] == "Description" &&
                                    strArrFileHeader[10] == "Type" &&
                                    strArrFileHeader[11] == "Module" &&
                                    strArrFileHeader[12] == "St.No" &&
                                    strArrFileHeader[13] == "Tariff")
                                {
                                    // Record 0 is only the header, so no row is added for it.
                                    if (intFieldRowValue != 0)
                                    {
                                        strRowFieldValue = strArrFieldValue[intFieldRowValue];

                                        // Fields are split on every comma. A record with fewer
                                        // than fourteen fields throws in the cell assignments
                                        // below after its row was added, and the catch then
                                        // removes that row. Fields past the fourteenth are
                                        // dropped.
                                        strArrRowFieldValueOnly = strRowFieldValue.Split(',');


                                        dgvSlaveList1.Rows.Add();


                                        // The target is taken as the last grid row, so the index
                                        // does not depend on how many rows were there before.
                                        // Example: with 5 rows before the import, the first added
                                        // record goes to index 5.
                                        intAppendRow = dgvSlaveList1.RowCount - 1;

                                        dgvSlaveList1.Rows[intAppendRow].Cells[0].Value = strArrRowFieldValueOnly[0];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[1].Value = strArrRowFieldValueOnly[1];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[2].Value = strArrRowFieldValueOnly[2];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[3].Value = strArrRowFieldValueOnly[3];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[4].Value = strArrRowFieldValueOnly[4];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[5].Value = strArrRowFieldValueOnly[5];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[6].Value = strArrRowFieldValueOnly[6];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[7].Value = strArrRowFieldValueOnly[7];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[8].Value = strArrRowFieldValueOnly[8];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[9].Value = strArrRowFieldValueOnly[9];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[10].Value = strArrRowFieldValueOnly[10];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[11].Value = strArrRowFieldValueOnly[11];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[12].Value = strArrRowFieldValueOnly[12];
                                        dgvSlaveList1.Rows[intAppendRow].Cells[13].Value = strArrRowFieldValueOnly[13];
                                 
                                }

                                }
                                else
                                {
                                    MessageBox.Show("Choose the Correct File or Data Error...", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                        }

                        else
                        {
                            intFieldRowValue = 0;
                            // Reached when the grid has no rows, whether it was just cleared or
                            // was empty from the start.
                            for (intFieldRowValue = 0; intFieldRowValue <= strArrFieldValue.Length - 1; intFieldRowValue++)
                            {

                                strArrFileHeader = strArrFieldValue[0].TrimEnd(',').Split(',');

                                if (strArrFileHeader[0] == "Location" &&
                                    strArrFileHeader[1] == "Date" &&
                                    strArrFileHeader[2] == "Time" &&
                                    strArrFileHeader[3] == "Addr." &&
                                    strArrFileHeader[4] == "Id.No" &&
                                    strArrFileHeader[5] == "Man." &&
                                    strArrFileHeader[6] == "No." &&
                                    strArrFileHeader[7] == "Value" &&
                                    strArrFileHeader[8] == "Unit" &&
                                    strArrFileHeader[9] == "Description" &&
                                    strArrFileHeader[10] == "Type" &&
                                    strArrFileHeader[11] == "Module" &&
                                    strArrFileHeader[12] == "St.No" &&
                                    strArrFileHeader[13] == "Tariff")
                                {
                                if (intFieldRowValue != 0)
                                    {
                                        strRowFieldValue = strArrFieldValue[intFieldRowValue];

                                        strArrRowFieldValueOnly = strRowFieldValue.Split(',');


                                    // The grid started empty, so file record n lands in grid row n
                                    // - 1. Example: records 0 (header), 1 and 2 fill grid rows 0
                                    // and 1.
                                    intGridRowIterator = intFieldRowValue - 1;
                                    dgvSlaveList1.Rows.Add();


                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[0].Value = strArrRowFieldValueOnly[0];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[1].Value = strArrRowFieldValueOnly[1];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[2].Value = strArrRowFieldValueOnly[2];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[3].Value = strArrRowFieldValueOnly[3];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[4].Value = strArrRowFieldValueOnly[4];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[5].Value = strArrRowFieldValueOnly[5];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[6].Value = strArrRowFieldValueOnly[6];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[7].Value = strArrRowFieldValueOnly[7];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[8].Value = strArrRowFieldValueOnly[8];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[9].Value = strArrRowFieldValueOnly[9];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[10].Value = strArrRowFieldValueOnly[10];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[11].Value = strArrRowFieldValueOnly[11];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[12].Value = strArrRowFieldValueOnly[12];
                                        dgvSlaveList1.Rows[intGridRowIterator].Cells[13].Value = strArrRowFieldValueOnly[13];
                                       



                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Choose the Correct File or Data Error...", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                        }


                        // Reached only when every record was copied; a header mismatch leaves
                        // through return and an exception leaves through the catch before this
                        // point.
                        MessageBox.Show("Data Imported Successfully!...", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Export, clear and btnFS1 are enabled only once the grid holds rows; a
                        // header-only file adds none and leaves them as they were.
                        if (dgvSlaveList1.RowCount > 0)
                        {
                            btnExport1.Enabled = true;
                            btnClear1.Enabled = true;
                            btnFS1.Enabled = true;
                           
                        }

                    }
                }
                    catch (Exception ex)
                    {
                        // Removes only the last grid row when this import added it before its cells
                        // failed to fill. Rows imported before it stay in the grid.
                        if (dgvSlaveList1.Rows.Count > _RowsBefore)
                            dgvSlaveList1.Rows.Remove(dgvSlaveList1.Rows[dgvSlaveList1.Rows.Count - 1]);

                        // The message text decides which dialog appears. Messages containing
                        // "Input string" or "Index", as from a short record or a short header, get
                        // the wrong-file hint; any other message is shown as it is.
                        if (ex.Message.Contains("Input string") || ex.Message.Contains("Index"))
                        {
                            MessageBox.Show( "Wrong File Selected for Import" + System.Environment.NewLine + "Please do Cross Verify the File by Opening Manually...", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                            MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }        

        }
        #endregion

        #region Program & Close
        /// <summary>
        /// Once closing has begun this stays true for the life of the form.
        /// </summary>
        bool _ClosingStarted = false;
        /// <summary>
        /// Handles every close request. SaveResource runs before Application.Exit. An exception is
        /// only shown and e.Cancel stays false, so the form still closes.
        /// </summary>
        private void frmWellaRio_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono raises FormClosing again from inside Application.Exit, so the rest runs once.
            if (_ClosingStarted) return;
            // Set before the save, so when the event is raised again the save is not run a second
            // time, even after a failure.
            _ClosingStarted = true;
            try
            {
                SaveResource();
                Application.Exit();
            }
            catch(Exception ex)
                    {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Program


        /// <summary>
        /// Adds a slave row to dgvSlaveList, up to GlobalData._NoofSlaves rows. At the limit a
        /// warning is shown and the buttons are refreshed. An empty grid gets its first row;
        /// otherwise AddAppendRows works from the current row with mode 2. Both limit branches test
        /// the same condition, so the row count alone decides.
        /// </summary>
        private void insertSlaveToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if(dgvSlaveList.Rows.Count>0)
            {
                // Example: with _NoofSlaves at 10, ten rows present refuse the insert and nine let
                // it go ahead.
                if (dgvSlaveList.Rows.Count >= GlobalData._NoofSlaves)
                {
                    MessageBox.Show("Option Not Available in Demo Version!..." + System.Environment.NewLine + "Operation Terminated, Can Search & Read Upto upto " + GlobalData._NoofSlaves + " Slaves !.. ", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    EnableDisableBtn();
                    return;
                }
            }else
            {
                if (dgvSlaveList.Rows.Count >= GlobalData._NoofSlaves)
                {
                    MessageBox.Show("Option Not Available in Demo Version!..." + System.Environment.NewLine + "Operation Terminated, Can Search & Read Upto upto " + GlobalData._NoofSlaves + " Slaves !.. ", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    EnableDisableBtn();
                    return;
                }
            }
        

            if (dgvSlaveList.Rows.Count <= 0)
            {
                // One row is added here before AddAppendRows is called with its index and mode 0.
                dgvSlaveList.Rows.Add(1);
                var BottomRowIndex =this.dgvSlaveList.Rows.Count - 1;
                AddAppendRows(BottomRowIndex, 0);

            }
            else
            {
                // Needs a current cell; its row index is where AddAppendRows works with mode 2.
                int RowCount = this.dgvSlaveList.CurrentCell.RowIndex;
                AddAppendRows(RowCount,2);
            }

                // Called after every change so the buttons follow the new row count.
                EnableDisableBtn();
        }

        /// <summary>
        /// Appends a slave at the end of the list under the same GlobalData._NoofSlaves limit, then
        /// moves the current cell to the new row so later menu actions, such as read or delete,
        /// apply to it.
        /// </summary>
        private void appendSlaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count >= GlobalData._NoofSlaves)
            {
                EnableDisableBtn();
                MessageBox.Show("Option Not Available in Demo Version!..." + System.Environment.NewLine + "Operation Terminated, Can Search & Read Upto upto " + GlobalData._NoofSlaves + " Slaves !.. ", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The count before the append is also the index of the row added at the end. Example:
            // with 3 rows the new row is index 3, and setting the current cell there throws unless
            // AddAppendRows added a row.
            int RowCount = dgvSlaveList.Rows.Count;
            AddAppendRows(RowCount, 1);
            dgvSlaveList.CurrentCell = this.dgvSlaveList.Rows[RowCount].Cells[0];
            EnableDisableBtn();



        }

        /// <summary>
        /// Deletes the row that holds the current cell; with no rows it only warns. The current
        /// cell must be set, because its row index is used directly.
        /// </summary>
        private void deleteSlaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Rows to Delete!..." + System.Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var RowCount = this.dgvSlaveList.CurrentCell.RowIndex;
            this.dgvSlaveList.Rows.RemoveAt(RowCount);
            EnableDisableBtn();

        }

        /// <summary>
        /// Reads the meter in the current row. Unless append mode is on, LoadSlaveListGrid1 runs
        /// first. The delays are parsed, the controls are disabled and the serial or TCP port is
        /// opened according to radioButton1. The read starts only when _PortError is 0. It runs
        /// through an async void wrapper, so this handler returns while the read still runs, and
        /// ReadSingleCommand re-enables the controls itself.
        /// </summary>
        private void readSlaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvSlaveList.Rows.Count <= 0)
                {
                    MessageBox.Show("No Slave's to Read!..." + System.Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (chkAppenddata.Checked == false)
                {
                    LoadSlaveListGrid1();
                }
              
                // Delays are milliseconds read from the text boxes. Non-numeric text throws
                // here, before the port is opened, and the catch shows the error.
                _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

                // Disabled before the port opens; the finally of ReadSingleCommand calls
                // EnableComponents to undo this.
                DisableComponents();
                if (radioButton1.Checked == true)
                    setSerialPort();
                else
                    setTCPPort(0, 0);


                // Checked after the port setup calls; any non-zero value skips the read.
                if (_PortError == 0)
                {
                    int _iindex = this.dgvSlaveList.CurrentCell.RowIndex;
                    SendReadSingleMBUSCommand(_iindex);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Fire-and-forget wrapper. ReadSingleCommand catches its own exceptions, which matters
        /// because an exception leaving an async void method is raised on the UI context.
        /// </summary>
        private async void SendReadSingleMBUSCommand(int _iindex)
        {
             await ReadSingleCommand(_iindex);
        }


        /// <summary>
        /// Reads every checked meter of the list in turn, the way ReadSingleCommand reads one: by
        /// its primary address when that is above 0 (SND_NKE, then REQ_UD2), else by its secondary
        /// ID (selection, then REQ_UD2 to FD). A meter that gives no E5 is tried again until the
        /// retry count is reached and then gets an error row. While polling, the port stays open
        /// and PollCompleted lets TimerPoll_Tick start the next cycle.
        /// </summary>
        private async Task ReadCommand()
        {
            try
            {
                pbX2.Text = "";
                pbX2.Visible = true;
                pbX2.Refresh();
                // _checkCount sets the bar maximum and the total in the progress text. The bar
                // advances once per checked row, including rows that are skipped below for having
                // no address.
                pbX2.Maximum = _checkCount;
                pbX2.Value = 0;
                _SecIDFinalLoop = false;

                System.Net.Sockets.NetworkStream stm = null;
                // One buffer is reused for every TCP read in the pass and is not cleared between
                // reads.
                byte[] ReadData = new byte[255];
                if (radioButton1.Checked == false)
                {
                    stm = MBUSTcpClient.GetStream();
                    // The TCP read timeout is the reply delay _WaitDelay1, so a read waits at most
                    // that many milliseconds after the fixed wait. Example: a _WaitDelay1 of 2000
                    // lets a read block for up to 2000 ms.
                    stm.ReadTimeout = _WaitDelay1;
                }

                int _lclCount = 0;
                for (int i = 0; i <= dgvSlaveList.RowCount - 1; i++)
                {
                    // Only rows whose check box in cell 0 holds True are read; unchecked cells and
                    // cells never set are skipped without being counted.
                    if (dgvSlaveList.Rows[i].Cells[0].Value == null || dgvSlaveList.Rows[i].Cells[0].Value.ToString() != "True")
                        continue;

                    _lclCount++;
                    pbX2.Text = "Reading " + _lclCount + " / " + _checkCount;
                    pbX2.Value = _lclCount;
                    string Location = Convert.ToString(dgvSlaveList.Rows[i].Cells[1].Value);
                    // Cells 2 and 3 hold the primary address and the secondary ID. A null or
                    // non-numeric cell throws, and the catch then ends the whole pass.
                    long _prAddress = Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString());
                    long _secID = Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString());
                    // A row with neither address is skipped, but it has already been counted in
                    // the progress bar.
                    if (_prAddress <= 0 && _secID <= 0)
                        continue;

                    // The primary address as at least two upper-case hex digits for the telegram
                    // builder. Example: 5 gives "05" and 250 gives "FA".
                    string _hh = string.Format("{0:X2}", _prAddress);
                    // Failed attempts for this meter; each meter starts again at zero.
                    byte _retry = 0;
                    while (true)
                    {
                        // Checked before every telegram: after StopPolling, a _retvalue of 1 ends
                        // the whole pass, and the finally still runs.
                        StopPolling();
                        if (_retvalue == 1) return;

                        if (_prAddress > 0)
                        {
                            _LogText = "Reading Primary Address Started.. " + _prAddress + Environment.NewLine;
                            AppendText(txtLog, _LogText, Color.DarkGreen);
                        }
                        // A primary address above 0 takes precedence. The secondary ID text from
                        // cell 3 is used only when the primary address is 0 or below.
                        byte[] data = _prAddress > 0 ? SerialPrimaryAddressTelegram(_hh, 1) : SerialSecondaryIdTelegram(dgvSlaveList.Rows[i].Cells[3].Value.ToString());
                        // On serial, rxBuff is not assigned in this method; the E5 test below
                        // reads whatever it holds after the _WaitDelay wait.
                        if (radioButton1.Checked)
                        {
                            ReadPort.Write(data, 0, data.Length);
                            await Task.Delay(_WaitDelay);
                        }
                        else
                        {
                            stm.Write(data, 0, data.Length);
                            await Task.Delay(_WaitDelay);
                            // The acknowledge read ends with the reply or after ReadTimeout; only
                            // its first byte counts.
                            await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                            // WhenAny does not rethrow the read task's exception, so a timed-out
                            // read still reaches this check and counts as no answer unless the
                            // first byte is E5.
                            rxBuff = ByteArrayToHexString(ReadData).Substring(0, 2);
                            if (rxBuff != "E5")
                                rxBuff = "";
                        }
                        _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                        AppendText(txtLog, _LogText, Color.DarkGreen);

                        // E5 is the M-Bus single-character acknowledge; the data request is sent
                        // only after it.
                        if (rxBuff.Trim() == "E5")
                        {
                            StopPolling();
                            if (_retvalue == 1) return;

                            // The second telegram is the data request to primary address _hh, or
                            // the request to the meter selected by the secondary telegram.
                            data = _prAddress > 0 ? SerialPrimaryAddressTelegram(_hh, 2) : SerialReadSelectedTelegram();
                            if (radioButton1.Checked)
                            {
                                ReadPort.Write(data, 0, data.Length);
                                await Task.Delay(_WaitDelay1);
                            }
                            else
                            {
                                stm.Write(data, 0, data.Length);
                                await Task.Delay(_WaitDelay1);
                                // This data read is synchronous. Unlike the acknowledge read, a
                                // timeout here throws IOException, which the catch reports and
                                // which ends the whole pass.
                                stm.Read(ReadData, 0, 255);
                                rxBuff = ByteArrayToHexString(ReadData);
                            }

                            // ParseMBUSData gets the whole buffer as hex; tempstring and the meter
                            // fields used below are read after this call.
                            ParseMBUSData(rxBuff);
                            _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                            AppendText(txtLog, _LogText, Color.DarkGreen);

                            // Appends a fixed M-Bus state entry of seven '^'-separated fields,
                            // carrying _ErrorCode, after the parsed values.
                            tempstring = tempstring + "Value " + _ErrorCode + "^Description M-Bus/State^Unit - ^Type -^Module -^St-No -^Tariff -";
                            string[] words = tempstring.Split('^');
                            // Each parameter spans seven fields, so the count is fields / 7, with
                            // any remainder dropped. Example: when tempstring was empty before the
                            // suffix, the split gives 7 fields, which is 1 parameter.
                            _noofparam = Convert.ToString(words.Length / 7);
                            FillSlaveListGrid1(Location, _priAddr, _secAddr, _man, _ver, _medium, Convert.ToInt32(_noofparam), storageNo, Tariff, DeviceUnit, tempstring);
                            // Leaves the retry loop and moves on to the next checked row.
                            break;
                        }

                        _LogText = "No answer from address " + (_prAddress > 0 ? _prAddress : _secID) + Environment.NewLine;
                        AppendText(txtLog, _LogText, Color.Red);
                        _retry++;
                        // Compared for equality with the retry box, which is parsed on each
                        // failure; a non-numeric entry throws here. Example: with 3 in the box,
                        // the meter is tried three times before its error row is written.
                        if (_retry == Convert.ToByte(cmbRetry.Text))
                        {
                            // The error row gets the texts of cells 2, 3 and 5, and the pass goes
                            // on to the next meter instead of stopping.
                            FillSlaveListGrid1Error(dgvSlaveList.Rows[i].Cells[2].Value.ToString(), dgvSlaveList.Rows[i].Cells[3].Value.ToString(), Convert.ToString(dgvSlaveList.Rows[i].Cells[5].Value));
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A stop by the user has already given btn6 back; any other failure is shown.
                if (btn6.Enabled)
                    MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                pbX2.Visible = false;
                // A poll keeps the port for its next cycle; a single read releases it.
                if (PollClicked)
                    PollCompleted = true;
                else
                    StopPortEndofLoop();
            }
        }

        /// <summary>
        /// Reads one row's meter with the same two-telegram exchange as ReadCommand. The while loop
        /// repeats only through continue after a missing acknowledge, and the final break leaves it
        /// after a data reply. After the loop a success message is shown, while reaching the retry
        /// limit writes an error row and returns without one. The finally closes the port with
        /// StopPortEndofLoop, marks the label completed and re-enables the controls, balancing
        /// DisableComponents in readSlaveToolStripMenuItem_Click.
        /// </summary>
        private async Task ReadSingleCommand(int _Rindex)
        {
            try
            {
                #region Read_Single_Command

                string Location;
                int _lclCount;


                pbX2.Text = "";
                pbX2.Visible = true;
                pbX2.Refresh();
                // The maximum is 1 because only one meter is read.
                pbX2.Maximum = 1;
                pbX2.Value = 0;
                _SecIDFinalLoop = false;

                System.Net.Sockets.NetworkStream stm = null;
                byte[] ReadData = new byte[255];

                if (radioButton1.Checked == false)
                {
                    stm = MBUSTcpClient.GetStream();
                    stm.ReadTimeout = _WaitDelay1;
                }
                byte _retry = 0;

                _lclCount = 1;
                // _poll is never cleared, so the loop ends only through the break below or a
                // return.
                bool _poll = true;

                while (_poll)
                {
                    {
                        // With a non-zero _PortError nothing is sent and the loop breaks at once.
                        if (_PortError == 0)
                        {
                            // An empty location cell gives an empty Location; a null cell throws
                            // and goes to the catch.
                            if (this.dgvSlaveList.Rows[_Rindex].Cells[1].Value.ToString() == "")
                                Location = "";
                            else
                                Location = this.dgvSlaveList.Rows[_Rindex].Cells[1].Value.ToString();


                            // A primary address above 0 chooses the primary path; otherwise the
                            // secondary ID is tried. A row with neither above 0 reaches the break
                            // at once, and no message follows.
                            if (Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString()) > 0)
                            {
                                pbX2.Text = "Reading Primary Address... " + this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString() + " ... ";
                                pbX2.Value = ++pbX2.Value;

                                _LogText = "Reading Primary Address Started.. " + Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString()) + Environment.NewLine;
                                AppendText(this.txtLog, _LogText, System.Drawing.Color.DarkGreen);

                                // The stop check runs before each telegram; a _retvalue of 1
                                // returns, and the finally still closes the port.
                                StopPolling();
                                if (_retvalue == 1) return;


                                // Lower-case hex is padded to two digits and then upper-cased
                                // where it is used, which gives the same result as the X2 format
                                // for addresses up to 255. Example: 10 gives "a", then "0a", then
                                // "0A" in the telegram.
                                string _hh = $"{Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString()):x}";
                                if (_hh.Length == 1)
                                    _hh = "0" + _hh;

                                // 10.5.13
                                byte[] data = SerialPrimaryAddressTelegram(_hh.ToUpper(), 1);
                                    if (radioButton1.Checked == true)
                                    {
                                        ReadPort.Write(data, 0, data.Length);
                                        await Task.Delay(_WaitDelay);


                                    }
                                    else
                                    {
                                        stm.Write(data, 0, data.Length);
                                        await Task.Delay(_WaitDelay);

                                        // The read runs on a worker task and is awaited; it ends
                                        // with the reply or after ReadTimeout.
                                        await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255))); //read E5

                                        rxBuff = ByteArrayToHexString(ReadData);
                                        // Only the first byte's two hex characters are kept;
                                        // anything other than E5 is blanked and counts as no
                                        // answer.
                                        rxBuff = rxBuff.Substring(0, 2);
                                        if (rxBuff != "E5")
                                            rxBuff = "";

                                    }

                                    _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                                    AppendText(this.txtLog, _LogText, System.Drawing.Color.DarkGreen);




                                    // An acknowledge leads to the data request. Without one, a
                                    // retry is counted and the loop may start over.
                                    if (rxBuff.Trim() == "E5")
                                    {
                                        StopPolling();
                                        if (_retvalue == 1) return;

                                        // 10.5.14
                                        data = SerialPrimaryAddressTelegram(_hh.ToUpper(), 2);

                                        if (radioButton1.Checked == true)
                                        {
                                            ReadPort.Write(data, 0, data.Length);
                                            await Task.Delay(_WaitDelay1);
                                        }
                                        else
                                        {

                                            stm.Write(data, 0, data.Length);
                                            await Task.Delay(_WaitDelay1);

                                            // A timeout on this synchronous read throws
                                            // IOException into the catch, so a missing data reply
                                            // is not retried.
                                            stm.Read(ReadData, 0, 255);
                                            rxBuff = ByteArrayToHexString(ReadData);
                                        }


                                        // The parsed reply feeds tempstring and the meter fields
                                        // that FillSlaveListGrid1 writes as a result row.
                                        ParseMBUSData(rxBuff);
                                        _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                                        AppendText(this.txtLog, _LogText, System.Drawing.Color.DarkGreen);

                                        tempstring = tempstring + "Value " + _ErrorCode + "^Description M-Bus/State^Unit - ^Type -^Module -^St-No -^Tariff -";


                                        string[] words = tempstring.Split('^');
                                        _noofparam = words.Length.ToString();
                                        // Seven fields make one parameter, with integer division.
                                        // Example: 14 fields give 2 parameters and 20 give 2.
                                        _noofparam = System.Convert.ToString(System.Convert.ToInt64(_noofparam) / 7);

                                        FillSlaveListGrid1(Location, _priAddr, _secAddr, _man, _ver, _medium, System.Convert.ToInt32(_noofparam), storageNo, Tariff, DeviceUnit, tempstring);
                                    }
                                    else
                                    {
                                        _LogText = "No answer from address " + Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString()) + Environment.NewLine;
                                        AppendText(this.txtLog, _LogText, System.Drawing.Color.Red);

                                        _retry = (byte)(_retry + 1);

                                        // Equality is used, so when the retry box holds 0 the
                                        // count has to wrap past 255 before it matches. When it
                                        // matches, an error row is written and the read ends
                                        // without the success message.
                                        if (_retry == Convert.ToByte(cmbRetry.Text))
                                        {
                                            FillSlaveListGrid1Error(this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString(), this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString(), this.dgvSlaveList.Rows[_Rindex].Cells[5].Value.ToString());
                                            return;
                                        }
                                        else
                                        {
                                            // Restarts the while loop: the row's cells are read
                                            // again, the bar is stepped again and the first
                                            // telegram is sent anew.
                                            continue;
                                        }
                                    }
                                }

                            else if (Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString()) > 0)
                            {

                                // Reached only when the primary address is 0 or below and the
                                // secondary ID in cell 3 is above 0.
                                pbX2.Text = "Reading Secondary ID " + this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString() + " ... ";
                                pbX2.Value = ++pbX2.Value;
                                // The same stop check as on the primary path; returning here still
                                // runs the finally.
                                StopPolling();
                                if (_retvalue == 1) return;


                                // 10.5.17
                                byte[] data = SerialSecondaryIdTelegram(this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString());

                                if (radioButton1.Checked == true)
                                {
                                    ReadPort.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay);
                                }
                                else
                                {
                                    stm.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay);
                                   
                                    // As on the primary path, a timed-out read is not rethrown by
                                    // WhenAny and only leaves the buffer to be checked.
                                    await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                                    rxBuff = ByteArrayToHexString(ReadData);
                                    // Only the first byte is examined here too.
                                    rxBuff = rxBuff.Substring(0, 2);
                                    if (rxBuff != "E5")
                                        rxBuff = "";

                                }
                                _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                                AppendText(this.txtLog, _LogText, System.Drawing.Color.DarkGreen);


                                if (rxBuff.Trim() == "E5")
                                {
                                    StopPolling();
                                    if (_retvalue == 1) return;

                                    // 10.5.18 Implicit 0xFFFD
                                    data = SerialReadSelectedTelegram();

                                    if (radioButton1.Checked == true)
                                    {
                                        ReadPort.Write(data, 0, data.Length);
                                        await Task.Delay(_WaitDelay1);
                                    }
                                    else
                                    {
                                        stm.Write(data, 0, data.Length);
                                        await Task.Delay(_WaitDelay1);
                                        // A timeout on this synchronous read throws IOException
                                        // into the catch, without a retry.
                                        stm.Read(ReadData, 0, 255);
                                        rxBuff = ByteArrayToHexString(ReadData);
                                    }


                                    ParseMBUSData(rxBuff);
                                    _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                                    AppendText(this.txtLog, _LogText, System.Drawing.Color.DarkGreen);

                                    tempstring = tempstring + "Value " + _ErrorCode + "^Description M-Bus/State^Unit - ^Type -^Module -^St-No -^Tariff -";



                                    string[] words = tempstring.Split('^');
                                    _noofparam = words.Length.ToString();
                                    _noofparam = System.Convert.ToString(System.Convert.ToInt64(_noofparam) / 7);

                                    FillSlaveListGrid1(Location, _priAddr, _secAddr, _man, _ver, _medium, System.Convert.ToInt32(_noofparam), storageNo, Tariff, DeviceUnit, tempstring);
                                }
                                else
                                {
                                    _LogText = "No answer from address " + Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString()) + Environment.NewLine;
                                    AppendText(this.txtLog, _LogText, System.Drawing.Color.Red);

                                    _retry = (byte)(_retry + 1);

                                    // The same equality test against the retry box as on the
                                    // primary path; when it matches, an error row is written and
                                    // the method returns without the success message.
                                    if (_retry == Convert.ToByte(cmbRetry.Text))
                                    {
                                        FillSlaveListGrid1Error(this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString(), this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString(), this.dgvSlaveList.Rows[_Rindex].Cells[5].Value.ToString());
                                        return;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                 }
                        }
                    }
                    // Reached after a successful data reply, or at once when _PortError is
                    // non-zero or when neither address is above 0.
                    break;
                }
                // The message picks its wording in the same order as the read, primary address
                // first and secondary ID second.
                if (Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString()) > 0)
                    MessageBox.Show("Reading Primary Address  " + this.dgvSlaveList.Rows[_Rindex].Cells[2].Value.ToString() + " Success .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Convert.ToInt64(this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString()) > 0)
                    MessageBox.Show("Reading Secondary ID  " + this.dgvSlaveList.Rows[_Rindex].Cells[3].Value.ToString() + " Success .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                #endregion
            }
            catch (Exception ex)
            {
                // A stop by the user has already given btn6 back; any other failure is shown.
                if (btn6.Enabled)
                    MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally runs on every exit, including the stop check and the retry limit, so
                // the port is closed and the controls come back in each case.
                pbX2.Visible = false;
                StopPortEndofLoop();
                lblSearching.Text = "Completed..";
                EnableComponents();
                
            }


        }


        /// <summary>
        /// Prepares an address write for the current row. The delays are parsed, the controls are
        /// disabled and the port is opened, and then the primary address from cell 2 is
        /// range-checked. Only addresses from 0 to 249 start the write; any other value closes the
        /// port and re-enables the controls.
        /// </summary>
        private void setPrAddrViaSecondaryIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Slave's to Set!..." + System.Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DisableComponents();
            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

            if (radioButton1.Checked == true)
                setSerialPort();
            else
                setTCPPort(0, 0);

         
            byte _prAddrSecID =1;

            int _Index;
            int _PrimaryAddress;
            int _SecondaryAddress;

            // The current cell's row selects the slave whose cells 2 and 3 are parsed below.
            _Index = Convert.ToInt32(this.dgvSlaveList.CurrentCell.RowIndex);

            _PrimaryAddress = Convert.ToInt32(this.dgvSlaveList.Rows[_Index].Cells[2].Value.ToString());
            _SecondaryAddress = Convert.ToInt32(this.dgvSlaveList.Rows[_Index].Cells[3].Value.ToString());

            if (_PortError == 0)
            {
                // Example: 0 and 249 start the write, while 250 is refused.
                if (_PrimaryAddress >= 0 && _PrimaryAddress < 250)
                    SendWriteSingleMBUSCommand(_prAddrSecID, _Index);
                else
                {
                    // On refusal, the port opened above is closed and the controls are given back,
                    // because no write will do it.
                    MessageBox.Show("Primary Address must be Between 0 to 250..." + System.Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    StopPortEndofLoop();
                    EnableComponents();
                    return;
                }
            }
        }


        /// <summary>
        /// Fire-and-forget wrapper: the menu handler returns before WriteSingleCommand finishes.
        /// </summary>
        private async void SendWriteSingleMBUSCommand(byte _prAddrSecID, int _Index)
        {
                await WriteSingleCommand(_prAddrSecID, _Index);
        }
        #endregion
    }
}

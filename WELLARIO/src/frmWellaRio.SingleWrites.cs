/*
 * Sends configuration commands and raw hex telegrams to M-Bus slaves over either a serial port or
 * a TCP stream, chosen by radioButton1, and logs each exchange in colored text boxes. The
 * right-click handlers check that the slave grid has rows, disable controls, read both wait
 * delays, open the chosen port, and pass a mode number with the current row to
 * SendWriteSingleMBUSCommand. WriteSingleCommand runs modes 1 to 4 as telegram exchanges, treats
 * an E5 reply byte as acknowledgement and retries up to the count in cmbRetry. The three send
 * buttons strip spaces from a hex telegram and route it through SendRawTelegramBUS to
 * SendRawTelegram, which writes Tx and Rx lines to txtLog1. These paths share the fields
 * _WaitDelay, _WaitDelay1, rxBuff, _LogText and _PortError, so the delays and port must be set up
 * before any send. The export handlers save either log as a text file headed with the assembly
 * version and port details.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace WELLARIO

{
    public partial class frmWellaRio : Form
    {
        /// <summary>
        /// Copies the selected part of txtLog to the clipboard; with no selection, nothing is
        /// copied.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty string, so this check keeps an empty selection
            // from throwing.
            if (txtLog.SelectedText != "")
            {
                Clipboard.SetText(txtLog.SelectedText);
            }
        }

        /// <summary>
        /// Empties txtLog; the raw telegram log in txtLog1 is cleared by a separate handler.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            txtLog.Text = "";
        }
        #region Slave right Click Funcitons
        /// <summary>
        /// Runs one configuration command for the slave in grid row _index1, where mode 1 writes
        /// its primary address, 2 its secondary ID, 3 an application reset to its primary address,
        /// and 4 the same reset to address FF. Each pass of the loop sends the mode's whole
        /// telegram sequence; a missing E5 either restarts the sequence or ends it at the retry
        /// limit. The outcome is kept in _E5 and shown in one message box after the loop. Column 2
        /// of the row holds the primary address, column 3 the secondary ID and column 7 the medium.
        /// </summary>
        private async Task WriteSingleCommand(byte _prAddrSecID1, int _index1)
        {
            try
            {
                // Counts failed attempts across loop passes. It is compared for equality with
                // cmbRetry, so with "3" the first two failures restart the loop and the third ends
                // it, giving at most three attempts.
                byte _retry = 0;
                int _lclCount = 0;
                pbX2.Text = "";
                pbX2.Visible = true;
                pbX2.Refresh();
                pbX2.Maximum = 0;
                pbX2.Value = 0;
                bool _E5 = false;
                _SecIDFinalLoop = false;
                Stream stm = null;
                // One receive buffer is reused for every TCP read in this command; only its first
                // byte is inspected after each read.
                byte[] ReadData = new byte[255];
                // The TCP stream is only fetched when the serial option is off, and its read
                // timeout is the longer-phase delay _WaitDelay1, so a silent slave makes stm.Read
                // throw instead of blocking.
                if (!radioButton1.Checked)
                {

                    stm = MBUSTcpClient.GetStream();
                    stm.ReadTimeout = _WaitDelay1;
                } 
                _lclCount++;
                // The progress label names the value being written, taken from the secondary ID
                // column for mode 2 and the primary address column otherwise.
                if (_prAddrSecID1 == 2)
                    pbX2.Text = "Writing Secondary ID  " + dgvSlaveList.Rows[_index1].Cells[3].Value.ToString() + " ... ";
                else if (_prAddrSecID1 == 1)
                    pbX2.Text = "Writing Primary Addr. " + dgvSlaveList.Rows[_index1].Cells[2].Value.ToString() + " ... ";
                else if (_prAddrSecID1 == 3)
                    pbX2.Text = "App Reset for Primary Addr. " + dgvSlaveList.Rows[_index1].Cells[2].Value.ToString() + " ... ";
                pbX2.Value += 1;
                // Each retry reaches the top of this loop through continue, so the full telegram
                // sequence, including StopPolling, is sent again. Any path that does not continue
                // reaches the break at the bottom after one pass.
                while (true)
                {
                    // With a nonzero _PortError the loop body is skipped, _E5 stays false and the
                    // failure message for the mode is shown.
                    if (_PortError == 0)
                    {
                        if (_prAddrSecID1 == 2)
                        {
                            // A secondary ID of zero or less is refused before anything is sent. A
                            // cell that is not a number makes Convert.ToInt64 throw, and the catch
                            // shows that error.
                            if (Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString()) > 0)
                            {
                                _LogText = "Setting the Secondary ID.... " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString()) +
                                Environment.NewLine;
                                AppendText(txtLog, _LogText, Color.DarkGreen);

                                // A _retvalue of 1 after StopPolling returns at once; the finally
                                // block still hides the progress bar and stops the port, but no
                                // result message is shown.
                                StopPolling();
                                if (_retvalue == 1)
                                    return;
                                // The primary address becomes two uppercase hex digits for the
                                // telegram builders: 5 formats as "5", is padded to "05"; 250
                                // formats as "fa" and is uppercased to "FA".
                                string _hh = string.Format("{0:x}", Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()));

                                if (_hh.Length == 1)
                                    _hh = "0" + _hh;
                                // The first telegram is built from the primary address; only once
                                // it gets a reply is the secondary ID telegram sent.
                                byte[] data = SerialPrimaryAddressTelegram(_hh.ToUpper(), 2);
                                // The serial path writes and waits without reading here, so rxBuff
                                // is not set on this branch. The TCP path reads right after the
                                // wait.
                                if (radioButton1.Checked)
                                {
                                    ReadPort.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay1);
                                }
                                else
                                {
                                    stm.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay);
                                    stm.Read(ReadData, 0, 255);
                                    rxBuff = ByteArrayToHexString(ReadData);
                                    // Only the first two characters of the hex text are kept and
                                    // later compared with E5, so one reply byte decides the
                                    // outcome.
                                    rxBuff = rxBuff.Substring(0, 2);

                                }
                                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.DarkGreen);

                                // With an empty rxBuff the write is never attempted: the block is
                                // skipped, the loop breaks and _E5 remains false, without a retry.
                                if (rxBuff != "")
                                {
                                    ParseMBUSData(rxBuff);

                                StopPolling();
                                if (_retvalue == 1)
                                    return;

                                // The medium is the text before the first '/' in column 7, padded
                                // to two characters: "7" becomes "07" and an empty cell becomes
                                // "00". Longer text is passed on unchanged.
                                string[] words = (dgvSlaveList.Rows[_index1].Cells[7].Value.ToString().Split('/'));
                                _mediumforWrite = words[0];
                                if (_mediumforWrite.Length == 1)
                                    _mediumforWrite = "0" + _mediumforWrite;
                                else if (_mediumforWrite == "")
                                    _mediumforWrite = "00";

                                // The secondary ID telegram carries the ID as the cell text, the
                                // padded medium and the uppercase primary address.
                                data = WriteSecondaryIDTelegram(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString(), _mediumforWrite, _hh.ToUpper());
                                if (radioButton1.Checked)
                                {
                                    ReadPort.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay);
                                }
                                else
                                {
                                    stm.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay);
                                    stm.Read(ReadData, 0, 255);
                                    rxBuff = ByteArrayToHexString(ReadData);
                                    rxBuff = rxBuff.Substring(0, 2);

                                }
                                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                // Trim removes spacing around the two characters before the
                                // comparison; any other reply counts as a failed attempt.
                                if (rxBuff.Trim() == "E5")
                                {
                                    _LogText = "***ACK Telegram received Sucessfully... " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString()) +
                                    Environment.NewLine;

                                        AppendText(txtLog, _LogText, Color.DarkGreen);

                                        _E5 = true;
                                    }
                                    else
                                    {
                                        _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString()) +
                                        Environment.NewLine;

                                        AppendText(txtLog, _LogText, Color.Red);
                                        _retry += 1;
                                        // cmbRetry text outside 0 to 255 or not numeric makes
                                        // Convert.ToByte throw, ending the command in the catch
                                        // with an error message.
                                        if (_retry == Convert.ToByte(cmbRetry.Text))
                                        {
                                            _E5 = false;
                                        }
                                        else
                                        {
                                            // Restarts the while loop, resending the primary
                                            // address telegram before the secondary ID telegram.
                                            continue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                _LogText = "Secondary ID is Not Valid Terminating Process and Moving to Next.... " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString()) + Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                // A refused secondary ID leaves the loop at once with _E5 false,
                                // so the failure message follows.
                                break;
                            }

                        }
                        else if (_prAddrSecID1 == 1)
                        {
                            // Mode 1 also requires a positive secondary ID, because the slave is
                            // first selected by that ID before its new primary address is written.
                            if (Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString()) > 0)
                            {
                                _LogText = "Setting the Primary Address.." + Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.DarkGreen);

                                StopPolling();
                                if (_retvalue == 1)
                                    return;
                                // Selects the slave by its secondary ID; the new primary address
                                // is only written if this gets an E5 reply.
                                byte[] data = SerialSecondaryIdTelegram(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString());
                                if (radioButton1.Checked)
                                {
                                    ReadPort.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay);
                                }
                                else
                                {
                                    stm.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay);
                                    stm.Read(ReadData, 0, 255);
                                    rxBuff = ByteArrayToHexString(ReadData);
                                    rxBuff = rxBuff.Substring(0, 2);

                                }
                                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                // _E5 is reset on each pass so an earlier pass cannot leave a
                                // success behind when this attempt fails.
                                _E5 = false;
                                if (rxBuff.Trim() == "E5")
                                {

                                StopPolling();
                                if (_retvalue == 1)
                                    return;
                                // The new primary address from column 2 is formatted to two
                                // uppercase hex digits, as in mode 2.
                                string _hh = string.Format("{0:x}", Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()));

                                    if (_hh.Length == 1)
                                        _hh = "0" + _hh;
                                    data = WritePrAddrTelegram(_hh.ToUpper());
                                    if (radioButton1.Checked)
                                    {
                                        ReadPort.Write(data, 0, data.Length);
                                        await Task.Delay(_WaitDelay);
                                    }
                                    else
                                    {
                                        stm.Write(data, 0, data.Length);
                                        await Task.Delay(_WaitDelay);
                                        stm.Read(ReadData, 0, 255);
                                        rxBuff = ByteArrayToHexString(ReadData);
                                        rxBuff = rxBuff.Substring(0, 2);
                                    }
                                    _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                    if (rxBuff.Trim() == "E5")
                                    {
                                        _LogText = "***Primary Address Set Sucessfully... " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()) +
                                        Environment.NewLine;

                                        AppendText(txtLog, _LogText, Color.DarkGreen);

                                        _E5 = true;
                                    }
                                    else
                                    {
                                        _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()) +
                                        Environment.NewLine;

                                        AppendText(txtLog, _LogText, Color.Red);
                                        _retry += 1;
                                        // At the retry limit the empty block falls through to the
                                        // loop's closing break, leaving _E5 false.
                                        if (_retry == Convert.ToByte(cmbRetry.Text))
                                        {
                                        }
                                        else
                                        {
                                            continue;
                                        }

                                    }
                                }
                                else
                                {
                                    // This branch counts a missing acknowledgement of the
                                    // selection step; the log names the primary address column
                                    // even though selection used the secondary ID.
                                    _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()) +
                                    Environment.NewLine;

                                    AppendText(txtLog, _LogText, Color.Red);
                                    _retry += 1;
                                    if (_retry == Convert.ToByte(cmbRetry.Text))
                                    {
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                _LogText = "Secondary ID is Not Valid Terminating Process and Moving to Next.... " +
                                    Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[3].Value.ToString()) + Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                // As in mode 2, a non-positive secondary ID ends the loop without
                                // sending anything.
                                break;
                            }
                        }
                        else if ((_prAddrSecID1 == 3) || (_prAddrSecID1 == 4))
                        {
                            _LogText = "Appl. Reset to Primary address!.." + Environment.NewLine;

                            AppendText(txtLog, _LogText, Color.DarkGreen);

                            StopPolling();
                            if (_retvalue == 1)
                                return;
                            // Mode 4 keeps FF as the target address; only mode 3 replaces it with
                            // the row's primary address.
                            string _hh = "FF";

                            if (_prAddrSecID1 == 3)
                                _hh = string.Format("{0:x}", Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()));

                            if (_hh.Length == 1)
                                _hh = "0" + _hh;
                            // Both paths wait _WaitDelay1 after this telegram rather than
                            // _WaitDelay.
                            byte[] data = WriteAppPrAddrresetTelegram(_hh.ToUpper());
                            if (radioButton1.Checked)
                            {
                                ReadPort.Write(data, 0, data.Length);
                                await Task.Delay(_WaitDelay1);
                            }
                            else
                            {
                                stm.Write(data, 0, data.Length);
                                await Task.Delay(_WaitDelay1);
                                stm.Read(ReadData, 0, 255);
                                rxBuff = ByteArrayToHexString(ReadData);
                                rxBuff = rxBuff.Substring(0, 2);
                            }
                            _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                            AppendText(txtLog, _LogText, Color.DarkGreen);
                            _E5 = false;
                            // An E5 reply is followed by another StopPolling check before success
                            // is logged, so a _retvalue of 1 here returns with no message.
                            if (rxBuff.Trim() == "E5")
                            {
                                StopPolling();
                                if (_retvalue == 1)
                                    return;
                                _LogText = "***App Primary Address Reset Sucessfully... " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()) +
                                    Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.DarkGreen);

                                _E5 = true;
                            }
                            else
                            {
                                _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[_index1].Cells[2].Value.ToString()) +
                                Environment.NewLine;

                                AppendText(txtLog, _LogText, Color.Red);
                                _retry += 1;
                                if (_retry == Convert.ToByte(cmbRetry.Text))
                                {
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // Mode 4 leaves the loop here on success or at the retry limit; mode 3
                            // reaches the shared break after the if chain.
                            if (_prAddrSecID1 == 4)
                            {
                                break;
                            }
                        }
                    }
                    break;
                }

                // The result message uses _E5 alone; mode 1 and mode 2 show the slave's value from
                // the column they wrote.
                if (_prAddrSecID1 == 2)
                {
                    if (!_E5)
                        MessageBox.Show("Secondary ID Set Failed for " + dgvSlaveList.Rows[_index1].Cells[3].Value.ToString() +
                            " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show("Secondary ID ACK Telegram Received Sucessfully for " + dgvSlaveList.Rows[_index1].Cells[3].Value.ToString() +
                            " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (_prAddrSecID1 == 1)
                {
                    if (!_E5)
                        MessageBox.Show("Primary Address Set Failed for " + dgvSlaveList.Rows[_index1].Cells[2].Value.ToString() +
                            " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show("Primary Address Set Sucessfully for " + dgvSlaveList.Rows[_index1].Cells[2].Value.ToString() +
                            " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (_prAddrSecID1 == 3)
                {
                    if (!_E5)
                        MessageBox.Show("App reset for Pr.Addr Failed for " + dgvSlaveList.Rows[_index1].Cells[2].Value.ToString() +
                            " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show("App reset for Pr.Addr Done Sucessfully for " + dgvSlaveList.Rows[_index1].Cells[2].Value.ToString() +
                            " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (_prAddrSecID1 == 4)
                {
                    // Both outcomes of mode 4 tell the user to check the monitor log, since the
                    // reset may go unacknowledged.
                    if (!_E5)
                        MessageBox.Show("App reset for ALL Pr.Addr Failed.." + Environment.NewLine +
                            "If Rx: Not Recd. in monitor Log Page Contact Manufacture...!", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show("App reset for ALL Pr.Addr Done.." + Environment.NewLine +
                            "If Rx: Not Recd. in monitor Log Page Contact Manufacture...!", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

        }
            catch (Exception ex)
            {
                // The broadcast of mode 4 gets no reply, so its read timing out still shows the
                // "Done" message. An exception in the other modes is shown as the error it is.
                if (_prAddrSecID1 == 4)
                    MessageBox.Show("App reset for ALL Pr.Addr Done.." + Environment.NewLine +
                        "If Rx: Not Recd. in monitor Log Page Contact Manufacture...!", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, including the early returns after StopPolling and the
                // exceptions from timed-out reads.
                pbX2.Visible = false;
                StopPortEndofLoop();
            }
        }
        /// <summary>
        /// Starts mode 2 for the slave in the grid's current row. It reads both delays and opens
        /// the port before the mode number is handed on.
        /// </summary>
        private void setSecondaryIDViaPrimaryAddressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(dgvSlaveList.Rows.Count > 0))
            {
                MessageBox.Show("No Slave's to Set!..." + Environment.NewLine +
                    "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Controls are disabled before the delays are parsed; text that is not a whole number
            // makes Convert.ToInt32 throw, and this handler has no catch of its own.
            DisableComponents();
            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
            if (radioButton1.Checked)
                setSerialPort();
            else
                setTCPPort(0, 0);
            byte _prAddrSecID1 = 2;
            int _index1 = dgvSlaveList.CurrentCell.RowIndex;
            // _PortError is checked after port setup, so a nonzero value at that point means no
            // command is sent.
            if (_PortError == 0)
                SendWriteSingleMBUSCommand(_prAddrSecID1, _index1);
            return;
        }

        /// <summary>
        /// Starts mode 3, an application reset to the primary address of the current grid row, with
        /// the same checks and port setup as the secondary ID handler.
        /// </summary>
        private void appResetToPrimaryAddrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(dgvSlaveList.Rows.Count > 0))
            {
                MessageBox.Show("No Slave's Selected for Reset!..." + Environment.NewLine +
                    "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DisableComponents();
            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
            if (radioButton1.Checked)
                setSerialPort();
            else
                setTCPPort(0, 0);
            byte _prAddrSecID1 = 3;
            int _index1 = dgvSlaveList.CurrentCell.RowIndex;
            if (_PortError == 0)
                SendWriteSingleMBUSCommand(_prAddrSecID1, _index1);
            return;
        }

        /// <summary>
        /// Starts mode 4, the application reset sent to address FF. A row index is still passed,
        /// though the telegram for this mode uses no grid value.
        /// </summary>
        private void appResetToAllAddrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(dgvSlaveList.Rows.Count > 0))
            {
                MessageBox.Show("No Slave's Selected for Reset!..." + Environment.NewLine +
                    "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DisableComponents();
            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
            if (radioButton1.Checked)
                setSerialPort();
            else
                setTCPPort(0, 0);
            byte _prAddrSecID1 = 4;
            int _index1 = dgvSlaveList.CurrentCell.RowIndex;
            if (_PortError == 0)
                SendWriteSingleMBUSCommand(_prAddrSecID1, _index1);
            return;
        }
        #endregion
        /// <summary>
        /// Sends the hex telegram typed in txtTelegram1 and logs the exchange in txtLog1.
        /// </summary>
        private void btnSend1_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtTelegram1.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine +
                  "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram1.Focus();
                    return;
                }
                // An enabled btn6 is taken as a sign that polling is running, so sending is
                // refused while it is enabled.
                if (btn6.Enabled)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine +
                  "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);
                _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
                // Spaces are removed before the hex is converted, so "68 03 03" is sent as
                // "680303".
                string _telegram = txtTelegram1.Text.Replace(" ", string.Empty);
                txtTelegram1.Focus();
                // SendRawTelegramBUS is not awaited, so this handler returns at once; failures
                // during the send are handled in SendRawTelegram, while this catch covers port
                // setup and delay parsing.
                if (_PortError == 0)
                    SendRawTelegramBUS(_telegram, 1);
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets synchronous click handlers start the awaited send without awaiting it themselves.
        /// </summary>
        private async void SendRawTelegramBUS(string _telgram, byte btnstatus)
        {
            await SendRawTelegram(_telgram, btnstatus);
        }
        /// <summary>
        /// Writes one raw telegram and logs the reply in txtLog1. Controls are disabled for the
        /// exchange and re-enabled in finally, which also stops the port whether or not the send
        /// succeeds.
        /// </summary>
        private async Task SendRawTelegram(string _telgram1, byte _btnstatus)
        {
            try
            {
                DisableComponents();
                
                
                // The serial path writes and waits without reading here; ParseMBUSData then gets
                // whatever rxBuff holds once the wait ends.
                if (radioButton1.Checked)
                {

                byte[] data = SerialRawTelegram(_telgram1);
                ReadPort.Write(data, 0, data.Length);
                await Task.Delay(_WaitDelay1);
                }
                else
                { 
                    byte[] ReadData = new byte[255];
                    Stream stm = MBUSTcpClient.GetStream();
                    
                    stm.ReadTimeout = _WaitDelay1;
                    byte[] data = SerialRawTelegram(_telgram1);
                    stm.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay1);
                    // Unlike WriteSingleCommand, the TCP reply is logged whole in hex, not just the
                    // first byte; only the bytes received are kept, three characters each.
                    int _count = stm.Read(ReadData, 0, 255);
                   rxBuff = ByteArrayToHexString(ReadData).Substring(0, 3 * _count);

                }
                
                
                // Parsing runs before the Rx line is written, so the parsed output comes ahead of
                // the raw reply in the log.
                ParseMBUSData(rxBuff);

                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                AppendText(txtLog1, _LogText, Color.DarkGreen);
            }
            catch (Exception ex)
            {
                // On any failure, an empty Rx line is still logged so each Tx line in the log gets
                // a matching Rx line, followed by the error.
                rxBuff = "";
                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                AppendText(txtLog1, _LogText, Color.DarkGreen);
                AppendText(txtLog1, ex.Message + Environment.NewLine, Color.Red);
            }
            finally
            {
                pbX2.Visible = false;
                StopPortEndofLoop();
                EnableComponents();

            }
        }
        /// <summary>
        /// Converts the hex text to bytes and logs a blue Tx line stamped with the current time,
        /// which the Rx line written later pairs with.
        /// </summary>
        private byte[] SerialRawTelegram(string _telegram)
        {
            byte[] data = new byte[255];
            // rxBuff is cleared before the telegram is written, so this exchange starts with an
            // empty reply buffer.
            rxBuff = "";
            data = HexStringToByteArray(_telegram);

            _LogText = "Tx-Buffer : " + _telegram + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;

            AppendText(txtLog1, _LogText, Color.Blue);
            return data;
        }

        /// <summary>
        /// Copies the selected text of the telegram log txtLog1; the empty check keeps
        /// Clipboard.SetText from getting an empty string.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (txtLog1.SelectedText != "")
            {
                Clipboard.SetText(txtLog1.SelectedText);
            }
        }

        /// <summary>
        /// Empties the telegram log txtLog1, independently of txtLog.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            txtLog1.Text = "";
        }

        /// <summary>
        /// Works like btnSend1_Click but sends the telegram from txtTelegram2 and passes 2 as the
        /// button number.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtTelegram2.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine +
                  "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram2.Focus();
                    return;
                }
                if (btn6.Enabled)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine +
                  "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);
                _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
                string _telegram = txtTelegram2.Text.Replace(" ", string.Empty);
                txtTelegram2.Focus();
                if (_PortError == 0)
                    SendRawTelegramBUS(_telegram, 2);
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Works like btnSend1_Click but sends the telegram from txtTelegram3 and passes 3 as the
        /// button number.
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtTelegram3.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine +
                  "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram3.Focus();
                    return;
                }
                if (btn6.Enabled)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine +
                  "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);
                _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
                string _telegram = txtTelegram3.Text.Replace(" ", string.Empty);
                txtTelegram3.Focus();
                if (_PortError == 0)
                    SendRawTelegramBUS(_telegram,3);
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves txtLog as a text file after a save dialog, then offers to open it.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (txtLog.Text == "")
            {
                MessageBox.Show("No Log Found to Export!...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The suggested name uses a 12-hour hh with no AM or PM marker, so 14:05:09 becomes
            // "020509".
            saveFileDialog1.FileName = "MBus Reader Log " + (DateTime.Now).ToString("dd-MM-yyyy hhmmss");
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A RichTextBox splits the log into lines and joins them again when writing, so
                // the header can be attached to the first line.
                RichTextBox rtb1 = new RichTextBox();

                rtb1.Text = txtLog.Text;

                // The header holds the executing assembly's version, the current time and the port
                // details label, followed by a blank line.
                string ExportRtfText = "Saved From MBus Reader Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "        " + DateTime.Now.ToString() + Environment.NewLine + lblPortDetails1.Text + Environment.NewLine + Environment.NewLine;
                string[] lines1 = rtb1.Lines;
                // The header is put before the first log line. It contains line breaks, so it
                // occupies several lines in the saved file.
                lines1[0] = ExportRtfText + lines1[0];
                rtb1.Lines = lines1;

                // File.WriteAllText replaces any existing file of that name with the plain text of
                // the log.
                File.WriteAllText(saveFileDialog1.FileName, rtb1.Text);


                MessageBox.Show("Log Exported Successfully!...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                if (MessageBox.Show("Do you want to Open the Exported .txt File now ?  ", ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;


                // Process.Start gets the saved path, so the file is opened by whatever program
                // that path resolves to.
                Process.Start(saveFileDialog1.FileName);


            }

        }

        /// <summary>
        /// Saves the telegram log txtLog1 in the same way as the txtLog export, with the same
        /// header.
        /// </summary>
        private void exportToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (txtLog1.Text == "")
            {
                MessageBox.Show("No Telegram Found to Export!...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Unlike the txtLog export, this one is refused while btn6 is enabled.
            if (btn6.Enabled)
            {
                MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine +
              "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            saveFileDialog2.FileName = "MBus Reader Telegram " + (DateTime.Now).ToString("dd-MM-yyyy hhmmss");
            if (saveFileDialog2.ShowDialog() == DialogResult.OK)
            {
                RichTextBox rtb1 = new RichTextBox();

                rtb1.Text = txtLog1.Text;

                string ExportRtfText = "Saved From MBus Reader Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "        " + DateTime.Now.ToString() + Environment.NewLine + lblPortDetails1.Text + Environment.NewLine + Environment.NewLine;
                string[] lines1 = rtb1.Lines;
                lines1[0] = ExportRtfText + lines1[0];
                rtb1.Lines = lines1;
                File.WriteAllText(saveFileDialog2.FileName, rtb1.Text);


                MessageBox.Show("Telegram Exported Successfully!...", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                if (MessageBox.Show("Do you want to Open the Exported .txt File now ?  ", ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;


                Process.Start(saveFileDialog2.FileName);
            }

        }

        private void panel8_Paint(object sender, PaintEventArgs e)
        {

        }


        /// <summary>
        /// Lets synchronous code start CommStop without awaiting it, in the same way
        /// SendRawTelegramBUS starts a send.
        /// </summary>
        private async void CommStopBus()
        {
            await CommStop();
        }

        

    }
}

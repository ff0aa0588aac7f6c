/*
 * Runs batch M-Bus write and reset jobs over the meters ticked in dgvSlaveList, reads one meter at
 * primary address 0, and clears, shows full screen or exports the readings grid dgvSlaveList1 as
 * CSV. Each write button checks the grid, disables the UI, parses the two delays, opens the serial
 * port or TCP client, and, only if _PortError stays 0, starts WriteCommand with a mode byte: 1
 * primary address, 2 secondary ID, 3 application reset of ticked meters, 4 one broadcast reset.
 * WriteCommand sends a telegram per row, waits, takes the reply from rxBuff, treats E5 as
 * acknowledgement and retries up to the cmbRetry count. After each exchange it calls StopPolling,
 * and a _retvalue of 1 ends the batch. Every worker releases the port through StopPortEndofLoop in
 * its finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.IO.Ports;

namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
        
        /// <summary>
        /// Starts the primary address batch (mode 1). It refuses an empty grid, and a grid with no
        /// ticked row as counted by FindCheckCount into _checkCount, before anything is disabled or
        /// opened.
        /// </summary>
        private void buttonItem6_Click(object sender, EventArgs e)
        {
            //Set PR - ADDR of ALL the selected Meter in the Grid
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Slave's to Set!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            else
            {
                //Check Count ...
                FindCheckCount();

                //See if at least one Slave is Selected...
                if (_checkCount <= 0)
                {
                    MessageBox.Show("No Slave's Selected for Setting Secondary ID, Check and Select Slaves !..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // The UI is disabled before the port is set up, so a second batch cannot be started
            // while this one runs.
            DisableComponents();

            // Both delays are in milliseconds, as Task.Delay and ReadTimeout take them.
            // _WaitDelay1 is also used later as the TCP read timeout. A non-numeric entry makes
            // Convert.ToInt32 throw here.
            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

            //Set the Serial or TCP Port accordingly
            if (radioButton1.Checked == true)
                setSerialPort();
            else
                setTCPPort(0, 0);

            // setSerialPort or setTCPPort reports failure through _PortError. Only a value of 0
            // lets the batch start.
            if (_PortError == 0)
                SendWriteMBUSCommand(1);
        }


        /// <summary>
        /// An async void wrapper lets the click handler start the worker without awaiting it. The
        /// handler returns at the first await inside WriteCommand that does not finish at once.
        /// WriteCommand catches its own exceptions.
        /// </summary>
        private async void SendWriteMBUSCommand(byte _prAddrSecID)
        {
            await WriteCommand(_prAddrSecID);
        }



        /// <summary>
        /// For Send MBUS Command... is an Async fn..
        /// </summary>
        private async Task WriteCommand(byte _prAddrSecID1)
        {
            // Any exception ends the whole batch; the catch shows it unless the user stopped the
            // batch. The port is still released in the finally block.
            try
            {
                // _retry counts failed attempts for the current row and is reset for each row.
                // _resetAllDone lets mode 4 leave the row loop after its single telegram.
                // _lclCount counts the rows taken, whatever their outcome, and feeds the "n /
                // _checkCount" texts.
                byte _retry = 0;
                bool _resetAllDone = false;
                int _lclCount = 0;
                //Make Progress bar Visible...
                pbX2.Text = "";
                pbX2.Visible = true;
                pbX2.Refresh();

                pbX2.Maximum = _checkCount;
                pbX2.Value = 0;
                _SecIDFinalLoop = false;

                // stm stays null on serial. Only the TCP branches use it.
                Stream stm = null;

                // A single 255-byte buffer is reused for every reply and is never cleared. Bytes
                // past a short reply are left over from earlier reads, which is why most branches
                // keep only the first two hex characters.
                Byte[] ReadData = new Byte[255];

                //If LAN Port then ....
                if (radioButton1.Checked == false)
                {
                    // The stream comes from the client that setTCPPort has connected. With
                    // ReadTimeout set to _WaitDelay1 ms, a Read that gets nothing throws an
                    // IOException, and the catch below then ends the whole batch.
                    stm = MBUSTcpClient.GetStream();
                    stm.ReadTimeout = _WaitDelay1;
                }
                

                // Every grid row is visited. Column 0 holds the tick box, and a row counts only
                // when its value text is "True".
                for (int i = 0; i <= dgvSlaveList.RowCount - 1; i++)
                {

                    // Mode 4 is a broadcast and takes the first row whether it is checked or not.
                    if (dgvSlaveList.Rows[i].Cells[0].Value != null || _prAddrSecID1 == 4)
                        if (_prAddrSecID1 == 4 || dgvSlaveList.Rows[i].Cells[0].Value.ToString() == "True")
                        {
                            // These counters are updated before the retry loop, so a row that is
                            // retried still counts once.
                            _lclCount += 1;
                            _retry = 0;
                            // Mode 4 sets no text, so the bar keeps the empty text set at the
                            // start.
                            if (_prAddrSecID1 == 2)
                                pbX2.Text = "Writing Secondary ID... " + _lclCount + " / " + _checkCount + " ... ";
                            else if (_prAddrSecID1 == 1)
                                pbX2.Text = "Writing Primary Addr... " + _lclCount + " / " + _checkCount + " ... ";
                            else if (_prAddrSecID1 == 3)
                                pbX2.Text = "App Reset for Primary Addr... " + _lclCount + " / " + _checkCount + " ... ";

                            pbX2.Value += 1;

                            while (true)
                            {
                                // A nonzero _PortError skips every send and drops straight to the
                                // final break, so the row is given up without a retry.
                                if (_PortError == 0)
                                {
                                    //Writing Second ID...
                                    if (_prAddrSecID1 == 2)
                                    {
                                        // Column 3 holds the new secondary ID. A value of zero or
                                        // below is only logged, and the row ends without a
                                        // telegram. A non-numeric cell throws and ends the batch.
                                        if (Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString()) <= 0)
                                        {
                                            _LogText = "Secondary ID is Not Valid Terminating Process and Moving to Next.... " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString()) + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                        }
                                        else
                                        {
                                            _LogText = "Setting the Secondary ID.... " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString()) + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                            // This StopPolling and _retvalue check comes before
                                            // every send. Returning from inside the try skips the
                                            // completion message, but the finally block still
                                            // releases the port.
                                            StopPolling();

                                            if (_retvalue == 1)
                                                return;

                                            //Send +INIT at _PrimaryID Address
                                            //Convert the 10 or 4 digit Primary addr to two Bye ...
                                            String _hh = string.Format("{0:x}", Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()));
                                            // Column 2 is formatted as lowercase hex with no
                                            // padding, then padded to two digits. For example 5
                                            // becomes "5" and then "05", and 26 becomes "1a",
                                            // which ToUpper turns into "1A". Values above 255 keep
                                            // three or more digits.
                                            if (_hh.Length == 1)
                                                _hh = "0" + _hh;

                                            // The first telegram goes to the meter's current
                                            // primary address as hex. The 2 is the mode argument
                                            // of SerialPrimaryAddressTelegram.
                                            var data = SerialPrimaryAddressTelegram(_hh.ToUpper(), 2);

                                            // On serial this method writes and waits but never
                                            // assigns rxBuff. The code goes on with whatever
                                            // rxBuff holds after the delay.
                                            if (radioButton1.Checked == true)
                                            {
                                                ReadPort.Write(data, 0, data.Length);
                                                await Task.Delay(_WaitDelay1);
                                            }
                                            else
                                            {
                                                // On TCP the wait before reading is _WaitDelay,
                                                // while the write telegram below waits _WaitDelay1.
                                                stm.Write(data, 0, data.Length);
                                                await Task.Delay(_WaitDelay);
                                                // This read is awaited; it ends with the reply or
                                                // after ReadTimeout, and the buffer is converted to
                                                // hex after it.
                                                await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                                                // Unlike the other TCP reads, the whole 255-byte
                                                // buffer is converted and not cut to the first byte.
                                                // ParseMBUSData therefore receives the full hex
                                                // text.
                                                rxBuff = ByteArrayToHexString(ReadData);
                                            }

                                            _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);

                                            // An empty rxBuff skips the ID write. The row then
                                            // ends through the final break without a retry.
                                            if (rxBuff != "")
                                            {
                                                // The reply to the first telegram is parsed before
                                                // the write. StopPolling is checked again, so a stop
                                                // ends the batch between the two telegrams.
                                                ParseMBUSData(rxBuff);
                                                StopPolling();

                                                if (_retvalue == 1)
                                                    return;

                                                //Split the Medium Feild and Pick the First Byte....Medium
                                                string[] words = dgvSlaveList.Rows[i].Cells[7].Value.ToString().Split('/');
                                                // Column 7 holds the medium text split on '/', and
                                                // only the part before the first slash is sent. A
                                                // cell without a slash is used whole.
                                                _mediumforWrite = words[0];

                                                // The medium is padded to two hex characters, so
                                                // "7/..." becomes "07". An empty part is sent as
                                                // "00".
                                                if (_mediumforWrite.Length == 1)
                                                    _mediumforWrite = "0" + _mediumforWrite;
                                                else if (_mediumforWrite == "")
                                                    _mediumforWrite = "00";

                                                //Send the Write Secondary ID Telegram...
                                                var data2 = WriteSecondaryIDTelegram(dgvSlaveList.Rows[i].Cells[3].Value.ToString(), _mediumforWrite, _hh.ToUpper());

                                                // The second telegram carries the new ID from column
                                                // 3, the medium and the same hex primary address. It
                                                // is sent by the same serial or TCP path as the
                                                // first.
                                                if (radioButton1.Checked == true)
                                                {
                                                    ReadPort.Write(data2, 0, data2.Length);
                                                    await Task.Delay(_WaitDelay1);
                                                }
                                                else
                                                {
                                                    stm.Write(data2, 0, data2.Length);
                                                    await Task.Delay(_WaitDelay1);
                                                    // This Read runs on the calling thread and can block
                                                    // it for up to ReadTimeout. A timeout throws and
                                                    // ends the whole batch instead of counting as a
                                                    // retry.
                                                    stm.Read(ReadData, 0, 255);
                                                    rxBuff = ByteArrayToHexString(ReadData);
                                                    // Only the first two hex characters, the first reply
                                                    // byte, are kept. E5 is the M-Bus single-character
                                                    // acknowledgement, and leftover buffer bytes are
                                                    // ignored.
                                                    rxBuff = rxBuff.Substring(0, 2);
                                                }

                                                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                                                AppendText(txtLog, _LogText, Color.DarkGreen);

                                                // Success falls through to the final break. Any
                                                // other reply counts as a failed attempt for this
                                                // row.
                                                if (rxBuff.Trim() == "E5")
                                                {
                                                    _LogText = "***Secondary ID Set Sucessfully... " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString()) + Environment.NewLine;
                                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                                }
                                                else
                                                {
                                                    _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString()) + Environment.NewLine;
                                                    AppendText(txtLog, _LogText, Color.Red);
                                                    _retry++;
                                                    // With cmbRetry at "3", the first and second
                                                    // failures resend and the third breaks, which gives
                                                    // three attempts in total. The text must parse as a
                                                    // byte, or the batch ends in the catch.
                                                    if (_retry == Convert.ToByte(cmbRetry.Text))
                                                        break;

                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    //Pr-Addr
                                    else if (_prAddrSecID1 == 1)
                                    {
                                        // The meter is selected by its secondary ID in column 3,
                                        // so the row is skipped without sending when that ID is
                                        // not positive.
                                        if (Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString()) <= 0)
                                        {
                                            _LogText = "Secondary ID is Not Valid Terminating Process and Moving to Next.... " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[3].Value.ToString()) + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                        }
                                        else
                                        {
                                            _LogText = "Setting the Primary Address.." + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);

                                            _LogText = "Setting the Primary Address.." + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                            StopPolling();
                                            if (_retvalue == 1)
                                                return;

                                            //Send +INIT at Prim , 0 , 0....at Old Sec Id...
                                            var data = SerialSecondaryIdTelegram(dgvSlaveList.Rows[i].Cells[3].Value.ToString());//"68 0b 0b 68 53 fd 51 99 99 99 99 18 0a e4 b1 16"

                                            // The first telegram selects the meter by its current
                                            // secondary ID. The comment in the code above shows
                                            // its byte layout. The primary address write that
                                            // follows reaches only the selected meter.
                                            if (radioButton1.Checked == true)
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
                                                rxBuff = rxBuff.Substring(0, 2);
                                            }

                                            _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);

                                            if (rxBuff.Trim() == "E5")
                                            {
                                                StopPolling();
                                                if (_retvalue == 1)
                                                    return;

                                                //Convert the 10 or 4 digit Primary addr to two Bye ...
                                                String _hh = string.Format("{0:x}", Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()));
                                                // This is the same hex conversion as in mode 2. For
                                                // example 250 in column 2 becomes "fa", then "FA",
                                                // with no padding needed.
                                                if (_hh.Length == 1)
                                                    _hh = "0" + _hh;

                                                // Send the Write PR_ADDR Telegram e.g 6801*4101607c16*a716
                                                data = WritePrAddrTelegram(_hh.ToUpper());

                                                // The write telegram goes out over the same port,
                                                // with the same waits as the selection.
                                                if (radioButton1.Checked == true)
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
                                                    rxBuff = rxBuff.Substring(0, 2);
                                                }

                                                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                                                AppendText(txtLog, _LogText, Color.DarkGreen);

                                                // A second E5 means the address was accepted. The
                                                // log repeats the decimal value from column 2.
                                                if (rxBuff.Trim() == "E5")
                                                {
                                                    _LogText = "***Primary Address Set Sucessfully... " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()) + Environment.NewLine;
                                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                                }
                                                else
                                                {
                                                    _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()) + Environment.NewLine;
                                                    AppendText(txtLog, _LogText, Color.Red);
                                                    _retry++;
                                                    if (_retry == Convert.ToByte(cmbRetry.Text))
                                                        break;
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // A missing selection acknowledgement counts against
                                                // the same _retry budget as a failed address write.
                                                _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()) + Environment.NewLine;
                                                AppendText(txtLog, _LogText, Color.Red);
                                                _retry++;
                                                if (_retry == Convert.ToByte(cmbRetry.Text))
                                                    break;
                                                continue;
                                            }

                                        }
                                    }

                                    //Writing App Reset Single or all - For Pr Address
                                    else if (_prAddrSecID1 == 3 || _prAddrSecID1 == 4)
                                    {
                                        // Modes 3 and 4 share one branch. Mode 3 resets each
                                        // ticked meter at its own primary address. Mode 4 sends
                                        // one reset and then stops.
                                        _LogText = "Appl. Reset to Primary address!.." + Environment.NewLine;
                                        AppendText(txtLog, _LogText, Color.DarkGreen);
                                        StopPolling();
                                        if (_retvalue == 1)
                                            return;

                                        // Mode 4 keeps "FF", the M-Bus broadcast address, and
                                        // ignores the row's primary address. Only mode 3 reads
                                        // column 2.
                                        String _hh = "FF";
                                        if (_prAddrSecID1 == 3)
                                            _hh = string.Format("{0:x}", Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()));

                                        // Padding changes only one-digit mode 3 addresses. "FF"
                                        // and two-digit values pass unchanged.
                                        if (_hh.Length == 1)
                                            _hh = "0" + _hh;

                                        // write_Apllication_reset to 0x725
                                        var data = WriteAppPrAddrresetTelegram(_hh.ToUpper());

                                        // The reset telegram uses the same send and read pattern
                                        // as the other modes.
                                        if (radioButton1.Checked == true)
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
                                            rxBuff = rxBuff.Substring(0, 2);
                                        }

                                        _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                                        AppendText(txtLog, _LogText, Color.DarkGreen);

                                        // After an E5, StopPolling is checked once more before
                                        // success is logged.
                                        if (rxBuff.Trim() == "E5")
                                        {
                                            StopPolling();
                                            if (_retvalue == 1)
                                                return;

                                            _LogText = "***App Primary Address Reset Sucessfully... " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()) + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                        }
                                        else
                                        {
                                            _LogText = "No answer from address " + Convert.ToInt64(dgvSlaveList.Rows[i].Cells[2].Value.ToString()) + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.Red);
                                            _retry++;
                                            // Unlike the other modes, reaching the retry limit
                                            // does not break here. Execution falls through, so
                                            // mode 4 still sets _resetAllDone, and mode 3 reaches
                                            // the final break.
                                            if (_retry != Convert.ToByte(cmbRetry.Text))
                                                continue;
                                        }
                                        // Mode 4 handles only the first row, whether that row is
                                        // ticked or not. It marks the batch done after success or
                                        // after the retries are used up.
                                        if (_prAddrSecID1 == 4)
                                        {
                                            _resetAllDone = true;
                                            break;
                                        }
                                    }
                                }

                                // This break is reached after success, after a skipped row, after
                                // an empty first reply in mode 2, or when _PortError is nonzero.
                                // Each of these leaves the retry loop for this row.
                                break;
                            }

                            // This carries mode 4's finish out of the row loop as well, so no
                            // further rows are sent.
                            if (_resetAllDone)
                                break;
                        }
                }
            //Show Completion Message ...
            if (_prAddrSecID1 == 2)
                MessageBox.Show("Secondary ID Telegram Sent Sucessfully.. " + Environment.NewLine + _lclCount + " / " + _checkCount + " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (_prAddrSecID1 == 1)
                MessageBox.Show("Primary Address Telegram Sent Sucessfully.." + Environment.NewLine + _lclCount + " / " + _checkCount + " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (_prAddrSecID1 == 3)
                MessageBox.Show("App reset for Pr.Addr Done Sucessfully.. " + Environment.NewLine + _lclCount + " / " + _checkCount + " .... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (_prAddrSecID1 == 4)
                MessageBox.Show("App reset for ALL Pr.Addr Done.." + Environment.NewLine + "If Rx: Not Recd. in monitor Log Page Contact Manufacture...!", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);          

        }
            catch (Exception ex)
            {
                // A stop by the user has already given btn6 back; any other failure is shown.
                if (btn6.Enabled)
                    MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // StopPortEndofLoop runs after a normal finish, after a _retvalue return and after
                // an exception alike.
                StopPortEndofLoop();
            }
        }

        /// <summary>
        /// Starts the secondary ID batch (mode 2), with the same guards and port setup as the
        /// primary address button.
        /// </summary>
        private void buttonItem7_Click(object sender, EventArgs e)
        {
            //Set Secondary ID of ALL the selected Meter in the Grid
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Slave's to Set!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            else
            {
                //Check Count ...
                FindCheckCount();

                //See if at least one Slave is Selected...
                if (_checkCount <= 0)
                {
                    MessageBox.Show("No Slave's Selected for Setting Primary Address, Check and Select Slaves !..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // As in the other write buttons, the UI is disabled before the delays are parsed and
            // the port is opened.
            DisableComponents();

            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

            //Set the Serial or TCP Port accordingly
            if (radioButton1.Checked == true)
                setSerialPort();
            else
                setTCPPort(0, 0);

            // Mode 2 writes the secondary ID from column 3 to each ticked meter.
            if (_PortError == 0)
                SendWriteMBUSCommand(2);
        }

        /// <summary>
        /// Starts the application reset batch (mode 3) for each ticked meter, addressed by its
        /// primary address.
        /// </summary>
        private void buttonItem8_Click(object sender, EventArgs e)
        {
            //App Reset of the Primary Address of ALL the selected Meter in the Grid
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Slave's Selected for Reset!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                //Check Count ...
                FindCheckCount();

                //See if at least one Slave is Selected...
                if (_checkCount <= 0)
                {
                    MessageBox.Show("No Slave's Selected for Setting Secondary ID, Check and Select Slaves !..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // The UI is disabled first, as in the other write handlers.
            DisableComponents();

            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

            //Set the Serial or TCP Port accordingly
            if (radioButton1.Checked == true)
                setSerialPort();
            else
                setTCPPort(0, 0);

            if (_PortError == 0)
                SendWriteMBUSCommand(3);
        }

        /// <summary>
        /// Starts the broadcast reset (mode 4). Only a non-empty grid is required, since the
        /// telegram goes to FF and not to a ticked meter.
        /// </summary>
        private void buttonItem9_Click(object sender, EventArgs e)
        {
            //App Reset of the Primary Address of ALL the Meters
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Slave's Selected for Reset!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                //Check Count ...
                FindCheckCount();
            }

            // FindCheckCount above still sets _checkCount, which the worker uses as the progress
            // bar maximum and in its texts.
            DisableComponents();

            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

            //Set the Serial or TCP Port accordingly
            if (radioButton1.Checked == true)
                setSerialPort();
            else
                setTCPPort(0, 0);

            // Mode 4 sends a single broadcast telegram, taken from the first grid row.
            if (_PortError == 0)
                SendWriteMBUSCommand(4);

        }

        /// <summary>
        /// Reads the meter that answers at primary address 0 and adds its data to both grids.
        /// Unlike the write buttons, it disables the UI only after the port opens without error.
        /// </summary>
        private void buttonItem10_Click(object sender, EventArgs e)
        {
            // The delays and the current row are taken before the port is opened, so a
            // non-numeric delay or a grid with no current cell throws with nothing to undo.
            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
            // The row of the current cell is passed to the worker only for its location name in
            // column 1.
            int i = dgvSlaveList.CurrentCell.RowIndex;

            //Set the Serial or TCP Port accordingly
            if (radioButton1.Checked == true)
                setSerialPort();
            else
                setTCPPort(0, 0);

            // If the port fails, nothing is disabled and no read starts.
            if (_PortError == 0)
            {
                DisableComponents();

                // Unless appending is ticked, the readings grid is reloaded before the read, so only
                // the new reading is shown. The meter list stays, as its current row is read below.
                if (chkAppenddata.Checked == false)
                {
                    LoadSlaveListGrid1();
                }

                // The row that holds the current cell supplies the location name for the new
                // reading.
                ReadZeroPrAddrMBUSCommand(i);

            }

        }


        /// <summary>
        /// For Reading Com Port or ...TCP
        /// </summary>
        private async void ReadZeroPrAddrMBUSCommand(int _index)
        {
            // An async void wrapper, as for the write batch. ReadZeroPrAddr catches its own
            // exceptions.
            await ReadZeroPrAddr(_index);
        }

        /// <summary>
        /// For Send MBUS Command... is an Async fn..
        /// </summary>
        private async Task ReadZeroPrAddr(int _index1)
        {
            // This sends one read telegram, waits, takes the reply and, if it is long enough,
            // parses it into both grids. Any exception gives the same failure message as a short
            // reply.
            try
            {
                DisableComponents();
                pbX2.Text = "Searching for Primary Address 0..";
                // A maximum of 0 leaves the bar showing only its text, since this read never steps
                // it.
                pbX2.Maximum = 0;
                pbX2.Value = 0;
                pbX2.Visible = true;
                pbX2.Refresh();

                _SecIDFinalLoop = false;

                Stream stm = null;
                Byte[] ReadData = new Byte[255];
                //If LAN Port then ....
                if (radioButton1.Checked == false)
                {
                    // The TCP stream and read timeout are set up as in WriteCommand. A timeout
                    // throws and ends in the catch below.
                    stm = MBUSTcpClient.GetStream();
                    stm.ReadTimeout = _WaitDelay1;
                }

                {
                    // The read is single-shot, with no retry loop. StopPolling can still end it
                    // before sending.
                    _LogText = "Searching for Primary Address 0.. " + Environment.NewLine;
                    AppendText(txtLog, _LogText, Color.DarkGreen);
                    StopPolling();
                    if (_retvalue == 1)
                        return;

                    // ReadZeroPrAddrTelegram builds the request sent to primary address 0.
                    var data = ReadZeroPrAddrTelegram();

                    // On serial, rxBuff is not assigned in this method. The check below uses
                    // whatever it holds after _WaitDelay1 ms.
                    if (radioButton1.Checked == true)
                    {
                        ReadPort.Write(data, 0, data.Length);
                         await Task.Delay(_WaitDelay1);
                    }
                    else
                    {
                        stm.Write(data, 0, data.Length);
                        await Task.Delay(_WaitDelay1);
                        // Only the bytes received are kept, three characters each.
                        int _count = stm.Read(ReadData, 0, 255);
                        // For example, 20 bytes read gives 60 characters. A Read that returns 0
                        // gives an empty string, which the length check below then treats as
                        // failure.
                        rxBuff = ByteArrayToHexString(ReadData).Substring(0, 3 * _count);
                    }

                    // Column 1 of the chosen row supplies the location. An empty cell stays empty,
                    // and a null cell throws into the catch.
                    String Location = "";
                    if (dgvSlaveList.Rows[_index1].Cells[1].Value.ToString() == "")
                        Location = "";
                    else
                        Location = dgvSlaveList.Rows[_index1].Cells[1].Value.ToString();

                    _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                    AppendText(txtLog, _LogText, Color.DarkGreen);

                    // More than 10 characters at three per byte means at least four bytes. A lone
                    // E5 acknowledgement is too short to count as a data reply.
                    if (rxBuff.Length > 10)
                    {
                        StopPolling();
                        if (_retvalue == 1)
                            return;

                        // ParseMBUSData runs before the fill calls, which pass _priAddr, _secAddr,
                        // _man, _ver, _medium, storageNo, Tariff, DeviceUnit and tempstring.
                        ParseMBUSData(rxBuff);

                        //Append Error code mannually...
                        tempstring = tempstring + "Value " + _ErrorCode + "^Description M-Bus/State^Unit - ^Type -^Module -^St-No -^Tariff -";

                        // tempstring is split on '^', and the count of pieces divided by 7 is
                        // taken as the parameter count. The appended error block supplies seven
                        // pieces.
                        string[] words = tempstring.Split('^');
                        _noofparam = words.Length.ToString();
                        // The Int64 division truncates. For example 14 pieces give 2 and 15 pieces
                        // also give 2.
                        _noofparam = Convert.ToString(Convert.ToInt64(_noofparam) / 7);


                        // FillSlaveListGrid records the meter in the meter list.
                        // FillSlaveListGrid1 adds the reading, with its location and parameters,
                        // to the readings grid.
                        FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                        FillSlaveListGrid1(Location, _priAddr, _secAddr, _man, _ver, _medium, Convert.ToInt32(_noofparam), storageNo, Tariff, DeviceUnit, tempstring);
                        MessageBox.Show("0(Zero) Primary Address Read was Success ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    else
                    {
                        // A reply of 10 characters or fewer is logged as error data, with no
                        // retry.
                        _LogText = "Error-data: " + Environment.NewLine;
                        AppendText(txtLog, _LogText, Color.Red);
                        MessageBox.Show("0(Zero) Primary Address Read Failure ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
            }
            catch (Exception)
            {
                // The exception itself is dropped. Only the generic log line and message are
                // shown.
                _LogText = "Error-data: " + Environment.NewLine;
                AppendText(txtLog, _LogText, Color.Red);
                MessageBox.Show("0(Zero) Primary Address Read Failure ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // These steps run in order even after the early return for _retvalue: hide the
                // bar, release the port, then re-enable the UI.
                pbX2.Visible = false;
                StopPortEndofLoop();
                EnableComponents();
            }

        }

        /// <summary>
        /// Empties the readings grid and disables the three buttons that need rows in it.
        /// </summary>
        private void btnClear1_Click(object sender, EventArgs e)
        {
            dgvSlaveList1.Rows.Clear();
            btnClear1.Enabled = false;
            btnExport1.Enabled = false;
            btnFS1.Enabled = false;
        }

        /// <summary>
        /// Flattens dgvSlaveList1 into a comma-separated header string and row strings joined by
        /// '~', then shows them in frmFullScreen as a modal dialog with intType 2. An empty grid
        /// shows nothing, and any error is swallowed silently.
        /// </summary>
        private void btnFS1_Click(object sender, EventArgs e)
        {
            try
            {
                frmFullScreen frmFS = new frmFullScreen();

                strGridViewColumn = string.Empty;
                if (dgvSlaveList1.RowCount > 0)
                {
                    foreach (DataGridViewColumn dgvc in dgvSlaveList1.Columns)
                    {
                        strGridViewColumn = strGridViewColumn + dgvc.HeaderText + ",";
                    }

                    // The header list loses its trailing comma. TrimStart also strips leading
                    // commas if the first headers are empty.
                    strGridViewColumn = strGridViewColumn.TrimEnd(',').TrimStart(',');
                    strGridViewRow = string.Empty;
                    foreach (DataGridViewRow dgvr in dgvSlaveList1.Rows)
                    {
                        // Exactly cells 0 to 13 are taken from each row, and a null value adds
                        // empty text. A row with fewer cells throws, and the empty catch then
                        // shows nothing.
                        strGridViewRow = strGridViewRow + dgvr.Cells[0].Value + "," + dgvr.Cells[1].Value + "," + dgvr.Cells[2].Value + ",";
                        strGridViewRow = strGridViewRow + dgvr.Cells[3].Value + "," + dgvr.Cells[4].Value + "," + dgvr.Cells[5].Value + ",";
                        strGridViewRow = strGridViewRow + dgvr.Cells[6].Value + "," + dgvr.Cells[7].Value + "," + dgvr.Cells[8].Value + ",";
                        strGridViewRow = strGridViewRow + dgvr.Cells[9].Value + "," + dgvr.Cells[10].Value + "," + dgvr.Cells[11].Value + ",";
                        strGridViewRow = strGridViewRow + dgvr.Cells[12].Value + "," + dgvr.Cells[13].Value + "~";
                    }
                    // Rows end with '~', so the last separator is trimmed before the text is
                    // handed over.
                    strGridViewRow = strGridViewRow.TrimEnd('~');

                    frmFS.strGridColumn = strGridViewColumn;
                    frmFS.strGridRow = strGridViewRow;
                    frmFS.intType = 2;
                    frmFS.ShowDialog();
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes dgvSlaveList1 to a CSV file chosen in the save dialog, then offers to open it. An
        /// empty grid is refused before the dialog appears.
        /// </summary>
        private void btnExport1_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList1.Rows.Count <= 0)
            {
                MessageBox.Show("No Data to Export!..." + Environment.NewLine + "Operation Terminated !.. ", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The default name carries the current date and time. The "hh" specifier is a 12-hour
            // clock with no AM/PM marker.
            SFDExportCSVFile.FileName = "MBus Reader NodeData" + DateTime.Now.ToString("dd-MM-yyyy hhmmss");
            // The dialog is shown outside the try. Cancel skips the export without a message.
            DialogResult result1 = SFDExportCSVFile.ShowDialog(); // Show the dialog.
            try
            {
                if (result1 == DialogResult.OK) // Test result.
                {
                    if (dgvSlaveList1.RowCount > 0)
                    {
                        strFileColumn = string.Empty;
                        // Every column header is written, while each row below contributes cells 0
                        // to 13.
                        foreach (DataGridViewColumn dgvc in dgvSlaveList1.Columns)
                        {
                            strFileColumn = strFileColumn + dgvc.HeaderText + ",";
                        }

                        strFileContent = string.Empty;
                        // Each row ends with CRLF, and cell values are written as they stand.
                        foreach (DataGridViewRow dgvr in dgvSlaveList1.Rows)
                        {
                            strFileContent = strFileContent + dgvr.Cells[0].Value + "," + dgvr.Cells[1].Value + "," + dgvr.Cells[2].Value + ",";
                            strFileContent = strFileContent + dgvr.Cells[3].Value + "," + dgvr.Cells[4].Value + "," + dgvr.Cells[5].Value + ",";
                            strFileContent = strFileContent + dgvr.Cells[6].Value + "," + dgvr.Cells[7].Value + "," + dgvr.Cells[8].Value + ",";
                            strFileContent = strFileContent + dgvr.Cells[9].Value + "," + dgvr.Cells[10].Value + "," + dgvr.Cells[11].Value + ",";
                            strFileContent = strFileContent + dgvr.Cells[12].Value + "," + dgvr.Cells[13].Value + "\r\n";
                        }

                        // WriteAllText overwrites any existing file with the header line, minus
                        // its trailing comma. AppendAllText then adds the rows, and Trim removes
                        // the final CRLF, so the file has no closing newline.
                        System.IO.File.WriteAllText(SFDExportCSVFile.FileName, strFileColumn.Trim().TrimEnd(',') + "\r\n");
                        System.IO.File.AppendAllText(SFDExportCSVFile.FileName, strFileContent.Trim());
                        MessageBox.Show("Data Exported Successfully!...", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Answering No returns at once, and the finally still resets the cursor.
                        if (MessageBox.Show("Do you want to Open the Exported .csv File now ?  ", this.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;

                        // Opens the saved file by its path through Process.Start.
                        Process.Start(SFDExportCSVFile.FileName);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Write errors and open errors are both shown with the exception message.
                MessageBox.Show(Ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

    }
}

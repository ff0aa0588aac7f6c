/*
 * Scans M-Bus primary addresses 1 to 250, over the serial port when radioButton1 is checked and
 * over the TCP client stream otherwise. Before the loop it sends telegrams for "FD" and "FF". For
 * each address it sends a type 1 telegram, and when the reply is E5 it sends a type 2 readout,
 * passes the reply to ParseMBUSData and adds a row with FillSlaveListGrid. StopPolling runs before
 * each send and sets _retvalue to 1 once the port or connection is gone, which ends the scan. The
 * finally block always hides the progress bar and closes the port through StopPortEndofLoop, while
 * the two check methods set _chkCondi from rxBuff.
 */
using DevComponents.DotNetBar;
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
        async Task PrimarySearchCommand()
        {

            try
            {
                pbX2.Text = "Initialising Network Command...";
                lblT.Text = "0";
                lblS.Text = "0";
                lblF.Text = "0";
                pbX2.Refresh();
                // The maximum of 250 matches the 250 loop steps, and each step adds 1, so Value
                // reaches exactly 250 on a full scan.
                pbX2.Maximum = 250;
                pbX2.Value = 0;
                pbX2.Visible = true;

                _SecIDFinalLoop = false;

                Stream stm = null;
                // Each TCP read asks for up to 255 bytes into this one shared buffer.
                byte[] ReadData = new byte[255];

                int _TotalSlavesFound = 0;
                int _TotalSlavesFailed = 0;
                //For the SerialPort M-Bus
                byte[] data = SerialPrimaryAddressTelegram("FD", 1);
                // The serial branch only writes and waits, and rxBuff is not assigned here, so the
                // log line below shows whatever rxBuff already holds.
                if (radioButton1.Checked)
                {
                    ReadPort.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay);
                }
               //For the TCP M-Bus
                else
                {
                    stm = MBUSTcpClient.GetStream();
                    // This timeout covers every later synchronous read on the stream, including
                    // the readout read inside the loop.
                    stm.ReadTimeout = _WaitDelay1;
                    stm.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay);
                    // The read is awaited: it ends with the reply or after the ReadTimeout of
                    // _WaitDelay1, so no read is left running to take the next reply. ReadData is
                    // cleared before the later reads, so a read that times out finds no earlier
                    // reply in it.
                    await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                    rxBuff = ByteArrayToHexString(ReadData);
                    // Only the first reply byte is kept. For example, a reply starting with E5
                    // gives "E5", and a read that put nothing in the buffer gives "00", which the
                    // check below turns into "".
                    rxBuff = rxBuff.Substring(0, 2);
                    if (rxBuff != "E5")
                    {
                        rxBuff = "";
                    }

                }

                _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                AppendText(txtLog, _LogText, Color.DarkGreen);

                // A return here still runs the finally block, so the port state and progress bar
                // are reset.
                StopPolling();
                if (_retvalue == 1)
                {
                    return;
                }

                data = SerialPrimaryAddressTelegram("FF", 1);
                if (radioButton1.Checked)
                {
                    ReadPort.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay);
                }
                else
                {
                    // stm is assigned only in the TCP branch above, so this relies on radioButton1
                    // keeping the same state for the whole scan.
                    stm.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay);
                    Array.Clear(ReadData, 0, ReadData.Length);
                    await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                    rxBuff = ByteArrayToHexString(ReadData);
                    rxBuff = rxBuff.Substring(0, 2);
                    if (rxBuff != "E5")
                    {
                        rxBuff = "";
                    }
                }

                _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                AppendText(txtLog, _LogText, Color.DarkGreen);

                for (int k = 1; k <= 250; k++)
                {
                    StopPolling();
                    if (_retvalue == 1)
                    {
                        return;
                    }

                    // Builds a two-character hex address. For example, k = 10 gives "a", then
                    // "0a", then "0A" after ToUpper, and k = 250 gives "FA".
                    string _hh = string.Format("{0:x}", k);
                    if (_hh.Length == 1)
                        _hh = "0" + _hh;

                    //For Fisrt Sequece when Received Answer is E5
                    data = SerialPrimaryAddressTelegram( _hh.ToUpper(), 1);
                    if (radioButton1.Checked)
                    {

                        ReadPort.Write(data, 0, data.Length);
                        // The serial branch waits _WaitDelay1 between telegrams, while the TCP
                        // branch waits _WaitDelay before reading.
                        await Task.Delay(_WaitDelay1);
                    }
                    else
                    {
                        stm.Write(data, 0, data.Length);
                        await Task.Delay(_WaitDelay);
                        Array.Clear(ReadData, 0, ReadData.Length);
                        await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                        rxBuff = ByteArrayToHexString(ReadData);
                        rxBuff = rxBuff.Substring(0, 2);
                        if (rxBuff != "E5")
                        {
                            rxBuff = "";
                        }

                    }

                    _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                    AppendText(txtLog, _LogText, Color.DarkGreen);

                    //When Answers From Slave then Answera is E5
                    if (rxBuff.Trim() == "E5")
                    {
                        // The connection is checked again before the second telegram, because the
                        // port may have been closed during the await above.
                        StopPolling();
                        if (_retvalue == 1)
                        {
                            return;
                        }

                        //Readout + Check Address - FIN
                        data = SerialPrimaryAddressTelegram( _hh.ToUpper(), 2);
                        if (radioButton1.Checked)
                        {
                            ReadPort.Write(data, 0, data.Length);
                            await Task.Delay(_WaitDelay1);
                            _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                            AppendText(txtLog, _LogText, Color.DarkGreen);
                            _LogText = "***Slave Found at Primay Address " + k + System.Environment.NewLine;
                            AppendText(txtLog, _LogText, Color.DarkGreen);
                            // ParseMBUSData runs before FillSlaveListGrid, which reads _priAddr,
                            // _secAddr, _man, _ver and _medium.
                            ParseMBUSData(rxBuff);
                        }
                        else
                        {
                            stm.Write(data, 0, data.Length);
                            await Task.Delay(_WaitDelay1);
                            // The readout reply is read synchronously; if no bytes come in, this
                            // blocks until the ReadTimeout set from _WaitDelay1, and a timeout
                            // exception ends the whole scan through the catch, which shows it.
                            stm.Read(ReadData, 0, 255);
                            // Unlike the probe replies, the whole buffer is converted and parsed
                            // here, not only its first byte.
                            rxBuff = ByteArrayToHexString(ReadData);
                            ParseMBUSData(rxBuff);
                            _LogText = "Rx-Buffer : " + rxBuff + System.Environment.NewLine;
                            AppendText(txtLog, _LogText, Color.DarkGreen);
                            _LogText = "***Slave Found at Primay Address " + k + System.Environment.NewLine;
                            AppendText(txtLog, _LogText, Color.DarkGreen);
                        }

                        // Seven '^'-separated fields are appended for each slave, and _noofparam
                        // is the field count divided by 7. For example, if tempstring starts
                        // empty, the split gives 7 parts and _noofparam becomes "1".
                        tempstring = tempstring + "Value " + _ErrorCode + "^Description M-Bus/State^Unit - ^Type -^Module -^St-No -^Tariff -";
                        string[] words = tempstring.Split('^');
                        _noofparam = (words.Length / 7).ToString();
                        FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                        _TotalSlavesFound ++;
                    }
                    else
                    {
                        // Any probe reply other than E5, including a timed-out read, counts as a
                        // failure.
                        _TotalSlavesFailed++;
                        _LogText = "No answer from address " + k + System.Environment.NewLine;
                        AppendText(txtLog, _LogText, Color.Red);
                    }
                    pbX2.Value += 1;
                    pbX2.Text = "Searching " + k + " / " + 250;
                    // Found plus failed equals k after each step, so lblT counts the addresses
                    // tried so far.
                    lblT.Text = Convert.ToString(_TotalSlavesFailed + _TotalSlavesFound);
                    lblS.Text = Convert.ToString(_TotalSlavesFound);
                    lblF.Text = Convert.ToString(_TotalSlavesFailed);
                }
            }
            catch (Exception ex)
            {
                // A stop by the user has already given btn6 back; any other failure is shown.
                if (btn6.Enabled)
                    MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The finally block still runs after this return.
                return;
            }
            finally
            {
                // Runs on a normal end, on the early returns from StopPolling, and after an
                // exception.
                pbX2.Visible = false;
                StopPortEndofLoop();
            }
        }

        /// <summary>
        /// Closes the serial port or the TCP stream and client only while they are still open or
        /// connected, then calls StopCommands and updates the status labels. If StopPolling has
        /// already found the port closed, this does nothing more.
        /// </summary>
        private void StopPortEndofLoop()
        {
            if (radioButton1.Checked)
            {
                if (ReadPort.IsOpen)
                {
                    ReadPort.Close();
                    StopCommands();
                    lblPortStatus.Text = "Serial Port Closed...";
                    lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;
                }
            }
            else
            {
                if (MBUSTcpClient.Connected)
                {
                    // The stream is closed before the client that owns it.
                    MBUSTcpClient.GetStream().Close();
                    MBUSTcpClient.Close();
                    StopCommands();
                    lblPortStatus.Text = "TCP Port Closed...";
                    lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; TCP IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + " , " + lblPortStatus.Text;
                }
            }
        }

        /// <summary>
        /// _retvalue is reset to 0 on each call so that an earlier 1 does not linger. Callers must
        /// test _retvalue straight after the call, as every call in the scan does.
        /// </summary>
        private void StopPolling()
        {
            _retvalue = 0;
            if (radioButton1.Checked)
            {
                if (!ReadPort.IsOpen)
                {
                    StopCommands();
                    _retvalue = 1;
                }
            }
            else
            {
                if (!MBUSTcpClient.Connected)
                {
                    StopCommands();
                    _retvalue = 1;
                }
            }
        }

        /// <summary>
        /// Sets _chkCondi from the rxBuff field. Serial accepts any trimmed reply of two or more
        /// characters. TCP accepts a first byte of E5, C0 or 85, or any first eight characters
        /// other than "00000000". The eight-character test is reached only when the first byte is
        /// none of those three, and it needs rxBuff to hold at least eight characters.
        /// </summary>
        private void _CheckCondition(string _rxbuff)
        {
            _chkCondi = false;
            if (radioButton1.Checked)
            {
                if (!(rxBuff.Trim().Length < 2))
                {
                    _chkCondi = true;
                }
            }
            else
            {
                if ((rxBuff.Trim().Substring(0, 2) == "E5" || rxBuff.Trim().Substring(0, 2) == "C0" || rxBuff.Trim().Substring(0, 2) == "85") || rxBuff.Trim().Substring(0, 8) != "00000000")
                    _chkCondi = true;
            }
        }
        /// <summary>
        /// Same shape as _CheckCondition, but for TCP only a reply whose first byte is "68" sets
        /// _chkCondi.
        /// </summary>
        private void _CheckConditionStart(string _rxbuff)
        {
            _chkCondi = false;
            if (radioButton1.Checked)
            {
                if (!(rxBuff.Trim().Length < 2))
                {
                    _chkCondi = true;
                }
            }
            else
            {
                // Substring(0, 2) needs rxBuff to hold at least two characters after trimming.
                if (rxBuff.Trim().Substring(0, 2) == "68")                
                    _chkCondi = true;
            }
        }
    }
}

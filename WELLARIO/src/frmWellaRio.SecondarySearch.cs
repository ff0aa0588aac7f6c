/*
 * Searches the bus for devices by secondary address, over the serial port ReadPort or the TCP
 * stream of MBUSTcpClient, as radioButton1 selects. Two opening telegrams are sent first. Then,
 * for each leading digit, an eight-character pattern with F in every unset position is sent, and
 * each hit reported through _CheckCondition and _chkCondi fixes one more digit. Hits are passed to
 * ParseMBUSData and recorded through FillSlaveListGrid, with shared fields such as rxBuff,
 * _LenNotMatched, tempstring and _secAddr carrying results between calls. A stop check before
 * every telegram lets a stop request end the run.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using DevComponents.DotNetBar;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Permissions;
using System.Net.Sockets;
namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
          /// <summary>
          /// Controls are written directly between awaits, so the method has to start on the form's
          /// UI thread, where each await resumes. On the serial path ReadPort must already be open,
          /// and on the TCP path MBUSTcpClient must be connected; otherwise Write or GetStream
          /// throws and the outer catch handles it. cmbRetry must hold a whole number from 0 to
          /// 255, because each serial retry loop converts it with Convert.ToByte, which throws
          /// FormatException or OverflowException for anything else.
          /// </summary>
          private async Task SecondarySearchCommand()
        {
            // The outer try covers the whole search. Any exception not caught by the per-read
            // handlers inside the loops ends the search at once and reaches the catch below: a
            // closed port, a disconnected client, or a retry count that will not convert.
            try
            {
                // The progress bar is set up before anything is sent. Refresh repaints it at once,
                // so its text shows even though the telegram writes that follow run on the same
                // thread.
                pbX2.Text = "Initialising Network Command...";
                // Maximum and Value both start at 0, so the bar stays empty during the two opening
                // telegrams. Maximum is raised to 10 only when the ten-series search begins.
                pbX2.Maximum = 0;
                pbX2.Value = 0;
                pbX2.Visible = true;
                pbX2.Refresh();
                // _SecIDFinalLoop is cleared at the start of every run and set only at the deepest
                // search level, just before ParseMBUSData. Once set, nothing later in this method
                // clears it, so it stays true for the rest of that run.
                _SecIDFinalLoop = false;
                // stm is assigned only in the TCP branch of the first telegram and stays null on
                // the serial path. Every later use of it sits in a branch where radioButton1 is
                // unchecked, so it is never read while null.
                Stream stm = null;
                // ReadData receives one reply at a time, and each Read asks for at most 255 bytes,
                // so a longer reply is not taken in a single call. The buffer is replaced at the
                // start of each first-digit and second-digit step; the deeper steps reuse it
                // without replacing it.
                byte[] ReadData = new byte[255];
                // The counter is local, so the figure shown in lblFound1 starts at zero on every
                // run. It counts only the devices recorded during this run.
                int _TotalSlavesFound = 0;

                lblSearching.Text = "Started..";
                lblFound1.Text = "0";
                // The first opening telegram is built by SerialPrimaryAddressTelegram from "FD"
                // and 1. Only the TCP path reads an answer to it here; the serial path just sends
                // it and waits.
                byte[] data = SerialPrimaryAddressTelegram("FD", 1);
                byte _intii = 0;
                // StopPolling runs before the first telegram, and its outcome is read from
                // _retvalue. A value of 1 abandons the search at once. The same check comes before
                // every telegram below, so a stop takes effect within one telegram of being
                // requested.
                StopPolling(); if (_retvalue == 1) return;
                if (radioButton1.Checked)
                {
                    // The serial path only writes and waits _WaitDelay; it reads nothing. This
                    // branch does not assign rxBuff, so the log line after it shows whatever
                    // rxBuff already holds.
                    ReadPort.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay);
                }
                else
                {
                    // GetStream is called once and its result is kept in stm for every later TCP
                    // exchange in this run. It throws InvalidOperationException when the client is
                    // not connected, and that ends the search through the outer catch.
                    stm = MBUSTcpClient.GetStream();
                    // With ReadTimeout set, a Read that receives nothing within _WaitDelay
                    // milliseconds throws IOException instead of blocking without end. In the
                    // search loops, the inner catch blocks turn that exception into a string of
                    // zeros.
                    stm.ReadTimeout = _WaitDelay;
                    stm.Write(data, 0, data.Length);
                    // The read starts only after the fixed _WaitDelay has passed, so the reply has
                    // had that long to arrive before Read looks for it.
                    await Task.Delay(_WaitDelay);
                    // The read is awaited: it ends with the reply or after ReadTimeout, so no
                    // read is left running to take a later reply.
                    await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                    // Only the first two hex characters of the reply are kept. If the read timed
                    // out, its task faults, WhenAny does not rethrow that fault, and ReadData
                    // keeps the bytes it held before. For this first read, those bytes are the
                    // freshly allocated buffer.
                    rxBuff = ByteArrayToHexString(ReadData);
                    rxBuff = rxBuff.Substring(0, 2);
                    // A reply starting with E5 sets _intii to 1. Any other start, including a
                    // timed-out read, clears rxBuff, so the log shows an empty buffer rather than
                    // unrelated characters.
                    if (rxBuff == "E5")
                    {
                        _intii = 1;
                    }
                    else
                    {
                        rxBuff = "";
                        _intii = 0;
                    }
                }


                // The reply to the first telegram is logged in dark green. On TCP this is "E5" or
                // empty; on serial it is rxBuff as this method found it, since that branch does
                // not assign it.
                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;
                AppendText(txtLog, _LogText, Color.DarkGreen);
                // A second stop check sits between the two opening telegrams, so a stop request
                // made during the first delay is honoured before the second telegram is sent.
                StopPolling(); if (_retvalue == 1) return;
                // The second opening telegram uses "FF" with the same second argument. On TCP it
                // reuses stm and reads into the same ReadData buffer that the first reply filled.
                data = SerialPrimaryAddressTelegram("FF", 1);
                if (radioButton1.Checked)
                {
                    ReadPort.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay);

                }
                else
                {
                    // No new stream is taken here; the stream from the first TCP exchange is
                    // written to again, with the same ReadTimeout still in force.
                    stm.Write(data, 0, data.Length);
                    await Task.Delay(_WaitDelay);
                    // This read uses the same awaited pattern as the first telegram, so it too
                    // ends either with a reply or when ReadTimeout throws inside the task.
                    await Task.WhenAny(Task.Run(() => stm.Read(ReadData, 0, 255)));
                    rxBuff = ByteArrayToHexString(ReadData);
                    rxBuff = rxBuff.Substring(0, 2);
                    if (rxBuff == "E5")
                    {
                        _intii = 0;
                    }
                    else
                    {
                        rxBuff = "";
                        _intii = 0;
                    }
                }

                // The reply to the second telegram is logged whatever its content. Only the search
                // below decides whether any device is recorded.
                _LogText = "Rx-Buffer : " + rxBuff + Environment.NewLine;

                AppendText(txtLog, _LogText, Color.DarkGreen);

                // When _intii is 1 the search is not started: an error is logged, the active link
                // is closed and the polling controls are reset. Otherwise the ten-series search
                // runs.
                if (_intii == 1)
                {
                    _LogText = "Rx-Buffer Flush Error, Click Search Once again.........." + Environment.NewLine; ;
                    // btn6 is disabled here. The catch below shows a message box only while btn6
                    // is enabled, so a later exception in this run would produce no message box.
                    AppendText(txtLog, _LogText, Color.Red); btn6.Enabled = false;

                    // Only the transport in use is closed. On serial the port is closed if it is
                    // open; on TCP the stream and client are closed if the client still reports
                    // Connected.
                    if (radioButton1.Checked) { if (ReadPort.IsOpen) ReadPort.Close(); }
                    else
                    {
                        if (MBUSTcpClient.Connected)
                        {
                            MBUSTcpClient.GetStream().Close();
                            MBUSTcpClient.Close();
                        }
                    }
                    // The UI goes back to its idle state: the progress bar is hidden,
                    // EnableComponents runs, both poll flags are cleared, pbX3 is emptied,
                    // txtPollSec is enabled again and TimerPoll is stopped. The finally block
                    // still runs after these resets.
                    pbX2.Visible = false;
                    EnableComponents();
                    PollClicked = false;
                    PollCompleted = false;
                    pbX3.Value = 0;
                    txtPollSec.Enabled = true;
                    TimerPoll.Enabled = false;
                }
                else
                {
                    // Ten series are searched, one for each leading digit, so Maximum is 10 and
                    // Value rises by one per series. After series 0 the bar is at 1 of 10; after
                    // series 9 it is full at 10.
                    pbX2.Maximum = 10;

                    // Series i covers every pattern that starts with digit i. The search goes
                    // deeper only on a hit. A series with no answer therefore costs one telegram,
                    // and each hit at one level adds up to ten telegrams at the next, down to
                    // eight fixed digits. A run with no hits sends twelve telegrams in all.
                    for (int i = 0; i <= 9; i++)
                    {
                        // New buffers for each series keep bytes from the previous series out of
                        // ReadData. data is rebuilt before it is sent in any case.
                        ReadData = new byte[255];
                        data = new byte[255];
                        pbX2.Value += 1;
                        // The text uses i unchanged, so it reads "Searching 0 / 9" for the first
                        // series and "Searching 9 / 9" for the last, while the bar counts from 1
                        // to 10.
                        pbX2.Text = "Searching " + i + " / 9";

                        lblSearching.Text = "Series " + i;
                        // A stop request is checked before each series, before each deeper pattern
                        // and before each confirmation telegram.
                        StopPolling(); if (_retvalue == 1) return;

                        // _FirstFrame is the same fixed leading string for every selection
                        // telegram in the search. Only the pattern part and the third part that
                        // follow it change.
                        string _FirstFrame = "680B0B6873FD52";
                        // The pattern is always eight characters: the digits fixed so far,
                        // followed by F for each position not yet fixed. For i = 3 it is
                        // "3FFFFFFF". Each deeper level replaces one more F, giving "34FFFFFF",
                        // then "345FFFFF", and so on.
                        string _SecondFrame = i.ToString() + "FFFFFFF";
                        string _ThirdFrame = "";
                        // With chkMFID unchecked, the third part is eight F characters. With it
                        // checked, txtMFID.Text is used exactly as typed; nothing here checks its
                        // length or content.
                        if (!chkMFID.Checked)
                            _ThirdFrame = "FFFFFFFF";
                        else
                            _ThirdFrame = txtMFID.Text;

                        // _Concat joins the fixed prefix, the value Reverse returns for the
                        // pattern, and the third part. SerialSecondaryAddressTelegram receives
                        // both _Concat and the plain pattern.
                        string _RevFrame = Reverse(_SecondFrame);
                        string _Concat = _FirstFrame + _RevFrame + _ThirdFrame;
                        data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                        // On serial, the pattern telegram is followed by a wait of _WaitDelay. On
                        // TCP it waits _WaitDelay1 and then reads the reply.
                        if (radioButton1.Checked)
                        {
                            ReadPort.Write(data, 0, data.Length);
                            await Task.Delay(_WaitDelay);
                        }
                        else
                        {
                            try
                            {
                                // Write, wait and read have their own try, so a failed or
                                // timed-out exchange does not end the search. The catch puts a
                                // string of zeros in rxBuff, and the search carries on to
                                // _CheckCondition with that value.
                                stm.Write(data, 0, data.Length);
                                await Task.Delay(_WaitDelay1);
                                // This Read is neither awaited nor wrapped in Task.Run, unlike the
                                // opening reads. It holds the calling thread until data arrives or
                                // ReadTimeout throws.
                                stm.Read(ReadData, 0, 255);
                                rxBuff = ByteArrayToHexString(ReadData);

                            }
                            catch (Exception ex)
                            {
                                rxBuff = "000000000000";
                            }
                        }
                        // Spaces are removed before the check, so rxBuff reaches _CheckCondition
                        // as one unbroken hex string, whichever path filled it.
                        rxBuff = rxBuff.Replace(" ", String.Empty);
                        bool isAllZeros = rxBuff.Trim().All(a => a == '0');
                        // The label shows the pattern just tried, so during deeper searches it
                        // follows the most specific pattern being sent.
                        lblSearching.Text = _SecondFrame;
                        // The verdict on rxBuff is read from _chkCondi straight after this call. A
                        // false verdict moves the loop on to the next digit at the same level.
                        _CheckCondition(rxBuff);
                        if (_chkCondi == true)
                        {
                            // This stop check guards the confirmation telegram that follows a hit,
                            // so a stop request made during the last wait is honoured before
                            // anything more is sent.
                            StopPolling(); if (_retvalue == 1) return;
                            // The confirmation telegram is built by
                            // SerialSecondaryAddressTelegramFixed from the fixed string
                            // "107BFD7816" and the current pattern. The same fixed string is used
                            // at every level.
                            string _fixedFrame = "107BFD7816";
                            data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                            lblSearching.Text = _SecondFrame;
                            // At this level, only the serial path sends the confirmation telegram
                            // and calls ParseMBUSData. The TCP path skips both and goes on to
                            // narrow the pattern.
                            if (radioButton1.Checked)
                            {
                                // The retry loop runs from 0 to the cmbRetry value inclusive, so
                                // "2" allows up to three writes, each followed by _WaitDelay1. The
                                // loop stops after the first write that finds rxBuff non-empty;
                                // the loop body itself never assigns rxBuff.
                                for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                {
                                    ReadPort.Write(data, 0, data.Length);
                                    await Task.Delay(_WaitDelay1);
                                    if (rxBuff != "")
                                        break;
                                }
                                // ParseMBUSData receives rxBuff after the retries. The branch
                                // below reads _LenNotMatched, tempstring, _secAddr, _man, _ver and
                                // _medium as they stand after this call.
                                ParseMBUSData(rxBuff);
                            }

                            // Every device this search records is given primary address "0",
                            // whatever primary address it may have.
                            _priAddr = "0";
                            // A device is recorded at this level only on serial and only when
                            // _LenNotMatched is 0. Any other value, and every TCP hit, leads to a
                            // search on the next digit instead. On TCP the search therefore always
                            // narrows to a full eight-digit pattern before anything is recorded.
                            if (_LenNotMatched == 0 && radioButton1.Checked)
                            {

                                // tempstring is split on '^', and the number of pieces decides the
                                // parameter count shown for the device.
                                string[] words = tempstring.Split('^');
                                _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                // The count rises by one for each recorded device and is shown at
                                // once in lblFound1.
                                _TotalSlavesFound = _TotalSlavesFound + 1;
                                lblFound1.Text = _TotalSlavesFound.ToString();
                                // The division is integer division: 15 pieces give 15 / 7 + 1 = 3,
                                // and 6 pieces give 0 + 1 = 1. The parameter count is therefore at
                                // least 1.
                                _noofparam = (words.Length / 7 + 1).ToString();
                                // One grid row is added for each recorded device. Nothing here
                                // checks whether the same secondary address is already in the
                                // grid.
                                FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                            }
                            else
                            {
                                // On TCP a hit at this level is only logged as a series hit. The
                                // device itself is recorded only at the deepest level, once all
                                // eight digits match.
                                if (!radioButton1.Checked)
                                {
                                    _LogText = "***Slave Found in this Series..." + Environment.NewLine;
                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                }

                                // This loop over the second digit runs only after a first-level
                                // hit. It tries the patterns "i0FFFFFF" to "i9FFFFFF" and repeats
                                // the same steps one digit deeper: send, check, confirm, then
                                // record or narrow further.
                                for (int a = 0; a <= 9; a++)
                                {
                                    StopPolling(); if (_retvalue == 1) return;

                                    // Buffers are replaced for each second-digit step. The loops
                                    // below this one reuse ReadData without replacing it.
                                    ReadData = new byte[255];
                                    data = new byte[255];
                                    // For i = 3 and a = 4 the pattern is "34FFFFFF": two fixed
                                    // digits followed by six F characters.
                                    _SecondFrame = i.ToString() + a.ToString() + "FFFFFF";
                                    _RevFrame = Reverse(_SecondFrame);
                                    _Concat = _FirstFrame + _RevFrame + _ThirdFrame;

                                    data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                                    lblSearching.Text = _SecondFrame;
                                    if (radioButton1.Checked)
                                    {
                                        ReadPort.Write(data, 0, data.Length);
                                        // At this level only, the serial pattern telegram waits
                                        // _WaitDelay1; the serial pattern telegrams at every other
                                        // level wait _WaitDelay.
                                        await Task.Delay(_WaitDelay1);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            stm.Write(data, 0, data.Length);
                                            await Task.Delay(_WaitDelay1);
                                            // As at the first level, a timed-out Read throws
                                            // inside this try and the reply becomes the zero
                                            // string. One silent pattern therefore does not stop
                                            // the series.
                                            stm.Read(ReadData, 0, 255);
                                            rxBuff = ByteArrayToHexString(ReadData);

                                        }
                                        catch (Exception ex)
                                        {
                                            rxBuff = "000000000000";
                                        }
                                    }
                                    rxBuff = rxBuff.Replace(" ", String.Empty);
                                    isAllZeros = rxBuff.Trim().All(b => b == '0');

                                    // A hit here narrows the search to three fixed digits. A miss
                                    // moves on to the next value of a.
                                    _CheckCondition(rxBuff);
                                    if (_chkCondi == true)
                                    {
                                        StopPolling(); if (_retvalue == 1) return;

                                        _fixedFrame = "107BFD7816";
                                        data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                                        lblSearching.Text = _SecondFrame;
                                        if (radioButton1.Checked)
                                        {
                                            // cmbRetry is converted again each time the loop
                                            // condition is checked. A value changed in the combo
                                            // box during one of the awaits therefore applies at
                                            // the next check.
                                            for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                            {
                                                ReadPort.Write(data, 0, data.Length);
                                                await Task.Delay(_WaitDelay1);
                                                if (rxBuff != "")
                                                    break;
                                            }
                                            ParseMBUSData(rxBuff);
                                        }

                                        _priAddr = "0";
                                        // Recording follows the same rule as at the first level:
                                        // on serial with _LenNotMatched equal to 0 the device is
                                        // recorded, and every other case searches the next digit.
                                        if (_LenNotMatched == 0 && radioButton1.Checked)
                                        {

                                            string[] words = tempstring.Split('^');
                                            _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                            _TotalSlavesFound = _TotalSlavesFound + 1;
                                            lblFound1.Text = _TotalSlavesFound.ToString();
                                            _noofparam = (words.Length / 7 + 1).ToString();
                                            FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                        }
                                        else
                                        {
                                            if (!radioButton1.Checked)
                                            {
                                                _LogText = "***Slave Found in this Series..." + Environment.NewLine;
                                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                            }
                                            // This loop over the third digit is reached only after
                                            // hits at the first two levels for the same leading
                                            // digits. Its patterns look like "345FFFFF".
                                            for (int b = 0; b <= 9; b++)
                                            {
                                                StopPolling(); if (_retvalue == 1) return;

                                                // For i = 3, a = 4 and b = 5 the pattern is
                                                // "345FFFFF", with five F characters left.
                                                _SecondFrame = i.ToString() + a.ToString() + b.ToString() + "FFFFF";
                                                _RevFrame = Reverse(_SecondFrame);
                                                _Concat = _FirstFrame + _RevFrame + _ThirdFrame;
                                                data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                                                lblSearching.Text = _SecondFrame;
                                                if (radioButton1.Checked)
                                                {
                                                    ReadPort.Write(data, 0, data.Length);
                                                    await Task.Delay(_WaitDelay);
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        stm.Write(data, 0, data.Length);
                                                        // ReadData is not replaced before this read. Each
                                                        // read writes over the bytes left by the previous
                                                        // one, so a shorter reply leaves the end of an older
                                                        // reply in the buffer.
                                                        await Task.Delay(_WaitDelay1);
                                                        stm.Read(ReadData, 0, 255);
                                                        rxBuff = ByteArrayToHexString(ReadData);

                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        rxBuff = "000000000000";
                                                    }
                                                }

                                                rxBuff = rxBuff.Replace(" ", String.Empty);
                                                isAllZeros = rxBuff.Trim().All(c => c == '0');

                                                // _CheckCondition now sees the reply to the
                                                // three-digit pattern. A hit narrows the search to
                                                // four fixed digits.
                                                _CheckCondition(rxBuff);

                                                if (_chkCondi == true)
                                                {
                                                    StopPolling(); if (_retvalue == 1) return;
                                                    _fixedFrame = "107BFD7816";
                                                    data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                                                    lblSearching.Text = _SecondFrame;
                                                    if (radioButton1.Checked)
                                                    {
                                                        // The confirmation retries use the same inclusive
                                                        // count and the same rxBuff exit test as at the
                                                        // upper levels.
                                                        for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                                        {
                                                            ReadPort.Write(data, 0, data.Length);
                                                            await Task.Delay(_WaitDelay1);
                                                            if (rxBuff != "")
                                                                break;
                                                        }
                                                        ParseMBUSData(rxBuff);
                                                    }

                                                    _priAddr = "0";
                                                    // A serial hit with _LenNotMatched equal to 0 is
                                                    // recorded here with its three-digit prefix already
                                                    // matched. Every other case goes one digit deeper.
                                                    if (_LenNotMatched == 0 && radioButton1.Checked)
                                                    {

                                                        string[] words = tempstring.Split('^');
                                                        _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                                        AppendText(txtLog, _LogText, Color.DarkGreen);
                                                        _TotalSlavesFound = _TotalSlavesFound + 1;
                                                        lblFound1.Text = _TotalSlavesFound.ToString();
                                                        _noofparam = (words.Length / 7 + 1).ToString();
                                                        FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                                    }
                                                    else
                                                    {
                                                        if (!radioButton1.Checked)
                                                        {
                                                            _LogText = "***Slave Found in this Series..." + Environment.NewLine;
                                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                                        }

                                                        // This loop over the fourth digit tries patterns
                                                        // such as "3456FFFF". Ten more telegrams at most are
                                                        // sent for each three-digit hit.
                                                        for (int c = 0; c <= 9; c++)
                                                        {
                                                            StopPolling(); if (_retvalue == 1) return;

                                                            // Four digits are fixed and four F characters
                                                            // remain. For c = 6 under the earlier example the
                                                            // pattern is "3456FFFF".
                                                            _SecondFrame = i.ToString() + a.ToString() + b.ToString() + c.ToString() + "FFFF";
                                                            _RevFrame = Reverse(_SecondFrame);
                                                            _Concat = _FirstFrame + _RevFrame + _ThirdFrame;
                                                            data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                                                            lblSearching.Text = _SecondFrame;
                                                            if (radioButton1.Checked)
                                                            {
                                                                ReadPort.Write(data, 0, data.Length);
                                                                await Task.Delay(_WaitDelay);
                                                            }
                                                            else
                                                            {
                                                                try
                                                                {
                                                                    stm.Write(data, 0, data.Length);
                                                                    await Task.Delay(_WaitDelay1);
                                                                    stm.Read(ReadData, 0, 255);
                                                                    rxBuff = ByteArrayToHexString(ReadData);

                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    rxBuff = "000000000000";
                                                                }
                                                            }

                                                            rxBuff = rxBuff.Replace(" ", String.Empty);
                                                            isAllZeros = rxBuff.Trim().All(d => d == '0');
                                                            // The reply to the four-digit pattern goes through
                                                            // the same space removal and condition check as at
                                                            // every other level.
                                                            _CheckCondition(rxBuff);

                                                            if (_chkCondi == true)
                                                            {
                                                                StopPolling(); if (_retvalue == 1) return;
                                                                _fixedFrame = "107BFD7816";
                                                                data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                                                                lblSearching.Text = _SecondFrame;
                                                                if (radioButton1.Checked)
                                                                {
                                                                    for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                                                    {
                                                                        ReadPort.Write(data, 0, data.Length);
                                                                        await Task.Delay(_WaitDelay1);
                                                                        if (rxBuff != "")
                                                                            break;
                                                                    }
                                                                    ParseMBUSData(rxBuff);
                                                                }

                                                                _priAddr = "0";
                                                                // Recording rule unchanged: on serial with
                                                                // _LenNotMatched equal to 0 the device is recorded;
                                                                // on TCP the search always narrows further.
                                                                if (_LenNotMatched == 0 && radioButton1.Checked)
                                                                {

                                                                    string[] words = tempstring.Split('^');
                                                                    _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                    _TotalSlavesFound = _TotalSlavesFound + 1;
                                                                    lblFound1.Text = _TotalSlavesFound.ToString();
                                                                    _noofparam = (words.Length / 7 + 1).ToString();
                                                                    FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                                                }
                                                                else
                                                                {
                                                                    if (!radioButton1.Checked)
                                                                    {
                                                                        _LogText = "***Slave Found in this Series..." + Environment.NewLine;
                                                                        AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                    }

                                                                    // This loop over the fifth digit tries patterns such
                                                                    // as "34567FFF", with three F characters left.
                                                                    for (int d = 0; d <= 9; d++)
                                                                    {
                                                                        StopPolling(); if (_retvalue == 1) return;

                                                                        // Five digits are fixed. The pattern keeps its
                                                                        // length of eight, so only the number of trailing F
                                                                        // characters shrinks.
                                                                        _SecondFrame = i.ToString() + a.ToString() + b.ToString() + c.ToString() + d.ToString() + "FFF";
                                                                        _RevFrame = Reverse(_SecondFrame);
                                                                        _Concat = _FirstFrame + _RevFrame + _ThirdFrame;
                                                                        data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                                                                        lblSearching.Text = _SecondFrame;
                                                                        if (radioButton1.Checked)
                                                                        {
                                                                            ReadPort.Write(data, 0, data.Length);
                                                                            await Task.Delay(_WaitDelay);
                                                                        }
                                                                        else
                                                                        {
                                                                            try
                                                                            {
                                                                                stm.Write(data, 0, data.Length);
                                                                                await Task.Delay(_WaitDelay1);
                                                                                stm.Read(ReadData, 0, 255);
                                                                                rxBuff = ByteArrayToHexString(ReadData);

                                                                            }
                                                                            catch (Exception ex)
                                                                            {
                                                                                rxBuff = "000000000000";
                                                                            }
                                                                        }

                                                                        rxBuff = rxBuff.Replace(" ", String.Empty);
                                                                        isAllZeros = rxBuff.Trim().All(e => e == '0');
                                                                        // A hit on the five-digit pattern leads to
                                                                        // confirmation and then, unless it is recorded, to
                                                                        // the sixth digit.
                                                                        _CheckCondition(rxBuff);

                                                                        if (_chkCondi == true)
                                                                        {
                                                                            StopPolling(); if (_retvalue == 1) return;
                                                                            _fixedFrame = "107BFD7816";
                                                                            data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                                                                            lblSearching.Text = _SecondFrame;
                                                                            if (radioButton1.Checked)
                                                                            {
                                                                                for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                                                                {
                                                                                    ReadPort.Write(data, 0, data.Length);
                                                                                    await Task.Delay(_WaitDelay1);
                                                                                    if (rxBuff != "")
                                                                                        break;
                                                                                }
                                                                                ParseMBUSData(rxBuff);
                                                                            }

                                                                            _priAddr = "0";
                                                                            // Recording rule unchanged at this depth. A TCP hit
                                                                            // only logs a series hit and descends again.
                                                                            if (_LenNotMatched == 0 && radioButton1.Checked)
                                                                            {

                                                                                string[] words = tempstring.Split('^');
                                                                                _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                                                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                _TotalSlavesFound = _TotalSlavesFound + 1;
                                                                                lblFound1.Text = _TotalSlavesFound.ToString();
                                                                                _noofparam = (words.Length / 7 + 1).ToString();
                                                                                FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                                                            }
                                                                            else
                                                                            {
                                                                                if (!radioButton1.Checked)
                                                                                {
                                                                                    _LogText = "***Slave Found in this Series..." + Environment.NewLine;
                                                                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                }
                                                                                // This loop over the sixth digit tries patterns such
                                                                                // as "345678FF", with two F characters left.
                                                                                for (int e = 0; e <= 9; e++)
                                                                                {
                                                                                    StopPolling(); if (_retvalue == 1) return;

                                                                                    // Under the running example, e = 8 gives "345678FF".
                                                                                    _SecondFrame = i.ToString() + a.ToString() + b.ToString() + c.ToString() + d.ToString() + e.ToString() + "FF";
                                                                                    _RevFrame = Reverse(_SecondFrame);
                                                                                    _Concat = _FirstFrame + _RevFrame + _ThirdFrame;
                                                                                    data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                                                                                    lblSearching.Text = _SecondFrame;
                                                                                    if (radioButton1.Checked)
                                                                                    {
                                                                                        ReadPort.Write(data, 0, data.Length);
                                                                                        await Task.Delay(_WaitDelay);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            stm.Write(data, 0, data.Length);
                                                                                            await Task.Delay(_WaitDelay1);
                                                                                            stm.Read(ReadData, 0, 255);
                                                                                            rxBuff = ByteArrayToHexString(ReadData);

                                                                                        }
                                                                                        catch (Exception ex)
                                                                                        {
                                                                                            rxBuff = "000000000000";
                                                                                        }
                                                                                    }

                                                                                    rxBuff = rxBuff.Replace(" ", String.Empty);
                                                                                    isAllZeros = rxBuff.Trim().All(f => f == '0');
                                                                                    // The six-digit pattern's reply is checked in the
                                                                                    // same way. A hit leads to the seventh digit.
                                                                                    _CheckCondition(rxBuff);

                                                                                    if (_chkCondi == true)
                                                                                    {
                                                                                        StopPolling(); if (_retvalue == 1) return;
                                                                                        _fixedFrame = "107BFD7816";
                                                                                        data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                                                                                        lblSearching.Text = _SecondFrame;
                                                                                        if (radioButton1.Checked)
                                                                                        {
                                                                                            for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                                                                            {
                                                                                                ReadPort.Write(data, 0, data.Length);
                                                                                                await Task.Delay(_WaitDelay1);
                                                                                                if (rxBuff != "")
                                                                                                    break;
                                                                                            }
                                                                                            ParseMBUSData(rxBuff);
                                                                                        }

                                                                                        _priAddr = "0";
                                                                                        // Recording rule unchanged. A serial hit with any
                                                                                        // _LenNotMatched value other than 0 is searched one
                                                                                        // digit further rather than dropped.
                                                                                        if (_LenNotMatched == 0 && radioButton1.Checked)
                                                                                        {

                                                                                            string[] words = tempstring.Split('^');
                                                                                            _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                                                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                            _TotalSlavesFound = _TotalSlavesFound + 1;
                                                                                            lblFound1.Text = _TotalSlavesFound.ToString();
                                                                                            _noofparam = (words.Length / 7 + 1).ToString();
                                                                                            FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (!radioButton1.Checked)
                                                                                            {
                                                                                                _LogText = "***Slave Found in this Series..." + Environment.NewLine;
                                                                                                AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                            }

                                                                                            // This loop over the seventh digit tries patterns
                                                                                            // such as "3456789F", with one F left. A hit here
                                                                                            // leads to the final level, where all eight digits
                                                                                            // are fixed.
                                                                                            for (int f = 0; f <= 9; f++)
                                                                                            {
                                                                                                StopPolling(); if (_retvalue == 1) return;

                                                                                                // Under the running example, f = 9 gives "3456789F".
                                                                                                _SecondFrame = i.ToString() + a.ToString() + b.ToString() + c.ToString() + d.ToString() + e.ToString() + f.ToString() + "F";
                                                                                                _RevFrame = Reverse(_SecondFrame);
                                                                                                _Concat = _FirstFrame + _RevFrame + _ThirdFrame;
                                                                                                data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                                                                                                lblSearching.Text = _SecondFrame;
                                                                                                if (radioButton1.Checked)
                                                                                                {
                                                                                                    ReadPort.Write(data, 0, data.Length);
                                                                                                    await Task.Delay(_WaitDelay);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                        stm.Write(data, 0, data.Length);
                                                                                                        await Task.Delay(_WaitDelay1);
                                                                                                        stm.Read(ReadData, 0, 255);
                                                                                                        rxBuff = ByteArrayToHexString(ReadData);

                                                                                                    }
                                                                                                    catch (Exception ex)
                                                                                                    {
                                                                                                        rxBuff = "000000000000";
                                                                                                    }
                                                                                                }

                                                                                                rxBuff = rxBuff.Replace(" ", String.Empty);
                                                                                                isAllZeros = rxBuff.Trim().All(g => g == '0');
                                                                                                // The reply to the seven-digit pattern decides
                                                                                                // whether the exact addresses below it are tried.
                                                                                                _CheckCondition(rxBuff);

                                                                                                if (_chkCondi == true)
                                                                                                {
                                                                                                    StopPolling(); if (_retvalue == 1) return;
                                                                                                    _fixedFrame = "107BFD7816";
                                                                                                    data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                                                                                                    lblSearching.Text = _SecondFrame;
                                                                                                    if (radioButton1.Checked)
                                                                                                    {
                                                                                                        for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                                                                                        {
                                                                                                            ReadPort.Write(data, 0, data.Length);
                                                                                                            await Task.Delay(_WaitDelay1);
                                                                                                            if (rxBuff != "")
                                                                                                                break;
                                                                                                        }
                                                                                                        ParseMBUSData(rxBuff);
                                                                                                    }

                                                                                                    _priAddr = "0";
                                                                                                    // Recording rule unchanged. On TCP every hit at this
                                                                                                    // level leads to the final level with its exact
                                                                                                    // addresses.
                                                                                                    if (_LenNotMatched == 0 && radioButton1.Checked)
                                                                                                    {

                                                                                                        string[] words = tempstring.Split('^');
                                                                                                        _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                                                                                        AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                                        _TotalSlavesFound = _TotalSlavesFound + 1;
                                                                                                        lblFound1.Text = _TotalSlavesFound.ToString();
                                                                                                        _noofparam = (words.Length / 7 + 1).ToString();
                                                                                                        FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (!radioButton1.Checked)
                                                                                                        {
                                                                                                            _LogText = "***Slave Found in this Series..." + Environment.NewLine;
                                                                                                            AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                                        }

                                                                                                        // This loop over the eighth digit leaves no F in the
                                                                                                        // pattern, for example "34567890", so each telegram
                                                                                                        // addresses exactly one secondary address. A hit
                                                                                                        // here is recorded instead of searched further.
                                                                                                        for (int g = 0; g <= 9; g++)
                                                                                                        {
                                                                                                            StopPolling(); if (_retvalue == 1) return;

                                                                                                            // All eight digits come from the loop variables, so
                                                                                                            // under the running example g = 0 gives "34567890".
                                                                                                            _SecondFrame = i.ToString() + a.ToString() + b.ToString() + c.ToString() + d.ToString() + e.ToString() + f.ToString() + g.ToString();
                                                                                                            _RevFrame = Reverse(_SecondFrame);
                                                                                                            _Concat = _FirstFrame + _RevFrame + _ThirdFrame;
                                                                                                            data = SerialSecondaryAddressTelegram(_Concat, _SecondFrame);
                                                                                                            lblSearching.Text = _SecondFrame;
                                                                                                            if (radioButton1.Checked)
                                                                                                            {
                                                                                                                ReadPort.Write(data, 0, data.Length);
                                                                                                                await Task.Delay(_WaitDelay);
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                try
                                                                                                                {
                                                                                                                    stm.Write(data, 0, data.Length);
                                                                                                                    await Task.Delay(_WaitDelay1);
                                                                                                                    stm.Read(ReadData, 0, 255);
                                                                                                                    rxBuff = ByteArrayToHexString(ReadData);

                                                                                                                }
                                                                                                                catch (Exception ex)
                                                                                                                {
                                                                                                                    rxBuff = "000000000000";
                                                                                                                }
                                                                                                            }

                                                                                                            rxBuff = rxBuff.Replace(" ", String.Empty);
                                                                                                            isAllZeros = rxBuff.Trim().All(h => h == '0');
                                                                                                            _CheckCondition(rxBuff);

                                                                                                            // A hit on an exact address goes straight to
                                                                                                            // confirmation and recording, since there is no
                                                                                                            // deeper level to search.
                                                                                                            if (_chkCondi == true)
                                                                                                            {
                                                                                                                StopPolling(); if (_retvalue == 1) return;
                                                                                                                _fixedFrame = "107BFD7816";
                                                                                                                data = SerialSecondaryAddressTelegramFixed(_fixedFrame, _SecondFrame);
                                                                                                                lblSearching.Text = _SecondFrame;
                                                                                                                // At this level both paths send the confirmation
                                                                                                                // telegram. Serial uses the retry loop; TCP writes
                                                                                                                // once, waits _WaitDelay1 and reads into the reused
                                                                                                                // ReadData.
                                                                                                                if (radioButton1.Checked)
                                                                                                                {
                                                                                                                    for (int j = 0; j <= Convert.ToByte(cmbRetry.Text); j++)
                                                                                                                    {
                                                                                                                        ReadPort.Write(data, 0, data.Length);
                                                                                                                        await Task.Delay(_WaitDelay1);
                                                                                                                        if (rxBuff != "")
                                                                                                                            break;
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    try
                                                                                                                    {
                                                                                                                        // The TCP confirmation uses its own try, so a
                                                                                                                        // timeout here does not end the search.
                                                                                                                        stm.Write(data, 0, data.Length);
                                                                                                                        await Task.Delay(_WaitDelay1);
                                                                                                                        stm.Read(ReadData, 0, 255);
                                                                                                                        rxBuff = ByteArrayToHexString(ReadData);

                                                                                                                    }
                                                                                                                    catch (Exception ex)
                                                                                                                    {
                                                                                                                        // A failed TCP confirmation leaves the zero string
                                                                                                                        // in rxBuff, and that string is still passed to
                                                                                                                        // ParseMBUSData below.
                                                                                                                        rxBuff = "000000000000";
                                                                                                                    }
                                                                                                                }

                                                                                                                // _SecIDFinalLoop is set just before ParseMBUSData,
                                                                                                                // so that call runs with it true, and it remains
                                                                                                                // true for every later call in this run.
                                                                                                                _SecIDFinalLoop = true;
                                                                                                                // Only at this level is ParseMBUSData called on the
                                                                                                                // TCP path as well as the serial one. The rxBuff it
                                                                                                                // receives comes from the confirmation exchange.
                                                                                                                ParseMBUSData(rxBuff);

                                                                                                                // As at every other level, the recorded primary
                                                                                                                // address is "0".
                                                                                                                _priAddr = "0";
                                                                                                                // On serial, a device is recorded only when
                                                                                                                // _LenNotMatched is 0, as at the upper levels. A
                                                                                                                // serial hit with any other value is not recorded,
                                                                                                                // and at this level there is no deeper search to
                                                                                                                // fall back on.
                                                                                                                if (_LenNotMatched == 0 && radioButton1.Checked)
                                                                                                                {

                                                                                                                    string[] words = tempstring.Split('^');
                                                                                                                    _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                                                                                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                                                    _TotalSlavesFound = _TotalSlavesFound + 1;
                                                                                                                    lblFound1.Text = _TotalSlavesFound.ToString();
                                                                                                                    _noofparam = (words.Length / 7 + 1).ToString();
                                                                                                                    FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                                                                                                }
                                                                                                                else if (_LenNotMatched == 1 && !radioButton1.Checked || _LenNotMatched == 0 && !radioButton1.Checked)
                                                                                                                {

                                                                                                                    // The TCP condition groups as (_LenNotMatched is 1
                                                                                                                    // and TCP) or (_LenNotMatched is 0 and TCP), because
                                                                                                                    // && binds tighter than ||. On TCP a device is
                                                                                                                    // therefore recorded when _LenNotMatched is 0 or 1;
                                                                                                                    // any other value records nothing.
                                                                                                                    string[] words = tempstring.Split('^');
                                                                                                                    _LogText = "***Slave Found @ ID (Secondary Address)" + _secAddr + Environment.NewLine;
                                                                                                                    AppendText(txtLog, _LogText, Color.DarkGreen);
                                                                                                                    // The TCP path adds to the same running count as the
                                                                                                                    // serial path, so lblFound1 shows the total for
                                                                                                                    // whichever transport was used.
                                                                                                                    _TotalSlavesFound = _TotalSlavesFound + 1;
                                                                                                                    lblFound1.Text = _TotalSlavesFound.ToString();
                                                                                                                    _noofparam = (words.Length / 7 + 1).ToString();
                                                                                                                    // The TCP row is built from the same fields and the
                                                                                                                    // same parameter count rule as a serial row, with
                                                                                                                    // primary address "0".
                                                                                                                    FillSlaveListGrid(_priAddr, _secAddr, _man, _ver, _medium, _noofparam);
                                                                                                                }


                                                                                                            }
                                                                                                        }
                                                                                                    }

                                                                                                }
                                                                                            }
                                                                                        }

                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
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
                // The finally block runs after normal completion, after every early return from a
                // stop request and after an exception shown by the catch. Every exit therefore
                // hides the progress bar, calls StopPortEndofLoop and shows "Completed..",
                // including a run that was stopped or failed.
                pbX2.Visible = false;
                StopPortEndofLoop();
                lblSearching.Text = "Completed..";
            }


        }
    }
}

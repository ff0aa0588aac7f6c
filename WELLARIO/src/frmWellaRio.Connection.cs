/*
 * Sets up the meter link over either a serial port or a TCP socket, and fills the reading grid
 * dgvSlaveList1. Port settings come from the form's combo boxes and text boxes. They are checked
 * by opening ReadPort or connecting MBUSTcpClient, and the result is reported in lblPortStatus and
 * the summary label lblPortDetails1. SaveResource and ReadResource move the same controls to and
 * from the application settings, so each value saved must be read back into the same control.
 * _PortError is the shared flag that the connect methods set to 1 on failure and 0 on success, and
 * rxBuff is reset whenever a link is prepared.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports; // SERIAL PORT  
using System.Data.OleDb;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Net;
using System.Security.Principal;
using System.Net.NetworkInformation;
using System.Net.Sockets;


namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
        /// <summary>
        /// The composited extended style makes Windows paint the form and all its child controls
        /// with double buffering, which cuts flicker when the grids and panels redraw.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams handleparam = base.CreateParams;
                handleparam.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED       
                return handleparam;
            }
        }
        /// <summary>
        /// The result is left in _ErrorDescription rather than returned. The field is cleared
        /// first, so any code not listed leaves it empty, and so does a listed code in another case
        /// such as "7b". Callers should test for an empty string rather than expect a message.
        /// </summary>
        public void FindErrDescription(string errCode)
        {
            _ErrorDescription = "";
            if (errCode == "38" || errCode == "18" || errCode == "08" || errCode == "58" || errCode == "7B")
                _ErrorDescription = "Temperature sensor short-circuited or cut off";
            else if (errCode == "50")
                _ErrorDescription = "Temperature outside (-19.9°C… 199.9°C) - sensor short-circuit or  breakage";
            else if (errCode == "90")
                _ErrorDescription = "Wrong ultrasonic signal - Air in measuring path";
            else if (errCode == "D0")
                _ErrorDescription = "Ultrasonic transducer error";
            else if (errCode == "B0")
                _ErrorDescription = "Temperature sensor reversed in hot and cold lines";
            else if (errCode == "70")
                _ErrorDescription = "No usable ultrasonicic signal received - Air in measurement line";
            else if (errCode == "10")
                _ErrorDescription = "No Flow";

        }
        /// <summary>
        /// Appends _noofparamss rows for one device, each stamped with the current date and time.
        /// _val must hold '^'-separated segments, seven per row, and only the text after the first
        /// space of each segment is shown. _vers, _mediums, _stno, _tariff and _module are not
        /// written to the grid here.
        /// </summary>
        public void FillSlaveListGrid1(string _Location, string _prAddr, string _secndryID,
                                        string _mans, string _vers, string _mediums, int _noofparamss, int _stno, int _tariff, int _module, string _val)
        {
            int RowIndex = dgvSlaveList1.RowCount;
            dgvSlaveList1.Rows.Add(_noofparamss);
            var strCatValue = _val.Split('^');

            var catValueIndex=0;
            int j = 0; 
            // i walks the 1-based positions of the new rows only. Example: with 3 existing rows
            // and _noofparamss = 2, the grid grows to 5 and i runs 4 then 5, so rows 3 and 4 are
            // filled. Cells[6] gets 1 and 2, and segments 0–6 then 7–13 of _val are used.
            for (int i = RowIndex + 1; i <= dgvSlaveList1.RowCount; i++)
            {
                dgvSlaveList1.Rows[i - 1].Cells[0].Value = _Location; //area
                dgvSlaveList1.Rows[i - 1].Cells[1].Value = System.DateTime.Now.ToString("dd-MM-yyyy");
                dgvSlaveList1.Rows[i - 1].Cells[2].Value = System.DateTime.Now.ToString("HH:mm:ss");
                dgvSlaveList1.Rows[i - 1].Cells[3].Value = _prAddr;
                dgvSlaveList1.Rows[i - 1].Cells[4].Value = _secndryID;
                dgvSlaveList1.Rows[i - 1].Cells[5].Value = _mans;
                dgvSlaveList1.Rows[i - 1].Cells[6].Value = j + 1; 
                //Parameters loop..
                for (int ii = 0; ii <= 6; ii++)
                {
                    // catValueIndex runs on across rows, so _val needs at least 7 × _noofparamss
                    // segments, or the indexer throws IndexOutOfRangeException.
                    var strCatVal = strCatValue[catValueIndex];
                    // Splitting "V 12.5" on one space gives ["V", "12.5"], and cell 7+ii gets
                    // "12.5". Two spaces in a row would leave an empty string at index 1, and a
                    // segment with no space throws.
                    var strCatValArr = strCatVal.Split(' ');
                    dgvSlaveList1.Rows[i - 1].Cells[7 + ii].Value = strCatValArr[1];
                    catValueIndex++;
                }

                j = j + 1; 
                // Making the newest row's first cell current scrolls it into view. ClearSelection
                // below then removes the highlight that this leaves.
                dgvSlaveList1.CurrentCell = dgvSlaveList1.Rows[i - 1].Cells[0];
            }

            dgvSlaveList1.ClearSelection();
            if (dgvSlaveList1.RowCount > 0)
            {
                btnExport1.Enabled = true;
                btnClear1.Enabled = true;
                btnFS1.Enabled = true;
            }

        }
        /// <summary>
        /// Appends one placeholder row for a device that gave no usable data. It holds an empty
        /// area, parameter number 1, "**Error**" in column 7 and "-" in columns 8–13, the same
        /// seven value columns FillSlaveListGrid1 fills. Since one row is added, the loop runs
        /// once.
        /// </summary>
        public void FillSlaveListGrid1Error(string _prAddr, string _secndryID, string _mans)
        {
            int RowIndex = dgvSlaveList1.RowCount;
            dgvSlaveList1.Rows.Add(1);
            int j =  1;
            for (int i = RowIndex + 1; i <= dgvSlaveList1.RowCount; i++)
            {
                dgvSlaveList1.Rows[i - 1].Cells[0].Value = ""; //area
                dgvSlaveList1.Rows[i - 1].Cells[1].Value = System.DateTime.Now.ToString("dd-MM-yyyy");
                dgvSlaveList1.Rows[i - 1].Cells[2].Value = System.DateTime.Now.ToString("HH:mm:ss");
                dgvSlaveList1.Rows[i - 1].Cells[3].Value = _prAddr;
                dgvSlaveList1.Rows[i - 1].Cells[4].Value = _secndryID;
                dgvSlaveList1.Rows[i - 1].Cells[5].Value = _mans;
                dgvSlaveList1.Rows[i - 1].Cells[6].Value = j; 
                dgvSlaveList1.Rows[i - 1].Cells[7].Value = "**Error**";
                dgvSlaveList1.Rows[i - 1].Cells[8].Value = "-";
                dgvSlaveList1.Rows[i - 1].Cells[9].Value = "-";
                dgvSlaveList1.Rows[i - 1].Cells[10].Value = "-";
                dgvSlaveList1.Rows[i - 1].Cells[11].Value = "-";
                dgvSlaveList1.Rows[i - 1].Cells[12].Value = "-";
                dgvSlaveList1.Rows[i - 1].Cells[13].Value = "-";
                j = j + 1; 
            }

            dgvSlaveList1.ClearSelection();
            if (dgvSlaveList1.RowCount > 0)
            {
                btnExport1.Enabled = true;
                btnClear1.Enabled = true;
                btnFS1.Enabled = true;
            }

        }
        /// <summary>
        /// Probes COM1 to COM20 by opening and closing each one on ReadPort, and lists every port
        /// that opens. Any exception counts as unavailable, whether the port is absent or already
        /// held elsewhere.
        /// </summary>
        private void LoadComports()
        {
            byte i = 0;
            byte bPortVal = 0;
            cmbComport.Items.Clear();
            this.Cursor = Cursors.WaitCursor;
            pbX1.Visible = true;
            // The probe loop runs on the UI thread, so the bar is refreshed here to paint before
            // the loop blocks repainting.
            pbX1.Refresh();
            pbX1.Maximum = 20;
            pbX1.Value = 0;
            for (i = 1; i <= 20; i += 1)
            {
                bPortVal = 1;
                ReadPort.PortName = "COM" + i;
                try
                {
                    ReadPort.Open();
                    ReadPort.Close();
                }
                catch (Exception)
                {
                    bPortVal = 0;

                }
                if (bPortVal == 1)
                    cmbComport.Items.Add("COM" + i);
                pbX1.Value += 1;
                pbX1.Text = "Searching COM Ports " + i + " / 20";
            }
            pbX1.Visible = false;
            btnConnect.Enabled = true;
            // With no port found, the text "NO COM FOUND" is listed and Connect is disabled. Other
            // handlers compare cmbComport.Text with this exact string, so it must match
            // everywhere. Index 0 then always exists, because the list holds at least one item.
            if (cmbComport.Items.Count <= 0)
            {
                cmbComport.Items.Add("NO COM FOUND");
                btnConnect.Enabled = false;
            }
            cmbComport.SelectedIndex = 0;
            this.Cursor = Cursors.Default;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadComports();
        }

        /// <summary>
        /// Only reveals and selects the second tab. The settings are written by SaveResource in the
        /// tab-changed handler once superTabItem2 becomes selected. That happens after the user
        /// closes the "Saved" message box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (cmbComport.Text == "NO COM FOUND")
            {
                MessageBox.Show("COM Not Found and Cannot be Saved... " + Environment.NewLine + "Check your COM Connection..! ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                superTabItem2.Visible = true ;
                superTabControl1.Refresh();
                MessageBox.Show("Saved Sucessfully ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                superTabControl1.SelectedTab = superTabItem2;
                lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;
            }
        }

        /// <summary>
        /// Enables panel1 and disables panel3, the reverse of radioButton2's handler. The
        /// DemoVersion block runs on every change of this button, checked or unchecked, and makes
        /// all dgvSlaveList columns editable.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                panel1.Enabled = true;
                panel3.Enabled = false;
                setSecondaryIDViaPrimaryAddressToolStripMenuItem.Visible = true;
                buttonItem7.Visible = true; 
            }

            if (DemoVersion)
            {
                foreach(DataGridViewBand band in dgvSlaveList.Columns)
                {
                    band.ReadOnly = false;

                }
            }
        }

        /// <summary>
        /// In demo mode, choosing TCP leaves only columns 0–3 editable and empties dgvSlaveList.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {

            if (radioButton2.Checked)
            {
                panel1.Enabled = false;
                panel3.Enabled = true;
                setSecondaryIDViaPrimaryAddressToolStripMenuItem.Visible = false;
                buttonItem7.Visible = false;
                if (DemoVersion)
                {
                    foreach(DataGridViewBand band in dgvSlaveList.Columns)
                    {
                        if (band.Index > 3)
                            band.ReadOnly = true;
                        else
                            band.ReadOnly = false;
                    }
                    dgvSlaveList.Rows.Clear();
                }
            }

        
        }

        /// <summary>
        /// The serial test opens ReadPort and closes it at once, so no port stays open afterwards.
        /// The TCP test passes _popup = 1 to show both success and failure messages, and _ClosePort
        /// = 1 to close the client after connecting. The early return at the missing-port check
        /// comes before the wait cursor is set, so the cursor reset below is not needed there.
        /// </summary>
        private void btnTestConnect1_Click(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                if (cmbComport.Text == "NO COM FOUND")
                {
                    MessageBox.Show("COM Not Found and Cannot Connect to Port... " + Environment.NewLine + "Check your COM Connection..! ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                this.Cursor = Cursors.WaitCursor;
                ReadPort.PortName = cmbComport.Text;
                ReadPort.BaudRate = Convert.ToInt32(cmbBaudRate.Text);
                try
                {
                    ReadPort.Open();
                    ReadPort.Close();
                    lblPortStatus.Text = "Serial Port Connected...";
                    lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;
                    MessageBox.Show("COM Connection Sucessfull !", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    lblPortStatus.Text = "Serial Port Failure...";
                    lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;
                    MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {

                this.Cursor = Cursors.WaitCursor;
                setTCPPort(1, 1);
            }
            this.Cursor = Cursors.Default;

        }


        private void DLMSID()
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The first tab hides the summary label. Tabs 2 and 6 rebuild it in serial or TCP form and
        /// call SaveResource, so every entry to either tab writes all the settings. Other tabs
        /// leave the label as it is.
        /// </summary>
        private void superTabControl1_SelectedTabChanged(object sender, DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs e)
        {
            if (superTabItem1.IsSelected)
            {
                lblPortDetails1.Visible = false;

            }
            else
            {
                if (superTabItem2.IsSelected || superTabItem6.IsSelected)
                {
                    if (radioButton1.Checked)
                        lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;
                    else
                        lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; TCP IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + " , " + lblPortStatus.Text;
                    lblPortDetails1.Visible = true;
                    SaveResource();
                    lblPortStatus.Visible = true;
                }
          
                    
            }
        }

        private void wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            var webBrowser = sender as WebBrowser;
          }

        /// <summary>
        /// Baud rate, parity, read timeout and retry are stored as selected indexes, not text. The
        /// item order of those combo boxes must therefore stay fixed, or restored values will point
        /// at other entries. An index of -1 (nothing selected) makes Convert.ToByte throw
        /// OverflowException. Non-numeric txtAppendSlaveCount or txtPollSec makes Convert.ToInt32
        /// throw FormatException. Either way Save is not reached.
        /// </summary>
        private void SaveResource()
        {
            if (radioButton1.Checked)
                MBus_Reader.Properties.Settings.Default.SerialTCP = true;
            else
                MBus_Reader.Properties.Settings.Default.SerialTCP = false;

            MBus_Reader.Properties.Settings.Default.BaudRate = Convert.ToByte(cmbBaudRate.SelectedIndex);
            MBus_Reader.Properties.Settings.Default.Comport = cmbComport.Text;
            MBus_Reader.Properties.Settings.Default.Parity = Convert.ToByte(cmbParity.SelectedIndex);
            MBus_Reader.Properties.Settings.Default.ReadTimeout = Convert.ToByte(cmbReadTimeout.SelectedIndex);
            MBus_Reader.Properties.Settings.Default.IPAddress = ipAddressInput1.Value.ToString();
            MBus_Reader.Properties.Settings.Default.PortNo = txtPortNo.Text;

            MBus_Reader.Properties.Settings.Default.PollDelay = txtWaitDelay.Text;
            MBus_Reader.Properties.Settings.Default.WaitDelay = txtWaitDelay1.Text;

            MBus_Reader.Properties.Settings.Default.Retry = Convert.ToByte(cmbRetry.SelectedIndex);

            MBus_Reader.Properties.Settings.Default.AppendRowCount = Convert.ToInt32(txtAppendSlaveCount.Text);
            MBus_Reader.Properties.Settings.Default.AppendRow = chkAppenddata.Checked;
            MBus_Reader.Properties.Settings.Default.PollTimeInterval = Convert.ToInt32(txtPollSec.Text);
            MBus_Reader.Properties.Settings.Default.MFID = chkMFID.Checked;
            MBus_Reader.Properties.Settings.Default.MFIDText = txtMFID.Text;
            MBus_Reader.Properties.Settings.Default.MonitorLog = chkMonitorLog.Checked;
            // The current Windows account name is stored, and ReadResource later copies it into
            // strUserName.
            MBus_Reader.Properties.Settings.Default.UserName = WindowsIdentity.GetCurrent().Name;

            MBus_Reader.Properties.Settings.Default.Telegram1 = txtTelegram1.Text;
            MBus_Reader.Properties.Settings.Default.Telegram2 = txtTelegram2.Text;
            MBus_Reader.Properties.Settings.Default.Telegram3 = txtTelegram3.Text;
            // Settings Telegram4–Telegram8 map to txtTelegram6–txtTelegram10. ReadResource uses
            // the same mapping, and both must change together.
            MBus_Reader.Properties.Settings.Default.Telegram4 = txtTelegram6.Text;
            MBus_Reader.Properties.Settings.Default.Telegram5 = txtTelegram7.Text;
            MBus_Reader.Properties.Settings.Default.Telegram6 = txtTelegram8.Text;
            MBus_Reader.Properties.Settings.Default.Telegram7 = txtTelegram9.Text;
            MBus_Reader.Properties.Settings.Default.Telegram8 = txtTelegram10.Text;

            MBus_Reader.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Setting either radio button raises its CheckedChanged handler, so the panels and menu
        /// items follow the stored mode. Assigning a stored index outside a list's range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void ReadResource()
        {
            if (MBus_Reader.Properties.Settings.Default.SerialTCP)
                radioButton1.Checked = true;
            else
                radioButton2.Checked = true;

            cmbBaudRate.SelectedIndex = MBus_Reader.Properties.Settings.Default.BaudRate;
            // The port name is set as text, so a stored port that is not in the current list is
            // still shown.
            cmbComport.Text = MBus_Reader.Properties.Settings.Default.Comport;
            cmbParity.SelectedIndex = MBus_Reader.Properties.Settings.Default.Parity;
            cmbReadTimeout.SelectedIndex = MBus_Reader.Properties.Settings.Default.ReadTimeout;
            ipAddressInput1.Value = MBus_Reader.Properties.Settings.Default.IPAddress;
            txtPortNo.Text = MBus_Reader.Properties.Settings.Default.PortNo;

            txtWaitDelay.Text = MBus_Reader.Properties.Settings.Default.PollDelay;
            txtWaitDelay1.Text = MBus_Reader.Properties.Settings.Default.WaitDelay;

            cmbRetry.SelectedIndex = MBus_Reader.Properties.Settings.Default.Retry;

            txtAppendSlaveCount.Text = MBus_Reader.Properties.Settings.Default.AppendRowCount.ToString();
            if (MBus_Reader.Properties.Settings.Default.AppendRow)
                chkAppenddata.Checked = true;
            else
                chkAppenddata.Checked = false;

            txtPollSec.Text = MBus_Reader.Properties.Settings.Default.PollTimeInterval.ToString();
            if (MBus_Reader.Properties.Settings.Default.MFID)
                chkMFID.Checked = true;
            else
                chkMFID.Checked = false;

            txtMFID.Text = MBus_Reader.Properties.Settings.Default.MFIDText;
            // The stored language index is placed in listBox1 before setLanguage is called.
            listBox1.SelectedIndex = (int)MBus_Reader.Properties.Settings.Default.Language;
            strUserName = MBus_Reader.Properties.Settings.Default.UserName;
            if (MBus_Reader.Properties.Settings.Default.MonitorLog)
                chkMonitorLog.Checked = true;
            else
                chkMonitorLog.Checked = false;

            setLanguage();

            txtTelegram1.Text = MBus_Reader.Properties.Settings.Default.Telegram1;
            txtTelegram2.Text = MBus_Reader.Properties.Settings.Default.Telegram2;
            txtTelegram3.Text = MBus_Reader.Properties.Settings.Default.Telegram3;
            txtTelegram6.Text = MBus_Reader.Properties.Settings.Default.Telegram4;
            txtTelegram7.Text = MBus_Reader.Properties.Settings.Default.Telegram5;
            txtTelegram8.Text = MBus_Reader.Properties.Settings.Default.Telegram6;

            txtTelegram9.Text = MBus_Reader.Properties.Settings.Default.Telegram7;
            txtTelegram10.Text = MBus_Reader.Properties.Settings.Default.Telegram8;

        }




        /// <summary>
        /// As async void methods, these three wrappers return to their caller at the first await
        /// that does not finish at once. The caller cannot wait for the command to finish. An
        /// exception from the command is raised on the UI synchronization context instead of
        /// reaching the caller.
        /// </summary>
        private async void SendPrimarySearchMBUSCommand()
        {
            await PrimarySearchCommand();

        }
        private async void SendSecondarySearchMBUSCommand()
        {
            await SecondarySearchCommand();

        }

        private async void SendReadMBUSCommand()
        {
            await ReadCommand();

        }




        /// <summary>
        /// Prepares ReadPort from the form: 8 data bits and one stop bit. Parity comes from
        /// cmbParity and is left unchanged if the text is not ODD, EVEN or NONE. Read and write
        /// timeouts are in milliseconds, taken from the text of cmbReadTimeout.
        /// </summary>
        private void setSerialPort()
        {
            ReadPort.BaudRate = Convert.ToInt32(cmbBaudRate.Text);

            if (cmbParity.Text == "ODD")
                ReadPort.Parity = Parity.Odd;
            else if (cmbParity.Text == "EVEN")
                ReadPort.Parity = Parity.Even;
            else if (cmbParity.Text == "NONE")
                ReadPort.Parity = Parity.None;


            ReadPort.StopBits = StopBits.One;
            ReadPort.DataBits = 8;
            ReadPort.ReadTimeout = Convert.ToInt32(cmbReadTimeout.Text);
            ReadPort.WriteTimeout = Convert.ToInt32(cmbReadTimeout.Text);
            // An open port is closed first: its name cannot change while it is open, and it is
            // opened again below.
            if (ReadPort.IsOpen)
                ReadPort.Close();
            ReadPort.PortName = cmbComport.Text;
            // Windows-1252 is a single-byte code page, so each received byte decodes to exactly
            // one character in the received text.
            ReadPort.Encoding = System.Text.Encoding.GetEncoding(1252);
            rxBuff = "";


            ReadPort.DataReceived += new SerialDataReceivedEventHandler(ReadPort_DataReceived);
            // _PortError is cleared before the open and set to 1 only in the catch block. On
            // failure, EnableComponents runs and the method returns before the buffers are
            // discarded.
            _PortError = 0;
            try
            {
                ReadPort.Open();
                lblPortStatus.Text = "Serial Port Connected...";
                lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _PortError = 1;
                lblPortStatus.Text = "Serial Port Failure...";
                lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;

                EnableComponents();
                return;
            }
            // Discarding both buffers right after a successful open drops bytes left from earlier
            // traffic, so the next response is read from a clean start.
            ReadPort.DiscardInBuffer();     // clearning hardware input buffer
            ReadPort.DiscardOutBuffer();    // clearning hardware output buffer
        }

        /// <summary>
        /// Replaces MBUSTcpClient with a new client on every call. _popup = 1 shows messages for
        /// success and failure, and 0 shows the failure message only. Any other value shows
        /// neither, and a failed connect then does not return early. _ClosePort = 1 closes the
        /// client after the attempt, as in a connection test, while 0 leaves it open.
        /// </summary>
        private void setTCPPort(byte _popup, byte _ClosePort)
        {

            try
            {
                MBUSTcpClient = new TcpClient();
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                TcpConnectionInformation[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections()
                    .Where(x => x.LocalEndPoint.Equals(MBUSTcpClient.Client.LocalEndPoint) && x.RemoteEndPoint.Equals(MBUSTcpClient.Client.RemoteEndPoint)).ToArray();

                if ((tcpConnInfoArray != null && tcpConnInfoArray.Length != 0))
                {

                }
                else
                {

                    // Wait(2000) blocks the UI thread for at most two seconds and returns false on
                    // timeout, which runs the failure branch. A connect that fails within that
                    // time faults the task, so Wait throws AggregateException, which is reported
                    // by the catch block below.
                    if (!MBUSTcpClient.ConnectAsync(ipAddressInput1.Value.ToString(), Convert.ToInt32(txtPortNo.Text)).Wait(2000))
                    {
                        _PortError = 1;
                        if (_popup == 1 || _popup == 0)
                        {
                            MBUSTcpClient.Close();
                            MessageBox.Show("TCP Connection Failed !", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            lblPortStatus.Text = "TCP Port Failure...";
                            lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; TCP IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + " , " + lblPortStatus.Text;
                            EnableComponents();
                            return;
                        }
                    }
                    else
                    {
                        _PortError = 0;
                        if (_popup == 1)
                        {
                            MessageBox.Show("TCP Connection Sucessfull !", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        lblPortStatus.Text = "TCP Port Connected...";
                        lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; TCP IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + " , " + lblPortStatus.Text;

                    }
                }
                if (_ClosePort == 1)
                    MBUSTcpClient.Close();
                // rxBuff is cleared so the next exchange starts with an empty receive text.
                rxBuff = "";

                _PortError = 0;

            }
            catch (Exception ex)
            {
                // Any exception here, including a faulted connect or a non-numeric port number in
                // txtPortNo, sets _PortError to 1, marks the TCP status as failed and re-enables
                // the form controls through EnableComponents.
                MessageBox.Show("TCP Connection Error: " + ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _PortError = 1;
                lblPortStatus.Text = "TCP Port Failure...";
                lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; TCP IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + " , " + lblPortStatus.Text;
                EnableComponents();
            }
        }


    }
}

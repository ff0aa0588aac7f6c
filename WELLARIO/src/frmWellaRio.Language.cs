/*
 * Handles a group of form events for a bus-reading window: stopping the serial or TCP link,
 * license activation and deactivation, switching the interface language, checking and padding
 * values typed into the node grid and several settings boxes, parsing a pasted telegram into the
 * grid, and sending raw telegrams. Most handlers read and write form fields shared with the rest
 * of the class, such as ReadPort, MBUSTcpClient, PollClicked, _WaitDelay and _PortError. The
 * language path runs from the button click, which saves the chosen list index to settings, through
 * setLanguage, which maps that index to a culture, into ChangeLanguage, which pulls each control
 * caption from a resource set. The raw-send handlers treat an enabled btn6 as a sign that a poll
 * is running, and CommStop turns btn6 off.
 */
using NorroVo;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MBus_Reader;
using Microsoft.Win32;

namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {



        /// <summary>
        /// Closes the link that radioButton1 selects: the serial port when it is checked, otherwise
        /// the TCP client and its stream. Disabling btn6 first marks that no poll is running, which
        /// is the condition the raw-send handlers check before sending. Each close is guarded by an
        /// open or connected check, so a second call does not try to close again.
        /// </summary>
        private async Task CommStop()
        {
            btn6.Enabled = false;

            if (radioButton1.Checked)
            {
                if (ReadPort.IsOpen)
                    ReadPort.Close();
            }
            else
            {
                if (MBUSTcpClient.Connected)
                {
                    // The network stream is closed before the client itself.
                    MBUSTcpClient.GetStream().Close();
                    MBUSTcpClient.Close();
                }
            }


            // The two-second pause is awaited, so the window stays responsive. The progress bar,
            // inputs and poll flags are reset only after this pause.
            await Task.Delay(2000);
            pbX2.Visible = false;
            EnableComponents();
            PollClicked = false;
            PollCompleted = false;
            pbX3.Value = 0;
            txtPollSec.Enabled = true;
            // TimerPoll is switched off in the same step that makes txtPollSec editable again, so
            // the interval can only be changed while the timer is stopped.
            TimerPoll.Enabled = false;
        }

        /// <summary>
        /// Puts the activation code on the clipboard. btnPastecode_Click compares the clipboard
        /// against this same text to refuse pasting it back as a product key.
        /// </summary>
        private void btnCopyCode_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtActivationCode.Text);
        }

        private void btnPastecode_Click(object sender, EventArgs e)
        {
            // If the clipboard still holds exactly the activation code, as it does right after
            // btnCopyCode_Click, the paste is refused so the code itself is not entered as the
            // product key.
            if (txtActivationCode.Text == Clipboard.GetText())
            {
                MessageBox.Show("Activation Code cannot be Pasted, Process Terminated ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            txtProductKey.Text = Clipboard.GetText();
        }

        /// <summary>
        /// Hands the typed product key to l.ActivateKey together with a fixed product label. On
        /// success the application exits after the message is dismissed; on failure only an error
        /// is shown and the form stays open.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {


            if (l.ActivateKey(txtProductKey.Text, "MBus Reader Tool"))
            {
                MessageBox.Show("License Register Successfully ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                LicenseInfoDetails result = l._LicenseDetails;
                Application.Exit();
            }
            else
            {
                MessageBox.Show("Invalid Product Key or Mismatch ... " + Environment.NewLine + "Please do Write a mail to support@vendor.example, Team will respond asap.. ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void btnDeactivate_Click(object sender, EventArgs e)
        {

            // A No answer leaves the license untouched.
            if (MessageBox.Show("Are you sure to Upgrade or Deactivate the License.. ? ", ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // A License object is built from the name, version and key held in
                // SMARTBILLAMR.GlobalLicenseData plus the startup folder, and KillLicense is
                // called on it. The application exits only when KillLicense returns true; when it
                // returns false, nothing further is shown.
                NorroVo.License _License = new NorroVo.License(SMARTBILLAMR.GlobalLicenseData.ProductName, SMARTBILLAMR.GlobalLicenseData.ProductVersion, SMARTBILLAMR.GlobalLicenseData.Productkey, Application.StartupPath);
                if (_License.KillLicense())
                {
                    MessageBox.Show("Application Closing ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Register stays disabled while the product key box is empty, so this button cannot pass
        /// an empty key to ActivateKey.
        /// </summary>
        private void txtProductKey_TextChanged(object sender, EventArgs e)
        {
            if (txtProductKey.Text != "")
                btnActivate.Enabled = true;
            else
                btnActivate.Enabled = false;
        }

        /// <summary>
        /// Marks the link as visited and hands the address to Process.Start, which opens it through
        /// the shell.
        /// </summary>
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            linkLabel1.LinkVisited = true;
            System.Diagnostics.Process.Start("www.vendor.example");
        }



        /// <summary>
        /// Asks for confirmation, then stores the selected list index in the Language setting and
        /// saves it. setLanguage then applies the choice to the open window at once.
        /// </summary>
        private void btnSetLanguage_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to Set the Language to  " + listBox1.SelectedItem.ToString() + " ? ", ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The index itself is stored, not a culture name, so the order of the items in
            // listBox1 must match the index-to-culture mapping in setLanguage.
            MBus_Reader.Properties.Settings.Default.Language = Convert.ToByte(listBox1.SelectedIndex);
            MBus_Reader.Properties.Settings.Default.Save();
            setLanguage();
            MessageBox.Show("Language Changed Sucessfully ... ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Maps the listBox1 index to a culture: 0 ta-IN, 1 ml-IN, 2 en-US, 3 ar-AE, 4 cs-CZ, 5
        /// de-DE, 6 es-ES, 7 it-IT, 8 hu-HU, 9 pl-PL, 10 sv-FI. For the matching index it sets the
        /// default culture and UI culture for threads and then relabels the form through
        /// ChangeLanguage. An index outside 0 to 10, including -1 when nothing is selected, matches
        /// no branch and changes nothing.
        /// </summary>
        private void setLanguage()
        {
            if (listBox1.SelectedIndex == 0)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("ta-IN");
                // The default thread cultures do not refresh captions already on screen; the
                // following ChangeLanguage call sets them explicitly.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }

            if (listBox1.SelectedIndex == 1)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("ml-IN");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 2)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("en-US");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 3)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("ar-AE");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 4)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("cs-CZ");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 5)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("de-DE");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 6)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("es-ES");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 7)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("it-IT");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 8)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("hu-HU");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 9)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("pl-PL");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }
            if (listBox1.SelectedIndex == 10)
            {
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo("sv-FI");
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cInfo;
                ChangeLanguage(cInfo);
            }

        }

        /// <summary>
        /// Loads the assembly named M-BusReader, reads the MBus_Reader.Lang.langres resource set
        /// from it, and assigns each control caption by key for the given culture. Several controls
        /// share one key; for example, Export feeds two buttons and two menu items. ResourceManager
        /// falls back toward the neutral resources when a culture lacks a string, and GetString
        /// returns null for a key found nowhere, which leaves that control without a caption.
        /// </summary>
        private void ChangeLanguage(System.Globalization.CultureInfo ci)
        {

            // Assembly.Load throws if no assembly by this name can be found. The base name below
            // must match the embedded resource set's name exactly.
            Assembly assembly = Assembly.Load("M-BusReader");
            ResourceManager rm = new ResourceManager("MBus_Reader.Lang.langres", assembly);
            this.superTabItem1.Text = rm.GetString("ComSettings", ci);
            this.label7.Text = rm.GetString("Protocol", ci);
            this.superTabItem2.Text = rm.GetString("Read", ci);
            this.radioButton1.Text = rm.GetString("SerialPort", ci);
            this.Label2.Text = rm.GetString("ComPort", ci);
            this.Label3.Text = rm.GetString("BaudRate", ci);
            this.Label4.Text = rm.GetString("Parity", ci);
            this.label8.Text = rm.GetString("ReadTimeout", ci);
            this.label5.Text = rm.GetString("IPAddress", ci);
            this.label6.Text = rm.GetString("PortNo", ci);
            this.groupBox1.Text = rm.GetString("OtherPollSettings", ci);
            this.label10.Text = rm.GetString("MbusPollDelay", ci);
            this.label11.Text = rm.GetString("MbusWaitDelay", ci);
            this.label13.Text = rm.GetString("ReadRetry", ci);
            this.label17.Text = rm.GetString("InsertAppendnodeCount", ci);
            this.chkAppenddata.Text = rm.GetString("AppendDatatoTable", ci);
            this.btnTestConnect1.Text = rm.GetString("Testconnect", ci);
            this.btn1.Text = rm.GetString("Search", ci);
            this.btn6.Text = rm.GetString("Stop", ci);
            this.btn3.Text = rm.GetString("Read", ci);
            this.btn4.Text = rm.GetString("Poll", ci);
            this.btn5.Text = rm.GetString("Import", ci);
            this.btnimport1.Text = rm.GetString("Import", ci);
            this.btn7.Text = rm.GetString("Export", ci);
            this.btnExport1.Text = rm.GetString("Export", ci);
            this.exportToolStripMenuItem.Text = rm.GetString("Export", ci);
            this.btn8.Text = rm.GetString("Clear", ci);
            this.btnClear1.Text = rm.GetString("Clear", ci);
            this.buttonX5.Text = rm.GetString("Tools", ci);
            this.pbX3.Text = rm.GetString("PollingTimesec", ci);
            this.label22.Text = rm.GetString("Searching", ci);
            this.lblFound.Text = rm.GetString("Found", ci);
            this.label14.Text = rm.GetString("Total", ci);
            this.label15.Text = rm.GetString("Success", ci);
            this.label16.Text = rm.GetString("Fail", ci);
            this.chkAutoScroll.Text = rm.GetString("AutoScrollMonitorLog", ci);
            this.copyToolStripMenuItem.Text = rm.GetString("Copy", ci);
            this.clearAllToolStripMenuItem.Text = rm.GetString("ClearAll", ci);
            this.superTabItem6.Text = rm.GetString("Telegram", ci);
            this.btnSend1.Text = rm.GetString("Send", ci);
            this.buttonX2.Text = rm.GetString("Send", ci);
            this.buttonX4.Text = rm.GetString("Send", ci);
            this.label12.Text = rm.GetString("Communication", ci);
            this.insertSlaveToolStripMenuItem.Text = rm.GetString("InsertNode", ci);
            this.expPanel1.Text = rm.GetString("Titlebar", ci);
            this.groupBox3.Text = rm.GetString("Language", ci);
            this.btnSetLanguage.Text = rm.GetString("Setlanguage", ci);
            this.buttonItem1.Text = rm.GetString("Insertmultiplenodes", ci);
            this.buttonItem2.Text = rm.GetString("Appendmultiplenodes", ci);
            this.buttonItem3.Text = rm.GetString("Deletemultiplenodes", ci);
            this.buttonItem5.Text = rm.GetString("Clearlist", ci);
            this.buttonItem6.Text = rm.GetString("Setmultipleprimaryaddressviasecondaryid", ci);
            this.buttonItem7.Text = rm.GetString("Setmultiplesecondaryidviaprimaryaddress", ci);
            this.buttonItem8.Text = rm.GetString("Applicationresettomultipleprimaryaddress", ci);
            this.buttonItem9.Text = rm.GetString("Applicationresettoalladdress", ci);
            this.buttonItem10.Text = rm.GetString("Readprimaryaddress01node", ci);
            this.appendSlaveToolStripMenuItem.Text = rm.GetString("AppendNode", ci);
            this.deleteSlaveToolStripMenuItem.Text = rm.GetString("DeleteNode", ci);
            this.readSlaveToolStripMenuItem.Text = rm.GetString("ReadNode", ci);
            this.clearSlavelistToolStripMenuItem.Text = rm.GetString("Clearnodelist", ci);
            this.setPrAddrViaSecondaryIDToolStripMenuItem.Text = rm.GetString("Setprimaryaddressviasecondaryid", ci);
            this.setSecondaryIDViaPrimaryAddressToolStripMenuItem.Text = rm.GetString("Setsecondaryidviaprimaryaddress", ci);
            this.appResetToPrimaryAddrToolStripMenuItem.Text = rm.GetString("Applicationresettoprimaryaddress", ci);
            this.appResetToAllAddrToolStripMenuItem.Text = rm.GetString("Applicationresettoalladdress", ci);
            this.readPrimaryAddr01SlaveToolStripMenuItem.Text = rm.GetString("Readprimaryaddress01node", ci);
            this.toolStripMenuItem1.Text = rm.GetString("Copy", ci);
            this.toolStripMenuItem2.Text = rm.GetString("ClearAll", ci);
            this.exportToolStripMenuItem1.Text = rm.GetString("Export", ci);
            this.label18.Text = rm.GetString("ActivationCode", ci);
            this.label19.Text = rm.GetString("ProductKey", ci);
            this.btnActivate.Text = rm.GetString("Register", ci);
            this.label21.Text = rm.GetString("Note", ci);
            this.buttonItem4.Text = rm.GetString("ReadMultipleSlaves", ci);
        }

        private void linkLabel2_Click(object sender, EventArgs e)
        {

        }




        /// <summary>
        /// Records which column dgvSlaveList_CellEndEdit was checking when an exception occurs: 0
        /// for Primary Address, 1 for Secondary ID, 2 for neither. The catch block uses it to
        /// choose between resetting a cell and showing the message.
        /// </summary>
        int _newEnter = 2;

        /// <summary>
        /// Checks the cell just edited in the node grid. Columns are found by name, but values are
        /// read through the fixed cell indexes 2 and 3, so the Primary Address and Secondary ID
        /// columns must sit at those positions.
        /// </summary>
        private void dgvSlaveList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Reset at the start of each edit so that a failure outside both named columns shows
            // the exception message instead of resetting a cell.
            _newEnter = 2;

            try
            {
                if (e.ColumnIndex == dgvSlaveList.Columns["Primary Address"].Index)
                {
                    _newEnter = 0;
                    // An emptied cell is treated as 0 before parsing.
                    if (dgvSlaveList.Rows[e.RowIndex].Cells[2].Value == null)
                        dgvSlaveList.Rows[e.RowIndex].Cells[2].Value = "0";

                    int _Value0 = Convert.ToInt32(dgvSlaveList.Rows[e.RowIndex].Cells[2].Value.ToString());
                    // Only the upper bound is checked: values up to 250 are kept, and 251 is
                    // replaced with 0 after a warning.
                    if (_Value0 > 250)
                    {
                        MessageBox.Show("Primary Address must not be Greater than 250  ... Resetting to Zero ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        dgvSlaveList.Rows[e.RowIndex].Cells[2].Value = 0;
                    }
                }

                if (e.ColumnIndex == dgvSlaveList.Columns["Secondary ID"].Index)
                {
                    _newEnter = 1;
                    // An emptied Secondary ID becomes eight zeros before parsing.
                    if (dgvSlaveList.Rows[e.RowIndex].Cells[3].Value == null)
                        dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "00000000";

                    int _Value = Convert.ToInt32(dgvSlaveList.Rows[e.RowIndex].Cells[3].Value.ToString());
                    // Above 99999999 the cell is reset to eight zeros. The padding below still
                    // tests the parsed number, which has nine or more digits in this case, so it
                    // leaves the reset value alone.
                    if (_Value > 99999999)
                    {
                        MessageBox.Show("Secondary ID must not be Greater than 8 Max Char  ... Resetting to Zero ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "00000000";
                    }
                    // Left-pads the number with zeros to eight characters; for example, 1234
                    // becomes 00001234. Leading zeros typed by the user are lost in parsing and
                    // restored here.
                    if (_Value.ToString().Length < 8)
                    {
                        if (_Value.ToString().Length == 1) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "0000000" + _Value;
                        else if (_Value.ToString().Length == 2) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "000000" + _Value;
                        else if (_Value.ToString().Length == 3) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "00000" + _Value;
                        else if (_Value.ToString().Length == 4) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "0000" + _Value;
                        else if (_Value.ToString().Length == 5) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "000" + _Value;
                        else if (_Value.ToString().Length == 6) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "00" + _Value;
                        else if (_Value.ToString().Length == 7) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "0" + _Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // A cell that cannot be parsed, such as text with letters or a number past the
                // Int32 range like 3000000000, is reset to its column default rather than raising
                // the message: 0 for Primary Address, eight zeros for Secondary ID.
                if (_newEnter == 0) dgvSlaveList.Rows[e.RowIndex].Cells[2].Value = 0;
                else if (_newEnter == 1) dgvSlaveList.Rows[e.RowIndex].Cells[3].Value = "00000000";
                else MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Only column index 2 gets the digit filter. Other columns accept any keystroke. The grid
        /// reuses its editing control, so the filter is taken off first.
        /// </summary>
        private void dgvSlaveList_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= new KeyPressEventHandler(TextBox_KeyPress);
            if (dgvSlaveList.CurrentCell.ColumnIndex == dgvSlaveList.Columns[2].Index)
            {
                if (e.Control != null)
                {
                    DataGridViewTextBoxEditingControl txtBox = e.Control as DataGridViewTextBoxEditingControl;
                    txtBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
                }
            }
        }
        /// <summary>
        /// Keypress filter for the grid's digit column. Setting Handled drops the character. Comma,
        /// minus and period are always dropped, and any other character passes only if it is a
        /// digit or a control key such as Backspace.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((TextBox)sender).Text == string.Empty) && e.KeyChar == '.')
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar == ',' || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = true;
                return;
            }

            if (!(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || (e.KeyChar == '.')))
            {
                e.Handled = true;

            }
        }

        /// <summary>
        /// Applies the same filter as TextBox_KeyPress to the DotNetBar TextBoxX boxes; only the
        /// cast of the sender differs.
        /// </summary>
        private void TextBoxX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((DevComponents.DotNetBar.Controls.TextBoxX)sender).Text == string.Empty) && e.KeyChar == '.')
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar == ',' || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = true;
                return;
            }

            if (!(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || (e.KeyChar == '.')))
            {
                e.Handled = true;

            }
        }

        /// <summary>
        /// When focus leaves, an empty entry becomes 800, and anything below 800 is raised to 800
        /// with a notice; for example, 500 becomes 800. The send handlers read this box into
        /// _WaitDelay.
        /// </summary>
        private void txtWaitDelay_Leave(object sender, EventArgs e)
        {

            if (txtWaitDelay.Text == "") txtWaitDelay.Text = "800";
            if (Convert.ToInt32(txtWaitDelay.Text) < 800)
            {
                MessageBox.Show("Minimum Poll Delay must be 800(ms) and Setting will Auto Update to 800(ms) ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtWaitDelay.Text = "800";
            }
        }

        /// <summary>
        /// Applies the same rule to the second delay box with a floor of 1000. An empty box becomes
        /// 1000 without a notice, while 600 brings the notice and then becomes 1000. The send
        /// handlers read this box into _WaitDelay1.
        /// </summary>
        private void txtWaitDelay1_Leave(object sender, EventArgs e)
        {
            if (txtWaitDelay1.Text == "") txtWaitDelay1.Text = "1000";
            if (Convert.ToInt32(txtWaitDelay1.Text) < 1000)
            {
                MessageBox.Show("Minimum Wait Delay must be 1000(ms) and Setting will Auto Update to 1000(ms) ", GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtWaitDelay1.Text = "1000";
            }
        }

        /// <summary>
        /// An empty count becomes 1 when focus leaves; any other text is not checked here.
        /// </summary>
        private void txtAppendSlaveCount_Leave(object sender, EventArgs e)
        {
            if (txtAppendSlaveCount.Text == "") txtAppendSlaveCount.Text = "1";
        }

        private void txtMFID_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on every change, so an empty box or a value of 0 or below is rewritten to 10 at
        /// once, even mid-typing. Assigning Text raises TextChanged again, and that second pass
        /// finds 10 and changes nothing.
        /// </summary>
        private void txtPollSec_TextChanged(object sender, EventArgs e)
        {
            if (txtPollSec.Text == "") txtPollSec.Text = "10";
            if (Convert.ToInt32(txtPollSec.Text) <= 0) txtPollSec.Text = "10";
        }

        /// <summary>
        /// Pads the text on the right with F up to eight characters when focus leaves. For example,
        /// AB becomes ABFFFFFF and an empty box becomes FFFFFFFF. Text of eight or more characters
        /// is left as it is.
        /// </summary>
        private void txtMFID_Leave(object sender, EventArgs e)
        {
            if (txtMFID.Text.Length == 0) txtMFID.Text = txtMFID.Text + "FFFFFFFF";
            else if (txtMFID.Text.Length == 1) txtMFID.Text = txtMFID.Text + "FFFFFFF";
            else if (txtMFID.Text.Length == 2) txtMFID.Text = txtMFID.Text + "FFFFFF";
            else if (txtMFID.Text.Length == 3) txtMFID.Text = txtMFID.Text + "FFFFF";
            else if (txtMFID.Text.Length == 4) txtMFID.Text = txtMFID.Text + "FFFF";
            else if (txtMFID.Text.Length == 5) txtMFID.Text = txtMFID.Text + "FFF";
            else if (txtMFID.Text.Length == 6) txtMFID.Text = txtMFID.Text + "FF";
            else if (txtMFID.Text.Length == 7) txtMFID.Text = txtMFID.Text + "F";
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        /// <summary>
        /// Parses the telegram in textBox1 through ParseMBUSData, which fills shared fields such as
        /// tempstring, _priAddr, _secAddr and _ErrorOccured. A status entry built from _ErrorCode
        /// is then appended to tempstring as seven caret-separated fields, the same width per
        /// parameter that the count below divides by.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            try
            {
                ParseMBUSData(textBox1.Text);
                tempstring = tempstring + "Value " + _ErrorCode + "^Description M-Bus/State^Unit - ^Type -^Module -^St-No -^Tariff -";
                // The parameter count is the number of caret-separated pieces divided by seven
                // using integer division. For example, 21 pieces give 3 parameters, and 22 pieces
                // also give 3.
                string[] _xCount1 = tempstring.Split('^');
                _noofparam = _xCount1.Length.ToString();
                _noofparam = Convert.ToString((Convert.ToInt64(_noofparam) / 7));

                // LoadSlaveListGrid1 runs before the address check, so it runs even when no
                // secondary address was parsed.
                LoadSlaveListGrid1();

                // An empty secondary address after parsing is treated as an unreadable telegram,
                // and no row is added.
                if (_secAddr == "")
                {
                    MessageBox.Show("Telegram Error...!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Passes the parsed fields and the combined parameter string to
                // FillSlaveListGrid1. _ErrorOccured, also set during parsing, then picks the
                // success or error message, and the view switches to superTabItem2.
                FillSlaveListGrid1("", _priAddr, _secAddr, _man, _ver, _medium, Convert.ToInt32(_noofparam), storageNo, Tariff, DeviceUnit, tempstring);
                if (!_ErrorOccured)
                    MessageBox.Show("Telegram Parsed Sucessfully...!", "Data Parser", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show("Telegram Parsed with Error and Skipped...! Check the Data..", "Data Parser", MessageBoxButtons.OK, MessageBoxIcon.Error);

                superTabControl1.SelectedTab = superTabItem2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the product web page through the shell.
            System.Diagnostics.Process.Start("https://vendor.example/softwareproduct.html?id=13");
        }

        private void txtSecIDSearch_Leave(object sender, EventArgs e)
        {

        }

        private void FindJumpLoop()
        {

        }

        private void btnOpenLog_Click(object sender, EventArgs e)
        {
            // Shows the developer log window modally, so this handler waits until that window is
            // closed.
            frmDeveloperLog frmDeveloper = new frmDeveloperLog();
            frmDeveloper.ShowDialog();
        }

        private void txtWaitDelay1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends the text in txtTelegram6 as a raw telegram. It stops on an empty box, and also
        /// while btn6 is enabled, because an enabled stop button is taken to mean another poll is
        /// running.
        /// </summary>
        private void btnSend4_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtTelegram6.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram6.Focus();
                    return;
                }


                if (btn6.Enabled)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine + "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The link is set up from the current settings before every send: the serial port
                // when radioButton1 is checked, otherwise TCP through setTCPPort(0, 0).
                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);

                // Both delay boxes are read into the shared delay fields just before sending. A
                // non-numeric entry throws here, and the catch reports it.
                _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

                // Spaces are stripped so that a telegram typed in spaced groups is sent as one
                // continuous string.
                string _Data = txtTelegram6.Text.Replace(" ", string.Empty);
                txtTelegram6.Focus();

                // _PortError, left by the port setup call, must be 0 for the send to go ahead;
                // otherwise the handler ends without showing a message here.
                if (_PortError == 0)
                    SendRawTelegramBUS(_Data, 3);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Follows the same steps as btnSend4_Click, taking the telegram from txtTelegram7 instead.
        /// </summary>
        private void btnSend5_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtTelegram7.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram7.Focus();
                    return;
                }
                if (btn6.Enabled)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine + "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);

                _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);

                string _Data = txtTelegram7.Text.Replace(" ", string.Empty);

                txtTelegram7.Focus();
                if (_PortError == 0)
                    SendRawTelegramBUS(_Data, 3);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

}

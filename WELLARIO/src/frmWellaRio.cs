/*
 * Builds the main window of a meter-reading tool: it checks the license, applies the settings file
 * and customisation flags, and lays out two data grids, one listing found slave devices and one
 * holding their read-out values. The constructor runs the license check and stores its limits in
 * the shared static SMARTBILLAMR.GlobalData, whose slave cap later limits how many rows
 * FillSlaveListGrid accepts. frmWellaRio_Load then reads AppSettings.txt, applies the product
 * customisation and builds grids, port lists and file dialogs. That setup runs only when the
 * stored user name matches the current Windows account. LoadSlaveListGrid must run before
 * FillSlaveListGrid, because the fill step writes cells by column index.
 */
#region Using Directives

using System;
using System.IO;
using System.Net.Sockets;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Collections;
using System.Reflection;
using System.Security.Principal;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using MBus_Reader.Properties;
using System.Drawing.Text;
using SmartBillMBUSWizard;
using System.Collections.Generic;
using NorroVo;

#endregion

namespace WELLARIO
{
	public partial class frmWellaRio : System.Windows.Forms.Form
	{
        #region Global Variables
        string[] strArrFieldValue;
        string[] strArrRowFieldValueOnly;
        string[] strArrFileHeader;
        /// <summary>
        /// Not created by the designer; show_chkBox creates it and places it over the checkbox
        /// column header of dgvSlaveList.
        /// </summary>
        private System.Windows.Forms.CheckBox checkboxHeader1;
        #endregion

        #region Controls

        /// <summary>
        /// The parameterless TcpClient constructor does not open a connection, so this client
        /// exists from form creation but is unconnected.
        /// </summary>
        TcpClient MBUSTcpClient = new TcpClient();

        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
		private DevComponents.DotNetBar.SuperTabItem superTabItem1;

        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
		private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.ComboBox cmbComport;
        internal System.Windows.Forms.ComboBox cmbParity;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Label Label4;
              internal System.Windows.Forms.ComboBox cmbBaudRate;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Panel panel3;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label6;
        private System.IO.Ports.SerialPort ReadPort;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.ToolTip toolTip1;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbX1;
        internal System.Windows.Forms.Label label7;
        internal System.Windows.Forms.ComboBox cmbProtocol;
        private System.Windows.Forms.Button btnTestConnect1;
        private DevComponents.Editors.IpAddressInput ipAddressInput1;
        private System.Windows.Forms.Label lblPortDetails1;
        private System.Windows.Forms.Panel panel4;
        internal System.Windows.Forms.ComboBox cmbReadTimeout;
        internal System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtWaitDelay;
        private DevComponents.DotNetBar.Controls.TextBoxX txtWaitDelay1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RichTextBox txtLog;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbX2;
        private DevComponents.DotNetBar.ButtonX btn6;
        private DevComponents.DotNetBar.ButtonX btn1;
        internal System.Windows.Forms.ComboBox cmbSearch1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkMFID;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMFID;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pictureBox2;
     
        private System.Windows.Forms.OpenFileDialog OFDImportCSVFile;
        private System.Windows.Forms.SaveFileDialog SFDExportCSVFile;
        internal System.Windows.Forms.ComboBox cmbRetry;
        internal System.Windows.Forms.Label label13;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblF;
        private System.Windows.Forms.Label lblS;
        private System.Windows.Forms.Label lblT;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblFound1;
        private System.Windows.Forms.Label lblSearching;
        private System.Windows.Forms.Label lblFound;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Timer TimerPoll;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel10;
        private DevComponents.DotNetBar.ButtonX btn9;
        private System.Windows.Forms.Panel panel6;
        private DevComponents.DotNetBar.ButtonX btnFS1;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX1;
        private DevComponents.DotNetBar.ButtonX btnClear1;
        private DevComponents.DotNetBar.ButtonX btnExport1;
        private DevComponents.DotNetBar.ButtonX btnimport1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtPollSec;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSearch;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX btnClearAll;
        private DevComponents.DotNetBar.ButtonX btnCopy;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAppendSlaveCount;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox chkAutoScroll;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgvSlaveList;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgvSlaveList1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtPortNo;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem insertSlaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appendSlaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSlaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readSlaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearSlavelistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setPrAddrViaSecondaryIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setSecondaryIDViaPrimaryAddressToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appResetToPrimaryAddrToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appResetToAllAddrToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readPrimaryAddr01SlaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.CheckBox chkAppenddata;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        internal System.Windows.Forms.Label label19;
        internal System.Windows.Forms.Label label18;
        private DevComponents.DotNetBar.Controls.TextBoxX txtProductKey;
        private DevComponents.DotNetBar.Controls.TextBoxX txtActivationCode;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnPastecode;
        private System.Windows.Forms.Button btnCopyCode;
        private System.Windows.Forms.Button btnDeactivate;
        private DevComponents.DotNetBar.ExpandablePanel expPanel1;
        internal System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListBox listBox1;
        private DevComponents.DotNetBar.ButtonX btnSetLanguage;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label lblPortStatus;
        internal System.Windows.Forms.Label label21;
        private DevComponents.DotNetBar.ButtonItem buttonItem11;
        private DevComponents.DotNetBar.ButtonItem buttonItem12;
        private DevComponents.DotNetBar.ButtonItem buttonItem13;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private DevComponents.DotNetBar.StyleManager styleManager1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        internal System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox chkMonitorLog;
        private DevComponents.DotNetBar.ButtonX btnOpenLog;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram1;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.ButtonX btnSend1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram3;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBox1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel6;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem buttonItem6;
        private DevComponents.DotNetBar.ButtonItem buttonItem7;
        private DevComponents.DotNetBar.ButtonItem buttonItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem9;
        private DevComponents.DotNetBar.ButtonItem buttonItem10;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.RichTextBox txtLog1;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private System.Windows.Forms.Panel panel8;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram9;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram8;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram7;
        private DevComponents.DotNetBar.ButtonX btnSend7;
        private DevComponents.DotNetBar.ButtonX btnSend6;
        private DevComponents.DotNetBar.ButtonX btnSend5;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram10;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTelegram6;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private DevComponents.DotNetBar.ButtonX btnSend8;
        private DevComponents.DotNetBar.ButtonX btnSend4;
        private DevComponents.DotNetBar.ButtonX btn8;
        private DevComponents.DotNetBar.ButtonX btn4;
        private DevComponents.DotNetBar.ButtonX btn7;
        private DevComponents.DotNetBar.ButtonX btn3;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbX3;
        private DevComponents.DotNetBar.ButtonX btn5;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.PictureBox pictureBox4;
        private DevComponents.DotNetBar.SuperTabItem superTabItem6;
        #endregion

        #region Global Variables

        string rxBuff = "";
        /// <summary>
        /// Set only by OpenDBSettingsConfig from the first line of AppSettings.txt; stays false
        /// when the file is missing.
        /// </summary>
        private bool _EnableDeveloperLog = false;
        decimal _MFExponent = 0;
        private string _LogText = "";
        private int _WaitDelay = 0;
        private int _WaitDelay1 = 0;
        byte _PortError = 0;
        byte _LenNotMatched = 0;
        string tempstring = "";
        private string _priAddr = "";
        private string _secAddr = "";
        private string _man = "";
        private string _ver = "";
        private string _medium = "";
        private string _mediumforWrite = "";
        private string _noofparam = "";
        private string _ErrorCode = "";
        private string _ErrorDescription = "";
        private string _AppPrAddrreset = "53";
        private string _ZeroPrAddr = "5B";
        int storageNo = 0;
        int Tariff = 0;
        int DeviceUnit = 0;
        int _counterstorageNo = 0;
        bool _LSBOFStorageNoflag = false;
        string strUserName = string.Empty;
        ArrayList DIFE1 = new ArrayList();
        ArrayList DIFE2 = new ArrayList();
        ArrayList DIFE3 = new ArrayList();
        ArrayList DIFE4 = new ArrayList();
        ArrayList DIFE5 = new ArrayList();
        ArrayList DIFE6 = new ArrayList();
        ArrayList DIFE7 = new ArrayList();
        ArrayList DIFE8 = new ArrayList();
        ArrayList DIFE9 = new ArrayList();
        ArrayList DIFE10 = new ArrayList();
        ArrayList VIFE1 = new ArrayList();
        /// <summary>
        /// Emptied by LoadDLMSFlagID during form load.
        /// </summary>
        List<DLMSFlagID> lstDLMSFlagID = new List<DLMSFlagID>();
        int _checkCount = 0;
        string strFileContent = string.Empty; string strFileContentOnly = string.Empty;
        string strRowFieldValue = string.Empty; int intFieldRowValue = 0;
        string strGridViewColumn = string.Empty; string strGridViewRow = string.Empty;
        string strSecondaryId = string.Empty; string strFileColumn = string.Empty;
        int intGridRowIterator = 0; int intAppendRow = 0;
        bool PollCompleted = false;
        bool PollClicked = false;
        bool _chkCondi = false;
        bool _SecIDFinalLoop = false;
        byte _retvalue = 0;
        /// <summary>
        /// Starts true and is cleared only when the license check in the constructor reports
        /// success; the load handler uses it to pick the demo or licensed title text.
        /// </summary>
        bool DemoVersion = true;
        /// <summary>
        /// Field initializers run before the constructor body, so this license object already
        /// exists when the constructor calls InitializeLicense on it.
        /// </summary>
        NorroVo.License l = new NorroVo.License(SMARTBILLAMR.GlobalLicenseData.ProductName, SMARTBILLAMR.GlobalLicenseData.ProductVersion, SMARTBILLAMR.GlobalLicenseData.Productkey, Application.StartupPath);
        bool _ErrorOccured = false;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// InitializeComponent must run first because both license branches write to designer
        /// controls (expPanel1, txtActivationCode). On success, the license details are copied into
        /// GlobalData for the rest of the program; on failure, the activation panel is shown
        /// instead.
        /// </summary>
        public frmWellaRio()
        {
            InitializeComponent();

            // The returned Status decides the branch below; ActivationCode is used only in the
            // failure branch.
            NorroVo.ReturnLicense ReturnLicenseInfo = l.InitializeLicense("MBus Reader Tool");
            if (ReturnLicenseInfo.Status)
            {
                // Hiding expPanel1 removes the activation controls for a licensed copy.
                DemoVersion = false;
                expPanel1.Visible = false;
                NorroVo.LicenseInfoDetails LicenseDetails = l._LicenseDetails;
                SMARTBILLAMR.GlobalData._LicenseInfo = l._LicenseInfoLST;
                // This value becomes the row cap that FillSlaveListGrid checks before adding a
                // slave.
                SMARTBILLAMR.GlobalData._NoofSlaves = Convert.ToInt32(LicenseDetails.NoOfSlave);
                SMARTBILLAMR.GlobalData._PeriodicORPermanent = LicenseDetails.Type;
                SMARTBILLAMR.GlobalData._WhatMode = 1;
                SMARTBILLAMR.GlobalData._LicenseDate = LicenseDetails.ExpiryDate;
                SMARTBILLAMR.GlobalData._SMSdaily = Convert.ToInt32(LicenseDetails.SMS_DailyCount);
                SMARTBILLAMR.GlobalData._SMSTotal = Convert.ToInt32(LicenseDetails.SMS_TotalCount);
                SMARTBILLAMR.GlobalData._SMSStart = LicenseDetails.SMS_Start;
                SMARTBILLAMR.GlobalData._SMSExpiry = LicenseDetails.SMS_End;
                SMARTBILLAMR.GlobalData._WAdaily = Convert.ToInt32(LicenseDetails.WA_DailyCount);
                SMARTBILLAMR.GlobalData._WATotal = Convert.ToInt32(LicenseDetails.WA_TotalCount);
                SMARTBILLAMR.GlobalData._WAStart = LicenseDetails.WA_Start;
                SMARTBILLAMR.GlobalData._WAExpiry = LicenseDetails.WA_End;
                SMARTBILLAMR.GlobalData.ProductCode = LicenseDetails.ProductCode;
            }
            else
            {
                // On failure, the activation panel stays visible and shows the code returned by
                // the license check, so the user can copy it for registration.
                expPanel1.Visible = true;
                txtActivationCode.Text = ReturnLicenseInfo.ActivationCode;
                expPanel1.TitleText = "Demo Version (Get Registered..)";
                // Demo copies get a fixed cap of 50 slaves, which FillSlaveListGrid enforces and
                // the load handler shows in label25.
                SMARTBILLAMR.GlobalData._NoofSlaves = 50;
            }
        }

        /// <summary>
        /// Reads AppSettings.txt from the application base directory line by line. Only the first
        /// line is checked; later lines are read and ignored. When the file is missing, a warning
        /// box appears and _EnableDeveloperLog keeps its current value.
        /// </summary>
        private void OpenDBSettingsConfig()
        {
            string filePath = System.AppDomain.CurrentDomain.BaseDirectory + "\\AppSettings.txt";
            string temp = "";
            int count = 0;
            if (System.IO.File.Exists(filePath))
            {
                System.IO.StreamReader settingsReader = new System.IO.StreamReader(filePath);

                temp = settingsReader.ReadLine();

                // ReadLine returns null at end of file, which ends the loop; an empty file leaves
                // the flag untouched.
                while (temp != null)
                {
                    count++;

                    if (count == 1)
                    {
                        // Exact, case-sensitive match against the whole first line, with no
                        // trimming, so any extra character such as a trailing space leaves the
                        // developer log off.
                        if (temp == "EnableDevelpoerLog==05132")
                            _EnableDeveloperLog = true;
                        else
                            _EnableDeveloperLog = false;
                    }
                    temp = settingsReader.ReadLine();
                }
                settingsReader.Close();
            }
            else
            {
                MessageBox.Show("AppSettings Config Not Found..!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error); // display warning message
            }
        }

        /// <summary>
        /// Runs the settings, customisation and grid setup when the form first loads. Everything
        /// below the user-name check runs only when the stored settings user equals the current
        /// Windows account.
        /// </summary>
        private void frmWellaRio_Load(object sender, EventArgs e)
        {
			frmLoader lfrmP = new frmLoader();
			lfrmP.Close();

            #region Activation

            // Runs before any grid setup; it sets only the developer-log flag and shows its own
            // warning if the file is absent.
            OpenDBSettingsConfig();

            #region Code For Full Version
            var PCode = SMARTBILLAMR.GlobalData.GetProductCode();

            // Only the exact value "IMP" shows the extra log-monitoring controls below; any other
            // value leaves them with their designer visibility.
            string AttributeValue = PCode.Customisation;
            if (AttributeValue == "IMP")
            {
                label26.Visible = true;
                textBox1.Visible = true;
                button1.Visible = true;
                chkMonitorLog.Visible = true;
                btnOpenLog.Visible = true;
            }
			
            #endregion Code for Full Version


            // On first run the stored name is empty, so the current Windows account name is saved
            // to user settings; later runs read it back.
            strUserName = Settings.Default.UserName;
            if (strUserName == "")
            {
                Settings.Default.UserName = WindowsIdentity.GetCurrent().Name;
                Settings.Default.Save();
                strUserName = Settings.Default.UserName;
            }
            // Compares the stored name with the current account. For example, if settings were
            // saved under one account and the form is opened under another, the grids, combo
            // selections and dialogs below are never set up.
            if (strUserName == WindowsIdentity.GetCurrent().Name)
            {

                string strAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                // Builds a title such as "<assembly name>  <version>" from the executing
                // assembly's name and version.
                strAssemblyName = strAssemblyName + "  " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                if (DemoVersion)
                {
                    // Appends to label25's existing designer text rather than replacing it; with
                    // the demo cap this adds "TCP Slaves - 50 Nos with Demo Version..".
                    strAssemblyName = strAssemblyName + " (DEMO Version)"; label25.Text = label25.Text + "TCP Slaves - " + SMARTBILLAMR.GlobalData._NoofSlaves + " Nos with Demo Version..";
                }
                else
                {
                    this.Text = strAssemblyName;
                    // Any license type other than the exact text "Permanent" is treated as
                    // time-limited, and its expiry date is shown in dd-MMM-yyyy form.
                    if (SMARTBILLAMR.GlobalData._PeriodicORPermanent != "Permanent")
                        label25.Text = label25.Text + "TCP Slaves - " + SMARTBILLAMR.GlobalData._NoofSlaves + " Nos , License Expiry Date: " + SMARTBILLAMR.GlobalData._LicenseDate.ToString("dd-MMM-yyyy");
                    else
                        label25.Text = label25.Text + "TCP Slaves - " + SMARTBILLAMR.GlobalData._NoofSlaves + " Nos with Permanent License..";
                }

                // Setting SelectedIndex to 0 needs each combo box to hold at least one item, or
                // the WinForms setter throws ArgumentOutOfRangeException.
                cmbProtocol.SelectedIndex = 0;
                cmbSearch1.SelectedIndex = 0;

                ReadResource();

                // Both grids are rebuilt from scratch here, which fixes the column indexes that
                // FillSlaveListGrid and other code write to.
                LoadSlaveListGrid();
                LoadSlaveListGrid1();
                LoadDLMSFlagID();

                LoadComports();
            
                // Each dialog starts in the process's current directory; RestoreDirectory puts
                // that directory back after the dialog closes.
                OFDImportCSVFile.InitialDirectory = System.Environment.CurrentDirectory;
                OFDImportCSVFile.RestoreDirectory = true;
                OFDImportCSVFile.Title = "Browse csv Files";
                OFDImportCSVFile.Filter = "csv files (*.csv)|*.csv";

                SFDExportCSVFile.InitialDirectory = System.Environment.CurrentDirectory;
                SFDExportCSVFile.RestoreDirectory = true;
                SFDExportCSVFile.Title = "Browse AMR csv Files";
                SFDExportCSVFile.Filter = "csv files (*.csv)|*.csv";
                // The default export name is fixed once at load; "hh" is a 12-hour hour with no
                // AM/PM marker, so names taken twelve hours apart on the same day can match.
                SFDExportCSVFile.FileName = "MBus Reader Slavelist " + DateTime.Now.ToString("dd-MM-yyyy hhmmss");

                saveFileDialog1.InitialDirectory = System.Environment.CurrentDirectory;
                saveFileDialog1.RestoreDirectory = true;
                saveFileDialog1.Title = "Export Log";
                saveFileDialog1.Filter = "txt files (*.txt)|*.txt";

                saveFileDialog2.InitialDirectory = System.Environment.CurrentDirectory;
                saveFileDialog2.RestoreDirectory = true;
                saveFileDialog2.Title = "Export Telegram";
                saveFileDialog2.Filter = "txt files (*.txt)|*.txt";
                // Same naming scheme as the slave-list export, also fixed at load time.
                saveFileDialog2.FileName = "MBus Reader Telegram " + DateTime.Now.ToString("dd-MM-yyyy hhmmss");
            }
            #endregion
        }

        /// <summary>
        /// Clears and rebuilds the slave-list grid. Setting ColumnCount to 9 creates nine text
        /// columns; inserting the checkbox column at index 0 then shifts them to 1 through 9,
        /// giving ten columns in all. That is why the names start at index 1 and index 9 is valid.
        /// </summary>
        public void LoadSlaveListGrid()
        {
              dgvSlaveList.EnableHeadersVisualStyles = true;
              dgvSlaveList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
              dgvSlaveList.Columns.Clear();
              dgvSlaveList.RowHeadersWidth = 50;
              dgvSlaveList.ColumnHeadersHeight = 30;
              dgvSlaveList.ColumnCount = 9;
              DataGridViewCheckBoxColumn chk = new DataGridViewCheckBoxColumn();
              chk.HeaderText = "";
              // Column 0 is the per-row selection checkbox, which the header checkbox handler sets
              // for every row.
              dgvSlaveList.Columns.Insert(0, chk);

              dgvSlaveList.Columns[1].Name = "Location";
              dgvSlaveList.Columns[2].Name = "Primary Address";
              dgvSlaveList.Columns[3].Name = "Secondary ID";
              dgvSlaveList.Columns[4].Name = "State / Error-Code";
              dgvSlaveList.Columns[5].Name = "Manufacture";
              dgvSlaveList.Columns[6].Name = "Version";
              dgvSlaveList.Columns[7].Name = "Medium";
              dgvSlaveList.Columns[8].Name = "No of Parameters";
              dgvSlaveList.Columns[9].Name = "COM / TCP";

              // Columns 4 through 9 (status, manufacturer, version, medium, parameter count,
              // COM/TCP) are read-only; the checkbox, location, primary address and secondary ID
              // stay editable.
              for(int i=4; i <= (dgvSlaveList.ColumnCount - 1);i++)
                  dgvSlaveList.Columns[i].ReadOnly = true;

              for (int i = 0; i <= (dgvSlaveList.ColumnCount - 1); i++)
              {
                  // Every column but the checkbox fills the remaining width, so only column 0
                  // keeps the fixed width set below.
                  if(i>0)
                  dgvSlaveList.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
              }

              // Column 0 is not in Fill mode, so this width of 35 takes effect.
              dgvSlaveList.Columns[0].Width =35;

        }

        /// <summary>
        /// Clears and rebuilds the read-out grid with fourteen text columns, indexes 0 to 13. It
        /// has no checkbox column, so Location is index 0 here but index 1 in dgvSlaveList.
        /// </summary>
        public void LoadSlaveListGrid1()
        {
            dgvSlaveList1.EnableHeadersVisualStyles = true;
            dgvSlaveList1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvSlaveList1.Columns.Clear();
            dgvSlaveList1.RowHeadersWidth = 40;
            dgvSlaveList1.ColumnHeadersHeight = 30;
            dgvSlaveList1.ColumnCount = 14;

            dgvSlaveList1.Columns[0].Name = "Location";
            dgvSlaveList1.Columns[1].Name = "Date";
            dgvSlaveList1.Columns[2].Name = "Time";
            dgvSlaveList1.Columns[3].Name = "Addr.";
            dgvSlaveList1.Columns[4].Name = "Id.No";
            dgvSlaveList1.Columns[5].Name = "Man.";
            dgvSlaveList1.Columns[6].Name = "No.";
            dgvSlaveList1.Columns[7].Name = "Value";
            dgvSlaveList1.Columns[8].Name = "Unit";
            dgvSlaveList1.Columns[9].Name = "Description";
            dgvSlaveList1.Columns[10].Name = "Type";
            dgvSlaveList1.Columns[11].Name = "Module";
            dgvSlaveList1.Columns[12].Name = "St.No";
            dgvSlaveList1.Columns[13].Name = "Tariff";


            // All columns except Location fill the width; Location keeps the fixed width of 100
            // set below.
            for (int i = 0; i <= (dgvSlaveList1.ColumnCount - 1); i++)
            {
                if (i > 0)
                    dgvSlaveList1.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }

            dgvSlaveList1.Columns[0].Width = 100;
            // Leaves no cell highlighted after the rebuild.
            dgvSlaveList1.ClearSelection();

        }

        /// <summary>
        /// No DLMS flag IDs ship with the program, so the list stays empty.
        /// </summary>
        private void LoadDLMSFlagID()
        {
            lstDLMSFlagID.Clear();
        }

        /// <summary>
        /// Creates a checkbox as a child control of dgvSlaveList, so it sits on top of the grid
        /// over the checkbox column header. The header rectangle is only used for its Location, and
        /// X and Y are then replaced with the fixed offsets 11 and 12. Each call creates a new
        /// checkbox, attaches the handler and stores it in checkboxHeader1.
        /// </summary>
        private void show_chkBox()
        {
            System.Drawing.Rectangle rect = this.dgvSlaveList.GetCellDisplayRectangle(0, -1, true);
            rect.Y = 12;
            rect.X = 11;

            checkboxHeader1 = new System.Windows.Forms.CheckBox();
            checkboxHeader1.BackColor = Color.Transparent;
            checkboxHeader1.Name = "checkboxHeader1";
            checkboxHeader1.Size = new Size(18, 18);
            checkboxHeader1.Location = rect.Location;

            // Hooking CheckedChanged makes each toggle of the header box push its state into every
            // row.
            checkboxHeader1.CheckedChanged += new EventHandler(checkboxHeader1_CheckedChanged);
            dgvSlaveList.Controls.Add(checkboxHeader1);
        }

        /// <summary>
        /// Finds the header checkbox by name, searching all child controls, and takes the first
        /// match. It copies that box's Checked value into cell 0 of every row, so one click selects
        /// or clears all slaves.
        /// </summary>
        private void checkboxHeader1_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox headerBox = ((System.Windows.Forms.CheckBox)dgvSlaveList.Controls.Find("checkboxHeader1", true)[0]);
            foreach (DataGridViewRow row in dgvSlaveList.Rows)
            {
                row.Cells[0].Value = headerBox.Checked;
            }
        }
        /// <summary>
        /// Appends one slave row unless the grid already holds GlobalData._NoofSlaves rows or both
        /// addresses are empty; either case returns without any message. For example, under the
        /// demo cap of 50, a call with 50 rows present adds nothing. The location cell starts
        /// blank, and cells 2 to 8 take the arguments in order.
        /// </summary>
        public void FillSlaveListGrid(string _prAddr, string _secndryID, string _mans, string _vers, string _mediums, string _noofparamss)
        {
            // Compares against the license cap set in the constructor, or 50 for demo copies.
            if (dgvSlaveList.Rows.Count < SMARTBILLAMR.GlobalData._NoofSlaves)
            {
                // A slave needs at least one of primary address or secondary ID; with only one
                // given, the row is still added and the other cell is left empty.
                if (_prAddr == "" && _secndryID == "") return;
                // RowCount before the add is the index the new row gets, so val addresses the row
                // just appended.
                int val = dgvSlaveList.RowCount;
                dgvSlaveList.Rows.Add(1);
                dgvSlaveList.Rows[val].Cells[1].Value = "";
                dgvSlaveList.Rows[val].Cells[2].Value = _prAddr;
                dgvSlaveList.Rows[val].Cells[3].Value = _secndryID;
                // The status cell is built from the form fields _ErrorCode and _ErrorDescription,
                // not from parameters, so _ErrorCode must already hold this slave's code when this
                // is called. FindErrDescription is called with it just before the text is built.
                FindErrDescription(_ErrorCode);
                dgvSlaveList.Rows[val].Cells[4].Value = _ErrorCode + " / " + _ErrorDescription;
                dgvSlaveList.Rows[val].Cells[5].Value = _mans;
                dgvSlaveList.Rows[val].Cells[6].Value = _vers;
                dgvSlaveList.Rows[val].Cells[7].Value = _mediums;
                dgvSlaveList.Rows[val].Cells[8].Value = _noofparamss;
                // Records which link found the slave: the selected COM port name when radioButton1
                // is checked, otherwise the value of the IP address input.
                if (radioButton1.Checked)
                    dgvSlaveList.Rows[val].Cells[9].Value = cmbComport.Text;
                else
                    dgvSlaveList.Rows[val].Cells[9].Value = ipAddressInput1.Value.ToString();
                // Making the new row's checkbox cell current scrolls the grid to show it;
                // ClearSelection then removes the highlight so no row looks selected.
                dgvSlaveList.CurrentCell = dgvSlaveList.Rows[val].Cells[0];
                dgvSlaveList.ClearSelection();
            }
        }



      
    }
}

namespace WELLARIO
{
    partial class frmWellaRio
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ReadPort = new System.IO.Ports.SerialPort(this.components);
            this.TimerPoll = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.OFDImportCSVFile = new System.Windows.Forms.OpenFileDialog();
            this.SFDExportCSVFile = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.superTabControl1 = new DevComponents.DotNetBar.SuperTabControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblPortDetails1 = new System.Windows.Forms.Label();
            this.lblPortStatus = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.superTabItem2 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel6 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.superTabItem6 = new DevComponents.DotNetBar.SuperTabItem();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbProtocol = new System.Windows.Forms.ComboBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Label2 = new System.Windows.Forms.Label();
            this.cmbComport = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonX();
            this.Label3 = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.cmbParity = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbReadTimeout = new System.Windows.Forms.ComboBox();
            this.pbX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.ipAddressInput1 = new DevComponents.Editors.IpAddressInput();
            this.label6 = new System.Windows.Forms.Label();
            this.txtPortNo = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnTestConnect1 = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.chkMonitorLog = new System.Windows.Forms.CheckBox();
            this.btnOpenLog = new DevComponents.DotNetBar.ButtonX();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtWaitDelay = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label11 = new System.Windows.Forms.Label();
            this.txtWaitDelay1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbRetry = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtAppendSlaveCount = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label20 = new System.Windows.Forms.Label();
            this.txtPollSec = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.chkAppenddata = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btnSetLanguage = new DevComponents.DotNetBar.ButtonX();
            this.expPanel1 = new DevComponents.DotNetBar.ExpandablePanel();
            this.label18 = new System.Windows.Forms.Label();
            this.txtActivationCode = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnCopyCode = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.txtProductKey = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnPastecode = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.btnDeactivate = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.cmbSearch1 = new System.Windows.Forms.ComboBox();
            this.btn1 = new DevComponents.DotNetBar.ButtonX();
            this.btn6 = new DevComponents.DotNetBar.ButtonX();
            this.chkMFID = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtMFID = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label14 = new System.Windows.Forms.Label();
            this.lblT = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblS = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lblF = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.lblSearching = new System.Windows.Forms.Label();
            this.lblFound = new System.Windows.Forms.Label();
            this.lblFound1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtSearch = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.pbX2 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.dgvSlaveList = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.btn3 = new DevComponents.DotNetBar.ButtonX();
            this.btn4 = new DevComponents.DotNetBar.ButtonX();
            this.pbX3 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.btn5 = new DevComponents.DotNetBar.ButtonX();
            this.btn7 = new DevComponents.DotNetBar.ButtonX();
            this.btn8 = new DevComponents.DotNetBar.ButtonX();
            this.btn9 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX5 = new DevComponents.DotNetBar.ButtonX();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem8 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem9 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem10 = new DevComponents.DotNetBar.ButtonItem();
            this.label24 = new System.Windows.Forms.Label();
            this.textBoxX1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.dgvSlaveList1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.btnimport1 = new DevComponents.DotNetBar.ButtonX();
            this.btnExport1 = new DevComponents.DotNetBar.ButtonX();
            this.btnClear1 = new DevComponents.DotNetBar.ButtonX();
            this.btnFS1 = new DevComponents.DotNetBar.ButtonX();
            this.txtLog = new System.Windows.Forms.RichTextBox();
            this.chkAutoScroll = new System.Windows.Forms.CheckBox();
            this.btnCopy = new DevComponents.DotNetBar.ButtonX();
            this.btnClearAll = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSend1 = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram3 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonX4 = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram6 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSend4 = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram7 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSend5 = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram8 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSend6 = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram9 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSend7 = new DevComponents.DotNetBar.ButtonX();
            this.txtTelegram10 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSend8 = new DevComponents.DotNetBar.ButtonX();
            this.txtLog1 = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertSlaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appendSlaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSlaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.readSlaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readPrimaryAddr01SlaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.setPrAddrViaSecondaryIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setSecondaryIDViaPrimaryAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.appResetToPrimaryAddrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appResetToAllAddrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.clearSlavelistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2.SuspendLayout();
            this.superTabControlPanel1.SuspendLayout();
            this.superTabControlPanel2.SuspendLayout();
            this.superTabControlPanel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.expPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSlaveList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSlaveList1)).BeginInit();
            this.SuspendLayout();
            // 
            // superTabControl1
            // 
            this.superTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControl1.Location = new System.Drawing.Point(0, 0);
            this.superTabControl1.Size = new System.Drawing.Size(1000, 654);
            this.superTabControl1.Name = "superTabControl1";
            this.superTabControl1.TabIndex = 0;
            this.superTabControl1.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.superTabControl1_SelectedTabChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblPortDetails1);
            this.panel2.Controls.Add(this.lblPortStatus);
            this.panel2.Controls.Add(this.label25);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1000, 46);
            this.panel2.TabIndex = 1;
            // 
            // lblPortDetails1
            // 
            this.lblPortDetails1.Visible = false;
            this.lblPortDetails1.AutoSize = true;
            this.lblPortDetails1.Location = new System.Drawing.Point(6, 6);
            this.lblPortDetails1.Name = "lblPortDetails1";
            this.lblPortDetails1.TabIndex = 0;
            this.lblPortDetails1.Text = "";
            // 
            // lblPortStatus
            // 
            this.lblPortStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPortStatus.Visible = false;
            this.lblPortStatus.AutoSize = true;
            this.lblPortStatus.Location = new System.Drawing.Point(760, 6);
            this.lblPortStatus.Name = "lblPortStatus";
            this.lblPortStatus.TabIndex = 1;
            this.lblPortStatus.Text = "";
            // 
            // label25
            // 
            this.label25.ForeColor = System.Drawing.Color.DarkRed;
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 26);
            this.label25.Name = "label25";
            this.label25.TabIndex = 2;
            this.label25.Text = "";
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.Controls.Add(this.label7);
            this.superTabControlPanel1.Controls.Add(this.cmbProtocol);
            this.superTabControlPanel1.Controls.Add(this.radioButton1);
            this.superTabControlPanel1.Controls.Add(this.radioButton2);
            this.superTabControlPanel1.Controls.Add(this.panel1);
            this.superTabControlPanel1.Controls.Add(this.panel3);
            this.superTabControlPanel1.Controls.Add(this.btnTestConnect1);
            this.superTabControlPanel1.Controls.Add(this.btnConnect);
            this.superTabControlPanel1.Controls.Add(this.btnCancel);
            this.superTabControlPanel1.Controls.Add(this.label26);
            this.superTabControlPanel1.Controls.Add(this.textBox1);
            this.superTabControlPanel1.Controls.Add(this.button1);
            this.superTabControlPanel1.Controls.Add(this.chkMonitorLog);
            this.superTabControlPanel1.Controls.Add(this.btnOpenLog);
            this.superTabControlPanel1.Controls.Add(this.groupBox1);
            this.superTabControlPanel1.Controls.Add(this.groupBox3);
            this.superTabControlPanel1.Controls.Add(this.expPanel1);
            this.superTabControlPanel1.Controls.Add(this.btnDeactivate);
            this.superTabControlPanel1.Controls.Add(this.linkLabel1);
            this.superTabControlPanel1.Controls.Add(this.linkLabel3);
            this.superTabControlPanel1.Location = new System.Drawing.Point(4, 22);
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTabControlPanel1.Size = new System.Drawing.Size(992, 628);
            this.superTabControlPanel1.TabIndex = 0;
            // 
            // superTabItem1
            // 
            this.superTabItem1.AttachedControl = this.superTabControlPanel1;
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Text = "COM Settings";
            this.superTabControl1.AddTab(this.superTabItem1);
            // 
            // superTabControlPanel2
            // 
            this.superTabControlPanel2.Controls.Add(this.cmbSearch1);
            this.superTabControlPanel2.Controls.Add(this.btn1);
            this.superTabControlPanel2.Controls.Add(this.btn6);
            this.superTabControlPanel2.Controls.Add(this.chkMFID);
            this.superTabControlPanel2.Controls.Add(this.groupBox2);
            this.superTabControlPanel2.Controls.Add(this.tableLayoutPanel1);
            this.superTabControlPanel2.Controls.Add(this.tableLayoutPanel2);
            this.superTabControlPanel2.Controls.Add(this.checkBox1);
            this.superTabControlPanel2.Controls.Add(this.label23);
            this.superTabControlPanel2.Controls.Add(this.txtSearch);
            this.superTabControlPanel2.Controls.Add(this.pbX2);
            this.superTabControlPanel2.Controls.Add(this.dgvSlaveList);
            this.superTabControlPanel2.Controls.Add(this.btn3);
            this.superTabControlPanel2.Controls.Add(this.btn4);
            this.superTabControlPanel2.Controls.Add(this.pbX3);
            this.superTabControlPanel2.Controls.Add(this.btn5);
            this.superTabControlPanel2.Controls.Add(this.btn7);
            this.superTabControlPanel2.Controls.Add(this.btn8);
            this.superTabControlPanel2.Controls.Add(this.btn9);
            this.superTabControlPanel2.Controls.Add(this.buttonX5);
            this.superTabControlPanel2.Controls.Add(this.label24);
            this.superTabControlPanel2.Controls.Add(this.textBoxX1);
            this.superTabControlPanel2.Controls.Add(this.dgvSlaveList1);
            this.superTabControlPanel2.Controls.Add(this.btnimport1);
            this.superTabControlPanel2.Controls.Add(this.btnExport1);
            this.superTabControlPanel2.Controls.Add(this.btnClear1);
            this.superTabControlPanel2.Controls.Add(this.btnFS1);
            this.superTabControlPanel2.Controls.Add(this.txtLog);
            this.superTabControlPanel2.Controls.Add(this.chkAutoScroll);
            this.superTabControlPanel2.Controls.Add(this.btnCopy);
            this.superTabControlPanel2.Controls.Add(this.btnClearAll);
            this.superTabControlPanel2.Location = new System.Drawing.Point(4, 22);
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            this.superTabControlPanel2.Size = new System.Drawing.Size(992, 628);
            this.superTabControlPanel2.TabIndex = 1;
            // 
            // superTabItem2
            // 
            this.superTabItem2.AttachedControl = this.superTabControlPanel2;
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Text = "Read";
            this.superTabControl1.AddTab(this.superTabItem2);
            // 
            // superTabControlPanel6
            // 
            this.superTabControlPanel6.Controls.Add(this.txtTelegram1);
            this.superTabControlPanel6.Controls.Add(this.btnSend1);
            this.superTabControlPanel6.Controls.Add(this.txtTelegram2);
            this.superTabControlPanel6.Controls.Add(this.buttonX2);
            this.superTabControlPanel6.Controls.Add(this.txtTelegram3);
            this.superTabControlPanel6.Controls.Add(this.buttonX4);
            this.superTabControlPanel6.Controls.Add(this.txtTelegram6);
            this.superTabControlPanel6.Controls.Add(this.btnSend4);
            this.superTabControlPanel6.Controls.Add(this.txtTelegram7);
            this.superTabControlPanel6.Controls.Add(this.btnSend5);
            this.superTabControlPanel6.Controls.Add(this.txtTelegram8);
            this.superTabControlPanel6.Controls.Add(this.btnSend6);
            this.superTabControlPanel6.Controls.Add(this.txtTelegram9);
            this.superTabControlPanel6.Controls.Add(this.btnSend7);
            this.superTabControlPanel6.Controls.Add(this.txtTelegram10);
            this.superTabControlPanel6.Controls.Add(this.btnSend8);
            this.superTabControlPanel6.Controls.Add(this.txtLog1);
            this.superTabControlPanel6.Location = new System.Drawing.Point(4, 22);
            this.superTabControlPanel6.Name = "superTabControlPanel6";
            this.superTabControlPanel6.Size = new System.Drawing.Size(992, 628);
            this.superTabControlPanel6.TabIndex = 2;
            // 
            // superTabItem6
            // 
            this.superTabItem6.AttachedControl = this.superTabControlPanel6;
            this.superTabItem6.Name = "superTabItem6";
            this.superTabItem6.Text = "Telegram";
            this.superTabControl1.AddTab(this.superTabItem6);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 15);
            this.label7.Name = "label7";
            this.label7.TabIndex = 0;
            this.label7.Text = "Protocol";
            // 
            // cmbProtocol
            // 
            this.cmbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProtocol.FormattingEnabled = true;
            this.cmbProtocol.Items.AddRange(new object[] {
            "M-Bus"});
            this.cmbProtocol.Location = new System.Drawing.Point(120, 12);
            this.cmbProtocol.Name = "cmbProtocol";
            this.cmbProtocol.Size = new System.Drawing.Size(150, 21);
            this.cmbProtocol.TabIndex = 1;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(12, 45);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabIndex = 2;
            this.radioButton1.Text = "Serial Port";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(150, 45);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabIndex = 3;
            this.radioButton2.Text = "TCP/IP";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Label2);
            this.panel1.Controls.Add(this.cmbComport);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.Label3);
            this.panel1.Controls.Add(this.cmbBaudRate);
            this.panel1.Controls.Add(this.Label4);
            this.panel1.Controls.Add(this.cmbParity);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.cmbReadTimeout);
            this.panel1.Controls.Add(this.pbX1);
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(12, 72);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 150);
            this.panel1.TabIndex = 4;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(8, 11);
            this.Label2.Name = "Label2";
            this.Label2.TabIndex = 0;
            this.Label2.Text = "COM Port";
            // 
            // cmbComport
            // 
            this.cmbComport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComport.FormattingEnabled = true;
            this.cmbComport.Location = new System.Drawing.Point(140, 8);
            this.cmbComport.Name = "cmbComport";
            this.cmbComport.Size = new System.Drawing.Size(120, 21);
            this.cmbComport.TabIndex = 1;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(270, 6);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(80, 26);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(8, 41);
            this.Label3.Name = "Label3";
            this.Label3.TabIndex = 3;
            this.Label3.Text = "Baud Rate";
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Items.AddRange(new object[] {
            "300", "600", "1200", "2400", "4800", "9600", "19200", "38400"});
            this.cmbBaudRate.Location = new System.Drawing.Point(140, 38);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(120, 21);
            this.cmbBaudRate.TabIndex = 4;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(8, 71);
            this.Label4.Name = "Label4";
            this.Label4.TabIndex = 5;
            this.Label4.Text = "Parity";
            // 
            // cmbParity
            // 
            this.cmbParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParity.FormattingEnabled = true;
            this.cmbParity.Items.AddRange(new object[] {
            "NONE", "ODD", "EVEN"});
            this.cmbParity.Location = new System.Drawing.Point(140, 68);
            this.cmbParity.Name = "cmbParity";
            this.cmbParity.Size = new System.Drawing.Size(120, 21);
            this.cmbParity.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 101);
            this.label8.Name = "label8";
            this.label8.TabIndex = 7;
            this.label8.Text = "Read Timeout (ms)";
            // 
            // cmbReadTimeout
            // 
            this.cmbReadTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReadTimeout.FormattingEnabled = true;
            this.cmbReadTimeout.Items.AddRange(new object[] {
            "500", "1000", "1500", "2000", "3000"});
            this.cmbReadTimeout.Location = new System.Drawing.Point(140, 98);
            this.cmbReadTimeout.Name = "cmbReadTimeout";
            this.cmbReadTimeout.Size = new System.Drawing.Size(120, 21);
            this.cmbReadTimeout.TabIndex = 8;
            // 
            // pbX1
            // 
            this.pbX1.BackgroundStyle.Class = "";
            this.pbX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pbX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pbX1.TextVisible = true;
            this.pbX1.Visible = false;
            this.pbX1.Location = new System.Drawing.Point(8, 124);
            this.pbX1.Name = "pbX1";
            this.pbX1.Size = new System.Drawing.Size(342, 22);
            this.pbX1.TabIndex = 9;
            this.pbX1.Text = "";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.ipAddressInput1);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.txtPortNo);
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Location = new System.Drawing.Point(12, 230);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(360, 70);
            this.panel3.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 11);
            this.label5.Name = "label5";
            this.label5.TabIndex = 0;
            this.label5.Text = "IP Address";
            // 
            // ipAddressInput1
            // 
            this.ipAddressInput1.Location = new System.Drawing.Point(140, 8);
            this.ipAddressInput1.Name = "ipAddressInput1";
            this.ipAddressInput1.Size = new System.Drawing.Size(120, 20);
            this.ipAddressInput1.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 41);
            this.label6.Name = "label6";
            this.label6.TabIndex = 2;
            this.label6.Text = "Port No";
            // 
            // txtPortNo
            // 
            this.txtPortNo.Location = new System.Drawing.Point(140, 38);
            this.txtPortNo.Name = "txtPortNo";
            this.txtPortNo.Size = new System.Drawing.Size(120, 20);
            this.txtPortNo.TabIndex = 3;
            this.txtPortNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxX_KeyPress);
            // 
            // btnTestConnect1
            // 
            this.btnTestConnect1.Location = new System.Drawing.Point(12, 310);
            this.btnTestConnect1.Name = "btnTestConnect1";
            this.btnTestConnect1.Size = new System.Drawing.Size(110, 26);
            this.btnTestConnect1.TabIndex = 6;
            this.btnTestConnect1.Text = "Test Connect";
            this.btnTestConnect1.Click += new System.EventHandler(this.btnTestConnect1_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(132, 310);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(110, 26);
            this.btnConnect.TabIndex = 7;
            this.btnConnect.Text = "Save";
            this.btnConnect.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(252, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 26);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Close";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label26
            // 
            this.label26.Visible = false;
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(12, 355);
            this.label26.Name = "label26";
            this.label26.TabIndex = 9;
            this.label26.Text = "Telegram";
            // 
            // textBox1
            // 
            this.textBox1.Visible = false;
            this.textBox1.Location = new System.Drawing.Point(12, 375);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(360, 20);
            this.textBox1.TabIndex = 10;
            // 
            // button1
            // 
            this.button1.Visible = false;
            this.button1.Location = new System.Drawing.Point(12, 401);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 26);
            this.button1.TabIndex = 11;
            this.button1.Text = "Parse";
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // chkMonitorLog
            // 
            this.chkMonitorLog.Visible = false;
            this.chkMonitorLog.AutoSize = true;
            this.chkMonitorLog.Location = new System.Drawing.Point(132, 405);
            this.chkMonitorLog.Name = "chkMonitorLog";
            this.chkMonitorLog.TabIndex = 12;
            this.chkMonitorLog.Text = "Developer Log";
            // 
            // btnOpenLog
            // 
            this.btnOpenLog.Visible = false;
            this.btnOpenLog.Location = new System.Drawing.Point(252, 401);
            this.btnOpenLog.Name = "btnOpenLog";
            this.btnOpenLog.Size = new System.Drawing.Size(120, 26);
            this.btnOpenLog.TabIndex = 13;
            this.btnOpenLog.Text = "Open Developer Log";
            this.btnOpenLog.Click += new System.EventHandler(this.btnOpenLog_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.txtWaitDelay);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.txtWaitDelay1);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.cmbRetry);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.txtAppendSlaveCount);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.txtPollSec);
            this.groupBox1.Controls.Add(this.chkAppenddata);
            this.groupBox1.Location = new System.Drawing.Point(390, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 220);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.Text = "Other Poll Settings";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 25);
            this.label10.Name = "label10";
            this.label10.TabIndex = 0;
            this.label10.Text = "M-Bus Poll Delay (ms)";
            // 
            // txtWaitDelay
            // 
            this.txtWaitDelay.Location = new System.Drawing.Point(215, 22);
            this.txtWaitDelay.Name = "txtWaitDelay";
            this.txtWaitDelay.Size = new System.Drawing.Size(85, 20);
            this.txtWaitDelay.TabIndex = 1;
            this.txtWaitDelay.Leave += new System.EventHandler(this.txtWaitDelay_Leave);
            this.txtWaitDelay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxX_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 55);
            this.label11.Name = "label11";
            this.label11.TabIndex = 2;
            this.label11.Text = "M-Bus Wait Delay (ms)";
            // 
            // txtWaitDelay1
            // 
            this.txtWaitDelay1.Location = new System.Drawing.Point(215, 52);
            this.txtWaitDelay1.Name = "txtWaitDelay1";
            this.txtWaitDelay1.Size = new System.Drawing.Size(85, 20);
            this.txtWaitDelay1.TabIndex = 3;
            this.txtWaitDelay1.Leave += new System.EventHandler(this.txtWaitDelay1_Leave);
            this.txtWaitDelay1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxX_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 85);
            this.label13.Name = "label13";
            this.label13.TabIndex = 4;
            this.label13.Text = "Read Retry";
            // 
            // cmbRetry
            // 
            this.cmbRetry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRetry.FormattingEnabled = true;
            this.cmbRetry.Items.AddRange(new object[] {
            "1", "2", "3", "4", "5"});
            this.cmbRetry.Location = new System.Drawing.Point(215, 82);
            this.cmbRetry.Name = "cmbRetry";
            this.cmbRetry.Size = new System.Drawing.Size(85, 21);
            this.cmbRetry.TabIndex = 5;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(10, 115);
            this.label17.Name = "label17";
            this.label17.TabIndex = 6;
            this.label17.Text = "Insert / Append Node Count";
            // 
            // txtAppendSlaveCount
            // 
            this.txtAppendSlaveCount.Location = new System.Drawing.Point(215, 112);
            this.txtAppendSlaveCount.Name = "txtAppendSlaveCount";
            this.txtAppendSlaveCount.Size = new System.Drawing.Size(85, 20);
            this.txtAppendSlaveCount.TabIndex = 7;
            this.txtAppendSlaveCount.Leave += new System.EventHandler(this.txtAppendSlaveCount_Leave);
            this.txtAppendSlaveCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxX_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(10, 145);
            this.label20.Name = "label20";
            this.label20.TabIndex = 8;
            this.label20.Text = "Poll Interval (sec)";
            // 
            // txtPollSec
            // 
            this.txtPollSec.Location = new System.Drawing.Point(215, 142);
            this.txtPollSec.Name = "txtPollSec";
            this.txtPollSec.Size = new System.Drawing.Size(85, 20);
            this.txtPollSec.TabIndex = 9;
            this.txtPollSec.TextChanged += new System.EventHandler(this.txtPollSec_TextChanged);
            this.txtPollSec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxX_KeyPress);
            // 
            // chkAppenddata
            // 
            this.chkAppenddata.AutoSize = true;
            this.chkAppenddata.Location = new System.Drawing.Point(10, 178);
            this.chkAppenddata.Name = "chkAppenddata";
            this.chkAppenddata.TabIndex = 10;
            this.chkAppenddata.Text = "Append Data to Table";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.listBox1);
            this.groupBox3.Controls.Add(this.btnSetLanguage);
            this.groupBox3.Location = new System.Drawing.Point(390, 236);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(310, 220);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.Text = "Language";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Items.AddRange(new object[] {
            "Tamil", "Malayalam", "English", "Arabic", "Czech", "German", "Spanish", "Italian", "Hungarian", "Polish", "Swedish (Finland)"});
            this.listBox1.Location = new System.Drawing.Point(10, 22);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(170, 186);
            this.listBox1.TabIndex = 0;
            // 
            // btnSetLanguage
            // 
            this.btnSetLanguage.Location = new System.Drawing.Point(188, 22);
            this.btnSetLanguage.Name = "btnSetLanguage";
            this.btnSetLanguage.Size = new System.Drawing.Size(112, 26);
            this.btnSetLanguage.TabIndex = 1;
            this.btnSetLanguage.Text = "Set Language";
            this.btnSetLanguage.Click += new System.EventHandler(this.btnSetLanguage_Click);
            // 
            // expPanel1
            // 
            this.expPanel1.Controls.Add(this.label18);
            this.expPanel1.Controls.Add(this.txtActivationCode);
            this.expPanel1.Controls.Add(this.btnCopyCode);
            this.expPanel1.Controls.Add(this.label19);
            this.expPanel1.Controls.Add(this.txtProductKey);
            this.expPanel1.Controls.Add(this.btnPastecode);
            this.expPanel1.Controls.Add(this.btnActivate);
            this.expPanel1.Controls.Add(this.label21);
            this.expPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.expPanel1.TitleText = "Licence";
            this.expPanel1.Location = new System.Drawing.Point(708, 8);
            this.expPanel1.Name = "expPanel1";
            this.expPanel1.Size = new System.Drawing.Size(280, 300);
            this.expPanel1.TabIndex = 16;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 30);
            this.label18.Name = "label18";
            this.label18.TabIndex = 0;
            this.label18.Text = "Activation Code";
            // 
            // txtActivationCode
            // 
            this.txtActivationCode.Multiline = true;
            this.txtActivationCode.ReadOnly = true;
            this.txtActivationCode.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtActivationCode.Location = new System.Drawing.Point(8, 48);
            this.txtActivationCode.Name = "txtActivationCode";
            this.txtActivationCode.Size = new System.Drawing.Size(262, 84);
            this.txtActivationCode.TabIndex = 1;
            // 
            // btnCopyCode
            // 
            this.btnCopyCode.Location = new System.Drawing.Point(190, 136);
            this.btnCopyCode.Name = "btnCopyCode";
            this.btnCopyCode.Size = new System.Drawing.Size(80, 26);
            this.btnCopyCode.TabIndex = 2;
            this.btnCopyCode.Text = "Copy";
            this.btnCopyCode.Click += new System.EventHandler(this.btnCopyCode_Click);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 168);
            this.label19.Name = "label19";
            this.label19.TabIndex = 3;
            this.label19.Text = "Product Key";
            // 
            // txtProductKey
            // 
            this.txtProductKey.Multiline = true;
            this.txtProductKey.Location = new System.Drawing.Point(8, 186);
            this.txtProductKey.Name = "txtProductKey";
            this.txtProductKey.Size = new System.Drawing.Size(262, 40);
            this.txtProductKey.TabIndex = 4;
            this.txtProductKey.TextChanged += new System.EventHandler(this.txtProductKey_TextChanged);
            // 
            // btnPastecode
            // 
            this.btnPastecode.Location = new System.Drawing.Point(104, 230);
            this.btnPastecode.Name = "btnPastecode";
            this.btnPastecode.Size = new System.Drawing.Size(80, 26);
            this.btnPastecode.TabIndex = 5;
            this.btnPastecode.Text = "Paste";
            this.btnPastecode.Click += new System.EventHandler(this.btnPastecode_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Enabled = false;
            this.btnActivate.Location = new System.Drawing.Point(190, 230);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(80, 26);
            this.btnActivate.TabIndex = 6;
            this.btnActivate.Text = "Register";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 262);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(262, 30);
            this.label21.TabIndex = 7;
            this.label21.Text = "Note: send the activation code to get a product key.";
            // 
            // btnDeactivate
            // 
            this.btnDeactivate.Location = new System.Drawing.Point(708, 316);
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Size = new System.Drawing.Size(120, 26);
            this.btnDeactivate.TabIndex = 17;
            this.btnDeactivate.Text = "Deactivate";
            this.btnDeactivate.Click += new System.EventHandler(this.btnDeactivate_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(708, 356);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabIndex = 18;
            this.linkLabel1.Text = "www.vendor.example";
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Location = new System.Drawing.Point(708, 380);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.TabIndex = 19;
            this.linkLabel3.Text = "Product page";
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // cmbSearch1
            // 
            this.cmbSearch1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearch1.FormattingEnabled = true;
            this.cmbSearch1.Items.AddRange(new object[] {
            "Secondary Address Search", "Primary Address Search"});
            this.cmbSearch1.Location = new System.Drawing.Point(6, 9);
            this.cmbSearch1.Name = "cmbSearch1";
            this.cmbSearch1.Size = new System.Drawing.Size(200, 21);
            this.cmbSearch1.TabIndex = 0;
            // 
            // btn1
            // 
            this.btn1.Location = new System.Drawing.Point(212, 6);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(80, 26);
            this.btn1.TabIndex = 1;
            this.btn1.Text = "Search";
            this.btn1.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btn6
            // 
            this.btn6.Enabled = false;
            this.btn6.Location = new System.Drawing.Point(298, 6);
            this.btn6.Name = "btn6";
            this.btn6.Size = new System.Drawing.Size(80, 26);
            this.btn6.TabIndex = 2;
            this.btn6.Text = "Stop";
            this.btn6.Click += new System.EventHandler(this.btn6_Click);
            // 
            // chkMFID
            // 
            this.chkMFID.AutoSize = true;
            this.chkMFID.Location = new System.Drawing.Point(388, 11);
            this.chkMFID.Name = "chkMFID";
            this.chkMFID.TabIndex = 3;
            this.chkMFID.Text = "MFID";
            this.chkMFID.CheckedChanged += new System.EventHandler(this.chkMFID_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.txtMFID);
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(450, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(250, 38);
            this.groupBox2.TabIndex = 4;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 15);
            this.label12.Name = "label12";
            this.label12.TabIndex = 0;
            this.label12.Text = "Manufacturer ID";
            // 
            // txtMFID
            // 
            this.txtMFID.Location = new System.Drawing.Point(140, 12);
            this.txtMFID.Name = "txtMFID";
            this.txtMFID.Size = new System.Drawing.Size(100, 20);
            this.txtMFID.TabIndex = 1;
            this.txtMFID.Leave += new System.EventHandler(this.txtMFID_Leave);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblT, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label15, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblS, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label16, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblF, 5, 0);
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Visible = false;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(710, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Size = new System.Drawing.Size(280, 24);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Controls.Add(this.label22, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblSearching, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFound, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFound1, 3, 0);
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Location = new System.Drawing.Point(710, 8);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Size = new System.Drawing.Size(280, 24);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Name = "label14";
            this.label14.Text = "Total";
            // 
            // lblT
            // 
            this.lblT.AutoSize = true;
            this.lblT.Name = "lblT";
            this.lblT.Text = "0";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Name = "label15";
            this.label15.Text = "Success";
            // 
            // lblS
            // 
            this.lblS.AutoSize = true;
            this.lblS.Name = "lblS";
            this.lblS.Text = "0";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Name = "label16";
            this.label16.Text = "Fail";
            // 
            // lblF
            // 
            this.lblF.AutoSize = true;
            this.lblF.Name = "lblF";
            this.lblF.Text = "0";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Name = "label22";
            this.label22.Text = "Searching";
            // 
            // lblSearching
            // 
            this.lblSearching.AutoSize = true;
            this.lblSearching.Name = "lblSearching";
            this.lblSearching.Text = "-";
            // 
            // lblFound
            // 
            this.lblFound.AutoSize = true;
            this.lblFound.Name = "lblFound";
            this.lblFound.Text = "Found";
            // 
            // lblFound1
            // 
            this.lblFound1.AutoSize = true;
            this.lblFound1.Name = "lblFound1";
            this.lblFound1.Text = "0";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(6, 46);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "Select All";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(110, 47);
            this.label23.Name = "label23";
            this.label23.TabIndex = 8;
            this.label23.Text = "Filter";
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(160, 44);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(220, 20);
            this.txtSearch.TabIndex = 9;
            this.txtSearch.TextChanged += new System.EventHandler(this.textSearch_TextChanged);
            // 
            // pbX2
            // 
            this.pbX2.BackgroundStyle.Class = "";
            this.pbX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pbX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pbX2.TextVisible = true;
            this.pbX2.Visible = false;
            this.pbX2.Location = new System.Drawing.Point(400, 44);
            this.pbX2.Name = "pbX2";
            this.pbX2.Size = new System.Drawing.Size(586, 22);
            this.pbX2.TabIndex = 10;
            this.pbX2.Text = "";
            // 
            // dgvSlaveList
            // 
            this.dgvSlaveList.AllowUserToAddRows = false;
            this.dgvSlaveList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSlaveList.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgvSlaveList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSlaveList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.dgvSlaveList.HighlightSelectedColumnHeaders = false;
            this.dgvSlaveList.PaintEnhancedSelection = false;
            this.dgvSlaveList.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvSlaveList.Location = new System.Drawing.Point(6, 72);
            this.dgvSlaveList.Name = "dgvSlaveList";
            this.dgvSlaveList.Size = new System.Drawing.Size(980, 198);
            this.dgvSlaveList.TabIndex = 11;
            this.dgvSlaveList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSlaveList_CellEndEdit);
            this.dgvSlaveList.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvSlaveList_EditingControlShowing);
            this.dgvSlaveList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSlaveList_DataError);
            this.dgvSlaveList.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvSlaveList_CurrentCellDirtyStateChanged);
            this.dgvSlaveList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvSlaveList_KeyDown);
            // 
            // btn3
            // 
            this.btn3.Location = new System.Drawing.Point(6, 276);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(80, 26);
            this.btn3.TabIndex = 12;
            this.btn3.Text = "Read";
            this.btn3.Click += new System.EventHandler(this.btn3_Click);
            // 
            // btn4
            // 
            this.btn4.Location = new System.Drawing.Point(92, 276);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(80, 26);
            this.btn4.TabIndex = 13;
            this.btn4.Text = "Poll";
            this.btn4.Click += new System.EventHandler(this.btn4_Click);
            // 
            // pbX3
            // 
            this.pbX3.BackgroundStyle.Class = "";
            this.pbX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pbX3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pbX3.TextVisible = true;
            this.pbX3.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Paused;
            this.pbX3.Location = new System.Drawing.Point(178, 278);
            this.pbX3.Name = "pbX3";
            this.pbX3.Size = new System.Drawing.Size(170, 22);
            this.pbX3.TabIndex = 14;
            this.pbX3.Text = "Polling Time (sec)";
            // 
            // btn5
            // 
            this.btn5.Location = new System.Drawing.Point(354, 276);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(80, 26);
            this.btn5.TabIndex = 15;
            this.btn5.Text = "Import";
            this.btn5.Click += new System.EventHandler(this.btn5_Click);
            // 
            // btn7
            // 
            this.btn7.Location = new System.Drawing.Point(440, 276);
            this.btn7.Name = "btn7";
            this.btn7.Size = new System.Drawing.Size(80, 26);
            this.btn7.TabIndex = 16;
            this.btn7.Text = "Export";
            this.btn7.Click += new System.EventHandler(this.btn7_Click);
            // 
            // btn8
            // 
            this.btn8.Location = new System.Drawing.Point(526, 276);
            this.btn8.Name = "btn8";
            this.btn8.Size = new System.Drawing.Size(80, 26);
            this.btn8.TabIndex = 17;
            this.btn8.Text = "Clear";
            this.btn8.Click += new System.EventHandler(this.btn8_Click);
            // 
            // btn9
            // 
            this.btn9.Location = new System.Drawing.Point(612, 276);
            this.btn9.Name = "btn9";
            this.btn9.Size = new System.Drawing.Size(90, 26);
            this.btn9.TabIndex = 18;
            this.btn9.Text = "Full Screen";
            this.btn9.Click += new System.EventHandler(this.btn9_Click);
            // 
            // buttonX5
            // 
            this.buttonX5.SubItems.AddRange(new DevComponents.DotNetBar.ButtonItem[] {
            this.buttonItem1,
            this.buttonItem2,
            this.buttonItem3,
            this.buttonItem4,
            this.buttonItem5,
            this.buttonItem6,
            this.buttonItem7,
            this.buttonItem8,
            this.buttonItem9,
            this.buttonItem10});
            this.buttonX5.Location = new System.Drawing.Point(708, 276);
            this.buttonX5.Name = "buttonX5";
            this.buttonX5.Size = new System.Drawing.Size(80, 26);
            this.buttonX5.TabIndex = 19;
            this.buttonX5.Text = "Tools";
            // 
            // buttonItem1
            // 
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "Insert Multiple Nodes";
            this.buttonItem1.Click += new System.EventHandler(this.buttonItem1_Click);
            // 
            // buttonItem2
            // 
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Text = "Append Multiple Nodes";
            this.buttonItem2.Click += new System.EventHandler(this.buttonItem2_Click);
            // 
            // buttonItem3
            // 
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.Text = "Delete Multiple Nodes";
            this.buttonItem3.Click += new System.EventHandler(this.buttonItem3_Click);
            // 
            // buttonItem4
            // 
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "Read Multiple Slaves";
            this.buttonItem4.Click += new System.EventHandler(this.btn3_Click);
            // 
            // buttonItem5
            // 
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.Text = "Clear List";
            this.buttonItem5.Click += new System.EventHandler(this.btn8_Click);
            // 
            // buttonItem6
            // 
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Text = "Set Multiple Primary Address via Secondary ID";
            this.buttonItem6.Click += new System.EventHandler(this.buttonItem6_Click);
            // 
            // buttonItem7
            // 
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.Text = "Set Multiple Secondary ID via Primary Address";
            this.buttonItem7.Click += new System.EventHandler(this.buttonItem7_Click);
            // 
            // buttonItem8
            // 
            this.buttonItem8.Name = "buttonItem8";
            this.buttonItem8.Text = "Application Reset to Multiple Primary Address";
            this.buttonItem8.Click += new System.EventHandler(this.buttonItem8_Click);
            // 
            // buttonItem9
            // 
            this.buttonItem9.Name = "buttonItem9";
            this.buttonItem9.Text = "Application Reset to All Address";
            this.buttonItem9.Click += new System.EventHandler(this.buttonItem9_Click);
            // 
            // buttonItem10
            // 
            this.buttonItem10.Name = "buttonItem10";
            this.buttonItem10.Text = "Read Primary Address 0 Node";
            this.buttonItem10.Click += new System.EventHandler(this.buttonItem10_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 313);
            this.label24.Name = "label24";
            this.label24.TabIndex = 20;
            this.label24.Text = "Filter";
            // 
            // textBoxX1
            // 
            this.textBoxX1.Location = new System.Drawing.Point(60, 310);
            this.textBoxX1.Name = "textBoxX1";
            this.textBoxX1.Size = new System.Drawing.Size(220, 20);
            this.textBoxX1.TabIndex = 21;
            this.textBoxX1.TextChanged += new System.EventHandler(this.textBoxX1_TextChanged);
            // 
            // dgvSlaveList1
            // 
            this.dgvSlaveList1.AllowUserToAddRows = false;
            this.dgvSlaveList1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSlaveList1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgvSlaveList1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSlaveList1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.dgvSlaveList1.HighlightSelectedColumnHeaders = false;
            this.dgvSlaveList1.PaintEnhancedSelection = false;
            this.dgvSlaveList1.Location = new System.Drawing.Point(6, 336);
            this.dgvSlaveList1.Name = "dgvSlaveList1";
            this.dgvSlaveList1.Size = new System.Drawing.Size(980, 170);
            this.dgvSlaveList1.TabIndex = 22;
            this.dgvSlaveList1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvSlaveList1_CellPainting);
            this.dgvSlaveList1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSlaveList1_DataError);
            this.dgvSlaveList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvSlaveList1_KeyDown);
            // 
            // btnimport1
            // 
            this.btnimport1.Location = new System.Drawing.Point(6, 510);
            this.btnimport1.Name = "btnimport1";
            this.btnimport1.Size = new System.Drawing.Size(80, 26);
            this.btnimport1.TabIndex = 23;
            this.btnimport1.Text = "Import";
            this.btnimport1.Click += new System.EventHandler(this.btnimport1_Click);
            // 
            // btnExport1
            // 
            this.btnExport1.Enabled = false;
            this.btnExport1.Location = new System.Drawing.Point(92, 510);
            this.btnExport1.Name = "btnExport1";
            this.btnExport1.Size = new System.Drawing.Size(80, 26);
            this.btnExport1.TabIndex = 24;
            this.btnExport1.Text = "Export";
            this.btnExport1.Click += new System.EventHandler(this.btnExport1_Click);
            // 
            // btnClear1
            // 
            this.btnClear1.Enabled = false;
            this.btnClear1.Location = new System.Drawing.Point(178, 510);
            this.btnClear1.Name = "btnClear1";
            this.btnClear1.Size = new System.Drawing.Size(80, 26);
            this.btnClear1.TabIndex = 25;
            this.btnClear1.Text = "Clear";
            this.btnClear1.Click += new System.EventHandler(this.btnClear1_Click);
            // 
            // btnFS1
            // 
            this.btnFS1.Enabled = false;
            this.btnFS1.Location = new System.Drawing.Point(264, 510);
            this.btnFS1.Name = "btnFS1";
            this.btnFS1.Size = new System.Drawing.Size(90, 26);
            this.btnFS1.TabIndex = 26;
            this.btnFS1.Text = "Full Screen";
            this.btnFS1.Click += new System.EventHandler(this.btnFS1_Click);
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.ContextMenuStrip = this.contextMenuStrip2;
            this.txtLog.Location = new System.Drawing.Point(6, 542);
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(760, 78);
            this.txtLog.TabIndex = 27;
            this.txtLog.Text = "";
            this.txtLog.TextChanged += new System.EventHandler(this.txtLog_TextChanged);
            // 
            // chkAutoScroll
            // 
            this.chkAutoScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAutoScroll.Checked = true;
            this.chkAutoScroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoScroll.AutoSize = true;
            this.chkAutoScroll.Location = new System.Drawing.Point(796, 546);
            this.chkAutoScroll.Name = "chkAutoScroll";
            this.chkAutoScroll.TabIndex = 28;
            this.chkAutoScroll.Text = "Auto Scroll Monitor Log";
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopy.Location = new System.Drawing.Point(800, 574);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(80, 26);
            this.btnCopy.TabIndex = 29;
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearAll.Location = new System.Drawing.Point(890, 574);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(90, 26);
            this.btnClearAll.TabIndex = 30;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // txtTelegram1
            // 
            this.txtTelegram1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram1.Location = new System.Drawing.Point(10, 13);
            this.txtTelegram1.Name = "txtTelegram1";
            this.txtTelegram1.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram1.TabIndex = 0;
            // 
            // btnSend1
            // 
            this.btnSend1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend1.Location = new System.Drawing.Point(880, 10);
            this.btnSend1.Name = "btnSend1";
            this.btnSend1.Size = new System.Drawing.Size(100, 26);
            this.btnSend1.TabIndex = 1;
            this.btnSend1.Text = "Send";
            this.btnSend1.Click += new System.EventHandler(this.btnSend1_Click);
            // 
            // txtTelegram2
            // 
            this.txtTelegram2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram2.Location = new System.Drawing.Point(10, 45);
            this.txtTelegram2.Name = "txtTelegram2";
            this.txtTelegram2.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram2.TabIndex = 2;
            // 
            // buttonX2
            // 
            this.buttonX2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX2.Location = new System.Drawing.Point(880, 42);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(100, 26);
            this.buttonX2.TabIndex = 3;
            this.buttonX2.Text = "Send";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            // 
            // txtTelegram3
            // 
            this.txtTelegram3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram3.Location = new System.Drawing.Point(10, 77);
            this.txtTelegram3.Name = "txtTelegram3";
            this.txtTelegram3.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram3.TabIndex = 4;
            // 
            // buttonX4
            // 
            this.buttonX4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX4.Location = new System.Drawing.Point(880, 74);
            this.buttonX4.Name = "buttonX4";
            this.buttonX4.Size = new System.Drawing.Size(100, 26);
            this.buttonX4.TabIndex = 5;
            this.buttonX4.Text = "Send";
            this.buttonX4.Click += new System.EventHandler(this.buttonX4_Click);
            // 
            // txtTelegram6
            // 
            this.txtTelegram6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram6.Location = new System.Drawing.Point(10, 109);
            this.txtTelegram6.Name = "txtTelegram6";
            this.txtTelegram6.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram6.TabIndex = 6;
            // 
            // btnSend4
            // 
            this.btnSend4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend4.Location = new System.Drawing.Point(880, 106);
            this.btnSend4.Name = "btnSend4";
            this.btnSend4.Size = new System.Drawing.Size(100, 26);
            this.btnSend4.TabIndex = 7;
            this.btnSend4.Text = "Send";
            this.btnSend4.Click += new System.EventHandler(this.btnSend4_Click);
            // 
            // txtTelegram7
            // 
            this.txtTelegram7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram7.Location = new System.Drawing.Point(10, 141);
            this.txtTelegram7.Name = "txtTelegram7";
            this.txtTelegram7.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram7.TabIndex = 8;
            // 
            // btnSend5
            // 
            this.btnSend5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend5.Location = new System.Drawing.Point(880, 138);
            this.btnSend5.Name = "btnSend5";
            this.btnSend5.Size = new System.Drawing.Size(100, 26);
            this.btnSend5.TabIndex = 9;
            this.btnSend5.Text = "Send";
            this.btnSend5.Click += new System.EventHandler(this.btnSend5_Click);
            // 
            // txtTelegram8
            // 
            this.txtTelegram8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram8.Location = new System.Drawing.Point(10, 173);
            this.txtTelegram8.Name = "txtTelegram8";
            this.txtTelegram8.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram8.TabIndex = 10;
            // 
            // btnSend6
            // 
            this.btnSend6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend6.Location = new System.Drawing.Point(880, 170);
            this.btnSend6.Name = "btnSend6";
            this.btnSend6.Size = new System.Drawing.Size(100, 26);
            this.btnSend6.TabIndex = 11;
            this.btnSend6.Text = "Send";
            this.btnSend6.Click += new System.EventHandler(this.btnSend6_Click);
            // 
            // txtTelegram9
            // 
            this.txtTelegram9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram9.Location = new System.Drawing.Point(10, 205);
            this.txtTelegram9.Name = "txtTelegram9";
            this.txtTelegram9.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram9.TabIndex = 12;
            // 
            // btnSend7
            // 
            this.btnSend7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend7.Location = new System.Drawing.Point(880, 202);
            this.btnSend7.Name = "btnSend7";
            this.btnSend7.Size = new System.Drawing.Size(100, 26);
            this.btnSend7.TabIndex = 13;
            this.btnSend7.Text = "Send";
            this.btnSend7.Click += new System.EventHandler(this.btnSend7_Click);
            // 
            // txtTelegram10
            // 
            this.txtTelegram10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelegram10.Location = new System.Drawing.Point(10, 237);
            this.txtTelegram10.Name = "txtTelegram10";
            this.txtTelegram10.Size = new System.Drawing.Size(860, 20);
            this.txtTelegram10.TabIndex = 14;
            // 
            // btnSend8
            // 
            this.btnSend8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend8.Location = new System.Drawing.Point(880, 234);
            this.btnSend8.Name = "btnSend8";
            this.btnSend8.Size = new System.Drawing.Size(100, 26);
            this.btnSend8.TabIndex = 15;
            this.btnSend8.Text = "Send";
            this.btnSend8.Click += new System.EventHandler(this.btnSend8_Click);
            // 
            // txtLog1
            // 
            this.txtLog1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog1.ContextMenuStrip = this.contextMenuStrip3;
            this.txtLog1.Location = new System.Drawing.Point(10, 270);
            this.txtLog1.Name = "txtLog1";
            this.txtLog1.Size = new System.Drawing.Size(970, 350);
            this.txtLog1.TabIndex = 16;
            this.txtLog1.Text = "";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertSlaveToolStripMenuItem,
            this.appendSlaveToolStripMenuItem,
            this.deleteSlaveToolStripMenuItem,
            this.toolStripSeparator1,
            this.readSlaveToolStripMenuItem,
            this.readPrimaryAddr01SlaveToolStripMenuItem,
            this.toolStripSeparator2,
            this.setPrAddrViaSecondaryIDToolStripMenuItem,
            this.setSecondaryIDViaPrimaryAddressToolStripMenuItem,
            this.toolStripSeparator3,
            this.appResetToPrimaryAddrToolStripMenuItem,
            this.appResetToAllAddrToolStripMenuItem,
            this.toolStripSeparator4,
            this.clearSlavelistToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // insertSlaveToolStripMenuItem
            // 
            this.insertSlaveToolStripMenuItem.Name = "insertSlaveToolStripMenuItem";
            this.insertSlaveToolStripMenuItem.Text = "Insert Node";
            this.insertSlaveToolStripMenuItem.Click += new System.EventHandler(this.insertSlaveToolStripMenuItem_Click);
            // 
            // appendSlaveToolStripMenuItem
            // 
            this.appendSlaveToolStripMenuItem.Name = "appendSlaveToolStripMenuItem";
            this.appendSlaveToolStripMenuItem.Text = "Append Node";
            this.appendSlaveToolStripMenuItem.Click += new System.EventHandler(this.appendSlaveToolStripMenuItem_Click);
            // 
            // deleteSlaveToolStripMenuItem
            // 
            this.deleteSlaveToolStripMenuItem.Name = "deleteSlaveToolStripMenuItem";
            this.deleteSlaveToolStripMenuItem.Text = "Delete Node";
            this.deleteSlaveToolStripMenuItem.Click += new System.EventHandler(this.deleteSlaveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // readSlaveToolStripMenuItem
            // 
            this.readSlaveToolStripMenuItem.Name = "readSlaveToolStripMenuItem";
            this.readSlaveToolStripMenuItem.Text = "Read Node";
            this.readSlaveToolStripMenuItem.Click += new System.EventHandler(this.readSlaveToolStripMenuItem_Click);
            // 
            // readPrimaryAddr01SlaveToolStripMenuItem
            // 
            this.readPrimaryAddr01SlaveToolStripMenuItem.Name = "readPrimaryAddr01SlaveToolStripMenuItem";
            this.readPrimaryAddr01SlaveToolStripMenuItem.Text = "Read Primary Address 0 Node";
            this.readPrimaryAddr01SlaveToolStripMenuItem.Click += new System.EventHandler(this.buttonItem10_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // setPrAddrViaSecondaryIDToolStripMenuItem
            // 
            this.setPrAddrViaSecondaryIDToolStripMenuItem.Name = "setPrAddrViaSecondaryIDToolStripMenuItem";
            this.setPrAddrViaSecondaryIDToolStripMenuItem.Text = "Set Primary Address via Secondary ID";
            this.setPrAddrViaSecondaryIDToolStripMenuItem.Click += new System.EventHandler(this.setPrAddrViaSecondaryIDToolStripMenuItem_Click);
            // 
            // setSecondaryIDViaPrimaryAddressToolStripMenuItem
            // 
            this.setSecondaryIDViaPrimaryAddressToolStripMenuItem.Name = "setSecondaryIDViaPrimaryAddressToolStripMenuItem";
            this.setSecondaryIDViaPrimaryAddressToolStripMenuItem.Text = "Set Secondary ID via Primary Address";
            this.setSecondaryIDViaPrimaryAddressToolStripMenuItem.Click += new System.EventHandler(this.setSecondaryIDViaPrimaryAddressToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // appResetToPrimaryAddrToolStripMenuItem
            // 
            this.appResetToPrimaryAddrToolStripMenuItem.Name = "appResetToPrimaryAddrToolStripMenuItem";
            this.appResetToPrimaryAddrToolStripMenuItem.Text = "Application Reset to Primary Address";
            this.appResetToPrimaryAddrToolStripMenuItem.Click += new System.EventHandler(this.appResetToPrimaryAddrToolStripMenuItem_Click);
            // 
            // appResetToAllAddrToolStripMenuItem
            // 
            this.appResetToAllAddrToolStripMenuItem.Name = "appResetToAllAddrToolStripMenuItem";
            this.appResetToAllAddrToolStripMenuItem.Text = "Application Reset to All Address";
            this.appResetToAllAddrToolStripMenuItem.Click += new System.EventHandler(this.appResetToAllAddrToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // clearSlavelistToolStripMenuItem
            // 
            this.clearSlavelistToolStripMenuItem.Name = "clearSlavelistToolStripMenuItem";
            this.clearSlavelistToolStripMenuItem.Text = "Clear Node List";
            this.clearSlavelistToolStripMenuItem.Click += new System.EventHandler(this.btn8_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.clearAllToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Text = "Clear All";
            this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.exportToolStripMenuItem1});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Copy";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Clear All";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // exportToolStripMenuItem1
            // 
            this.exportToolStripMenuItem1.Name = "exportToolStripMenuItem1";
            this.exportToolStripMenuItem1.Text = "Export";
            this.exportToolStripMenuItem1.Click += new System.EventHandler(this.exportToolStripMenuItem1_Click);
            // 
            // TimerPoll
            // 
            this.TimerPoll.Interval = 1000;
            this.TimerPoll.Tick += new System.EventHandler(this.TimerPoll_Tick);
            // 
            // frmWellaRio
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.superTabControl1);
            this.Controls.Add(this.panel2);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1016, 739);
            this.Name = "frmWellaRio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MBus Reader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWellaRio_FormClosing);
            this.Load += new System.EventHandler(this.frmWellaRio_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmWellaRio_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSlaveList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSlaveList1)).EndInit();
            this.contextMenuStrip3.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.expPanel1.ResumeLayout(false);
            this.expPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.superTabControlPanel6.ResumeLayout(false);
            this.superTabControlPanel6.PerformLayout();
            this.superTabControlPanel2.ResumeLayout(false);
            this.superTabControlPanel2.PerformLayout();
            this.superTabControlPanel1.ResumeLayout(false);
            this.superTabControlPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

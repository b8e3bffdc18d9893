namespace jalvaRia
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.cbIPv4 = new System.Windows.Forms.CheckBox();
            this.cbAllListen = new System.Windows.Forms.CheckBox();
            this.lvAdapters = new System.Windows.Forms.ListView();
            this.chEnabled = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chMAC = new System.Windows.Forms.ColumnHeader();
            this.chIPv4 = new System.Windows.Forms.ColumnHeader();
            this.cbIPv6 = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnServiceStop = new System.Windows.Forms.Button();
            this.btnServiceStart = new System.Windows.Forms.Button();
            this.cbServiceSetup = new System.Windows.Forms.CheckBox();
            this.lblServiceStatus = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblLastConnectDateTime = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.pbServiceConnect = new System.Windows.Forms.PictureBox();
            this.lblClientServiceStatus = new System.Windows.Forms.Label();
            this.pbServiceStatus = new System.Windows.Forms.PictureBox();
            this.pbServiceRunning = new System.Windows.Forms.PictureBox();
            this.pbServiceStart = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblHostSetting = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblSocketType = new System.Windows.Forms.Label();
            this.tabNetworkConfig = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mtIPv4Port = new System.Windows.Forms.MaskedTextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.cbShutdownType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.mtIPv6Port = new System.Windows.Forms.MaskedTextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lnkMelroraMail = new System.Windows.Forms.LinkLabel();
            this.lnkMelroraWWW = new System.Windows.Forms.LinkLabel();
            this.txtCopylight = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblModule = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.llContact = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timerStatusCheck = new System.Windows.Forms.Timer(this.components);
            this.ttmegaloServer = new System.Windows.Forms.ToolTip(this.components);
            this.tabMain.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceRunning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceStart)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabNetworkConfig.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabAbout.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // cbIPv4
            // 
            this.cbIPv4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbIPv4.AutoSize = true;
            this.cbIPv4.Checked = true;
            this.cbIPv4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIPv4.Location = new System.Drawing.Point(15, 18);
            this.cbIPv4.Name = "cbIPv4";
            this.cbIPv4.Size = new System.Drawing.Size(108, 16);
            this.cbIPv4.TabIndex = 2;
            this.cbIPv4.Text = "IPv4 で接続待機";
            this.cbIPv4.UseVisualStyleBackColor = true;
            this.cbIPv4.Visible = false;
            // 
            // cbAllListen
            // 
            this.cbAllListen.AutoSize = true;
            this.cbAllListen.Checked = true;
            this.cbAllListen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllListen.Location = new System.Drawing.Point(6, 18);
            this.cbAllListen.Name = "cbAllListen";
            this.cbAllListen.Size = new System.Drawing.Size(215, 16);
            this.cbAllListen.TabIndex = 0;
            this.cbAllListen.Text = "すべてのネットワークで接続を待機する(&L)";
            this.cbAllListen.UseVisualStyleBackColor = true;
            this.cbAllListen.CheckedChanged += new System.EventHandler(this.cbAllListen_CheckedChanged);
            // 
            // lvAdapters
            // 
            this.lvAdapters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAdapters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEnabled,
            this.chName,
            this.chMAC,
            this.chIPv4});
            this.lvAdapters.Enabled = false;
            this.lvAdapters.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lvAdapters.FullRowSelect = true;
            this.lvAdapters.HideSelection = false;
            this.lvAdapters.Location = new System.Drawing.Point(5, 40);
            this.lvAdapters.MultiSelect = false;
            this.lvAdapters.Name = "lvAdapters";
            this.lvAdapters.Size = new System.Drawing.Size(554, 137);
            this.lvAdapters.TabIndex = 1;
            this.lvAdapters.UseCompatibleStateImageBehavior = false;
            this.lvAdapters.View = System.Windows.Forms.View.Details;
            // 
            // chEnabled
            // 
            this.chEnabled.Text = "";
            this.chEnabled.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chEnabled.Width = 25;
            // 
            // chName
            // 
            this.chName.Text = "名称";
            this.chName.Width = 260;
            // 
            // chMAC
            // 
            this.chMAC.Text = "MACアドレス";
            this.chMAC.Width = 140;
            // 
            // chIPv4
            // 
            this.chIPv4.Text = "IPアドレス";
            this.chIPv4.Width = 110;
            // 
            // cbIPv6
            // 
            this.cbIPv6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbIPv6.AutoSize = true;
            this.cbIPv6.Location = new System.Drawing.Point(601, 25);
            this.cbIPv6.Name = "cbIPv6";
            this.cbIPv6.Size = new System.Drawing.Size(108, 16);
            this.cbIPv6.TabIndex = 3;
            this.cbIPv6.Text = "IPv6 で接続待機";
            this.cbIPv6.UseVisualStyleBackColor = true;
            this.cbIPv6.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(101, 282);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(150, 38);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "設定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(150, 38);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "初期化";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabStatus);
            this.tabMain.Controls.Add(this.tabNetworkConfig);
            this.tabMain.Controls.Add(this.tabAbout);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(594, 355);
            this.tabMain.TabIndex = 0;
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.lbLog);
            this.tabStatus.Controls.Add(this.panel1);
            this.tabStatus.Location = new System.Drawing.Point(4, 21);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus.Size = new System.Drawing.Size(586, 330);
            this.tabStatus.TabIndex = 0;
            this.tabStatus.Text = "動作状態";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // lbLog
            // 
            this.lbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbLog.FormattingEnabled = true;
            this.lbLog.ItemHeight = 12;
            this.lbLog.Location = new System.Drawing.Point(584, 3);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(0, 316);
            this.lbLog.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox5);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(581, 324);
            this.panel1.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnServiceStop);
            this.groupBox5.Controls.Add(this.btnServiceStart);
            this.groupBox5.Controls.Add(this.cbServiceSetup);
            this.groupBox5.Controls.Add(this.lblServiceStatus);
            this.groupBox5.Location = new System.Drawing.Point(4, 221);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(288, 98);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "サービス設定";
            // 
            // btnServiceStop
            // 
            this.btnServiceStop.Location = new System.Drawing.Point(151, 47);
            this.btnServiceStop.Name = "btnServiceStop";
            this.btnServiceStop.Size = new System.Drawing.Size(102, 34);
            this.btnServiceStop.TabIndex = 3;
            this.btnServiceStop.Text = "停止";
            this.btnServiceStop.UseVisualStyleBackColor = true;
            this.btnServiceStop.Click += new System.EventHandler(this.btnServiceStop_Click);
            // 
            // btnServiceStart
            // 
            this.btnServiceStart.Location = new System.Drawing.Point(23, 47);
            this.btnServiceStart.Name = "btnServiceStart";
            this.btnServiceStart.Size = new System.Drawing.Size(102, 34);
            this.btnServiceStart.TabIndex = 2;
            this.btnServiceStart.Text = "起動";
            this.btnServiceStart.UseVisualStyleBackColor = true;
            this.btnServiceStart.Click += new System.EventHandler(this.btnServiceStart_Click);
            // 
            // cbServiceSetup
            // 
            this.cbServiceSetup.AutoSize = true;
            this.cbServiceSetup.Location = new System.Drawing.Point(9, 20);
            this.cbServiceSetup.Name = "cbServiceSetup";
            this.cbServiceSetup.Size = new System.Drawing.Size(72, 16);
            this.cbServiceSetup.TabIndex = 1;
            this.cbServiceSetup.Text = "自動起動";
            this.cbServiceSetup.UseVisualStyleBackColor = true;
            this.cbServiceSetup.Visible = false;
            // 
            // lblServiceStatus
            // 
            this.lblServiceStatus.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblServiceStatus.Location = new System.Drawing.Point(3, 15);
            this.lblServiceStatus.Name = "lblServiceStatus";
            this.lblServiceStatus.Size = new System.Drawing.Size(279, 29);
            this.lblServiceStatus.TabIndex = 0;
            this.lblServiceStatus.Text = "停止中";
            this.lblServiceStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblLastConnectDateTime);
            this.groupBox4.Location = new System.Drawing.Point(4, 161);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(288, 54);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "最終接続時間";
            // 
            // lblLastConnectDateTime
            // 
            this.lblLastConnectDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLastConnectDateTime.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblLastConnectDateTime.Location = new System.Drawing.Point(3, 15);
            this.lblLastConnectDateTime.Name = "lblLastConnectDateTime";
            this.lblLastConnectDateTime.Size = new System.Drawing.Size(282, 36);
            this.lblLastConnectDateTime.TabIndex = 0;
            this.lblLastConnectDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.pbServiceConnect);
            this.groupBox3.Controls.Add(this.lblClientServiceStatus);
            this.groupBox3.Controls.Add(this.pbServiceStatus);
            this.groupBox3.Controls.Add(this.pbServiceRunning);
            this.groupBox3.Controls.Add(this.pbServiceStart);
            this.groupBox3.Location = new System.Drawing.Point(5, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(573, 152);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "動作状態";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(288, 115);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 12);
            this.label13.TabIndex = 3;
            this.label13.Text = "通信状態";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(194, 115);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(96, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = "接続状態";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(100, 115);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(96, 12);
            this.label11.TabIndex = 1;
            this.label11.Text = "稼働状態";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 115);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(94, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "サービス状態";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbServiceConnect
            // 
            this.pbServiceConnect.BackColor = System.Drawing.Color.Transparent;
            this.pbServiceConnect.Location = new System.Drawing.Point(290, 18);
            this.pbServiceConnect.Name = "pbServiceConnect";
            this.pbServiceConnect.Size = new System.Drawing.Size(94, 94);
            this.pbServiceConnect.TabIndex = 17;
            this.pbServiceConnect.TabStop = false;
            // 
            // lblClientServiceStatus
            // 
            this.lblClientServiceStatus.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClientServiceStatus.Location = new System.Drawing.Point(390, 18);
            this.lblClientServiceStatus.Name = "lblClientServiceStatus";
            this.lblClientServiceStatus.Size = new System.Drawing.Size(180, 122);
            this.lblClientServiceStatus.TabIndex = 4;
            this.lblClientServiceStatus.Text = "停止中";
            this.lblClientServiceStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbServiceStatus
            // 
            this.pbServiceStatus.BackColor = System.Drawing.Color.Transparent;
            this.pbServiceStatus.BackgroundImage = global::jalvaRia.Properties.Resources.disabled;
            this.pbServiceStatus.Location = new System.Drawing.Point(8, 18);
            this.pbServiceStatus.Name = "pbServiceStatus";
            this.pbServiceStatus.Size = new System.Drawing.Size(94, 94);
            this.pbServiceStatus.TabIndex = 16;
            this.pbServiceStatus.TabStop = false;
            // 
            // pbServiceRunning
            // 
            this.pbServiceRunning.BackColor = System.Drawing.Color.Transparent;
            this.pbServiceRunning.Location = new System.Drawing.Point(196, 18);
            this.pbServiceRunning.Name = "pbServiceRunning";
            this.pbServiceRunning.Size = new System.Drawing.Size(94, 94);
            this.pbServiceRunning.TabIndex = 16;
            this.pbServiceRunning.TabStop = false;
            // 
            // pbServiceStart
            // 
            this.pbServiceStart.BackColor = System.Drawing.Color.Transparent;
            this.pbServiceStart.Location = new System.Drawing.Point(102, 18);
            this.pbServiceStart.Name = "pbServiceStart";
            this.pbServiceStart.Size = new System.Drawing.Size(94, 94);
            this.pbServiceStart.TabIndex = 15;
            this.pbServiceStart.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblHostSetting);
            this.groupBox2.Location = new System.Drawing.Point(301, 161);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(277, 54);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "待受インターフェース";
            // 
            // lblHostSetting
            // 
            this.lblHostSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHostSetting.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblHostSetting.Location = new System.Drawing.Point(3, 15);
            this.lblHostSetting.Name = "lblHostSetting";
            this.lblHostSetting.Size = new System.Drawing.Size(271, 36);
            this.lblHostSetting.TabIndex = 0;
            this.lblHostSetting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblSocketType);
            this.groupBox1.Location = new System.Drawing.Point(301, 221);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(277, 98);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "接続種別";
            // 
            // lblSocketType
            // 
            this.lblSocketType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSocketType.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSocketType.Location = new System.Drawing.Point(3, 15);
            this.lblSocketType.Name = "lblSocketType";
            this.lblSocketType.Size = new System.Drawing.Size(271, 80);
            this.lblSocketType.TabIndex = 0;
            this.lblSocketType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabNetworkConfig
            // 
            this.tabNetworkConfig.Controls.Add(this.groupBox8);
            this.tabNetworkConfig.Controls.Add(this.groupBox7);
            this.tabNetworkConfig.Controls.Add(this.label2);
            this.tabNetworkConfig.Controls.Add(this.mtIPv6Port);
            this.tabNetworkConfig.Controls.Add(this.groupBox6);
            this.tabNetworkConfig.Controls.Add(this.btnCancel);
            this.tabNetworkConfig.Controls.Add(this.cbIPv6);
            this.tabNetworkConfig.Controls.Add(this.btnOK);
            this.tabNetworkConfig.Location = new System.Drawing.Point(4, 21);
            this.tabNetworkConfig.Name = "tabNetworkConfig";
            this.tabNetworkConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabNetworkConfig.Size = new System.Drawing.Size(586, 330);
            this.tabNetworkConfig.TabIndex = 1;
            this.tabNetworkConfig.Text = "設定";
            this.tabNetworkConfig.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label1);
            this.groupBox8.Controls.Add(this.mtIPv4Port);
            this.groupBox8.Controls.Add(this.cbIPv4);
            this.groupBox8.Location = new System.Drawing.Point(300, 7);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(275, 80);
            this.groupBox8.TabIndex = 12;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "通信設定";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(23, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "ポート番号(&P)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mtIPv4Port
            // 
            this.mtIPv4Port.Location = new System.Drawing.Point(129, 35);
            this.mtIPv4Port.Mask = "99999";
            this.mtIPv4Port.Name = "mtIPv4Port";
            this.mtIPv4Port.Size = new System.Drawing.Size(140, 19);
            this.mtIPv4Port.TabIndex = 7;
            this.mtIPv4Port.Text = "26000";
            this.mtIPv4Port.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtIPv4Port.ValidatingType = typeof(int);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.cbShutdownType);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Location = new System.Drawing.Point(7, 7);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(287, 80);
            this.groupBox7.TabIndex = 11;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "シャットダウン設定";
            // 
            // cbShutdownType
            // 
            this.cbShutdownType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShutdownType.FormattingEnabled = true;
            this.cbShutdownType.Items.AddRange(new object[] {
            "シャットダウン＋電源停止",
            "休止",
            "サスペンド"});
            this.cbShutdownType.Location = new System.Drawing.Point(109, 35);
            this.cbShutdownType.Name = "cbShutdownType";
            this.cbShutdownType.Size = new System.Drawing.Size(170, 20);
            this.cbShutdownType.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "OS停止種別(&O)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(599, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "ポート番号(&P)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label2.Visible = false;
            // 
            // mtIPv6Port
            // 
            this.mtIPv6Port.Location = new System.Drawing.Point(705, 41);
            this.mtIPv6Port.Mask = "99999";
            this.mtIPv6Port.Name = "mtIPv6Port";
            this.mtIPv6Port.Size = new System.Drawing.Size(100, 19);
            this.mtIPv6Port.TabIndex = 9;
            this.mtIPv6Port.Text = "26000";
            this.mtIPv6Port.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtIPv6Port.ValidatingType = typeof(int);
            this.mtIPv6Port.Visible = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cbAllListen);
            this.groupBox6.Controls.Add(this.lvAdapters);
            this.groupBox6.Location = new System.Drawing.Point(10, 93);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(565, 183);
            this.groupBox6.TabIndex = 10;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "ネットワークアダプタ選択";
            // 
            // tabAbout
            // 
            this.tabAbout.Controls.Add(this.tableLayoutPanel1);
            this.tabAbout.Location = new System.Drawing.Point(4, 21);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.Size = new System.Drawing.Size(586, 330);
            this.tabAbout.TabIndex = 2;
            this.tabAbout.Text = "バージョン情報";
            this.tabAbout.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 470F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(586, 330);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.llContact);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(61, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(464, 324);
            this.panel2.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.pictureBox2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 48);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(464, 276);
            this.panel4.TabIndex = 4;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label8);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 247);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(464, 23);
            this.panel6.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(131)))), ((int)(((byte)(176)))));
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(464, 23);
            this.label8.TabIndex = 4;
            this.label8.Text = "Copyright© 2008 Vendor Example corp, reserved. ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lnkMelroraMail);
            this.panel5.Controls.Add(this.lnkMelroraWWW);
            this.panel5.Controls.Add(this.txtCopylight);
            this.panel5.Controls.Add(this.lblVersion);
            this.panel5.Controls.Add(this.lblModule);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 143);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(464, 104);
            this.panel5.TabIndex = 1;
            // 
            // lnkMelroraMail
            // 
            this.lnkMelroraMail.AutoSize = true;
            this.lnkMelroraMail.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lnkMelroraMail.Location = new System.Drawing.Point(144, 64);
            this.lnkMelroraMail.Name = "lnkMelroraMail";
            this.lnkMelroraMail.Size = new System.Drawing.Size(165, 19);
            this.lnkMelroraMail.TabIndex = 7;
            this.lnkMelroraMail.TabStop = true;
            this.lnkMelroraMail.Text = "mailto:info@vendor.example";
            this.lnkMelroraMail.Visible = false;
            this.lnkMelroraMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMelroraMail_LinkClicked);
            // 
            // lnkMelroraWWW
            // 
            this.lnkMelroraWWW.AutoSize = true;
            this.lnkMelroraWWW.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lnkMelroraWWW.Location = new System.Drawing.Point(144, 21);
            this.lnkMelroraWWW.Name = "lnkMelroraWWW";
            this.lnkMelroraWWW.Size = new System.Drawing.Size(177, 19);
            this.lnkMelroraWWW.TabIndex = 6;
            this.lnkMelroraWWW.TabStop = true;
            this.lnkMelroraWWW.Text = "http://www.vendor.example/";
            this.lnkMelroraWWW.Visible = false;
            this.lnkMelroraWWW.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMelroraWWW_LinkClicked);
            // 
            // txtCopylight
            // 
            this.txtCopylight.BackColor = System.Drawing.Color.White;
            this.txtCopylight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCopylight.Location = new System.Drawing.Point(12, 48);
            this.txtCopylight.Multiline = true;
            this.txtCopylight.Name = "txtCopylight";
            this.txtCopylight.Size = new System.Drawing.Size(441, 39);
            this.txtCopylight.TabIndex = 3;
            this.txtCopylight.Text = "この製品は、著作権に関する法律および国際条約により保護されています。\r\nこの製品の全部または一部を無断で複製したり、無断で複製物を頒布すると、著作権の侵害となりますのでご注意ください。";
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(243, 14);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(207, 20);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "Version";
            // 
            // lblModule
            // 
            this.lblModule.Location = new System.Drawing.Point(10, 14);
            this.lblModule.Name = "lblModule";
            this.lblModule.Size = new System.Drawing.Size(207, 20);
            this.lblModule.TabIndex = 1;
            this.lblModule.Text = "eSaving Server Service";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::jalvaRia.Properties.Resources.header;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(464, 143);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 43);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(464, 5);
            this.panel3.TabIndex = 3;
            // 
            // llContact
            // 
            this.llContact.AutoSize = true;
            this.llContact.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(45)))), ((int)(((byte)(52)))));
            this.llContact.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llContact.LinkColor = System.Drawing.Color.White;
            this.llContact.Location = new System.Drawing.Point(363, 7);
            this.llContact.Name = "llContact";
            this.llContact.Padding = new System.Windows.Forms.Padding(8);
            this.llContact.Size = new System.Drawing.Size(87, 28);
            this.llContact.TabIndex = 2;
            this.llContact.TabStop = true;
            this.llContact.Text = "お問い合せ先";
            this.llContact.MouseLeave += new System.EventHandler(this.llContact_MouseLeave);
            this.llContact.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llContact_LinkClicked);
            this.llContact.MouseMove += new System.Windows.Forms.MouseEventHandler(this.llContact_MouseMove);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(131)))), ((int)(((byte)(176)))));
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::jalvaRia.Properties.Resources.melrora;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(464, 43);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // timerStatusCheck
            // 
            this.timerStatusCheck.Enabled = true;
            this.timerStatusCheck.Interval = 1000;
            this.timerStatusCheck.Tick += new System.EventHandler(this.timerStatusCheck_Tick);
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 355);
            this.Controls.Add(this.tabMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 380);
            this.Name = "MainForm";
            this.Text = "eSaving Server 設定";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tabMain.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceRunning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServiceStart)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabNetworkConfig.ResumeLayout(false);
            this.tabNetworkConfig.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabAbout.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbIPv4;
        private System.Windows.Forms.CheckBox cbAllListen;
        private System.Windows.Forms.ListView lvAdapters;
        private System.Windows.Forms.ColumnHeader chEnabled;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chMAC;
        private System.Windows.Forms.ColumnHeader chIPv4;
        private System.Windows.Forms.CheckBox cbIPv6;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.TabPage tabNetworkConfig;
        private System.Windows.Forms.MaskedTextBox mtIPv4Port;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnServiceStop;
        private System.Windows.Forms.Button btnServiceStart;
        private System.Windows.Forms.PictureBox pbServiceStatus;
        private System.Windows.Forms.CheckBox cbServiceSetup;
        private System.Windows.Forms.Label lblServiceStatus;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblLastConnectDateTime;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PictureBox pbServiceConnect;
        private System.Windows.Forms.Label lblClientServiceStatus;
        private System.Windows.Forms.PictureBox pbServiceRunning;
        private System.Windows.Forms.PictureBox pbServiceStart;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblHostSetting;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblSocketType;
        private System.Windows.Forms.ListBox lbLog;
        private System.Windows.Forms.Timer timerStatusCheck;
        private System.Windows.Forms.ToolTip ttmegaloServer;
        private System.Windows.Forms.MaskedTextBox mtIPv6Port;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox txtCopylight;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblModule;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.LinkLabel llContact;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.ComboBox cbShutdownType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel lnkMelroraMail;
        private System.Windows.Forms.LinkLabel lnkMelroraWWW;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
    }
}

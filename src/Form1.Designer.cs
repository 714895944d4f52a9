namespace IpPortChecker
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Timer timerPing;
        
        private System.Windows.Forms.ListBox lstIpPorts;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnSaveConfig;
        private System.Windows.Forms.Button btnLoadConfig;
        private System.Windows.Forms.RichTextBox rtbLog;
        private System.Windows.Forms.Label lblMaxLogEntries;
        private System.Windows.Forms.TextBox txtMaxLogEntries;
        private System.Windows.Forms.Button btnSetMaxLogEntries;
        private System.Windows.Forms.TextBox txtAdminEmail;
        private System.Windows.Forms.Label lblAdminEmail;
        private System.Windows.Forms.Label lblEmailPassword;
        private System.Windows.Forms.TextBox txtEmailPassword;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.CheckBox chkEmailMonitor;
        private System.Windows.Forms.TextBox txtSmtpPort;
        private System.Windows.Forms.CheckBox chkEnableSsl;
        private System.Windows.Forms.Label lblSmtpPort;
        private System.Windows.Forms.TextBox txtSmtpServer;
        private System.Windows.Forms.Label lblSmtpServer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TextBox txtTimeout;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblTimeout;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtIp;
        private System.Windows.Forms.Label lblIp;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.TextBox txtFailureThreshold;
        private System.Windows.Forms.CheckBox chkAutoPing;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblBackupPort;
        private System.Windows.Forms.TextBox txtBackupIp;
        private System.Windows.Forms.Label lblBackupIp;
        private System.Windows.Forms.CheckBox chkEnableBackup;
        private System.Windows.Forms.TextBox txtBackupTimeout;
        private System.Windows.Forms.Label lblBackupTimeout;
        private System.Windows.Forms.TextBox txtBackupPort;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.CheckBox chkTaskEnabled;
        private System.Windows.Forms.Button btnExportTxt; // 导出按钮
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.timerPing = new System.Windows.Forms.Timer(this.components);         
            this.lstIpPorts = new System.Windows.Forms.ListBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnSaveConfig = new System.Windows.Forms.Button();
            this.btnLoadConfig = new System.Windows.Forms.Button();
            this.rtbLog = new System.Windows.Forms.RichTextBox();
            this.lblMaxLogEntries = new System.Windows.Forms.Label();
            this.txtMaxLogEntries = new System.Windows.Forms.TextBox();
            this.btnSetMaxLogEntries = new System.Windows.Forms.Button();
            this.txtAdminEmail = new System.Windows.Forms.TextBox();
            this.lblAdminEmail = new System.Windows.Forms.Label();
            this.lblEmailPassword = new System.Windows.Forms.Label();
            this.txtEmailPassword = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.chkEmailMonitor = new System.Windows.Forms.CheckBox();
            this.txtSmtpPort = new System.Windows.Forms.TextBox();
            this.chkEnableSsl = new System.Windows.Forms.CheckBox();
            this.lblSmtpPort = new System.Windows.Forms.Label();
            this.txtSmtpServer = new System.Windows.Forms.TextBox();
            this.lblSmtpServer = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtIp = new System.Windows.Forms.TextBox();
            this.lblIp = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.chkTaskEnabled = new System.Windows.Forms.CheckBox();
            this.txtBackupTimeout = new System.Windows.Forms.TextBox();
            this.lblBackupTimeout = new System.Windows.Forms.Label();
            this.txtBackupPort = new System.Windows.Forms.TextBox();
            this.lblBackupPort = new System.Windows.Forms.Label();
            this.txtBackupIp = new System.Windows.Forms.TextBox();
            this.lblBackupIp = new System.Windows.Forms.Label();
            this.chkEnableBackup = new System.Windows.Forms.CheckBox();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblInterval = new System.Windows.Forms.Label();
            this.txtFailureThreshold = new System.Windows.Forms.TextBox();
            this.chkAutoPing = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnExportTxt = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerPing
            // 
            this.timerPing.Interval = 1000;
            // 
            // lstIpPorts
            // 
            this.lstIpPorts.FormattingEnabled = true;
            this.lstIpPorts.ItemHeight = 12;
            this.lstIpPorts.Location = new System.Drawing.Point(12, 182);
            this.lstIpPorts.Name = "lstIpPorts";
            this.lstIpPorts.Size = new System.Drawing.Size(548, 328);
            this.lstIpPorts.TabIndex = 6;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(849, 170);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(152, 25);
            this.btnStart.TabIndex = 11;
            this.btnStart.Text = "开始";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnSaveConfig
            // 
            this.btnSaveConfig.Location = new System.Drawing.Point(910, 126);
            this.btnSaveConfig.Name = "btnSaveConfig";
            this.btnSaveConfig.Size = new System.Drawing.Size(89, 25);
            this.btnSaveConfig.TabIndex = 12;
            this.btnSaveConfig.Text = "保存配置";
            this.btnSaveConfig.UseVisualStyleBackColor = true;
            this.btnSaveConfig.Click += new System.EventHandler(this.btnSaveConfig_Click);
            // 
            // btnLoadConfig
            // 
            this.btnLoadConfig.Location = new System.Drawing.Point(1036, 128);
            this.btnLoadConfig.Name = "btnLoadConfig";
            this.btnLoadConfig.Size = new System.Drawing.Size(88, 23);
            this.btnLoadConfig.TabIndex = 22;
            this.btnLoadConfig.Text = "加载配置";
            this.btnLoadConfig.UseVisualStyleBackColor = true;
            this.btnLoadConfig.Click += new System.EventHandler(this.btnLoadConfig_Click);
            // 
            // rtbLog
            // 
            this.rtbLog.Location = new System.Drawing.Point(566, 201);
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.ReadOnly = true;
            this.rtbLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbLog.Size = new System.Drawing.Size(562, 306);
            this.rtbLog.TabIndex = 24;
            this.rtbLog.Text = "";
            // 
            // lblMaxLogEntries
            // 
            this.lblMaxLogEntries.AutoSize = true;
            this.lblMaxLogEntries.Location = new System.Drawing.Point(572, 177);
            this.lblMaxLogEntries.Name = "lblMaxLogEntries";
            this.lblMaxLogEntries.Size = new System.Drawing.Size(59, 12);
            this.lblMaxLogEntries.TabIndex = 27;
            this.lblMaxLogEntries.Text = "日志行数:";
            // 
            // txtMaxLogEntries
            // 
            this.txtMaxLogEntries.Location = new System.Drawing.Point(637, 173);
            this.txtMaxLogEntries.Name = "txtMaxLogEntries";
            this.txtMaxLogEntries.Size = new System.Drawing.Size(51, 21);
            this.txtMaxLogEntries.TabIndex = 28;
            // 
            // btnSetMaxLogEntries
            // 
            this.btnSetMaxLogEntries.Location = new System.Drawing.Point(694, 172);
            this.btnSetMaxLogEntries.Name = "btnSetMaxLogEntries";
            this.btnSetMaxLogEntries.Size = new System.Drawing.Size(89, 23);
            this.btnSetMaxLogEntries.TabIndex = 29;
            this.btnSetMaxLogEntries.Text = "设置";
            this.btnSetMaxLogEntries.UseVisualStyleBackColor = true;
            this.btnSetMaxLogEntries.Click += new System.EventHandler(this.btnSetMaxLogEntries_Click);
            // 
            // txtAdminEmail
            // 
            this.txtAdminEmail.Location = new System.Drawing.Point(82, 94);
            this.txtAdminEmail.Name = "txtAdminEmail";
            this.txtAdminEmail.Size = new System.Drawing.Size(243, 21);
            this.txtAdminEmail.TabIndex = 10;
            // 
            // lblAdminEmail
            // 
            this.lblAdminEmail.AutoSize = true;
            this.lblAdminEmail.Location = new System.Drawing.Point(6, 97);
            this.lblAdminEmail.Name = "lblAdminEmail";
            this.lblAdminEmail.Size = new System.Drawing.Size(59, 12);
            this.lblAdminEmail.TabIndex = 9;
            this.lblAdminEmail.Text = "接收邮箱:";
            // 
            // lblEmailPassword
            // 
            this.lblEmailPassword.AutoSize = true;
            this.lblEmailPassword.Location = new System.Drawing.Point(6, 70);
            this.lblEmailPassword.Name = "lblEmailPassword";
            this.lblEmailPassword.Size = new System.Drawing.Size(59, 12);
            this.lblEmailPassword.TabIndex = 20;
            this.lblEmailPassword.Text = "邮箱密码:";
            // 
            // txtEmailPassword
            // 
            this.txtEmailPassword.Location = new System.Drawing.Point(82, 67);
            this.txtEmailPassword.Name = "txtEmailPassword";
            this.txtEmailPassword.Size = new System.Drawing.Size(243, 21);
            this.txtEmailPassword.TabIndex = 21;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(6, 43);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(59, 12);
            this.lblEmail.TabIndex = 18;
            this.lblEmail.Text = "发件邮箱:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(82, 40);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(243, 21);
            this.txtEmail.TabIndex = 19;
            // 
            // chkEmailMonitor
            // 
            this.chkEmailMonitor.AutoSize = true;
            this.chkEmailMonitor.Location = new System.Drawing.Point(229, 124);
            this.chkEmailMonitor.Name = "chkEmailMonitor";
            this.chkEmailMonitor.Size = new System.Drawing.Size(96, 16);
            this.chkEmailMonitor.TabIndex = 8;
            this.chkEmailMonitor.Text = "启用邮箱功能";
            this.chkEmailMonitor.UseVisualStyleBackColor = true;
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.Location = new System.Drawing.Point(82, 121);
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(69, 21);
            this.txtSmtpPort.TabIndex = 17;
            // 
            // chkEnableSsl
            // 
            this.chkEnableSsl.AutoSize = true;
            this.chkEnableSsl.Location = new System.Drawing.Point(157, 123);
            this.chkEnableSsl.Name = "chkEnableSsl";
            this.chkEnableSsl.Size = new System.Drawing.Size(66, 16);
            this.chkEnableSsl.TabIndex = 30;
            this.chkEnableSsl.Text = "启用SSL";
            this.chkEnableSsl.UseVisualStyleBackColor = true;
            // 
            // lblSmtpPort
            // 
            this.lblSmtpPort.AutoSize = true;
            this.lblSmtpPort.Location = new System.Drawing.Point(6, 124);
            this.lblSmtpPort.Name = "lblSmtpPort";
            this.lblSmtpPort.Size = new System.Drawing.Size(59, 12);
            this.lblSmtpPort.TabIndex = 16;
            this.lblSmtpPort.Text = "SMTP端口:";
            // 
            // txtSmtpServer
            // 
            this.txtSmtpServer.Location = new System.Drawing.Point(82, 14);
            this.txtSmtpServer.Name = "txtSmtpServer";
            this.txtSmtpServer.Size = new System.Drawing.Size(243, 21);
            this.txtSmtpServer.TabIndex = 15;
            // 
            // lblSmtpServer
            // 
            this.lblSmtpServer.AutoSize = true;
            this.lblSmtpServer.Location = new System.Drawing.Point(6, 17);
            this.lblSmtpServer.Name = "lblSmtpServer";
            this.lblSmtpServer.Size = new System.Drawing.Size(71, 12);
            this.lblSmtpServer.TabIndex = 14;
            this.lblSmtpServer.Text = "SMTP服务器:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblSmtpServer);
            this.groupBox1.Controls.Add(this.txtSmtpServer);
            this.groupBox1.Controls.Add(this.lblSmtpPort);
            this.groupBox1.Controls.Add(this.chkEnableSsl);
            this.groupBox1.Controls.Add(this.txtSmtpPort);
            this.groupBox1.Controls.Add(this.chkEmailMonitor);
            this.groupBox1.Controls.Add(this.txtEmail);
            this.groupBox1.Controls.Add(this.lblEmail);
            this.groupBox1.Controls.Add(this.txtEmailPassword);
            this.groupBox1.Controls.Add(this.lblEmailPassword);
            this.groupBox1.Controls.Add(this.lblAdminEmail);
            this.groupBox1.Controls.Add(this.txtAdminEmail);
            this.groupBox1.Location = new System.Drawing.Point(566, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(338, 153);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "邮件配置：";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(151, 44);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(127, 23);
            this.btnAdd.TabIndex = 13;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtTimeout
            // 
            this.txtTimeout.Location = new System.Drawing.Point(71, 73);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(73, 21);
            this.txtTimeout.TabIndex = 5;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(151, 73);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(127, 23);
            this.btnDelete.TabIndex = 23;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Location = new System.Drawing.Point(6, 76);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size(59, 12);
            this.lblTimeout.TabIndex = 4;
            this.lblTimeout.Text = "超时(秒):";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(71, 46);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(73, 21);
            this.txtPort.TabIndex = 3;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(6, 49);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(35, 12);
            this.lblPort.TabIndex = 2;
            this.lblPort.Text = "端口:";
            // 
            // txtIp
            // 
            this.txtIp.Location = new System.Drawing.Point(71, 19);
            this.txtIp.Name = "txtIp";
            this.txtIp.Size = new System.Drawing.Size(207, 21);
            this.txtIp.TabIndex = 1;
            // 
            // lblIp
            // 
            this.lblIp.AutoSize = true;
            this.lblIp.Location = new System.Drawing.Point(6, 22);
            this.lblIp.Name = "lblIp";
            this.lblIp.Size = new System.Drawing.Size(47, 12);
            this.lblIp.TabIndex = 0;
            this.lblIp.Text = "IP地址:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnEdit);
            this.groupBox2.Controls.Add(this.chkTaskEnabled);
            this.groupBox2.Controls.Add(this.txtBackupTimeout);
            this.groupBox2.Controls.Add(this.lblBackupTimeout);
            this.groupBox2.Controls.Add(this.txtBackupPort);
            this.groupBox2.Controls.Add(this.lblBackupPort);
            this.groupBox2.Controls.Add(this.txtBackupIp);
            this.groupBox2.Controls.Add(this.lblBackupIp);
            this.groupBox2.Controls.Add(this.chkEnableBackup);
            this.groupBox2.Controls.Add(this.lblIp);
            this.groupBox2.Controls.Add(this.txtIp);
            this.groupBox2.Controls.Add(this.lblPort);
            this.groupBox2.Controls.Add(this.txtPort);
            this.groupBox2.Controls.Add(this.lblTimeout);
            this.groupBox2.Controls.Add(this.btnDelete);
            this.groupBox2.Controls.Add(this.txtTimeout);
            this.groupBox2.Controls.Add(this.btnAdd);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(548, 136);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "IP/端口配置：";
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new System.Drawing.Point(151, 103);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(127, 23);
            this.btnEdit.TabIndex = 32;
            this.btnEdit.Text = "编辑任务";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // chkTaskEnabled
            // 
            this.chkTaskEnabled.AutoSize = true;
            this.chkTaskEnabled.Checked = true;
            this.chkTaskEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTaskEnabled.Location = new System.Drawing.Point(8, 102);
            this.chkTaskEnabled.Name = "chkTaskEnabled";
            this.chkTaskEnabled.Size = new System.Drawing.Size(72, 16);
            this.chkTaskEnabled.TabIndex = 31;
            this.chkTaskEnabled.Text = "启用任务";
            this.chkTaskEnabled.UseVisualStyleBackColor = true;
            // 
            // txtBackupTimeout
            // 
            this.txtBackupTimeout.Enabled = false;
            this.txtBackupTimeout.Location = new System.Drawing.Point(382, 94);
            this.txtBackupTimeout.Name = "txtBackupTimeout";
            this.txtBackupTimeout.Size = new System.Drawing.Size(160, 21);
            this.txtBackupTimeout.TabIndex = 30;
            // 
            // lblBackupTimeout
            // 
            this.lblBackupTimeout.AutoSize = true;
            this.lblBackupTimeout.Enabled = false;
            this.lblBackupTimeout.Location = new System.Drawing.Point(284, 97);
            this.lblBackupTimeout.Name = "lblBackupTimeout";
            this.lblBackupTimeout.Size = new System.Drawing.Size(77, 12);
            this.lblBackupTimeout.TabIndex = 29;
            this.lblBackupTimeout.Text = "备用超时(秒)";
            // 
            // txtBackupPort
            // 
            this.txtBackupPort.Enabled = false;
            this.txtBackupPort.Location = new System.Drawing.Point(382, 67);
            this.txtBackupPort.Name = "txtBackupPort";
            this.txtBackupPort.Size = new System.Drawing.Size(160, 21);
            this.txtBackupPort.TabIndex = 28;
            // 
            // lblBackupPort
            // 
            this.lblBackupPort.AutoSize = true;
            this.lblBackupPort.Enabled = false;
            this.lblBackupPort.Location = new System.Drawing.Point(284, 70);
            this.lblBackupPort.Name = "lblBackupPort";
            this.lblBackupPort.Size = new System.Drawing.Size(89, 12);
            this.lblBackupPort.TabIndex = 27;
            this.lblBackupPort.Text = "备用服务器端口";
            // 
            // txtBackupIp
            // 
            this.txtBackupIp.Enabled = false;
            this.txtBackupIp.Location = new System.Drawing.Point(382, 41);
            this.txtBackupIp.Name = "txtBackupIp";
            this.txtBackupIp.Size = new System.Drawing.Size(160, 21);
            this.txtBackupIp.TabIndex = 26;
            // 
            // lblBackupIp
            // 
            this.lblBackupIp.AutoSize = true;
            this.lblBackupIp.Enabled = false;
            this.lblBackupIp.Location = new System.Drawing.Point(284, 44);
            this.lblBackupIp.Name = "lblBackupIp";
            this.lblBackupIp.Size = new System.Drawing.Size(77, 12);
            this.lblBackupIp.TabIndex = 25;
            this.lblBackupIp.Text = "备用服务器IP";
            // 
            // chkEnableBackup
            // 
            this.chkEnableBackup.AutoSize = true;
            this.chkEnableBackup.Location = new System.Drawing.Point(286, 19);
            this.chkEnableBackup.Name = "chkEnableBackup";
            this.chkEnableBackup.Size = new System.Drawing.Size(108, 16);
            this.chkEnableBackup.TabIndex = 24;
            this.chkEnableBackup.Text = "启用备用服务器";
            this.chkEnableBackup.UseVisualStyleBackColor = true;
            this.chkEnableBackup.CheckedChanged += new System.EventHandler(this.chkEnableBackup_CheckedChanged);
            // 
            // txtInterval
            // 
            this.txtInterval.Location = new System.Drawing.Point(113, 46);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(57, 21);
            this.txtInterval.TabIndex = 26;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 32;
            this.label1.Text = "连续失败次数阈值";
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(6, 49);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(83, 12);
            this.lblInterval.TabIndex = 25;
            this.lblInterval.Text = "定时间隔(秒):";
            // 
            // txtFailureThreshold
            // 
            this.txtFailureThreshold.Location = new System.Drawing.Point(113, 74);
            this.txtFailureThreshold.Name = "txtFailureThreshold";
            this.txtFailureThreshold.Size = new System.Drawing.Size(57, 21);
            this.txtFailureThreshold.TabIndex = 31;
            // 
            // chkAutoPing
            // 
            this.chkAutoPing.AutoSize = true;
            this.chkAutoPing.Location = new System.Drawing.Point(6, 22);
            this.chkAutoPing.Name = "chkAutoPing";
            this.chkAutoPing.Size = new System.Drawing.Size(96, 16);
            this.chkAutoPing.TabIndex = 7;
            this.chkAutoPing.Text = "启用自动Ping\t";
            this.chkAutoPing.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkAutoPing);
            this.groupBox3.Controls.Add(this.txtFailureThreshold);
            this.groupBox3.Controls.Add(this.lblInterval);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.txtInterval);
            this.groupBox3.Location = new System.Drawing.Point(910, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(217, 109);
            this.groupBox3.TabIndex = 35;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "监控配置：";
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(1007, 169);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(117, 26);
            this.btnStop.TabIndex = 36;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(12, 154);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(102, 23);
            this.btnImport.TabIndex = 37;
            this.btnImport.Text = "导入TXT文件";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnExportTxt
            // 
            this.btnExportTxt.Location = new System.Drawing.Point(120, 154);
            this.btnExportTxt.Name = "btnExportTxt";
            this.btnExportTxt.Size = new System.Drawing.Size(106, 23);
            this.btnExportTxt.TabIndex = 38;
            this.btnExportTxt.Text = "导出TXT文件";
            this.btnExportTxt.UseVisualStyleBackColor = true;
            this.btnExportTxt.Click += new System.EventHandler(this.btnExportTxt_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1141, 519);
            this.Controls.Add(btnExportTxt);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSetMaxLogEntries);
            this.Controls.Add(this.txtMaxLogEntries);
            this.Controls.Add(this.lblMaxLogEntries);
            this.Controls.Add(this.rtbLog);
            this.Controls.Add(this.btnLoadConfig);
            this.Controls.Add(this.btnSaveConfig);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lstIpPorts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "服务器IP监控 V1.1.2";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

namespace obralio
{
    partial class frmMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The player window's controls. The fields are declared in frmMain.cs and Dispose is in
        /// frmMain.ControlsAndMasterForm.cs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.label8 = new System.Windows.Forms.Label();
            this.txtEncInputRoute = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbEncInputVideoFormat = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtEncOutputVideoBitrateCbr = new System.Windows.Forms.TextBox();
            this.CmbBoxCBR = new System.Windows.Forms.ComboBox();
            this.pnlEncOutputVideoCbr = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtEncOutputVideoBitrateAverage = new System.Windows.Forms.TextBox();
            this.CmbBoxVBRAvg = new System.Windows.Forms.ComboBox();
            this.lbl = new System.Windows.Forms.Label();
            this.txtEncOutputVideoBitratePeak = new System.Windows.Forms.TextBox();
            this.CmbBoxVBRPeak = new System.Windows.Forms.ComboBox();
            this.pnlEncOutputVideoVbr = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbEncOutputVideoRateCtrl = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtEncOutputSystemBitrate = new System.Windows.Forms.TextBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbEncOutputAudioBitrate = new System.Windows.Forms.ComboBox();
            this.pnlEncOutputAudioBitrateCmb = new System.Windows.Forms.Panel();
            this.label47 = new System.Windows.Forms.Label();
            this.txtEncOutputAudioBitrateAverage = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.txtEncOutputAudioBitratePeak = new System.Windows.Forms.TextBox();
            this.pnlEncOutputAudioBitrateTxtVbr = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbEncOutputAudioFormat = new System.Windows.Forms.ComboBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtEncOutputPidVideo = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.txtEncOutputPidAudio = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.txtEncOutputPidPmt = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.txtEncOutputPidSit = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.txtEncOutputPidPcr = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbEncOutputRoute = new System.Windows.Forms.ComboBox();
            this.txtEncOutputFile = new System.Windows.Forms.TextBox();
            this.btnEncOutputRef = new System.Windows.Forms.Button();
            this.label56 = new System.Windows.Forms.Label();
            this.cmbEncOutputTsPacketFormat = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtEncTsFormat = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tabPageEnc = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbDecInputRoute = new System.Windows.Forms.ComboBox();
            this.txtDecInputFile = new System.Windows.Forms.TextBox();
            this.btnDecInputRef = new System.Windows.Forms.Button();
            this.label57 = new System.Windows.Forms.Label();
            this.cmbDecInputTsPacketFormat = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtDecTsFormat = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbDecInputAudioFormat = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbDecInputVideoFormat = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label40 = new System.Windows.Forms.Label();
            this.txtDecInputPidVideo = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.txtDecInputPidAudio = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.txtDecInputPidPmt = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.txtDecInputSit = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.txtDecInputPcr = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.tabPageDec = new System.Windows.Forms.TabPage();
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tglEncode = new System.Windows.Forms.CheckBox();
            this.tglDecode = new System.Windows.Forms.CheckBox();
            this.tglPause = new System.Windows.Forms.CheckBox();
            this.btnFrameAdvance = new System.Windows.Forms.Button();
            this.tglAudio = new System.Windows.Forms.CheckBox();
            this.sldSpeed = new System.Windows.Forms.TrackBar();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.pnlSpeed = new System.Windows.Forms.GroupBox();
            this.pnlOperation = new System.Windows.Forms.Panel();
            this.sldDecStart = new System.Windows.Forms.TrackBar();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlDecStart = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtFirmFile = new System.Windows.Forms.TextBox();
            this.btnFirmFileRef = new System.Windows.Forms.Button();
            this.lblFirmVersion = new System.Windows.Forms.Label();
            this.LblVersion8051 = new System.Windows.Forms.Label();
            this.LblVersionCPLD = new System.Windows.Forms.Label();
            this.LblVersionFPGA = new System.Windows.Forms.Label();
            this.pnlFirmFile = new System.Windows.Forms.GroupBox();
            this.rtxtMsgArea = new System.Windows.Forms.RichTextBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.newSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSettingsSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.recentFileRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parameterCanChangePToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLogLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.showRecentLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rebootFirmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.openCommandDialogCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbBoardSelection = new System.Windows.Forms.ToolStripComboBox();
            this.pCISlotSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu = new System.Windows.Forms.MenuStrip();
            this.openFileDialogH264 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogMpeg2 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogH264 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogSetting = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogSetting = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogFirm = new System.Windows.Forms.OpenFileDialog();
            this.groupBox5.SuspendLayout();
            this.pnlEncOutputVideoCbr.SuspendLayout();
            this.pnlEncOutputVideoVbr.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.pnlEncOutputAudioBitrateCmb.SuspendLayout();
            this.pnlEncOutputAudioBitrateTxtVbr.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabPageEnc.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabPageDec.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.pnlSpeed.SuspendLayout();
            this.pnlOperation.SuspendLayout();
            this.pnlDecStart.SuspendLayout();
            this.pnlFirmFile.SuspendLayout();
            this.menu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldDecStart)).BeginInit();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "Route";
            // 
            // txtEncInputRoute
            // 
            this.txtEncInputRoute.Location = new System.Drawing.Point(90, 17);
            this.txtEncInputRoute.Name = "txtEncInputRoute";
            this.txtEncInputRoute.Size = new System.Drawing.Size(220, 19);
            this.txtEncInputRoute.TabIndex = 1;
            this.txtEncInputRoute.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Video format";
            // 
            // cmbEncInputVideoFormat
            // 
            this.cmbEncInputVideoFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncInputVideoFormat.FormattingEnabled = true;
            this.cmbEncInputVideoFormat.Location = new System.Drawing.Point(90, 43);
            this.cmbEncInputVideoFormat.Name = "cmbEncInputVideoFormat";
            this.cmbEncInputVideoFormat.Size = new System.Drawing.Size(220, 20);
            this.cmbEncInputVideoFormat.TabIndex = 3;
            this.cmbEncInputVideoFormat.SelectedIndexChanged += new System.EventHandler(this.cmbEncInputVideoFormat_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.txtEncInputRoute);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.cmbEncInputVideoFormat);
            this.groupBox5.Location = new System.Drawing.Point(6, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(320, 72);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.Text = "Input";
            this.groupBox5.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "CBR";
            // 
            // txtEncOutputVideoBitrateCbr
            // 
            this.txtEncOutputVideoBitrateCbr.Location = new System.Drawing.Point(86, 3);
            this.txtEncOutputVideoBitrateCbr.Name = "txtEncOutputVideoBitrateCbr";
            this.txtEncOutputVideoBitrateCbr.Size = new System.Drawing.Size(80, 19);
            this.txtEncOutputVideoBitrateCbr.TabIndex = 6;
            this.txtEncOutputVideoBitrateCbr.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputVideoBitrateCbr_Validating);
            // 
            // CmbBoxCBR
            // 
            this.CmbBoxCBR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbBoxCBR.FormattingEnabled = true;
            this.CmbBoxCBR.Location = new System.Drawing.Point(172, 3);
            this.CmbBoxCBR.Name = "CmbBoxCBR";
            this.CmbBoxCBR.Size = new System.Drawing.Size(80, 20);
            this.CmbBoxCBR.TabIndex = 7;
            this.CmbBoxCBR.SelectedIndexChanged += new System.EventHandler(this.CmbBoxCBR_SelectedIndexChanged);
            // 
            // pnlEncOutputVideoCbr
            // 
            this.pnlEncOutputVideoCbr.Controls.Add(this.label3);
            this.pnlEncOutputVideoCbr.Controls.Add(this.txtEncOutputVideoBitrateCbr);
            this.pnlEncOutputVideoCbr.Controls.Add(this.CmbBoxCBR);
            this.pnlEncOutputVideoCbr.Location = new System.Drawing.Point(4, 42);
            this.pnlEncOutputVideoCbr.Name = "pnlEncOutputVideoCbr";
            this.pnlEncOutputVideoCbr.Size = new System.Drawing.Size(312, 26);
            this.pnlEncOutputVideoCbr.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "Average";
            // 
            // txtEncOutputVideoBitrateAverage
            // 
            this.txtEncOutputVideoBitrateAverage.Location = new System.Drawing.Point(86, 3);
            this.txtEncOutputVideoBitrateAverage.Name = "txtEncOutputVideoBitrateAverage";
            this.txtEncOutputVideoBitrateAverage.Size = new System.Drawing.Size(80, 19);
            this.txtEncOutputVideoBitrateAverage.TabIndex = 10;
            this.txtEncOutputVideoBitrateAverage.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputVideoBitrateAverage_Validating);
            // 
            // CmbBoxVBRAvg
            // 
            this.CmbBoxVBRAvg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbBoxVBRAvg.FormattingEnabled = true;
            this.CmbBoxVBRAvg.Location = new System.Drawing.Point(172, 3);
            this.CmbBoxVBRAvg.Name = "CmbBoxVBRAvg";
            this.CmbBoxVBRAvg.Size = new System.Drawing.Size(80, 20);
            this.CmbBoxVBRAvg.TabIndex = 11;
            this.CmbBoxVBRAvg.SelectedIndexChanged += new System.EventHandler(this.CmbBoxVBRAvg_SelectedIndexChanged);
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(4, 32);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(30, 12);
            this.lbl.TabIndex = 12;
            this.lbl.Text = "Peak";
            // 
            // txtEncOutputVideoBitratePeak
            // 
            this.txtEncOutputVideoBitratePeak.Location = new System.Drawing.Point(86, 29);
            this.txtEncOutputVideoBitratePeak.Name = "txtEncOutputVideoBitratePeak";
            this.txtEncOutputVideoBitratePeak.Size = new System.Drawing.Size(80, 19);
            this.txtEncOutputVideoBitratePeak.TabIndex = 13;
            this.txtEncOutputVideoBitratePeak.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputVideoBitratePeak_Validating);
            // 
            // CmbBoxVBRPeak
            // 
            this.CmbBoxVBRPeak.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbBoxVBRPeak.FormattingEnabled = true;
            this.CmbBoxVBRPeak.Location = new System.Drawing.Point(172, 29);
            this.CmbBoxVBRPeak.Name = "CmbBoxVBRPeak";
            this.CmbBoxVBRPeak.Size = new System.Drawing.Size(80, 20);
            this.CmbBoxVBRPeak.TabIndex = 14;
            this.CmbBoxVBRPeak.SelectedIndexChanged += new System.EventHandler(this.CmbBoxVBRPeak_SelectedIndexChanged);
            // 
            // pnlEncOutputVideoVbr
            // 
            this.pnlEncOutputVideoVbr.Controls.Add(this.label4);
            this.pnlEncOutputVideoVbr.Controls.Add(this.txtEncOutputVideoBitrateAverage);
            this.pnlEncOutputVideoVbr.Controls.Add(this.CmbBoxVBRAvg);
            this.pnlEncOutputVideoVbr.Controls.Add(this.lbl);
            this.pnlEncOutputVideoVbr.Controls.Add(this.txtEncOutputVideoBitratePeak);
            this.pnlEncOutputVideoVbr.Controls.Add(this.CmbBoxVBRPeak);
            this.pnlEncOutputVideoVbr.Location = new System.Drawing.Point(4, 42);
            this.pnlEncOutputVideoVbr.Name = "pnlEncOutputVideoVbr";
            this.pnlEncOutputVideoVbr.Size = new System.Drawing.Size(312, 56);
            this.pnlEncOutputVideoVbr.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "Rate control";
            // 
            // cmbEncOutputVideoRateCtrl
            // 
            this.cmbEncOutputVideoRateCtrl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncOutputVideoRateCtrl.FormattingEnabled = true;
            this.cmbEncOutputVideoRateCtrl.Location = new System.Drawing.Point(90, 17);
            this.cmbEncOutputVideoRateCtrl.Name = "cmbEncOutputVideoRateCtrl";
            this.cmbEncOutputVideoRateCtrl.Size = new System.Drawing.Size(80, 20);
            this.cmbEncOutputVideoRateCtrl.TabIndex = 17;
            this.cmbEncOutputVideoRateCtrl.SelectedIndexChanged += new System.EventHandler(this.cmbEncVideoRateCtrl_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 106);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 12);
            this.label9.TabIndex = 18;
            this.label9.Text = "System bitrate";
            // 
            // txtEncOutputSystemBitrate
            // 
            this.txtEncOutputSystemBitrate.Location = new System.Drawing.Point(90, 103);
            this.txtEncOutputSystemBitrate.Name = "txtEncOutputSystemBitrate";
            this.txtEncOutputSystemBitrate.Size = new System.Drawing.Size(80, 19);
            this.txtEncOutputSystemBitrate.TabIndex = 19;
            this.txtEncOutputSystemBitrate.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputSystemBitrate_Validating);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label2);
            this.groupBox12.Controls.Add(this.cmbEncOutputVideoRateCtrl);
            this.groupBox12.Controls.Add(this.pnlEncOutputVideoCbr);
            this.groupBox12.Controls.Add(this.pnlEncOutputVideoVbr);
            this.groupBox12.Controls.Add(this.label9);
            this.groupBox12.Controls.Add(this.txtEncOutputSystemBitrate);
            this.groupBox12.Location = new System.Drawing.Point(6, 82);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(320, 130);
            this.groupBox12.TabIndex = 20;
            this.groupBox12.Text = "Video bitrate (kbps)";
            this.groupBox12.TabStop = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(4, 6);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(90, 12);
            this.label23.TabIndex = 21;
            this.label23.Text = "Bitrate (kbps)";
            // 
            // cmbEncOutputAudioBitrate
            // 
            this.cmbEncOutputAudioBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncOutputAudioBitrate.FormattingEnabled = true;
            this.cmbEncOutputAudioBitrate.Location = new System.Drawing.Point(86, 3);
            this.cmbEncOutputAudioBitrate.Name = "cmbEncOutputAudioBitrate";
            this.cmbEncOutputAudioBitrate.Size = new System.Drawing.Size(130, 20);
            this.cmbEncOutputAudioBitrate.TabIndex = 22;
            this.cmbEncOutputAudioBitrate.SelectionChangeCommitted += new System.EventHandler(this.cmbEncOutputAudioBitrate_SelectionChangeCommitted);
            // 
            // pnlEncOutputAudioBitrateCmb
            // 
            this.pnlEncOutputAudioBitrateCmb.Controls.Add(this.label23);
            this.pnlEncOutputAudioBitrateCmb.Controls.Add(this.cmbEncOutputAudioBitrate);
            this.pnlEncOutputAudioBitrateCmb.Location = new System.Drawing.Point(4, 42);
            this.pnlEncOutputAudioBitrateCmb.Name = "pnlEncOutputAudioBitrateCmb";
            this.pnlEncOutputAudioBitrateCmb.Size = new System.Drawing.Size(312, 26);
            this.pnlEncOutputAudioBitrateCmb.TabIndex = 23;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(4, 6);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(48, 12);
            this.label47.TabIndex = 24;
            this.label47.Text = "Average";
            // 
            // txtEncOutputAudioBitrateAverage
            // 
            this.txtEncOutputAudioBitrateAverage.Location = new System.Drawing.Point(86, 3);
            this.txtEncOutputAudioBitrateAverage.Name = "txtEncOutputAudioBitrateAverage";
            this.txtEncOutputAudioBitrateAverage.Size = new System.Drawing.Size(60, 19);
            this.txtEncOutputAudioBitrateAverage.TabIndex = 25;
            this.txtEncOutputAudioBitrateAverage.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputAudioBitrateAverage_Validating);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(160, 6);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(30, 12);
            this.label48.TabIndex = 26;
            this.label48.Text = "Peak";
            // 
            // txtEncOutputAudioBitratePeak
            // 
            this.txtEncOutputAudioBitratePeak.Location = new System.Drawing.Point(200, 3);
            this.txtEncOutputAudioBitratePeak.Name = "txtEncOutputAudioBitratePeak";
            this.txtEncOutputAudioBitratePeak.Size = new System.Drawing.Size(60, 19);
            this.txtEncOutputAudioBitratePeak.TabIndex = 27;
            this.txtEncOutputAudioBitratePeak.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputAudioBitratePeak_Validating);
            // 
            // pnlEncOutputAudioBitrateTxtVbr
            // 
            this.pnlEncOutputAudioBitrateTxtVbr.Controls.Add(this.label47);
            this.pnlEncOutputAudioBitrateTxtVbr.Controls.Add(this.txtEncOutputAudioBitrateAverage);
            this.pnlEncOutputAudioBitrateTxtVbr.Controls.Add(this.label48);
            this.pnlEncOutputAudioBitrateTxtVbr.Controls.Add(this.txtEncOutputAudioBitratePeak);
            this.pnlEncOutputAudioBitrateTxtVbr.Location = new System.Drawing.Point(4, 42);
            this.pnlEncOutputAudioBitrateTxtVbr.Name = "pnlEncOutputAudioBitrateTxtVbr";
            this.pnlEncOutputAudioBitrateTxtVbr.Size = new System.Drawing.Size(312, 26);
            this.pnlEncOutputAudioBitrateTxtVbr.TabIndex = 28;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 12);
            this.label5.TabIndex = 29;
            this.label5.Text = "Format";
            // 
            // cmbEncOutputAudioFormat
            // 
            this.cmbEncOutputAudioFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncOutputAudioFormat.FormattingEnabled = true;
            this.cmbEncOutputAudioFormat.Location = new System.Drawing.Point(90, 17);
            this.cmbEncOutputAudioFormat.Name = "cmbEncOutputAudioFormat";
            this.cmbEncOutputAudioFormat.Size = new System.Drawing.Size(150, 20);
            this.cmbEncOutputAudioFormat.TabIndex = 30;
            this.cmbEncOutputAudioFormat.SelectedIndexChanged += new System.EventHandler(this.cmbEncAudioFormat_SelectedIndexChanged);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.label5);
            this.groupBox13.Controls.Add(this.cmbEncOutputAudioFormat);
            this.groupBox13.Controls.Add(this.pnlEncOutputAudioBitrateCmb);
            this.groupBox13.Controls.Add(this.pnlEncOutputAudioBitrateTxtVbr);
            this.groupBox13.Location = new System.Drawing.Point(6, 216);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(320, 74);
            this.groupBox13.TabIndex = 31;
            this.groupBox13.Text = "Audio";
            this.groupBox13.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 20);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(36, 12);
            this.label25.TabIndex = 32;
            this.label25.Text = "Video";
            // 
            // txtEncOutputPidVideo
            // 
            this.txtEncOutputPidVideo.Location = new System.Drawing.Point(58, 17);
            this.txtEncOutputPidVideo.Name = "txtEncOutputPidVideo";
            this.txtEncOutputPidVideo.Size = new System.Drawing.Size(60, 19);
            this.txtEncOutputPidVideo.TabIndex = 33;
            this.txtEncOutputPidVideo.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputPidVideo_Validating);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 46);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(36, 12);
            this.label36.TabIndex = 34;
            this.label36.Text = "Audio";
            // 
            // txtEncOutputPidAudio
            // 
            this.txtEncOutputPidAudio.Location = new System.Drawing.Point(58, 43);
            this.txtEncOutputPidAudio.Name = "txtEncOutputPidAudio";
            this.txtEncOutputPidAudio.Size = new System.Drawing.Size(60, 19);
            this.txtEncOutputPidAudio.TabIndex = 35;
            this.txtEncOutputPidAudio.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputPidAudio_Validating);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 72);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(24, 12);
            this.label37.TabIndex = 36;
            this.label37.Text = "PMT";
            // 
            // txtEncOutputPidPmt
            // 
            this.txtEncOutputPidPmt.Location = new System.Drawing.Point(58, 69);
            this.txtEncOutputPidPmt.Name = "txtEncOutputPidPmt";
            this.txtEncOutputPidPmt.Size = new System.Drawing.Size(60, 19);
            this.txtEncOutputPidPmt.TabIndex = 37;
            this.txtEncOutputPidPmt.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputPidPmt_Validating);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(170, 20);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(24, 12);
            this.label38.TabIndex = 38;
            this.label38.Text = "SIT";
            // 
            // txtEncOutputPidSit
            // 
            this.txtEncOutputPidSit.Location = new System.Drawing.Point(220, 17);
            this.txtEncOutputPidSit.Name = "txtEncOutputPidSit";
            this.txtEncOutputPidSit.Size = new System.Drawing.Size(60, 19);
            this.txtEncOutputPidSit.TabIndex = 39;
            this.txtEncOutputPidSit.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputPidSit_Validating);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(170, 46);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(24, 12);
            this.label39.TabIndex = 40;
            this.label39.Text = "PCR";
            // 
            // txtEncOutputPidPcr
            // 
            this.txtEncOutputPidPcr.Location = new System.Drawing.Point(220, 43);
            this.txtEncOutputPidPcr.Name = "txtEncOutputPidPcr";
            this.txtEncOutputPidPcr.Size = new System.Drawing.Size(60, 19);
            this.txtEncOutputPidPcr.TabIndex = 41;
            this.txtEncOutputPidPcr.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputPidPcr_Validating);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label25);
            this.groupBox7.Controls.Add(this.txtEncOutputPidVideo);
            this.groupBox7.Controls.Add(this.label36);
            this.groupBox7.Controls.Add(this.txtEncOutputPidAudio);
            this.groupBox7.Controls.Add(this.label37);
            this.groupBox7.Controls.Add(this.txtEncOutputPidPmt);
            this.groupBox7.Controls.Add(this.label38);
            this.groupBox7.Controls.Add(this.txtEncOutputPidSit);
            this.groupBox7.Controls.Add(this.label39);
            this.groupBox7.Controls.Add(this.txtEncOutputPidPcr);
            this.groupBox7.Location = new System.Drawing.Point(332, 6);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(330, 98);
            this.groupBox7.TabIndex = 42;
            this.groupBox7.Text = "PID";
            this.groupBox7.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 12);
            this.label7.TabIndex = 43;
            this.label7.Text = "Route";
            // 
            // cmbEncOutputRoute
            // 
            this.cmbEncOutputRoute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncOutputRoute.FormattingEnabled = true;
            this.cmbEncOutputRoute.Location = new System.Drawing.Point(90, 17);
            this.cmbEncOutputRoute.Name = "cmbEncOutputRoute";
            this.cmbEncOutputRoute.Size = new System.Drawing.Size(100, 20);
            this.cmbEncOutputRoute.TabIndex = 44;
            this.cmbEncOutputRoute.SelectedIndexChanged += new System.EventHandler(this.cmbEncOutputRoute_SelectedIndexChanged);
            // 
            // txtEncOutputFile
            // 
            this.txtEncOutputFile.Location = new System.Drawing.Point(8, 46);
            this.txtEncOutputFile.Name = "txtEncOutputFile";
            this.txtEncOutputFile.Size = new System.Drawing.Size(270, 19);
            this.txtEncOutputFile.TabIndex = 45;
            this.txtEncOutputFile.AllowDrop = true;
            this.txtEncOutputFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtEncOutputFile_DragDrop);
            this.txtEncOutputFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.File_DragEnter);
            this.txtEncOutputFile.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputFile_Validating);
            // 
            // btnEncOutputRef
            // 
            this.btnEncOutputRef.Location = new System.Drawing.Point(284, 44);
            this.btnEncOutputRef.Name = "btnEncOutputRef";
            this.btnEncOutputRef.Size = new System.Drawing.Size(36, 23);
            this.btnEncOutputRef.TabIndex = 46;
            this.btnEncOutputRef.Text = "...";
            this.btnEncOutputRef.Click += new System.EventHandler(this.btnEncOutputRef_Click);
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(8, 76);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(90, 12);
            this.label56.TabIndex = 47;
            this.label56.Text = "TS packet size";
            // 
            // cmbEncOutputTsPacketFormat
            // 
            this.cmbEncOutputTsPacketFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncOutputTsPacketFormat.FormattingEnabled = true;
            this.cmbEncOutputTsPacketFormat.Location = new System.Drawing.Point(90, 73);
            this.cmbEncOutputTsPacketFormat.Name = "cmbEncOutputTsPacketFormat";
            this.cmbEncOutputTsPacketFormat.Size = new System.Drawing.Size(60, 20);
            this.cmbEncOutputTsPacketFormat.TabIndex = 48;
            this.cmbEncOutputTsPacketFormat.SelectionChangeCommitted += new System.EventHandler(this.cmbEncOutputTsPacketFormat_SelectionChangeCommitted);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 102);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(60, 12);
            this.label14.TabIndex = 49;
            this.label14.Text = "TS format";
            // 
            // txtEncTsFormat
            // 
            this.txtEncTsFormat.Location = new System.Drawing.Point(90, 99);
            this.txtEncTsFormat.Name = "txtEncTsFormat";
            this.txtEncTsFormat.Size = new System.Drawing.Size(60, 19);
            this.txtEncTsFormat.TabIndex = 50;
            this.txtEncTsFormat.ReadOnly = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Controls.Add(this.cmbEncOutputRoute);
            this.groupBox6.Controls.Add(this.txtEncOutputFile);
            this.groupBox6.Controls.Add(this.btnEncOutputRef);
            this.groupBox6.Controls.Add(this.label56);
            this.groupBox6.Controls.Add(this.cmbEncOutputTsPacketFormat);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Controls.Add(this.txtEncTsFormat);
            this.groupBox6.Location = new System.Drawing.Point(332, 108);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(330, 130);
            this.groupBox6.TabIndex = 51;
            this.groupBox6.Text = "Output";
            this.groupBox6.TabStop = false;
            // 
            // tabPageEnc
            // 
            this.tabPageEnc.Controls.Add(this.groupBox5);
            this.tabPageEnc.Controls.Add(this.groupBox12);
            this.tabPageEnc.Controls.Add(this.groupBox13);
            this.tabPageEnc.Controls.Add(this.groupBox7);
            this.tabPageEnc.Controls.Add(this.groupBox6);
            this.tabPageEnc.Location = new System.Drawing.Point(4, 22);
            this.tabPageEnc.Name = "tabPageEnc";
            this.tabPageEnc.Size = new System.Drawing.Size(667, 304);
            this.tabPageEnc.Text = "Encode";
            this.tabPageEnc.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 12);
            this.label10.TabIndex = 52;
            this.label10.Text = "Route";
            // 
            // cmbDecInputRoute
            // 
            this.cmbDecInputRoute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDecInputRoute.FormattingEnabled = true;
            this.cmbDecInputRoute.Location = new System.Drawing.Point(90, 17);
            this.cmbDecInputRoute.Name = "cmbDecInputRoute";
            this.cmbDecInputRoute.Size = new System.Drawing.Size(100, 20);
            this.cmbDecInputRoute.TabIndex = 53;
            this.cmbDecInputRoute.SelectedIndexChanged += new System.EventHandler(this.cmbDecInput_SelectedIndexChanged);
            // 
            // txtDecInputFile
            // 
            this.txtDecInputFile.Location = new System.Drawing.Point(8, 46);
            this.txtDecInputFile.Name = "txtDecInputFile";
            this.txtDecInputFile.Size = new System.Drawing.Size(340, 19);
            this.txtDecInputFile.TabIndex = 54;
            this.txtDecInputFile.AllowDrop = true;
            this.txtDecInputFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDecInputFile_DragDrop);
            this.txtDecInputFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.File_DragEnter);
            this.txtDecInputFile.Validating += new System.ComponentModel.CancelEventHandler(this.txtEncOutputFile_Validating);
            // 
            // btnDecInputRef
            // 
            this.btnDecInputRef.Location = new System.Drawing.Point(354, 44);
            this.btnDecInputRef.Name = "btnDecInputRef";
            this.btnDecInputRef.Size = new System.Drawing.Size(36, 23);
            this.btnDecInputRef.TabIndex = 55;
            this.btnDecInputRef.Text = "...";
            this.btnDecInputRef.Click += new System.EventHandler(this.btnDecInputRef_Click);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(8, 76);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(90, 12);
            this.label57.TabIndex = 56;
            this.label57.Text = "TS packet size";
            // 
            // cmbDecInputTsPacketFormat
            // 
            this.cmbDecInputTsPacketFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDecInputTsPacketFormat.FormattingEnabled = true;
            this.cmbDecInputTsPacketFormat.Location = new System.Drawing.Point(90, 73);
            this.cmbDecInputTsPacketFormat.Name = "cmbDecInputTsPacketFormat";
            this.cmbDecInputTsPacketFormat.Size = new System.Drawing.Size(60, 20);
            this.cmbDecInputTsPacketFormat.TabIndex = 57;
            this.cmbDecInputTsPacketFormat.SelectionChangeCommitted += new System.EventHandler(this.cmbEncOutputTsPacketFormat_SelectionChangeCommitted);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 102);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 12);
            this.label15.TabIndex = 58;
            this.label15.Text = "TS format";
            // 
            // txtDecTsFormat
            // 
            this.txtDecTsFormat.Location = new System.Drawing.Point(90, 99);
            this.txtDecTsFormat.Name = "txtDecTsFormat";
            this.txtDecTsFormat.Size = new System.Drawing.Size(60, 19);
            this.txtDecTsFormat.TabIndex = 59;
            this.txtDecTsFormat.ReadOnly = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 128);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(78, 12);
            this.label12.TabIndex = 60;
            this.label12.Text = "Audio format";
            // 
            // cmbDecInputAudioFormat
            // 
            this.cmbDecInputAudioFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDecInputAudioFormat.FormattingEnabled = true;
            this.cmbDecInputAudioFormat.Location = new System.Drawing.Point(90, 125);
            this.cmbDecInputAudioFormat.Name = "cmbDecInputAudioFormat";
            this.cmbDecInputAudioFormat.Size = new System.Drawing.Size(150, 20);
            this.cmbDecInputAudioFormat.TabIndex = 61;
            this.cmbDecInputAudioFormat.SelectedIndexChanged += new System.EventHandler(this.cmbDecInputAudioFormat_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 154);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 12);
            this.label11.TabIndex = 62;
            this.label11.Text = "Video format";
            // 
            // cmbDecInputVideoFormat
            // 
            this.cmbDecInputVideoFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDecInputVideoFormat.FormattingEnabled = true;
            this.cmbDecInputVideoFormat.Location = new System.Drawing.Point(90, 151);
            this.cmbDecInputVideoFormat.Name = "cmbDecInputVideoFormat";
            this.cmbDecInputVideoFormat.Size = new System.Drawing.Size(150, 20);
            this.cmbDecInputVideoFormat.TabIndex = 63;
            this.cmbDecInputVideoFormat.SelectedIndexChanged += new System.EventHandler(this.cmbDecInputVideoFormat_SelectedIndexChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label10);
            this.groupBox8.Controls.Add(this.cmbDecInputRoute);
            this.groupBox8.Controls.Add(this.txtDecInputFile);
            this.groupBox8.Controls.Add(this.btnDecInputRef);
            this.groupBox8.Controls.Add(this.label57);
            this.groupBox8.Controls.Add(this.cmbDecInputTsPacketFormat);
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Controls.Add(this.txtDecTsFormat);
            this.groupBox8.Controls.Add(this.label12);
            this.groupBox8.Controls.Add(this.cmbDecInputAudioFormat);
            this.groupBox8.Controls.Add(this.label11);
            this.groupBox8.Controls.Add(this.cmbDecInputVideoFormat);
            this.groupBox8.Location = new System.Drawing.Point(6, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(400, 184);
            this.groupBox8.TabIndex = 64;
            this.groupBox8.Text = "Input";
            this.groupBox8.TabStop = false;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(8, 20);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(36, 12);
            this.label40.TabIndex = 65;
            this.label40.Text = "Video";
            // 
            // txtDecInputPidVideo
            // 
            this.txtDecInputPidVideo.Location = new System.Drawing.Point(58, 17);
            this.txtDecInputPidVideo.Name = "txtDecInputPidVideo";
            this.txtDecInputPidVideo.Size = new System.Drawing.Size(60, 19);
            this.txtDecInputPidVideo.TabIndex = 66;
            this.txtDecInputPidVideo.ReadOnly = true;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(8, 46);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(36, 12);
            this.label41.TabIndex = 67;
            this.label41.Text = "Audio";
            // 
            // txtDecInputPidAudio
            // 
            this.txtDecInputPidAudio.Location = new System.Drawing.Point(58, 43);
            this.txtDecInputPidAudio.Name = "txtDecInputPidAudio";
            this.txtDecInputPidAudio.Size = new System.Drawing.Size(60, 19);
            this.txtDecInputPidAudio.TabIndex = 68;
            this.txtDecInputPidAudio.ReadOnly = true;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(8, 72);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(24, 12);
            this.label42.TabIndex = 69;
            this.label42.Text = "PMT";
            // 
            // txtDecInputPidPmt
            // 
            this.txtDecInputPidPmt.Location = new System.Drawing.Point(58, 69);
            this.txtDecInputPidPmt.Name = "txtDecInputPidPmt";
            this.txtDecInputPidPmt.Size = new System.Drawing.Size(60, 19);
            this.txtDecInputPidPmt.TabIndex = 70;
            this.txtDecInputPidPmt.ReadOnly = true;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(8, 98);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(24, 12);
            this.label43.TabIndex = 71;
            this.label43.Text = "SIT";
            // 
            // txtDecInputSit
            // 
            this.txtDecInputSit.Location = new System.Drawing.Point(58, 95);
            this.txtDecInputSit.Name = "txtDecInputSit";
            this.txtDecInputSit.Size = new System.Drawing.Size(60, 19);
            this.txtDecInputSit.TabIndex = 72;
            this.txtDecInputSit.ReadOnly = true;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(8, 124);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(24, 12);
            this.label44.TabIndex = 73;
            this.label44.Text = "PCR";
            // 
            // txtDecInputPcr
            // 
            this.txtDecInputPcr.Location = new System.Drawing.Point(58, 121);
            this.txtDecInputPcr.Name = "txtDecInputPcr";
            this.txtDecInputPcr.Size = new System.Drawing.Size(60, 19);
            this.txtDecInputPcr.TabIndex = 74;
            this.txtDecInputPcr.ReadOnly = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label40);
            this.groupBox10.Controls.Add(this.txtDecInputPidVideo);
            this.groupBox10.Controls.Add(this.label41);
            this.groupBox10.Controls.Add(this.txtDecInputPidAudio);
            this.groupBox10.Controls.Add(this.label42);
            this.groupBox10.Controls.Add(this.txtDecInputPidPmt);
            this.groupBox10.Controls.Add(this.label43);
            this.groupBox10.Controls.Add(this.txtDecInputSit);
            this.groupBox10.Controls.Add(this.label44);
            this.groupBox10.Controls.Add(this.txtDecInputPcr);
            this.groupBox10.Location = new System.Drawing.Point(412, 6);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(250, 152);
            this.groupBox10.TabIndex = 75;
            this.groupBox10.Text = "PID";
            this.groupBox10.TabStop = false;
            // 
            // tabPageDec
            // 
            this.tabPageDec.Controls.Add(this.groupBox8);
            this.tabPageDec.Controls.Add(this.groupBox10);
            this.tabPageDec.Location = new System.Drawing.Point(4, 22);
            this.tabPageDec.Name = "tabPageDec";
            this.tabPageDec.Size = new System.Drawing.Size(667, 304);
            this.tabPageDec.Text = "Decode";
            this.tabPageDec.UseVisualStyleBackColor = true;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.tabPageEnc);
            this.tabSettings.Controls.Add(this.tabPageDec);
            this.tabSettings.AllowDrop = true;
            this.tabSettings.Location = new System.Drawing.Point(4, 27);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Size = new System.Drawing.Size(675, 330);
            this.tabSettings.TabIndex = 76;
            this.tabSettings.SelectedIndex = 0;
            this.tabSettings.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabSettings_Selected);
            this.tabSettings.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabSettings_DragDrop);
            this.tabSettings.DragEnter += new System.Windows.Forms.DragEventHandler(this.File_DragEnter);
            // 
            // tglEncode
            // 
            this.tglEncode.Appearance = System.Windows.Forms.Appearance.Button;
            this.tglEncode.Image = ((System.Drawing.Image)(resources.GetObject("tglEncode.Image")));
            this.tglEncode.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tglEncode.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tglEncode.Location = new System.Drawing.Point(4, 4);
            this.tglEncode.Name = "tglEncode";
            this.tglEncode.Size = new System.Drawing.Size(60, 40);
            this.tglEncode.TabIndex = 77;
            this.tglEncode.Text = "Encode";
            this.tglEncode.UseVisualStyleBackColor = true;
            this.tglEncode.CheckedChanged += new System.EventHandler(this.tglEncode_CheckedChanged);
            this.tglEncode.Click += new System.EventHandler(this.tglEncode_Click);
            this.tglEncode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tglEncode_KeyDown);
            // 
            // tglDecode
            // 
            this.tglDecode.Appearance = System.Windows.Forms.Appearance.Button;
            this.tglDecode.Image = ((System.Drawing.Image)(resources.GetObject("tglDecode.Image")));
            this.tglDecode.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tglDecode.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tglDecode.Location = new System.Drawing.Point(68, 4);
            this.tglDecode.Name = "tglDecode";
            this.tglDecode.Size = new System.Drawing.Size(60, 40);
            this.tglDecode.TabIndex = 78;
            this.tglDecode.Text = "Decode";
            this.tglDecode.UseVisualStyleBackColor = true;
            this.tglDecode.CheckedChanged += new System.EventHandler(this.tglDecode_CheckedChanged);
            this.tglDecode.Click += new System.EventHandler(this.tglDecode_Click);
            this.tglDecode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tglDecode_KeyDown);
            // 
            // tglPause
            // 
            this.tglPause.Appearance = System.Windows.Forms.Appearance.Button;
            this.tglPause.Image = ((System.Drawing.Image)(resources.GetObject("tglPause.Image")));
            this.tglPause.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tglPause.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tglPause.Location = new System.Drawing.Point(132, 4);
            this.tglPause.Name = "tglPause";
            this.tglPause.Size = new System.Drawing.Size(60, 40);
            this.tglPause.TabIndex = 79;
            this.tglPause.Text = "Pause";
            this.tglPause.UseVisualStyleBackColor = true;
            this.tglPause.CheckedChanged += new System.EventHandler(this.tglPause_CheckedChanged);
            this.tglPause.Click += new System.EventHandler(this.tglPause_Click);
            this.tglPause.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tglPause_KeyDown);
            // 
            // btnFrameAdvance
            // 
            this.btnFrameAdvance.Enabled = false;
            this.btnFrameAdvance.Location = new System.Drawing.Point(196, 4);
            this.btnFrameAdvance.Name = "btnFrameAdvance";
            this.btnFrameAdvance.Size = new System.Drawing.Size(60, 40);
            this.btnFrameAdvance.TabIndex = 80;
            this.btnFrameAdvance.Text = "Frame";
            this.btnFrameAdvance.UseVisualStyleBackColor = true;
            this.btnFrameAdvance.Click += new System.EventHandler(this.btnFrameAdvance_Click);
            // 
            // tglAudio
            // 
            this.tglAudio.Appearance = System.Windows.Forms.Appearance.Button;
            this.tglAudio.AutoCheck = false;
            this.tglAudio.Enabled = false;
            this.tglAudio.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tglAudio.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tglAudio.Location = new System.Drawing.Point(260, 4);
            this.tglAudio.Name = "tglAudio";
            this.tglAudio.Size = new System.Drawing.Size(60, 40);
            this.tglAudio.TabIndex = 81;
            this.tglAudio.Text = "Audio";
            this.tglAudio.UseVisualStyleBackColor = true;
            this.tglAudio.CheckedChanged += new System.EventHandler(this.tglAudio_CheckedChanged);
            this.tglAudio.Click += new System.EventHandler(this.tglAudio_Click);
            this.tglAudio.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tglAudio_KeyDown);
            // 
            // sldSpeed
            // 
            this.sldSpeed.Location = new System.Drawing.Point(6, 14);
            this.sldSpeed.Name = "sldSpeed";
            this.sldSpeed.Size = new System.Drawing.Size(238, 45);
            this.sldSpeed.TabIndex = 82;
            this.sldSpeed.Maximum = 5;
            this.sldSpeed.Value = 5;
            this.sldSpeed.Scroll += new System.EventHandler(this.sldSpeed_Scroll);
            this.sldSpeed.ValueChanged += new System.EventHandler(this.sldSpeed_ValueChanged);
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.Location = new System.Drawing.Point(8, 60);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(180, 12);
            this.lblSpeed.TabIndex = 83;
            this.lblSpeed.Text = "Pause 1/20 1/10  1/5   1/2.5 1/1";
            // 
            // pnlSpeed
            // 
            this.pnlSpeed.Controls.Add(this.sldSpeed);
            this.pnlSpeed.Controls.Add(this.lblSpeed);
            this.pnlSpeed.Enabled = false;
            this.pnlSpeed.Location = new System.Drawing.Point(4, 48);
            this.pnlSpeed.Name = "pnlSpeed";
            this.pnlSpeed.Size = new System.Drawing.Size(250, 78);
            this.pnlSpeed.TabIndex = 84;
            this.pnlSpeed.Text = "Speed";
            this.pnlSpeed.TabStop = false;
            // 
            // pnlOperation
            // 
            this.pnlOperation.Controls.Add(this.tglEncode);
            this.pnlOperation.Controls.Add(this.tglDecode);
            this.pnlOperation.Controls.Add(this.tglPause);
            this.pnlOperation.Controls.Add(this.btnFrameAdvance);
            this.pnlOperation.Controls.Add(this.tglAudio);
            this.pnlOperation.Controls.Add(this.pnlSpeed);
            this.pnlOperation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlOperation.Location = new System.Drawing.Point(4, 362);
            this.pnlOperation.Name = "pnlOperation";
            this.pnlOperation.Size = new System.Drawing.Size(430, 130);
            this.pnlOperation.TabIndex = 85;
            // 
            // sldDecStart
            // 
            this.sldDecStart.Location = new System.Drawing.Point(6, 14);
            this.sldDecStart.Name = "sldDecStart";
            this.sldDecStart.Size = new System.Drawing.Size(227, 45);
            this.sldDecStart.TabIndex = 86;
            this.sldDecStart.Scroll += new System.EventHandler(this.sldDecStart_Scroll);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 58);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 12);
            this.label6.TabIndex = 87;
            this.label6.Text = "0 - 90 %";
            // 
            // pnlDecStart
            // 
            this.pnlDecStart.Controls.Add(this.sldDecStart);
            this.pnlDecStart.Controls.Add(this.label6);
            this.pnlDecStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlDecStart.Location = new System.Drawing.Point(440, 362);
            this.pnlDecStart.Name = "pnlDecStart";
            this.pnlDecStart.Size = new System.Drawing.Size(239, 76);
            this.pnlDecStart.TabIndex = 88;
            this.pnlDecStart.Text = "Start position";
            this.pnlDecStart.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(30, 12);
            this.label13.TabIndex = 89;
            this.label13.Text = "File";
            // 
            // txtFirmFile
            // 
            this.txtFirmFile.Location = new System.Drawing.Point(36, 15);
            this.txtFirmFile.Name = "txtFirmFile";
            this.txtFirmFile.Size = new System.Drawing.Size(160, 19);
            this.txtFirmFile.TabIndex = 90;
            this.txtFirmFile.AllowDrop = true;
            this.txtFirmFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFirmFile_DragDrop);
            this.txtFirmFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.File_DragEnter);
            this.txtFirmFile.Validating += new System.ComponentModel.CancelEventHandler(this.txtFirmFile_Validating);
            // 
            // btnFirmFileRef
            // 
            this.btnFirmFileRef.Location = new System.Drawing.Point(200, 13);
            this.btnFirmFileRef.Name = "btnFirmFileRef";
            this.btnFirmFileRef.Size = new System.Drawing.Size(32, 23);
            this.btnFirmFileRef.TabIndex = 91;
            this.btnFirmFileRef.Text = "...";
            this.btnFirmFileRef.Click += new System.EventHandler(this.btnFirmFileRef_Click);
            // 
            // lblFirmVersion
            // 
            this.lblFirmVersion.AutoSize = true;
            this.lblFirmVersion.Location = new System.Drawing.Point(6, 42);
            this.lblFirmVersion.Name = "lblFirmVersion";
            this.lblFirmVersion.Size = new System.Drawing.Size(40, 12);
            this.lblFirmVersion.TabIndex = 92;
            this.lblFirmVersion.Text = "";
            // 
            // LblVersion8051
            // 
            this.LblVersion8051.AutoSize = true;
            this.LblVersion8051.Location = new System.Drawing.Point(6, 60);
            this.LblVersion8051.Name = "LblVersion8051";
            this.LblVersion8051.Size = new System.Drawing.Size(40, 12);
            this.LblVersion8051.TabIndex = 93;
            this.LblVersion8051.Text = "8051:";
            // 
            // LblVersionCPLD
            // 
            this.LblVersionCPLD.AutoSize = true;
            this.LblVersionCPLD.Location = new System.Drawing.Point(6, 76);
            this.LblVersionCPLD.Name = "LblVersionCPLD";
            this.LblVersionCPLD.Size = new System.Drawing.Size(40, 12);
            this.LblVersionCPLD.TabIndex = 94;
            this.LblVersionCPLD.Text = "CPLD:";
            // 
            // LblVersionFPGA
            // 
            this.LblVersionFPGA.AutoSize = true;
            this.LblVersionFPGA.Location = new System.Drawing.Point(6, 92);
            this.LblVersionFPGA.Name = "LblVersionFPGA";
            this.LblVersionFPGA.Size = new System.Drawing.Size(40, 12);
            this.LblVersionFPGA.TabIndex = 95;
            this.LblVersionFPGA.Text = "FPGA:";
            // 
            // pnlFirmFile
            // 
            this.pnlFirmFile.Controls.Add(this.label13);
            this.pnlFirmFile.Controls.Add(this.txtFirmFile);
            this.pnlFirmFile.Controls.Add(this.btnFirmFileRef);
            this.pnlFirmFile.Controls.Add(this.lblFirmVersion);
            this.pnlFirmFile.Controls.Add(this.LblVersion8051);
            this.pnlFirmFile.Controls.Add(this.LblVersionCPLD);
            this.pnlFirmFile.Controls.Add(this.LblVersionFPGA);
            this.pnlFirmFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlFirmFile.Location = new System.Drawing.Point(440, 442);
            this.pnlFirmFile.Name = "pnlFirmFile";
            this.pnlFirmFile.Size = new System.Drawing.Size(239, 112);
            this.pnlFirmFile.TabIndex = 96;
            this.pnlFirmFile.Text = "Firmware";
            this.pnlFirmFile.TabStop = false;
            // 
            // rtxtMsgArea
            // 
            this.rtxtMsgArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rtxtMsgArea.Location = new System.Drawing.Point(4, 496);
            this.rtxtMsgArea.Name = "rtxtMsgArea";
            this.rtxtMsgArea.Size = new System.Drawing.Size(430, 116);
            this.rtxtMsgArea.TabIndex = 97;
            this.rtxtMsgArea.ReadOnly = true;
            this.rtxtMsgArea.Text = "";
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 615);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(683, 22);
            // 
            // newSettingsToolStripMenuItem
            // 
            this.newSettingsToolStripMenuItem.Name = "newSettingsToolStripMenuItem";
            this.newSettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.newSettingsToolStripMenuItem.Text = "&New settings";
            this.newSettingsToolStripMenuItem.Click += new System.EventHandler(this.newSettingsToolStripMenuItem_Click);
            // 
            // openSettingsToolStripMenuItem
            // 
            this.openSettingsToolStripMenuItem.Name = "openSettingsToolStripMenuItem";
            this.openSettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.openSettingsToolStripMenuItem.Text = "&Open settings...";
            this.openSettingsToolStripMenuItem.Click += new System.EventHandler(this.openSettingsToolStripMenuItem_Click);
            // 
            // saveSettingsSToolStripMenuItem
            // 
            this.saveSettingsSToolStripMenuItem.Name = "saveSettingsSToolStripMenuItem";
            this.saveSettingsSToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.saveSettingsSToolStripMenuItem.Text = "&Save settings...";
            this.saveSettingsSToolStripMenuItem.Click += new System.EventHandler(this.saveSettingsSToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(197, 6);
            // 
            // recentFileRToolStripMenuItem
            // 
            this.recentFileRToolStripMenuItem.Name = "recentFileRToolStripMenuItem";
            this.recentFileRToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.recentFileRToolStripMenuItem.Text = "&Recent files";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(197, 6);
            // 
            // exitXToolStripMenuItem
            // 
            this.exitXToolStripMenuItem.Name = "exitXToolStripMenuItem";
            this.exitXToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.exitXToolStripMenuItem.Text = "E&xit";
            this.exitXToolStripMenuItem.Click += new System.EventHandler(this.exitXToolStripMenuItem_Click);
            // 
            // fileFToolStripMenuItem
            // 
            this.fileFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newSettingsToolStripMenuItem,
            this.openSettingsToolStripMenuItem,
            this.saveSettingsSToolStripMenuItem,
            this.toolStripSeparator3,
            this.recentFileRToolStripMenuItem,
            this.toolStripSeparator4,
            this.exitXToolStripMenuItem});
            this.fileFToolStripMenuItem.Name = "fileFToolStripMenuItem";
            this.fileFToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.fileFToolStripMenuItem.Text = "&File";
            // 
            // parameterCanChangePToolStripMenuItem
            // 
            this.parameterCanChangePToolStripMenuItem.Name = "parameterCanChangePToolStripMenuItem";
            this.parameterCanChangePToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.parameterCanChangePToolStripMenuItem.Text = "&Parameter can change";
            this.parameterCanChangePToolStripMenuItem.CheckOnClick = true;
            this.parameterCanChangePToolStripMenuItem.CheckedChanged += new System.EventHandler(this.parameterCanChangePToolStripMenuItem_CheckedChanged);
            // 
            // saveLogLToolStripMenuItem
            // 
            this.saveLogLToolStripMenuItem.Name = "saveLogLToolStripMenuItem";
            this.saveLogLToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.saveLogLToolStripMenuItem.Text = "Save &log";
            this.saveLogLToolStripMenuItem.CheckOnClick = true;
            this.saveLogLToolStripMenuItem.CheckedChanged += new System.EventHandler(this.saveLogLToolStripMenuItem_CheckedChanged);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(197, 6);
            // 
            // showRecentLogsToolStripMenuItem
            // 
            this.showRecentLogsToolStripMenuItem.Name = "showRecentLogsToolStripMenuItem";
            this.showRecentLogsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.showRecentLogsToolStripMenuItem.Text = "Show recent logs";
            this.showRecentLogsToolStripMenuItem.Click += new System.EventHandler(this.showRecentLogsToolStripMenuItem_Click);
            // 
            // rebootFirmToolStripMenuItem
            // 
            this.rebootFirmToolStripMenuItem.Name = "rebootFirmToolStripMenuItem";
            this.rebootFirmToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.rebootFirmToolStripMenuItem.Text = "Reboot firm";
            this.rebootFirmToolStripMenuItem.Click += new System.EventHandler(this.rebootFirmToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(197, 6);
            // 
            // openCommandDialogCToolStripMenuItem
            // 
            this.openCommandDialogCToolStripMenuItem.Name = "openCommandDialogCToolStripMenuItem";
            this.openCommandDialogCToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.openCommandDialogCToolStripMenuItem.Text = "Open &command dialog";
            this.openCommandDialogCToolStripMenuItem.Click += new System.EventHandler(this.openCommandDialogCToolStripMenuItem_Click);
            // 
            // toolTToolStripMenuItem
            // 
            this.toolTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.parameterCanChangePToolStripMenuItem,
            this.saveLogLToolStripMenuItem,
            this.toolStripSeparator5,
            this.showRecentLogsToolStripMenuItem,
            this.rebootFirmToolStripMenuItem,
            this.toolStripSeparator6,
            this.openCommandDialogCToolStripMenuItem});
            this.toolTToolStripMenuItem.Name = "toolTToolStripMenuItem";
            this.toolTToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.toolTToolStripMenuItem.Text = "&Tool";
            // 
            // cmbBoardSelection
            // 
            this.cmbBoardSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoardSelection.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.cmbBoardSelection.Name = "cmbBoardSelection";
            this.cmbBoardSelection.Size = new System.Drawing.Size(121, 20);
            this.cmbBoardSelection.SelectedIndexChanged += new System.EventHandler(this.cmbBoardSelection_SelectedIndexChanged);
            // 
            // pCISlotSToolStripMenuItem
            // 
            this.pCISlotSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmbBoardSelection});
            this.pCISlotSToolStripMenuItem.Name = "pCISlotSToolStripMenuItem";
            this.pCISlotSToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.pCISlotSToolStripMenuItem.Text = "PCI &slot";
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileFToolStripMenuItem,
            this.toolTToolStripMenuItem,
            this.pCISlotSToolStripMenuItem});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(683, 24);
            this.menu.TabIndex = 0;
            this.menu.Text = "menu";
            // 
            // openFileDialogH264
            // 
            this.openFileDialogH264.Filter = "Transport stream (*.mpg;*.m2ts;*.ts)|*.mpg;*.m2ts;*.ts|All files (*.*)|*.*";
            // 
            // openFileDialogMpeg2
            // 
            this.openFileDialogMpeg2.Filter = "Transport stream (*.mpg;*.m2ts;*.ts)|*.mpg;*.m2ts;*.ts|All files (*.*)|*.*";
            // 
            // saveFileDialogH264
            // 
            this.saveFileDialogH264.Filter = "Transport stream (*.mpg;*.m2ts;*.ts)|*.mpg;*.m2ts;*.ts|All files (*.*)|*.*";
            // 
            // openFileDialogSetting
            // 
            this.openFileDialogSetting.Filter = "Setting files (*.plyr)|*.plyr|All files (*.*)|*.*";
            // 
            // saveFileDialogSetting
            // 
            this.saveFileDialogSetting.Filter = "Setting files (*.plyr)|*.plyr|All files (*.*)|*.*";
            // 
            // openFileDialogFirm
            // 
            this.openFileDialogFirm.Filter = "Firmware (*.bin)|*.bin|All files (*.*)|*.*";
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(683, 637);
            this.Controls.Add(this.rtxtMsgArea);
            this.Controls.Add(this.pnlFirmFile);
            this.Controls.Add(this.pnlDecStart);
            this.Controls.Add(this.pnlOperation);
            this.Controls.Add(this.tabSettings);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menu);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menu;
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.sldSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldDecStart)).EndInit();
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.pnlFirmFile.ResumeLayout(false);
            this.pnlFirmFile.PerformLayout();
            this.pnlDecStart.ResumeLayout(false);
            this.pnlDecStart.PerformLayout();
            this.pnlOperation.ResumeLayout(false);
            this.pnlOperation.PerformLayout();
            this.pnlSpeed.ResumeLayout(false);
            this.pnlSpeed.PerformLayout();
            this.tabSettings.ResumeLayout(false);
            this.tabPageDec.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabPageEnc.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.pnlEncOutputAudioBitrateTxtVbr.ResumeLayout(false);
            this.pnlEncOutputAudioBitrateTxtVbr.PerformLayout();
            this.pnlEncOutputAudioBitrateCmb.ResumeLayout(false);
            this.pnlEncOutputAudioBitrateCmb.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.pnlEncOutputVideoVbr.ResumeLayout(false);
            this.pnlEncOutputVideoVbr.PerformLayout();
            this.pnlEncOutputVideoCbr.ResumeLayout(false);
            this.pnlEncOutputVideoCbr.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

namespace FlashEncrypter {
    partial class Form1 {
        /// <summary>
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Kód vygenerovaný pomocí Návrháře Windows Form

        /// <summary>
        /// Metoda vyžadovaná pro podporu Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BacktoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ForwardtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHome = new System.Windows.Forms.ToolStripButton();
            this.toolStripLoadFlashs = new System.Windows.Forms.ToolStripButton();
            this.toolStripLoadKeys = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSettings = new System.Windows.Forms.ToolStripButton();
            this.ExperttoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitHelp = new System.Windows.Forms.ToolStripSplitButton();
            this.helpToolStripMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutFlashEncrypterToolStripMenuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonFromFlash = new System.Windows.Forms.Button();
            this.buttonWriteChg = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonSavePassword = new System.Windows.Forms.Button();
            this.buttonLoadPassword = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.labelTasks = new System.Windows.Forms.Label();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelKeyInfo = new System.Windows.Forms.Label();
            this.linkChangePassword = new System.Windows.Forms.LinkLabel();
            this.linkDeletePassword = new System.Windows.Forms.LinkLabel();
            this.linkBackupPassword = new System.Windows.Forms.LinkLabel();
            this.panelKeysTasks = new System.Windows.Forms.Panel();
            this.AddPasswordlinkLabel = new System.Windows.Forms.LinkLabel();
            this.buttonSynchronize = new System.Windows.Forms.Button();
            this.panelKeysInfo = new System.Windows.Forms.Panel();
            this.linkEditKeyHint = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.labelKeyDate = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelHome = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labelImagePath = new System.Windows.Forms.LinkLabel();
            this.labelFolderPath = new System.Windows.Forms.LinkLabel();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.labelLastSynchronized = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.DisconnectlinkLabel = new System.Windows.Forms.LinkLabel();
            this.labelExploreImageinfo = new System.Windows.Forms.Label();
            this.UnpluglinkLabel = new System.Windows.Forms.LinkLabel();
            this.EjectpictureBox = new System.Windows.Forms.PictureBox();
            this.ExploreFlashlinkLabel = new System.Windows.Forms.LinkLabel();
            this.ExploreImagepictureBox = new System.Windows.Forms.PictureBox();
            this.buttonMoreOptions = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelAddInfo = new System.Windows.Forms.Label();
            this.linkFolderToFlash = new System.Windows.Forms.LinkLabel();
            this.linkFilesToFlash = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.StatuspictureBox = new System.Windows.Forms.PictureBox();
            this.labelImageState = new System.Windows.Forms.Label();
            this.linkFlashName = new System.Windows.Forms.LinkLabel();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkNoAutoWizard = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoSynchronize = new System.Windows.Forms.CheckBox();
            this.checkRemoveSendTo = new System.Windows.Forms.CheckBox();
            this.checkShowSendTo = new System.Windows.Forms.CheckBox();
            this.buttonChangeImagePath = new System.Windows.Forms.Button();
            this.textBoxImagePath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkKeepImage = new System.Windows.Forms.CheckBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkAutoStart = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.labelMain = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.synchronizeNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.panelFlashes = new System.Windows.Forms.Panel();
            this.panelDrivesInfo = new System.Windows.Forms.Panel();
            this.DrivesPasswordlabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.DrivesSizelabel = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.DrivesPathlabel = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.DrivesInfolabel = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.panelDrivesTasks = new System.Windows.Forms.Panel();
            this.linkLabelImageReadOnly = new System.Windows.Forms.LinkLabel();
            this.DrivesRemoveSecuritylinkLabel = new System.Windows.Forms.LinkLabel();
            this.OpenImagelinkLabel = new System.Windows.Forms.LinkLabel();
            this.CopyPortablelinkLabel = new System.Windows.Forms.LinkLabel();
            this.DeleteImagelinkLabel = new System.Windows.Forms.LinkLabel();
            this.InfoTextgroupBox = new System.Windows.Forms.GroupBox();
            this.InfoTextlabel = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panelKeysTasks.SuspendLayout();
            this.panelKeysInfo.SuspendLayout();
            this.panelHome.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EjectpictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExploreImagepictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatuspictureBox)).BeginInit();
            this.panelSettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.contextMenuIcon.SuspendLayout();
            this.panelFlashes.SuspendLayout();
            this.panelDrivesInfo.SuspendLayout();
            this.panelDrivesTasks.SuspendLayout();
            this.InfoTextgroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.IncludeSubdirectories = true;
            this.fileSystemWatcher1.NotifyFilter = System.IO.NotifyFilters.FileName;
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Created);
            this.fileSystemWatcher1.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Deleted);
            this.fileSystemWatcher1.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher1_Renamed);
            this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(600, 315);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(63, 43);
            this.listBox1.TabIndex = 1;
            this.listBox1.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(569, 299);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Vypis file system watcheru";
            this.label1.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(572, 218);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(89, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Je flash pripojena?";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BacktoolStripButton,
            this.ForwardtoolStripButton,
            this.toolStripButtonHome,
            this.toolStripLoadFlashs,
            this.toolStripLoadKeys,
            this.toolStripButtonSettings,
            this.ExperttoolStripButton,
            this.toolStripSplitHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(674, 39);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BacktoolStripButton
            // 
            this.BacktoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BacktoolStripButton.Image = global::FlashEncrypter.Properties.Resources.back;
            this.BacktoolStripButton.ImageTransparentColor = System.Drawing.Color.White;
            this.BacktoolStripButton.Name = "BacktoolStripButton";
            this.BacktoolStripButton.Size = new System.Drawing.Size(36, 36);
            this.BacktoolStripButton.Text = "Back";
            this.BacktoolStripButton.Paint += new System.Windows.Forms.PaintEventHandler(this.BacktoolStripButton_Paint);
            this.BacktoolStripButton.Click += new System.EventHandler(this.BacktoolStripButton_Click);
            // 
            // ForwardtoolStripButton
            // 
            this.ForwardtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ForwardtoolStripButton.Image = global::FlashEncrypter.Properties.Resources.forward;
            this.ForwardtoolStripButton.ImageTransparentColor = System.Drawing.Color.White;
            this.ForwardtoolStripButton.Name = "ForwardtoolStripButton";
            this.ForwardtoolStripButton.Size = new System.Drawing.Size(36, 36);
            this.ForwardtoolStripButton.Text = "Forward";
            this.ForwardtoolStripButton.Click += new System.EventHandler(this.ForwardtoolStripButton_Click);
            // 
            // toolStripButtonHome
            // 
            this.toolStripButtonHome.Image = global::FlashEncrypter.Properties.Resources.home;
            this.toolStripButtonHome.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonHome.Name = "toolStripButtonHome";
            this.toolStripButtonHome.Size = new System.Drawing.Size(70, 36);
            this.toolStripButtonHome.Text = "Home";
            this.toolStripButtonHome.ToolTipText = "Display start page";
            this.toolStripButtonHome.Click += new System.EventHandler(this.toolStripButtonHome_Click);
            // 
            // toolStripLoadFlashs
            // 
            this.toolStripLoadFlashs.Image = global::FlashEncrypter.Properties.Resources.usb_mem_stick;
            this.toolStripLoadFlashs.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripLoadFlashs.Name = "toolStripLoadFlashs";
            this.toolStripLoadFlashs.Size = new System.Drawing.Size(73, 36);
            this.toolStripLoadFlashs.Text = "Drives";
            this.toolStripLoadFlashs.ToolTipText = "Manage known flash drives";
            this.toolStripLoadFlashs.Click += new System.EventHandler(this.toolStripLoadFlashs_Click);
            // 
            // toolStripLoadKeys
            // 
            this.toolStripLoadKeys.Image = global::FlashEncrypter.Properties.Resources.keys;
            this.toolStripLoadKeys.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripLoadKeys.Name = "toolStripLoadKeys";
            this.toolStripLoadKeys.Size = new System.Drawing.Size(94, 36);
            this.toolStripLoadKeys.Text = "Passwords";
            this.toolStripLoadKeys.ToolTipText = "Manage saved passwords";
            this.toolStripLoadKeys.Click += new System.EventHandler(this.toolStripLoadKeys_Click);
            // 
            // toolStripButtonSettings
            // 
            this.toolStripButtonSettings.Image = global::FlashEncrypter.Properties.Resources.settings;
            this.toolStripButtonSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonSettings.Name = "toolStripButtonSettings";
            this.toolStripButtonSettings.Size = new System.Drawing.Size(82, 36);
            this.toolStripButtonSettings.Text = "Settings";
            this.toolStripButtonSettings.ToolTipText = "Change how this program behaves";
            this.toolStripButtonSettings.Click += new System.EventHandler(this.toolStripButtonSettings_Click);
            // 
            // ExperttoolStripButton
            // 
            this.ExperttoolStripButton.Image = global::FlashEncrypter.Properties.Resources.repair1;
            this.ExperttoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExperttoolStripButton.Name = "ExperttoolStripButton";
            this.ExperttoolStripButton.Size = new System.Drawing.Size(100, 36);
            this.ExperttoolStripButton.Text = "Expert view";
            this.ExperttoolStripButton.Click += new System.EventHandler(this.ExperttoolStripButton_Click);
            // 
            // toolStripSplitHelp
            // 
            this.toolStripSplitHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuHelp,
            this.toolStripSeparator1,
            this.checkForUpdatesToolStripMenuUpdates,
            this.toolStripMenuWebsite,
            this.toolStripSeparator2,
            this.aboutFlashEncrypterToolStripMenuAbout});
            this.toolStripSplitHelp.Image = global::FlashEncrypter.Properties.Resources.help;
            this.toolStripSplitHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitHelp.Name = "toolStripSplitHelp";
            this.toolStripSplitHelp.Size = new System.Drawing.Size(48, 36);
            this.toolStripSplitHelp.Text = "Information";
            this.toolStripSplitHelp.ToolTipText = "Display help, learn about this program or find updates";
            this.toolStripSplitHelp.ButtonClick += new System.EventHandler(this.toolStripSplitHelp_ButtonClick);
            // 
            // helpToolStripMenuHelp
            // 
            this.helpToolStripMenuHelp.Name = "helpToolStripMenuHelp";
            this.helpToolStripMenuHelp.Size = new System.Drawing.Size(190, 22);
            this.helpToolStripMenuHelp.Text = "Help";
            this.helpToolStripMenuHelp.Click += new System.EventHandler(this.helpToolStripMenuHelp_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // checkForUpdatesToolStripMenuUpdates
            // 
            this.checkForUpdatesToolStripMenuUpdates.Name = "checkForUpdatesToolStripMenuUpdates";
            this.checkForUpdatesToolStripMenuUpdates.Size = new System.Drawing.Size(190, 22);
            this.checkForUpdatesToolStripMenuUpdates.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuUpdates.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuUpdates_Click);
            // 
            // toolStripMenuWebsite
            // 
            this.toolStripMenuWebsite.Name = "toolStripMenuWebsite";
            this.toolStripMenuWebsite.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuWebsite.Text = "Flash Securer website";
            this.toolStripMenuWebsite.Click += new System.EventHandler(this.toolStripMenuWebsite_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // aboutFlashEncrypterToolStripMenuAbout
            // 
            this.aboutFlashEncrypterToolStripMenuAbout.Name = "aboutFlashEncrypterToolStripMenuAbout";
            this.aboutFlashEncrypterToolStripMenuAbout.Size = new System.Drawing.Size(190, 22);
            this.aboutFlashEncrypterToolStripMenuAbout.Text = "About Flash Securer";
            this.aboutFlashEncrypterToolStripMenuAbout.Click += new System.EventHandler(this.aboutFlashEncrypterToolStripMenuAbout_Click);
            // 
            // buttonFromFlash
            // 
            this.buttonFromFlash.Location = new System.Drawing.Point(573, 71);
            this.buttonFromFlash.Name = "buttonFromFlash";
            this.buttonFromFlash.Size = new System.Drawing.Size(88, 23);
            this.buttonFromFlash.TabIndex = 6;
            this.buttonFromFlash.Text = "Copy from flash";
            this.buttonFromFlash.UseVisualStyleBackColor = true;
            this.buttonFromFlash.Visible = false;
            this.buttonFromFlash.Click += new System.EventHandler(this.buttonFromFlash_Click);
            // 
            // buttonWriteChg
            // 
            this.buttonWriteChg.Location = new System.Drawing.Point(572, 100);
            this.buttonWriteChg.Name = "buttonWriteChg";
            this.buttonWriteChg.Size = new System.Drawing.Size(90, 23);
            this.buttonWriteChg.TabIndex = 7;
            this.buttonWriteChg.Text = "Write change";
            this.buttonWriteChg.UseVisualStyleBackColor = true;
            this.buttonWriteChg.Visible = false;
            this.buttonWriteChg.Click += new System.EventHandler(this.buttonWriteChg_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(572, 134);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(90, 20);
            this.textBox1.TabIndex = 8;
            this.textBox1.Visible = false;
            // 
            // buttonSavePassword
            // 
            this.buttonSavePassword.Location = new System.Drawing.Point(572, 189);
            this.buttonSavePassword.Name = "buttonSavePassword";
            this.buttonSavePassword.Size = new System.Drawing.Size(90, 23);
            this.buttonSavePassword.TabIndex = 9;
            this.buttonSavePassword.Text = "Save Password";
            this.buttonSavePassword.UseVisualStyleBackColor = true;
            this.buttonSavePassword.Visible = false;
            this.buttonSavePassword.Click += new System.EventHandler(this.buttonSavePassword_Click);
            // 
            // buttonLoadPassword
            // 
            this.buttonLoadPassword.Location = new System.Drawing.Point(557, 160);
            this.buttonLoadPassword.Name = "buttonLoadPassword";
            this.buttonLoadPassword.Size = new System.Drawing.Size(106, 23);
            this.buttonLoadPassword.TabIndex = 10;
            this.buttonLoadPassword.Text = "Load password";
            this.buttonLoadPassword.UseVisualStyleBackColor = true;
            this.buttonLoadPassword.Visible = false;
            this.buttonLoadPassword.Click += new System.EventHandler(this.buttonLoadPassword_Click);
            // 
            // treeView1
            // 
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(11, 69);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(173, 245);
            this.treeView1.TabIndex = 11;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "key.bmp");
            this.imageList1.Images.SetKeyName(1, "usb_mem_stick.png");
            this.imageList1.Images.SetKeyName(2, "keys.ico");
            this.imageList1.Images.SetKeyName(3, "lock3.png");
            // 
            // labelTasks
            // 
            this.labelTasks.AutoSize = true;
            this.labelTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelTasks.Location = new System.Drawing.Point(375, 50);
            this.labelTasks.Name = "labelTasks";
            this.labelTasks.Size = new System.Drawing.Size(41, 13);
            this.labelTasks.TabIndex = 12;
            this.labelTasks.Text = "Tasks";
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInfo.Location = new System.Drawing.Point(197, 50);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(70, 13);
            this.labelInfo.TabIndex = 13;
            this.labelInfo.Text = "Information";
            // 
            // labelKeyInfo
            // 
            this.labelKeyInfo.Location = new System.Drawing.Point(5, 29);
            this.labelKeyInfo.Name = "labelKeyInfo";
            this.labelKeyInfo.Size = new System.Drawing.Size(150, 80);
            this.labelKeyInfo.TabIndex = 14;
            this.labelKeyInfo.Text = "(hint)";
            // 
            // linkChangePassword
            // 
            this.linkChangePassword.AutoSize = true;
            this.linkChangePassword.Location = new System.Drawing.Point(12, 83);
            this.linkChangePassword.Name = "linkChangePassword";
            this.linkChangePassword.Size = new System.Drawing.Size(92, 13);
            this.linkChangePassword.TabIndex = 15;
            this.linkChangePassword.TabStop = true;
            this.linkChangePassword.Text = "Change password";
            this.linkChangePassword.Visible = false;
            this.linkChangePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkChangePassword_LinkClicked);
            // 
            // linkDeletePassword
            // 
            this.linkDeletePassword.AutoSize = true;
            this.linkDeletePassword.Location = new System.Drawing.Point(12, 42);
            this.linkDeletePassword.Name = "linkDeletePassword";
            this.linkDeletePassword.Size = new System.Drawing.Size(86, 13);
            this.linkDeletePassword.TabIndex = 16;
            this.linkDeletePassword.TabStop = true;
            this.linkDeletePassword.Text = "Delete password";
            this.linkDeletePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDeletePassword_LinkClicked);
            // 
            // linkBackupPassword
            // 
            this.linkBackupPassword.AutoSize = true;
            this.linkBackupPassword.Location = new System.Drawing.Point(12, 153);
            this.linkBackupPassword.Name = "linkBackupPassword";
            this.linkBackupPassword.Size = new System.Drawing.Size(92, 13);
            this.linkBackupPassword.TabIndex = 17;
            this.linkBackupPassword.TabStop = true;
            this.linkBackupPassword.Text = "Backup password";
            this.linkBackupPassword.Visible = false;
            this.linkBackupPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBackupPassword_LinkClicked);
            // 
            // panelKeysTasks
            // 
            this.panelKeysTasks.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelKeysTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelKeysTasks.Controls.Add(this.AddPasswordlinkLabel);
            this.panelKeysTasks.Controls.Add(this.linkChangePassword);
            this.panelKeysTasks.Controls.Add(this.linkBackupPassword);
            this.panelKeysTasks.Controls.Add(this.linkDeletePassword);
            this.panelKeysTasks.Location = new System.Drawing.Point(381, 73);
            this.panelKeysTasks.Name = "panelKeysTasks";
            this.panelKeysTasks.Size = new System.Drawing.Size(168, 241);
            this.panelKeysTasks.TabIndex = 18;
            // 
            // AddPasswordlinkLabel
            // 
            this.AddPasswordlinkLabel.AutoSize = true;
            this.AddPasswordlinkLabel.Location = new System.Drawing.Point(12, 13);
            this.AddPasswordlinkLabel.Name = "AddPasswordlinkLabel";
            this.AddPasswordlinkLabel.Size = new System.Drawing.Size(87, 13);
            this.AddPasswordlinkLabel.TabIndex = 18;
            this.AddPasswordlinkLabel.TabStop = true;
            this.AddPasswordlinkLabel.Text = "New Password...";
            this.AddPasswordlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddPasswordlinkLabel_LinkClicked);
            // 
            // buttonSynchronize
            // 
            this.buttonSynchronize.Location = new System.Drawing.Point(378, 16);
            this.buttonSynchronize.Name = "buttonSynchronize";
            this.buttonSynchronize.Size = new System.Drawing.Size(112, 23);
            this.buttonSynchronize.TabIndex = 3;
            this.buttonSynchronize.Text = "&Synchronize now";
            this.buttonSynchronize.UseVisualStyleBackColor = true;
            this.buttonSynchronize.Click += new System.EventHandler(this.buttonSynchronize_Click);
            // 
            // panelKeysInfo
            // 
            this.panelKeysInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelKeysInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelKeysInfo.Controls.Add(this.linkEditKeyHint);
            this.panelKeysInfo.Controls.Add(this.label5);
            this.panelKeysInfo.Controls.Add(this.labelKeyDate);
            this.panelKeysInfo.Controls.Add(this.label4);
            this.panelKeysInfo.Controls.Add(this.labelKeyInfo);
            this.panelKeysInfo.Location = new System.Drawing.Point(196, 72);
            this.panelKeysInfo.Name = "panelKeysInfo";
            this.panelKeysInfo.Size = new System.Drawing.Size(175, 242);
            this.panelKeysInfo.TabIndex = 19;
            // 
            // linkEditKeyHint
            // 
            this.linkEditKeyHint.AutoSize = true;
            this.linkEditKeyHint.Location = new System.Drawing.Point(5, 113);
            this.linkEditKeyHint.Name = "linkEditKeyHint";
            this.linkEditKeyHint.Size = new System.Drawing.Size(76, 13);
            this.linkEditKeyHint.TabIndex = 18;
            this.linkEditKeyHint.TabStop = true;
            this.linkEditKeyHint.Text = "Edit the note...";
            this.linkEditKeyHint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEditKeyHint_LinkClicked);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.SteelBlue;
            this.label5.Location = new System.Drawing.Point(5, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Password note:";
            // 
            // labelKeyDate
            // 
            this.labelKeyDate.AutoSize = true;
            this.labelKeyDate.Location = new System.Drawing.Point(9, 164);
            this.labelKeyDate.Name = "labelKeyDate";
            this.labelKeyDate.Size = new System.Drawing.Size(34, 13);
            this.labelKeyDate.TabIndex = 16;
            this.labelKeyDate.Text = "(date)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.SteelBlue;
            this.label4.Location = new System.Drawing.Point(9, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(117, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Password last modified:";
            // 
            // panelHome
            // 
            this.panelHome.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelHome.Controls.Add(this.groupBox3);
            this.panelHome.Controls.Add(this.DisconnectlinkLabel);
            this.panelHome.Controls.Add(this.labelExploreImageinfo);
            this.panelHome.Controls.Add(this.UnpluglinkLabel);
            this.panelHome.Controls.Add(this.EjectpictureBox);
            this.panelHome.Controls.Add(this.ExploreFlashlinkLabel);
            this.panelHome.Controls.Add(this.ExploreImagepictureBox);
            this.panelHome.Controls.Add(this.buttonMoreOptions);
            this.panelHome.Controls.Add(this.pictureBox2);
            this.panelHome.Controls.Add(this.pictureBox1);
            this.panelHome.Controls.Add(this.labelAddInfo);
            this.panelHome.Controls.Add(this.linkFolderToFlash);
            this.panelHome.Controls.Add(this.linkFilesToFlash);
            this.panelHome.Controls.Add(this.groupBox2);
            this.panelHome.Location = new System.Drawing.Point(11, 80);
            this.panelHome.Name = "panelHome";
            this.panelHome.Size = new System.Drawing.Size(522, 402);
            this.panelHome.TabIndex = 20;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labelPassword);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.labelImagePath);
            this.groupBox3.Controls.Add(this.labelFolderPath);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.labelLastSynchronized);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Location = new System.Drawing.Point(9, 306);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(500, 93);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Statistic";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(129, 36);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(13, 13);
            this.labelPassword.TabIndex = 9;
            this.labelPassword.Text = "()";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 36);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 13);
            this.label10.TabIndex = 8;
            this.label10.Text = "Password:";
            // 
            // labelImagePath
            // 
            this.labelImagePath.AutoSize = true;
            this.labelImagePath.Location = new System.Drawing.Point(127, 54);
            this.labelImagePath.Name = "labelImagePath";
            this.labelImagePath.Size = new System.Drawing.Size(55, 13);
            this.labelImagePath.TabIndex = 7;
            this.labelImagePath.TabStop = true;
            this.labelImagePath.Text = "linkLabel4";
            this.labelImagePath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelImagePath_LinkClicked);
            // 
            // labelFolderPath
            // 
            this.labelFolderPath.AutoSize = true;
            this.labelFolderPath.Enabled = false;
            this.labelFolderPath.Location = new System.Drawing.Point(127, 73);
            this.labelFolderPath.Name = "labelFolderPath";
            this.labelFolderPath.Size = new System.Drawing.Size(55, 13);
            this.labelFolderPath.TabIndex = 6;
            this.labelFolderPath.TabStop = true;
            this.labelFolderPath.Text = "linkLabel4";
            this.labelFolderPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelFolderPath_LinkClicked);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 55);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(63, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "Image path:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 73);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(97, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Secure folder path:";
            // 
            // labelLastSynchronized
            // 
            this.labelLastSynchronized.AutoSize = true;
            this.labelLastSynchronized.Location = new System.Drawing.Point(127, 15);
            this.labelLastSynchronized.Name = "labelLastSynchronized";
            this.labelLastSynchronized.Size = new System.Drawing.Size(50, 13);
            this.labelLastSynchronized.TabIndex = 1;
            this.labelLastSynchronized.Text = "date-time";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 15);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(107, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Last synchronized at:";
            // 
            // DisconnectlinkLabel
            // 
            this.DisconnectlinkLabel.AutoSize = true;
            this.DisconnectlinkLabel.Location = new System.Drawing.Point(144, 194);
            this.DisconnectlinkLabel.Name = "DisconnectlinkLabel";
            this.DisconnectlinkLabel.Size = new System.Drawing.Size(131, 13);
            this.DisconnectlinkLabel.TabIndex = 19;
            this.DisconnectlinkLabel.TabStop = true;
            this.DisconnectlinkLabel.Text = "Disconnect secured folder";
            this.DisconnectlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DisconnectlinkLabel_LinkClicked);
            // 
            // labelExploreImageinfo
            // 
            this.labelExploreImageinfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelExploreImageinfo.Location = new System.Drawing.Point(7, 143);
            this.labelExploreImageinfo.Name = "labelExploreImageinfo";
            this.labelExploreImageinfo.Size = new System.Drawing.Size(502, 29);
            this.labelExploreImageinfo.TabIndex = 18;
            this.labelExploreImageinfo.Text = resources.GetString("labelExploreImageinfo.Text");
            // 
            // UnpluglinkLabel
            // 
            this.UnpluglinkLabel.AutoSize = true;
            this.UnpluglinkLabel.Location = new System.Drawing.Point(55, 194);
            this.UnpluglinkLabel.Name = "UnpluglinkLabel";
            this.UnpluglinkLabel.Size = new System.Drawing.Size(74, 13);
            this.UnpluglinkLabel.TabIndex = 17;
            this.UnpluglinkLabel.TabStop = true;
            this.UnpluglinkLabel.Text = "Eject the flash";
            this.UnpluglinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.UnpluglinkLabel_LinkClicked);
            // 
            // EjectpictureBox
            // 
            this.EjectpictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.EjectpictureBox.Image = global::FlashEncrypter.Properties.Resources.hotplug;
            this.EjectpictureBox.Location = new System.Drawing.Point(10, 175);
            this.EjectpictureBox.Name = "EjectpictureBox";
            this.EjectpictureBox.Size = new System.Drawing.Size(32, 32);
            this.EjectpictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.EjectpictureBox.TabIndex = 16;
            this.EjectpictureBox.TabStop = false;
            this.EjectpictureBox.Click += new System.EventHandler(this.EjectpictureBox_Click);
            // 
            // ExploreFlashlinkLabel
            // 
            this.ExploreFlashlinkLabel.AutoSize = true;
            this.ExploreFlashlinkLabel.Location = new System.Drawing.Point(55, 127);
            this.ExploreFlashlinkLabel.Name = "ExploreFlashlinkLabel";
            this.ExploreFlashlinkLabel.Size = new System.Drawing.Size(130, 13);
            this.ExploreFlashlinkLabel.TabIndex = 15;
            this.ExploreFlashlinkLabel.TabStop = true;
            this.ExploreFlashlinkLabel.Text = "Explore the secured folder";
            this.ExploreFlashlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ExploreFlashlinkLabel_LinkClicked);
            // 
            // ExploreImagepictureBox
            // 
            this.ExploreImagepictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ExploreImagepictureBox.Image = global::FlashEncrypter.Properties.Resources.search4files;
            this.ExploreImagepictureBox.Location = new System.Drawing.Point(9, 106);
            this.ExploreImagepictureBox.Name = "ExploreImagepictureBox";
            this.ExploreImagepictureBox.Size = new System.Drawing.Size(32, 34);
            this.ExploreImagepictureBox.TabIndex = 14;
            this.ExploreImagepictureBox.TabStop = false;
            this.ExploreImagepictureBox.Click += new System.EventHandler(this.ExploreImagepictureBox_Click);
            // 
            // buttonMoreOptions
            // 
            this.buttonMoreOptions.Location = new System.Drawing.Point(404, 184);
            this.buttonMoreOptions.Name = "buttonMoreOptions";
            this.buttonMoreOptions.Size = new System.Drawing.Size(96, 23);
            this.buttonMoreOptions.TabIndex = 13;
            this.buttonMoreOptions.Text = "More options...";
            this.buttonMoreOptions.UseVisualStyleBackColor = true;
            this.buttonMoreOptions.Click += new System.EventHandler(this.buttonMoreOptions_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::FlashEncrypter.Properties.Resources.folder;
            this.pictureBox2.Location = new System.Drawing.Point(189, 225);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::FlashEncrypter.Properties.Resources.file;
            this.pictureBox1.Location = new System.Drawing.Point(9, 219);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            // 
            // labelAddInfo
            // 
            this.labelAddInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelAddInfo.Location = new System.Drawing.Point(6, 255);
            this.labelAddInfo.Name = "labelAddInfo";
            this.labelAddInfo.Size = new System.Drawing.Size(503, 48);
            this.labelAddInfo.TabIndex = 10;
            this.labelAddInfo.Text = resources.GetString("labelAddInfo.Text");
            // 
            // linkFolderToFlash
            // 
            this.linkFolderToFlash.AutoSize = true;
            this.linkFolderToFlash.Location = new System.Drawing.Point(227, 237);
            this.linkFolderToFlash.Name = "linkFolderToFlash";
            this.linkFolderToFlash.Size = new System.Drawing.Size(92, 13);
            this.linkFolderToFlash.TabIndex = 9;
            this.linkFolderToFlash.TabStop = true;
            this.linkFolderToFlash.Text = "Add folder to flash";
            this.linkFolderToFlash.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFolderToFlash_LinkClicked);
            // 
            // linkFilesToFlash
            // 
            this.linkFilesToFlash.AutoSize = true;
            this.linkFilesToFlash.Location = new System.Drawing.Point(55, 238);
            this.linkFilesToFlash.Name = "linkFilesToFlash";
            this.linkFilesToFlash.Size = new System.Drawing.Size(90, 13);
            this.linkFilesToFlash.TabIndex = 8;
            this.linkFilesToFlash.TabStop = true;
            this.linkFilesToFlash.Text = "Add file(s) to flash";
            this.linkFilesToFlash.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFilesToFlash_LinkClicked);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.StatuspictureBox);
            this.groupBox2.Controls.Add(this.labelImageState);
            this.groupBox2.Controls.Add(this.linkFlashName);
            this.groupBox2.Controls.Add(this.buttonSynchronize);
            this.groupBox2.Location = new System.Drawing.Point(10, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(499, 81);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Connected flash drive";
            // 
            // StatuspictureBox
            // 
            this.StatuspictureBox.Image = global::FlashEncrypter.Properties.Resources.noconnected;
            this.StatuspictureBox.Location = new System.Drawing.Point(6, 26);
            this.StatuspictureBox.Name = "StatuspictureBox";
            this.StatuspictureBox.Size = new System.Drawing.Size(32, 32);
            this.StatuspictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.StatuspictureBox.TabIndex = 4;
            this.StatuspictureBox.TabStop = false;
            // 
            // labelImageState
            // 
            this.labelImageState.Location = new System.Drawing.Point(49, 44);
            this.labelImageState.Name = "labelImageState";
            this.labelImageState.Size = new System.Drawing.Size(441, 31);
            this.labelImageState.TabIndex = 2;
            this.labelImageState.Text = "(Image status)";
            // 
            // linkFlashName
            // 
            this.linkFlashName.AutoSize = true;
            this.linkFlashName.Location = new System.Drawing.Point(49, 21);
            this.linkFlashName.Name = "linkFlashName";
            this.linkFlashName.Size = new System.Drawing.Size(64, 13);
            this.linkFlashName.TabIndex = 1;
            this.linkFlashName.TabStop = true;
            this.linkFlashName.Text = "(flash name)";
            this.linkFlashName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFlashName_LinkClicked);
            // 
            // panelSettings
            // 
            this.panelSettings.AutoScroll = true;
            this.panelSettings.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelSettings.Controls.Add(this.checkBox1);
            this.panelSettings.Controls.Add(this.checkNoAutoWizard);
            this.panelSettings.Controls.Add(this.checkBoxAutoSynchronize);
            this.panelSettings.Controls.Add(this.checkRemoveSendTo);
            this.panelSettings.Controls.Add(this.checkShowSendTo);
            this.panelSettings.Controls.Add(this.buttonChangeImagePath);
            this.panelSettings.Controls.Add(this.textBoxImagePath);
            this.panelSettings.Controls.Add(this.label8);
            this.panelSettings.Controls.Add(this.label6);
            this.panelSettings.Controls.Add(this.checkKeepImage);
            this.panelSettings.Controls.Add(this.labelUserName);
            this.panelSettings.Controls.Add(this.label3);
            this.panelSettings.Controls.Add(this.label2);
            this.panelSettings.Controls.Add(this.checkAutoStart);
            this.panelSettings.Controls.Add(this.groupBox1);
            this.panelSettings.Location = new System.Drawing.Point(11, 71);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(540, 376);
            this.panelSettings.TabIndex = 23;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = global::FlashEncrypter.Properties.Settings.Default.ManualSynchronize;
            this.checkBox1.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "ManualSynchronize", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkBox1.Location = new System.Drawing.Point(7, 192);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(514, 17);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "Do not automatically offer/do synchronization when flash drive is inserted or remo" +
                "ved ";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkNoAutoWizard
            // 
            this.checkNoAutoWizard.AutoSize = true;
            this.checkNoAutoWizard.Checked = global::FlashEncrypter.Properties.Settings.Default.NoAutoWizard;
            this.checkNoAutoWizard.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "NoAutoWizard", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkNoAutoWizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkNoAutoWizard.Location = new System.Drawing.Point(7, 253);
            this.checkNoAutoWizard.Name = "checkNoAutoWizard";
            this.checkNoAutoWizard.Size = new System.Drawing.Size(354, 17);
            this.checkNoAutoWizard.TabIndex = 13;
            this.checkNoAutoWizard.Text = "Do not automatically offer making new flash drives secure";
            this.checkNoAutoWizard.UseVisualStyleBackColor = true;
            this.checkNoAutoWizard.CheckedChanged += new System.EventHandler(this.checkNoAutoWizard_CheckedChanged);
            // 
            // checkBoxAutoSynchronize
            // 
            this.checkBoxAutoSynchronize.AutoSize = true;
            this.checkBoxAutoSynchronize.Checked = global::FlashEncrypter.Properties.Settings.Default.AutoSynchronize;
            this.checkBoxAutoSynchronize.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "AutoSynchronize", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxAutoSynchronize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkBoxAutoSynchronize.Location = new System.Drawing.Point(7, 213);
            this.checkBoxAutoSynchronize.Name = "checkBoxAutoSynchronize";
            this.checkBoxAutoSynchronize.Size = new System.Drawing.Size(488, 17);
            this.checkBoxAutoSynchronize.TabIndex = 12;
            this.checkBoxAutoSynchronize.Text = "Synchronize flash drive with image when inserted and removed without asking me";
            this.checkBoxAutoSynchronize.UseVisualStyleBackColor = true;
            this.checkBoxAutoSynchronize.CheckedChanged += new System.EventHandler(this.checkBoxAutoSynchronize_CheckedChanged);
            // 
            // checkRemoveSendTo
            // 
            this.checkRemoveSendTo.AutoSize = true;
            this.checkRemoveSendTo.Checked = global::FlashEncrypter.Properties.Settings.Default.DeleteSendTo;
            this.checkRemoveSendTo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkRemoveSendTo.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "DeleteSendTo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkRemoveSendTo.Location = new System.Drawing.Point(36, 324);
            this.checkRemoveSendTo.Name = "checkRemoveSendTo";
            this.checkRemoveSendTo.Size = new System.Drawing.Size(268, 17);
            this.checkRemoveSendTo.TabIndex = 11;
            this.checkRemoveSendTo.Text = "Remove the item when flash drive is not connected";
            this.checkRemoveSendTo.UseVisualStyleBackColor = true;
            this.checkRemoveSendTo.CheckedChanged += new System.EventHandler(this.checkRemoveSendTo_CheckedChanged);
            // 
            // checkShowSendTo
            // 
            this.checkShowSendTo.AutoSize = true;
            this.checkShowSendTo.Checked = global::FlashEncrypter.Properties.Settings.Default.ShowSendTo;
            this.checkShowSendTo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkShowSendTo.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "ShowSendTo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkShowSendTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkShowSendTo.Location = new System.Drawing.Point(19, 302);
            this.checkShowSendTo.Name = "checkShowSendTo";
            this.checkShowSendTo.Size = new System.Drawing.Size(426, 17);
            this.checkShowSendTo.TabIndex = 10;
            this.checkShowSendTo.Text = "Display \"Send to secure flash\" item in Windows Explorer context menu";
            this.checkShowSendTo.UseVisualStyleBackColor = true;
            this.checkShowSendTo.CheckedChanged += new System.EventHandler(this.checkShowSendTo_CheckedChanged);
            // 
            // buttonChangeImagePath
            // 
            this.buttonChangeImagePath.Location = new System.Drawing.Point(377, 87);
            this.buttonChangeImagePath.Name = "buttonChangeImagePath";
            this.buttonChangeImagePath.Size = new System.Drawing.Size(63, 23);
            this.buttonChangeImagePath.TabIndex = 9;
            this.buttonChangeImagePath.Text = "Change...";
            this.buttonChangeImagePath.UseVisualStyleBackColor = true;
            this.buttonChangeImagePath.Click += new System.EventHandler(this.buttonChangeImagePath_Click);
            // 
            // textBoxImagePath
            // 
            this.textBoxImagePath.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::FlashEncrypter.Properties.Settings.Default, "ImagePath", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxImagePath.Location = new System.Drawing.Point(8, 89);
            this.textBoxImagePath.Name = "textBoxImagePath";
            this.textBoxImagePath.ReadOnly = true;
            this.textBoxImagePath.Size = new System.Drawing.Size(366, 20);
            this.textBoxImagePath.TabIndex = 8;
            this.textBoxImagePath.Text = global::FlashEncrypter.Properties.Settings.Default.ImagePath;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(287, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "My location of flash drive images (valid only for current user)";
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label6.Location = new System.Drawing.Point(16, 139);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(415, 49);
            this.label6.TabIndex = 6;
            this.label6.Text = resources.GetString("label6.Text");
            // 
            // checkKeepImage
            // 
            this.checkKeepImage.AutoSize = true;
            this.checkKeepImage.Checked = global::FlashEncrypter.Properties.Settings.Default.KeepImage;
            this.checkKeepImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkKeepImage.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "KeepImage", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkKeepImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkKeepImage.Location = new System.Drawing.Point(7, 120);
            this.checkKeepImage.Name = "checkKeepImage";
            this.checkKeepImage.Size = new System.Drawing.Size(281, 17);
            this.checkKeepImage.TabIndex = 5;
            this.checkKeepImage.Text = "Keep image of secured files on this computer";
            this.checkKeepImage.UseVisualStyleBackColor = true;
            this.checkKeepImage.CheckedChanged += new System.EventHandler(this.checkKeepImage_CheckedChanged);
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(347, 17);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(105, 13);
            this.labelUserName.TabIndex = 3;
            this.labelUserName.Text = "(username) - invisible";
            this.labelUserName.Visible = false;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label3.Location = new System.Drawing.Point(16, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(503, 32);
            this.label3.TabIndex = 2;
            this.label3.Text = "Check this box if Flash Securer should be started every time you log on. This is " +
    "neccessary if you want the encrypted data to be avalilable virtually as if they " +
    "were not encrypted.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(480, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Properties";
            this.label2.Visible = false;
            // 
            // checkAutoStart
            // 
            this.checkAutoStart.AutoSize = true;
            this.checkAutoStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkAutoStart.Location = new System.Drawing.Point(7, 14);
            this.checkAutoStart.Name = "checkAutoStart";
            this.checkAutoStart.Size = new System.Drawing.Size(383, 17);
            this.checkAutoStart.TabIndex = 0;
            this.checkAutoStart.Text = "Automatically start Flash Securer when I log on (recommended)";
            this.checkAutoStart.UseVisualStyleBackColor = true;
            this.checkAutoStart.Click += new System.EventHandler(this.checkAutoStart_Click);
            this.checkAutoStart.CheckedChanged += new System.EventHandler(this.checkAutoStart_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericUpDown1);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(151, 203);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(433, 100);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Delayed write to flash";
            this.groupBox1.Visible = false;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::FlashEncrypter.Properties.Settings.Default, "WriteToFlashDelay", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericUpDown1.Location = new System.Drawing.Point(133, 44);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(42, 20);
            this.numericUpDown1.TabIndex = 5;
            this.numericUpDown1.Value = global::FlashEncrypter.Properties.Settings.Default.WriteToFlashDelay;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(185, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(185, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "seconds of inactivity after last change";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = global::FlashEncrypter.Properties.Settings.Default.WriteToFlashRequest;
            this.radioButton3.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "WriteToFlashRequest", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButton3.Enabled = false;
            this.radioButton3.Location = new System.Drawing.Point(12, 73);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(378, 17);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Write changes only when I request or when disconnecting flash/logging off";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = global::FlashEncrypter.Properties.Settings.Default.WriteToFlashTimed;
            this.radioButton2.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "WriteToFlashTimed", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButton2.Enabled = false;
            this.radioButton2.Location = new System.Drawing.Point(12, 45);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(118, 17);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Write changes after";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = global::FlashEncrypter.Properties.Settings.Default.WriteToFlashNow;
            this.radioButton1.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FlashEncrypter.Properties.Settings.Default, "WriteToFlashNow", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new System.Drawing.Point(12, 20);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(230, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "Write changes in image to flash immediately";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // labelMain
            // 
            this.labelMain.AutoSize = true;
            this.labelMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelMain.Location = new System.Drawing.Point(11, 50);
            this.labelMain.Name = "labelMain";
            this.labelMain.Size = new System.Drawing.Size(123, 13);
            this.labelMain.TabIndex = 21;
            this.labelMain.Text = "Secure data transfer";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Select the folder where images of secured flash drives should be located";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "There are some files ready to be written to flash. Click this balloon to write t" +
    "hem now.";
            this.notifyIcon1.BalloonTipTitle = "Files ready to write to flash";
            this.notifyIcon1.ContextMenuStrip = this.contextMenuIcon;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Flash encrypter";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            this.notifyIcon1.BalloonTipShown += new System.EventHandler(this.notifyIcon1_BalloonTipShown);
            this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.notifyIcon1_BalloonTipClicked);
            // 
            // contextMenuIcon
            // 
            this.contextMenuIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuWrite,
            this.toolStripMenuProgram,
            this.synchronizeNowToolStripMenuItem,
            this.toolStripMenuAbout,
            this.toolStripMenuClose});
            this.contextMenuIcon.Name = "contextMenuIcon";
            this.contextMenuIcon.Size = new System.Drawing.Size(182, 114);
            // 
            // toolStripMenuWrite
            // 
            this.toolStripMenuWrite.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripMenuWrite.Name = "toolStripMenuWrite";
            this.toolStripMenuWrite.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuWrite.Text = "Eject the flash drive";
            this.toolStripMenuWrite.ToolTipText = "Attempts to eject the flash drive, write any pending changes if desired.";
            this.toolStripMenuWrite.Click += new System.EventHandler(this.toolStripMenuWrite_Click);
            // 
            // toolStripMenuProgram
            // 
            this.toolStripMenuProgram.Image = global::FlashEncrypter.Properties.Resources.usb_mem_stick;
            this.toolStripMenuProgram.Name = "toolStripMenuProgram";
            this.toolStripMenuProgram.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuProgram.Text = global::FlashEncrypter.Form1.mProgramName;
            this.toolStripMenuProgram.ToolTipText = "Opens the program";
            this.toolStripMenuProgram.Click += new System.EventHandler(this.toolStripMenuProgram_Click);
            // 
            // synchronizeNowToolStripMenuItem
            // 
            this.synchronizeNowToolStripMenuItem.Name = "synchronizeNowToolStripMenuItem";
            this.synchronizeNowToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.synchronizeNowToolStripMenuItem.Text = "Synchronize now";
            this.synchronizeNowToolStripMenuItem.Click += new System.EventHandler(this.synchronizeNowToolStripMenuItem_Click);
            // 
            // toolStripMenuAbout
            // 
            this.toolStripMenuAbout.Name = "toolStripMenuAbout";
            this.toolStripMenuAbout.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuAbout.Text = "About";
            this.toolStripMenuAbout.ToolTipText = "Displays information about the program, copyright etc.";
            this.toolStripMenuAbout.Visible = false;
            this.toolStripMenuAbout.Click += new System.EventHandler(this.toolStripMenuAbout_Click);
            // 
            // toolStripMenuClose
            // 
            this.toolStripMenuClose.Name = "toolStripMenuClose";
            this.toolStripMenuClose.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuClose.Text = "Close";
            this.toolStripMenuClose.ToolTipText = "Closes the program. Flash drives will no longer be monitored for insertion/remova" +
                "l.";
            this.toolStripMenuClose.Click += new System.EventHandler(this.toolStripMenuClose_Click);
            // 
            // panelFlashes
            // 
            this.panelFlashes.BackColor = System.Drawing.Color.LightBlue;
            this.panelFlashes.Controls.Add(this.panelDrivesInfo);
            this.panelFlashes.Controls.Add(this.panelDrivesTasks);
            this.panelFlashes.Location = new System.Drawing.Point(197, 66);
            this.panelFlashes.Name = "panelFlashes";
            this.panelFlashes.Size = new System.Drawing.Size(354, 259);
            this.panelFlashes.TabIndex = 24;
            // 
            // panelDrivesInfo
            // 
            this.panelDrivesInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelDrivesInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDrivesInfo.Controls.Add(this.DrivesPasswordlabel);
            this.panelDrivesInfo.Controls.Add(this.label14);
            this.panelDrivesInfo.Controls.Add(this.DrivesSizelabel);
            this.panelDrivesInfo.Controls.Add(this.label18);
            this.panelDrivesInfo.Controls.Add(this.DrivesPathlabel);
            this.panelDrivesInfo.Controls.Add(this.label16);
            this.panelDrivesInfo.Controls.Add(this.DrivesInfolabel);
            this.panelDrivesInfo.Controls.Add(this.label13);
            this.panelDrivesInfo.Location = new System.Drawing.Point(5, 4);
            this.panelDrivesInfo.Name = "panelDrivesInfo";
            this.panelDrivesInfo.Size = new System.Drawing.Size(164, 244);
            this.panelDrivesInfo.TabIndex = 1;
            // 
            // DrivesPasswordlabel
            // 
            this.DrivesPasswordlabel.AutoSize = true;
            this.DrivesPasswordlabel.Location = new System.Drawing.Point(10, 174);
            this.DrivesPasswordlabel.Name = "DrivesPasswordlabel";
            this.DrivesPasswordlabel.Size = new System.Drawing.Size(13, 13);
            this.DrivesPasswordlabel.TabIndex = 7;
            this.DrivesPasswordlabel.Text = "()";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.SteelBlue;
            this.label14.Location = new System.Drawing.Point(7, 147);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(79, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "Password used";
            // 
            // DrivesSizelabel
            // 
            this.DrivesSizelabel.AutoSize = true;
            this.DrivesSizelabel.Location = new System.Drawing.Point(39, 111);
            this.DrivesSizelabel.Name = "DrivesSizelabel";
            this.DrivesSizelabel.Size = new System.Drawing.Size(31, 13);
            this.DrivesSizelabel.TabIndex = 5;
            this.DrivesSizelabel.Text = "(size)";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(7, 111);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(30, 13);
            this.label18.TabIndex = 4;
            this.label18.Text = "Size:";
            // 
            // DrivesPathlabel
            // 
            this.DrivesPathlabel.AutoEllipsis = true;
            this.DrivesPathlabel.Location = new System.Drawing.Point(7, 84);
            this.DrivesPathlabel.Name = "DrivesPathlabel";
            this.DrivesPathlabel.Size = new System.Drawing.Size(148, 17);
            this.DrivesPathlabel.TabIndex = 3;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.SteelBlue;
            this.label16.Location = new System.Drawing.Point(7, 65);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(76, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "Image location";
            // 
            // DrivesInfolabel
            // 
            this.DrivesInfolabel.AutoSize = true;
            this.DrivesInfolabel.Location = new System.Drawing.Point(5, 28);
            this.DrivesInfolabel.Name = "DrivesInfolabel";
            this.DrivesInfolabel.Size = new System.Drawing.Size(0, 13);
            this.DrivesInfolabel.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.SteelBlue;
            this.label13.Location = new System.Drawing.Point(5, 10);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(61, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Flash name";
            // 
            // panelDrivesTasks
            // 
            this.panelDrivesTasks.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelDrivesTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDrivesTasks.Controls.Add(this.linkLabelImageReadOnly);
            this.panelDrivesTasks.Controls.Add(this.DrivesRemoveSecuritylinkLabel);
            this.panelDrivesTasks.Controls.Add(this.OpenImagelinkLabel);
            this.panelDrivesTasks.Controls.Add(this.CopyPortablelinkLabel);
            this.panelDrivesTasks.Controls.Add(this.DeleteImagelinkLabel);
            this.panelDrivesTasks.Location = new System.Drawing.Point(180, 4);
            this.panelDrivesTasks.Name = "panelDrivesTasks";
            this.panelDrivesTasks.Size = new System.Drawing.Size(163, 244);
            this.panelDrivesTasks.TabIndex = 0;
            // 
            // linkLabelImageReadOnly
            // 
            this.linkLabelImageReadOnly.AutoSize = true;
            this.linkLabelImageReadOnly.Location = new System.Drawing.Point(13, 147);
            this.linkLabelImageReadOnly.Name = "linkLabelImageReadOnly";
            this.linkLabelImageReadOnly.Size = new System.Drawing.Size(143, 13);
            this.linkLabelImageReadOnly.TabIndex = 4;
            this.linkLabelImageReadOnly.TabStop = true;
            this.linkLabelImageReadOnly.Text = "Toggle image read only attrib";
            this.linkLabelImageReadOnly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelImageReadOnly_LinkClicked);
            // 
            // DrivesRemoveSecuritylinkLabel
            // 
            this.DrivesRemoveSecuritylinkLabel.AutoSize = true;
            this.DrivesRemoveSecuritylinkLabel.Location = new System.Drawing.Point(13, 81);
            this.DrivesRemoveSecuritylinkLabel.Name = "DrivesRemoveSecuritylinkLabel";
            this.DrivesRemoveSecuritylinkLabel.Size = new System.Drawing.Size(86, 13);
            this.DrivesRemoveSecuritylinkLabel.TabIndex = 3;
            this.DrivesRemoveSecuritylinkLabel.TabStop = true;
            this.DrivesRemoveSecuritylinkLabel.Text = "Remove security";
            this.DrivesRemoveSecuritylinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DrivesRemoveSecuritylinkLabel_LinkClicked);
            // 
            // OpenImagelinkLabel
            // 
            this.OpenImagelinkLabel.AutoSize = true;
            this.OpenImagelinkLabel.Location = new System.Drawing.Point(13, 51);
            this.OpenImagelinkLabel.Name = "OpenImagelinkLabel";
            this.OpenImagelinkLabel.Size = new System.Drawing.Size(64, 13);
            this.OpenImagelinkLabel.TabIndex = 2;
            this.OpenImagelinkLabel.TabStop = true;
            this.OpenImagelinkLabel.Text = "Open image";
            this.OpenImagelinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OpenImagelinkLabel_LinkClicked);
            // 
            // CopyPortablelinkLabel
            // 
            this.CopyPortablelinkLabel.AutoSize = true;
            this.CopyPortablelinkLabel.Location = new System.Drawing.Point(12, 116);
            this.CopyPortablelinkLabel.Name = "CopyPortablelinkLabel";
            this.CopyPortablelinkLabel.Size = new System.Drawing.Size(110, 13);
            this.CopyPortablelinkLabel.TabIndex = 1;
            this.CopyPortablelinkLabel.TabStop = true;
            this.CopyPortablelinkLabel.Text = "Copy Portable to flash";
            this.CopyPortablelinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CopyPortablelinkLabel_LinkClicked);
            // 
            // DeleteImagelinkLabel
            // 
            this.DeleteImagelinkLabel.AutoSize = true;
            this.DeleteImagelinkLabel.Location = new System.Drawing.Point(13, 18);
            this.DeleteImagelinkLabel.Name = "DeleteImagelinkLabel";
            this.DeleteImagelinkLabel.Size = new System.Drawing.Size(62, 13);
            this.DeleteImagelinkLabel.TabIndex = 0;
            this.DeleteImagelinkLabel.TabStop = true;
            this.DeleteImagelinkLabel.Text = "Clear image";
            this.DeleteImagelinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DeleteImagelinkLabel_LinkClicked);
            // 
            // InfoTextgroupBox
            // 
            this.InfoTextgroupBox.BackColor = System.Drawing.Color.Lavender;
            this.InfoTextgroupBox.Controls.Add(this.InfoTextlabel);
            this.InfoTextgroupBox.Location = new System.Drawing.Point(11, 334);
            this.InfoTextgroupBox.Name = "InfoTextgroupBox";
            this.InfoTextgroupBox.Size = new System.Drawing.Size(540, 122);
            this.InfoTextgroupBox.TabIndex = 6;
            this.InfoTextgroupBox.TabStop = false;
            this.InfoTextgroupBox.Text = "(info)";
            // 
            // InfoTextlabel
            // 
            this.InfoTextlabel.Location = new System.Drawing.Point(9, 20);
            this.InfoTextlabel.Name = "InfoTextlabel";
            this.InfoTextlabel.Size = new System.Drawing.Size(520, 81);
            this.InfoTextlabel.TabIndex = 0;
            this.InfoTextlabel.Text = "information...";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "flash_securer.chm";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.ClientSize = new System.Drawing.Size(674, 484);
            this.Controls.Add(this.panelSettings);
            this.Controls.Add(this.panelHome);
            this.Controls.Add(this.panelFlashes);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.InfoTextgroupBox);
            this.Controls.Add(this.labelMain);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelTasks);
            this.Controls.Add(this.buttonLoadPassword);
            this.Controls.Add(this.buttonSavePassword);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonWriteChg);
            this.Controls.Add(this.buttonFromFlash);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelKeysTasks);
            this.Controls.Add(this.panelKeysInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Flash drive security";
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelKeysTasks.ResumeLayout(false);
            this.panelKeysTasks.PerformLayout();
            this.panelKeysInfo.ResumeLayout(false);
            this.panelKeysInfo.PerformLayout();
            this.panelHome.ResumeLayout(false);
            this.panelHome.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EjectpictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExploreImagepictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatuspictureBox)).EndInit();
            this.panelSettings.ResumeLayout(false);
            this.panelSettings.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.contextMenuIcon.ResumeLayout(false);
            this.panelFlashes.ResumeLayout(false);
            this.panelDrivesInfo.ResumeLayout(false);
            this.panelDrivesInfo.PerformLayout();
            this.panelDrivesTasks.ResumeLayout(false);
            this.panelDrivesTasks.PerformLayout();
            this.InfoTextgroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

namespace PingAssist
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PingAssist.MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelNagScreen = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.linkLblStart = new System.Windows.Forms.LinkLabel();
            this.linkLblRegistration = new System.Windows.Forms.LinkLabel();
            this.linkLblBuy = new System.Windows.Forms.LinkLabel();
            this.labelNag = new System.Windows.Forms.Label();
            this.pictureNag = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new PingAssist.TreeViewGroup();
            this.cntTrv = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cntTrvAddGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.cntTrvEditGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.cntTrvDeleteGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cntTrvCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cntTrvExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListTreeViewStatus = new System.Windows.Forms.ImageList(this.components);
            this.listViewHost1 = new PingAssist.ListViewHost();
            this.columnHost = new System.Windows.Forms.ColumnHeader(((int)(resources.GetObject("listViewHost1.Columns"))));
            this.columnIp = new System.Windows.Forms.ColumnHeader();
            this.columnTimeAnswer = new System.Windows.Forms.ColumnHeader();
            this.columnMinTimeAnswer = new System.Windows.Forms.ColumnHeader();
            this.columnAvTimeAnswer = new System.Windows.Forms.ColumnHeader();
            this.columnMaxTimeAnswer = new System.Windows.Forms.ColumnHeader();
            this.columnLoss = new System.Windows.Forms.ColumnHeader();
            this.columnDuration = new System.Windows.Forms.ColumnHeader();
            this.cntLvh = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cntLvhScanerAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhAddHost = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhEditHost = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhDeleteHost = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cntLvhSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhCutHost = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhCopyHost = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhPasteHost = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cntLvhChangeAlarmNotifications = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhChangePingOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhChangeLogStatisticsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cntLvhAlarmLog = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhPingLog = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhPingStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cntLvhTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhExternalCommands = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhExternalCommandsPing = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhExternalCommandsTracert = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhExternalCommandsNslookup = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhExternalCommandsTelnet = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhExternalCommandsNetsend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.cntLvhExport = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvhPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.listVieweEvent = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cntLvEvent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cntLvEventClearLog = new System.Windows.Forms.ToolStripMenuItem();
            this.cntLvEventCopyLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.languages = new System.Windows.Forms.ToolStripSplitButton();
            this.enUSlanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.itITlanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.ruRUlanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.ptPTlanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.deDElanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.csCZlanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.zhCHSlanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.zhCHTlanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.ribbon1 = new System.Windows.Forms.Ribbon();
            this.ribbonOrbMenuStart = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonOrbMenuStop = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonSeparator2 = new System.Windows.Forms.RibbonSeparator();
            this.ribbonOrbMenuSettings = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonSeparator6 = new System.Windows.Forms.RibbonSeparator();
            this.ribbonOrbMenuExit = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonTab1 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel4 = new System.Windows.Forms.RibbonPanel();
            this.btnStart = new System.Windows.Forms.RibbonButton();
            this.btnStop = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel6 = new System.Windows.Forms.RibbonPanel();
            this.btnGroups = new System.Windows.Forms.RibbonButton();
            this.btnViewEventLog = new System.Windows.Forms.RibbonButton();
            this.btnViewHostList = new System.Windows.Forms.RibbonButton();
            this.btnViewHostListNormal = new System.Windows.Forms.RibbonButton();
            this.btnViewHostListGraphical = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel13 = new System.Windows.Forms.RibbonPanel();
            this.btnOpenAlarmLog1 = new System.Windows.Forms.RibbonButton();
            this.btnOpenPingLog1 = new System.Windows.Forms.RibbonButton();
            this.btnOpenPingStatistics1 = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel7 = new System.Windows.Forms.RibbonPanel();
            this.btnSoundNotifications = new System.Windows.Forms.RibbonButton();
            this.btnTrayNotifications = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel8 = new System.Windows.Forms.RibbonPanel();
            this.btnEmailNotifications = new System.Windows.Forms.RibbonButton();
            this.btnNetNotifications = new System.Windows.Forms.RibbonButton();
            this.btnSmsNotifications = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel9 = new System.Windows.Forms.RibbonPanel();
            this.txtUser = new System.Windows.Forms.RibbonComboBox();
            this.txtPassword = new System.Windows.Forms.RibbonTextBox();
            this.btnLogin = new System.Windows.Forms.RibbonButton();
            this.ribbonButton13 = new System.Windows.Forms.RibbonButton();
            this.btnUsers = new System.Windows.Forms.RibbonButton();
            this.ribbonTab2 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel1 = new System.Windows.Forms.RibbonPanel();
            this.btnAddGroup = new System.Windows.Forms.RibbonButton();
            this.btnEditGroup = new System.Windows.Forms.RibbonButton();
            this.btnDeleteGroup = new System.Windows.Forms.RibbonButton();
            this.btnCollapseGroup = new System.Windows.Forms.RibbonButton();
            this.btnExpandGroup = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel2 = new System.Windows.Forms.RibbonPanel();
            this.btnAddHost = new System.Windows.Forms.RibbonButton();
            this.btnEditHost = new System.Windows.Forms.RibbonButton();
            this.btnDeleteHost = new System.Windows.Forms.RibbonButton();
            this.btnSelectAll = new System.Windows.Forms.RibbonButton();
            this.btnCutHost = new System.Windows.Forms.RibbonButton();
            this.btnCopyHost = new System.Windows.Forms.RibbonButton();
            this.btnPasteHost = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel3 = new System.Windows.Forms.RibbonPanel();
            this.btnGroups1 = new System.Windows.Forms.RibbonButton();
            this.btnViewEventLog1 = new System.Windows.Forms.RibbonButton();
            this.btnViewHostList1 = new System.Windows.Forms.RibbonButton();
            this.btnViewHostListNormal1 = new System.Windows.Forms.RibbonButton();
            this.btnViewHostListGraphical1 = new System.Windows.Forms.RibbonButton();
            this.ribbonTab3 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel10 = new System.Windows.Forms.RibbonPanel();
            this.btnAllSettings = new System.Windows.Forms.RibbonButton();
            this.btnMonitorSettings = new System.Windows.Forms.RibbonButton();
            this.btnServiceSettings = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel12 = new System.Windows.Forms.RibbonPanel();
            this.btnServiceSettingsEml = new System.Windows.Forms.RibbonButton();
            this.btnServiceSettingsNet = new System.Windows.Forms.RibbonButton();
            this.btnServiceSettingsSms = new System.Windows.Forms.RibbonButton();
            this.btnServiceSettingsTasks = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel5 = new System.Windows.Forms.RibbonPanel();
            this.btnLanguages = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_en_US = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_it_IT = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_ru_RU = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_pt_PT = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_de_DE = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_cs_CZ = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_zh_CHS = new System.Windows.Forms.RibbonButton();
            this.btnLanguage_zh_CHT = new System.Windows.Forms.RibbonButton();
            this.ribbonTab4 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel11 = new System.Windows.Forms.RibbonPanel();
            this.btnOpenAlarmLog = new System.Windows.Forms.RibbonButton();
            this.btnClearAlarmLog = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator3 = new System.Windows.Forms.RibbonSeparator();
            this.btnClearAllAlarmLog = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel14 = new System.Windows.Forms.RibbonPanel();
            this.btnOpenPingLog = new System.Windows.Forms.RibbonButton();
            this.btnClearPingLog = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator4 = new System.Windows.Forms.RibbonSeparator();
            this.btnClearAllPingLog = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel18 = new System.Windows.Forms.RibbonPanel();
            this.btnOpenPingStatistics = new System.Windows.Forms.RibbonButton();
            this.btnClearPingStatistics = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator5 = new System.Windows.Forms.RibbonSeparator();
            this.btnClearAllPingStatistics = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel15 = new System.Windows.Forms.RibbonPanel();
            this.btnClearEventLog = new System.Windows.Forms.RibbonButton();
            this.ribbonTab5 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel16 = new System.Windows.Forms.RibbonPanel();
            this.btnGstart = new System.Windows.Forms.RibbonButton();
            this.btnContents = new System.Windows.Forms.RibbonButton();
            this.ribbonButton16 = new System.Windows.Forms.RibbonButton();
            this.btnHomePage = new System.Windows.Forms.RibbonButton();
            this.btnBugReport = new System.Windows.Forms.RibbonButton();
            this.btnAbout = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel17 = new System.Windows.Forms.RibbonPanel();
            this.btnBuy = new System.Windows.Forms.RibbonButton();
            this.btnKey = new System.Windows.Forms.RibbonButton();
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.ribbonSeparator1 = new System.Windows.Forms.RibbonSeparator();
            this.tmrUpdateResults = new System.Windows.Forms.Timer(this.components);
            this.bkgUpdateResults = new System.ComponentModel.BackgroundWorker();
            this.bkgSound = new System.ComponentModel.BackgroundWorker();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trayContextMenuRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.trayContextMenuMinimize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.trayContextMenuStart = new System.Windows.Forms.ToolStripMenuItem();
            this.trayContextMenuStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.trayContextMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.trayContextMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnShowGroups = new System.Windows.Forms.RibbonButton();
            this.ribbonButton20 = new System.Windows.Forms.RibbonButton();
            this.ribbonButton2 = new System.Windows.Forms.RibbonButton();
            this.tmrRgn = new System.Windows.Forms.Timer(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ribbonButton3 = new System.Windows.Forms.RibbonButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelNagScreen.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureNag)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.cntTrv.SuspendLayout();
            this.cntLvh.SuspendLayout();
            this.cntLvEvent.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.trayContextMenu.SuspendLayout();
            this.SuspendLayout();
            // splitContainer1
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.panelNagScreen);
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.helpProvider1.SetShowHelp(this.splitContainer1.Panel1, ((bool)(resources.GetObject("splitContainer1.Panel1.ShowHelp"))));
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            // splitContainer1.Panel2
            this.splitContainer1.Panel2.Controls.Add(this.listVieweEvent);
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip1);
            this.helpProvider1.SetShowHelp(this.splitContainer1.Panel2, ((bool)(resources.GetObject("splitContainer1.Panel2.ShowHelp"))));
            this.helpProvider1.SetShowHelp(this.splitContainer1, ((bool)(resources.GetObject("splitContainer1.ShowHelp"))));
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // panelNagScreen
            this.panelNagScreen.BackColor = System.Drawing.Color.White;
            this.panelNagScreen.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panelNagScreen, "panelNagScreen");
            this.panelNagScreen.Name = "panelNagScreen";
            this.helpProvider1.SetShowHelp(this.panelNagScreen, ((bool)(resources.GetObject("panelNagScreen.ShowHelp"))));
            // groupBox1
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.linkLblStart);
            this.groupBox1.Controls.Add(this.linkLblRegistration);
            this.groupBox1.Controls.Add(this.linkLblBuy);
            this.groupBox1.Controls.Add(this.labelNag);
            this.groupBox1.Controls.Add(this.pictureNag);
            this.groupBox1.Name = "groupBox1";
            this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // linkLblStart
            resources.ApplyResources(this.linkLblStart, "linkLblStart");
            this.linkLblStart.Name = "linkLblStart";
            this.helpProvider1.SetShowHelp(this.linkLblStart, ((bool)(resources.GetObject("linkLblStart.ShowHelp"))));
            this.linkLblStart.TabStop = true;
            this.linkLblStart.Click += new System.EventHandler(this.linkLblStart_Click);
            // linkLblRegistration
            resources.ApplyResources(this.linkLblRegistration, "linkLblRegistration");
            this.linkLblRegistration.Name = "linkLblRegistration";
            this.helpProvider1.SetShowHelp(this.linkLblRegistration, ((bool)(resources.GetObject("linkLblRegistration.ShowHelp"))));
            this.linkLblRegistration.TabStop = true;
            this.linkLblRegistration.Click += new System.EventHandler(this.btnKey_Click);
            // linkLblBuy
            resources.ApplyResources(this.linkLblBuy, "linkLblBuy");
            this.linkLblBuy.Name = "linkLblBuy";
            this.helpProvider1.SetShowHelp(this.linkLblBuy, ((bool)(resources.GetObject("linkLblBuy.ShowHelp"))));
            this.linkLblBuy.TabStop = true;
            this.linkLblBuy.Click += new System.EventHandler(this.btnBuy_Click);
            // labelNag
            resources.ApplyResources(this.labelNag, "labelNag");
            this.labelNag.Name = "labelNag";
            this.helpProvider1.SetShowHelp(this.labelNag, ((bool)(resources.GetObject("labelNag.ShowHelp"))));
            this.labelNag.Click += new System.EventHandler(this.labelNag_Click);
            // pictureNag
            this.pictureNag.Image = global::PingAssist.Properties.Resources.key32;
            resources.ApplyResources(this.pictureNag, "pictureNag");
            this.pictureNag.Name = "pictureNag";
            this.helpProvider1.SetShowHelp(this.pictureNag, ((bool)(resources.GetObject("pictureNag.ShowHelp"))));
            this.pictureNag.TabStop = false;
            // splitContainer2
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // splitContainer2.Panel1
            this.splitContainer2.Panel1.Controls.Add(this.treeView1);
            this.helpProvider1.SetShowHelp(this.splitContainer2.Panel1, ((bool)(resources.GetObject("splitContainer2.Panel1.ShowHelp"))));
            // splitContainer2.Panel2
            this.splitContainer2.Panel2.Controls.Add(this.listViewHost1);
            this.helpProvider1.SetShowHelp(this.splitContainer2.Panel2, ((bool)(resources.GetObject("splitContainer2.Panel2.ShowHelp"))));
            this.helpProvider1.SetShowHelp(this.splitContainer2, ((bool)(resources.GetObject("splitContainer2.ShowHelp"))));
            this.splitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer2_SplitterMoved);
            // treeView1
            this.treeView1.AllowDrop = true;
            this.treeView1.CheckBoxes = true;
            this.treeView1.ContextMenuStrip = this.cntTrv;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.imageListTreeViewStatus;
            this.treeView1.Name = "treeView1";
            this.helpProvider1.SetShowHelp(this.treeView1, ((bool)(resources.GetObject("treeView1.ShowHelp"))));
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCollapse);
            this.treeView1.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.treeView1_GiveFeedback);
            this.treeView1.DragLeave += new System.EventHandler(this.treeView1_DragLeave);
            this.treeView1.DoubleClick += new System.EventHandler(this.btnEditGroup_Click);
            this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyUp);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterExpand);
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
            // cntTrv
            resources.ApplyResources(this.cntTrv, "cntTrv");
            this.cntTrv.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntTrvAddGroup,
            this.cntTrvEditGroup,
            this.cntTrvDeleteGroup,
            this.toolStripSeparator5,
            this.cntTrvCollapseAll,
            this.cntTrvExpandAll});
            this.cntTrv.Name = "cntTrv";
            this.helpProvider1.SetShowHelp(this.cntTrv, ((bool)(resources.GetObject("cntTrv.ShowHelp"))));
            // cntTrvAddGroup
            this.cntTrvAddGroup.Name = "cntTrvAddGroup";
            resources.ApplyResources(this.cntTrvAddGroup, "cntTrvAddGroup");
            this.cntTrvAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // cntTrvEditGroup
            this.cntTrvEditGroup.Name = "cntTrvEditGroup";
            resources.ApplyResources(this.cntTrvEditGroup, "cntTrvEditGroup");
            this.cntTrvEditGroup.Click += new System.EventHandler(this.btnEditGroup_Click);
            // cntTrvDeleteGroup
            this.cntTrvDeleteGroup.Name = "cntTrvDeleteGroup";
            resources.ApplyResources(this.cntTrvDeleteGroup, "cntTrvDeleteGroup");
            this.cntTrvDeleteGroup.Click += new System.EventHandler(this.btnDeleteGroup_Click);
            // toolStripSeparator5
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // cntTrvCollapseAll
            this.cntTrvCollapseAll.Name = "cntTrvCollapseAll";
            resources.ApplyResources(this.cntTrvCollapseAll, "cntTrvCollapseAll");
            this.cntTrvCollapseAll.Click += new System.EventHandler(this.btnCollapseGroup_Click);
            // cntTrvExpandAll
            this.cntTrvExpandAll.Name = "cntTrvExpandAll";
            resources.ApplyResources(this.cntTrvExpandAll, "cntTrvExpandAll");
            this.cntTrvExpandAll.Click += new System.EventHandler(this.btnExpandGroup_Click);
            // imageListTreeViewStatus
            this.imageListTreeViewStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeViewStatus.ImageStream")));
            this.imageListTreeViewStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTreeViewStatus.Images.SetKeyName(0, "groupstatus1.ico");
            this.imageListTreeViewStatus.Images.SetKeyName(1, "groupstatus2.ico");
            // listViewHost1
            this.listViewHost1.AllowDrop = true;
            this.listViewHost1.CheckBoxes = true;
            this.listViewHost1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHost,
            this.columnIp,
            this.columnTimeAnswer,
            this.columnMinTimeAnswer,
            this.columnAvTimeAnswer,
            this.columnMaxTimeAnswer,
            this.columnLoss,
            this.columnDuration});
            this.listViewHost1.ContextMenuStrip = this.cntLvh;
            resources.ApplyResources(this.listViewHost1, "listViewHost1");
            this.listViewHost1.FullRowSelect = true;
            this.listViewHost1.HideSelection = false;
            this.listViewHost1.Name = "listViewHost1";
            this.listViewHost1.ShowGroups = false;
            this.helpProvider1.SetShowHelp(this.listViewHost1, ((bool)(resources.GetObject("listViewHost1.ShowHelp"))));
            this.listViewHost1.SmallImageList = this.imageList1;
            this.listViewHost1.UseCompatibleStateImageBehavior = false;
            this.listViewHost1.View = System.Windows.Forms.View.Details;
            this.listViewHost1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewHost1_ItemChecked);
            this.listViewHost1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewHost1_MouseClick);
            this.listViewHost1.DoubleClick += new System.EventHandler(this.btnEditHost_Click);
            this.listViewHost1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewHost1_ItemCheck);
            this.listViewHost1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewHost1_MouseUp);
            this.listViewHost1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewHost1_ColumnClick);
            this.listViewHost1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewHost1_KeyUp);
            this.listViewHost1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewHost1_ItemDrag);
            // columnHost
            resources.ApplyResources(this.columnHost, "columnHost");
            // columnIp
            resources.ApplyResources(this.columnIp, "columnIp");
            // columnTimeAnswer
            resources.ApplyResources(this.columnTimeAnswer, "columnTimeAnswer");
            // columnMinTimeAnswer
            resources.ApplyResources(this.columnMinTimeAnswer, "columnMinTimeAnswer");
            // columnAvTimeAnswer
            resources.ApplyResources(this.columnAvTimeAnswer, "columnAvTimeAnswer");
            // columnMaxTimeAnswer
            resources.ApplyResources(this.columnMaxTimeAnswer, "columnMaxTimeAnswer");
            // columnLoss
            resources.ApplyResources(this.columnLoss, "columnLoss");
            // columnDuration
            resources.ApplyResources(this.columnDuration, "columnDuration");
            // cntLvh
            resources.ApplyResources(this.cntLvh, "cntLvh");
            this.cntLvh.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntLvhScanerAdd,
            this.cntLvhAddHost,
            this.cntLvhEditHost,
            this.cntLvhDeleteHost,
            this.toolStripSeparator1,
            this.cntLvhSelectAll,
            this.cntLvhCutHost,
            this.cntLvhCopyHost,
            this.cntLvhPasteHost,
            this.toolStripSeparator2,
            this.cntLvhChangeAlarmNotifications,
            this.cntLvhChangePingOptions,
            this.cntLvhChangeLogStatisticsOptions,
            this.toolStripSeparator3,
            this.cntLvhAlarmLog,
            this.cntLvhPingLog,
            this.cntLvhPingStatistics,
            this.toolStripSeparator4,
            this.cntLvhTrace,
            this.cntLvhExternalCommands,
            this.toolStripSeparator9,
            this.cntLvhExport,
            this.cntLvhPrint});
            this.cntLvh.Name = "cntLvh";
            this.helpProvider1.SetShowHelp(this.cntLvh, ((bool)(resources.GetObject("cntLvh.ShowHelp"))));
            this.cntLvh.Opening += new System.ComponentModel.CancelEventHandler(this.cntLvh_Opening);
            // cntLvhScanerAdd
            this.cntLvhScanerAdd.Name = "cntLvhScanerAdd";
            resources.ApplyResources(this.cntLvhScanerAdd, "cntLvhScanerAdd");
            this.cntLvhScanerAdd.Click += new System.EventHandler(this.cntLvhScanerAdd_Click);
            // cntLvhAddHost
            this.cntLvhAddHost.Name = "cntLvhAddHost";
            resources.ApplyResources(this.cntLvhAddHost, "cntLvhAddHost");
            this.cntLvhAddHost.Click += new System.EventHandler(this.btnAddHost_Click);
            // cntLvhEditHost
            resources.ApplyResources(this.cntLvhEditHost, "cntLvhEditHost");
            this.cntLvhEditHost.Name = "cntLvhEditHost";
            this.cntLvhEditHost.Click += new System.EventHandler(this.btnEditHost_Click);
            // cntLvhDeleteHost
            resources.ApplyResources(this.cntLvhDeleteHost, "cntLvhDeleteHost");
            this.cntLvhDeleteHost.Name = "cntLvhDeleteHost";
            this.cntLvhDeleteHost.Click += new System.EventHandler(this.btnDeleteHost_Click);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // cntLvhSelectAll
            resources.ApplyResources(this.cntLvhSelectAll, "cntLvhSelectAll");
            this.cntLvhSelectAll.Name = "cntLvhSelectAll";
            this.cntLvhSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // cntLvhCutHost
            resources.ApplyResources(this.cntLvhCutHost, "cntLvhCutHost");
            this.cntLvhCutHost.Name = "cntLvhCutHost";
            this.cntLvhCutHost.Click += new System.EventHandler(this.btnCutHost_Click);
            // cntLvhCopyHost
            resources.ApplyResources(this.cntLvhCopyHost, "cntLvhCopyHost");
            this.cntLvhCopyHost.Name = "cntLvhCopyHost";
            this.cntLvhCopyHost.Click += new System.EventHandler(this.btnCopyHost_Click);
            // cntLvhPasteHost
            resources.ApplyResources(this.cntLvhPasteHost, "cntLvhPasteHost");
            this.cntLvhPasteHost.Name = "cntLvhPasteHost";
            this.cntLvhPasteHost.Click += new System.EventHandler(this.btnPasteHost_Click);
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // cntLvhChangeAlarmNotifications
            resources.ApplyResources(this.cntLvhChangeAlarmNotifications, "cntLvhChangeAlarmNotifications");
            this.cntLvhChangeAlarmNotifications.Name = "cntLvhChangeAlarmNotifications";
            this.cntLvhChangeAlarmNotifications.Click += new System.EventHandler(this.cntLvhChangeAlarmNotifications_Click);
            // cntLvhChangePingOptions
            resources.ApplyResources(this.cntLvhChangePingOptions, "cntLvhChangePingOptions");
            this.cntLvhChangePingOptions.Name = "cntLvhChangePingOptions";
            this.cntLvhChangePingOptions.Click += new System.EventHandler(this.cntLvhChangePingOptions_Click);
            // cntLvhChangeLogStatisticsOptions
            resources.ApplyResources(this.cntLvhChangeLogStatisticsOptions, "cntLvhChangeLogStatisticsOptions");
            this.cntLvhChangeLogStatisticsOptions.Name = "cntLvhChangeLogStatisticsOptions";
            this.cntLvhChangeLogStatisticsOptions.Click += new System.EventHandler(this.cntLvhChangeLogStatisticsOptions_Click);
            // toolStripSeparator3
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // cntLvhAlarmLog
            resources.ApplyResources(this.cntLvhAlarmLog, "cntLvhAlarmLog");
            this.cntLvhAlarmLog.Name = "cntLvhAlarmLog";
            this.cntLvhAlarmLog.Click += new System.EventHandler(this.btnAlarmLogShow1_Click);
            // cntLvhPingLog
            resources.ApplyResources(this.cntLvhPingLog, "cntLvhPingLog");
            this.cntLvhPingLog.Name = "cntLvhPingLog";
            this.cntLvhPingLog.Click += new System.EventHandler(this.btnPingLogShow1_Click);
            // cntLvhPingStatistics
            resources.ApplyResources(this.cntLvhPingStatistics, "cntLvhPingStatistics");
            this.cntLvhPingStatistics.Name = "cntLvhPingStatistics";
            this.cntLvhPingStatistics.Click += new System.EventHandler(this.btnPingStatisticsShow1_Click);
            // toolStripSeparator4
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // cntLvhTrace
            resources.ApplyResources(this.cntLvhTrace, "cntLvhTrace");
            this.cntLvhTrace.Name = "cntLvhTrace";
            this.cntLvhTrace.Click += new System.EventHandler(this.traceStripMenuItem_Click);
            // cntLvhExternalCommands
            this.cntLvhExternalCommands.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntLvhExternalCommandsPing,
            this.cntLvhExternalCommandsTracert,
            this.cntLvhExternalCommandsNslookup,
            this.cntLvhExternalCommandsTelnet,
            this.cntLvhExternalCommandsNetsend});
            resources.ApplyResources(this.cntLvhExternalCommands, "cntLvhExternalCommands");
            this.cntLvhExternalCommands.Name = "cntLvhExternalCommands";
            // cntLvhExternalCommandsPing
            this.cntLvhExternalCommandsPing.Name = "cntLvhExternalCommandsPing";
            resources.ApplyResources(this.cntLvhExternalCommandsPing, "cntLvhExternalCommandsPing");
            this.cntLvhExternalCommandsPing.Click += new System.EventHandler(this.cntLvhExternalCommandsPing_Click);
            // cntLvhExternalCommandsTracert
            this.cntLvhExternalCommandsTracert.Name = "cntLvhExternalCommandsTracert";
            resources.ApplyResources(this.cntLvhExternalCommandsTracert, "cntLvhExternalCommandsTracert");
            this.cntLvhExternalCommandsTracert.Click += new System.EventHandler(this.cntLvhExternalCommandsTracert_Click);
            // cntLvhExternalCommandsNslookup
            this.cntLvhExternalCommandsNslookup.Name = "cntLvhExternalCommandsNslookup";
            resources.ApplyResources(this.cntLvhExternalCommandsNslookup, "cntLvhExternalCommandsNslookup");
            this.cntLvhExternalCommandsNslookup.Click += new System.EventHandler(this.cntLvhExternalCommandsNslookup_Click);
            // cntLvhExternalCommandsTelnet
            this.cntLvhExternalCommandsTelnet.Name = "cntLvhExternalCommandsTelnet";
            resources.ApplyResources(this.cntLvhExternalCommandsTelnet, "cntLvhExternalCommandsTelnet");
            this.cntLvhExternalCommandsTelnet.Click += new System.EventHandler(this.cntLvhExternalCommandsTelnet_Click);
            // cntLvhExternalCommandsNetsend
            this.cntLvhExternalCommandsNetsend.Name = "cntLvhExternalCommandsNetsend";
            resources.ApplyResources(this.cntLvhExternalCommandsNetsend, "cntLvhExternalCommandsNetsend");
            this.cntLvhExternalCommandsNetsend.Click += new System.EventHandler(this.cntLvhExternalCommandsNetsend_Click);
            // toolStripSeparator9
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // cntLvhExport
            resources.ApplyResources(this.cntLvhExport, "cntLvhExport");
            this.cntLvhExport.Name = "cntLvhExport";
            this.cntLvhExport.Click += new System.EventHandler(this.cntLvhExport_Click);
            // cntLvhPrint
            this.cntLvhPrint.Name = "cntLvhPrint";
            resources.ApplyResources(this.cntLvhPrint, "cntLvhPrint");
            this.cntLvhPrint.Click += new System.EventHandler(this.cntLvhPrint_Click);
            // imageList1
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "SortEmpty.ico");
            this.imageList1.Images.SetKeyName(1, "SortUp.ico");
            this.imageList1.Images.SetKeyName(2, "SortDown.ico");
            this.imageList1.Images.SetKeyName(3, "sched_on.ico");
            this.imageList1.Images.SetKeyName(4, "sched_off.ico");
            // listVieweEvent
            this.listVieweEvent.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listVieweEvent.ContextMenuStrip = this.cntLvEvent;
            resources.ApplyResources(this.listVieweEvent, "listVieweEvent");
            this.listVieweEvent.FullRowSelect = true;
            this.listVieweEvent.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listVieweEvent.HideSelection = false;
            this.listVieweEvent.Name = "listVieweEvent";
            this.helpProvider1.SetShowHelp(this.listVieweEvent, ((bool)(resources.GetObject("listVieweEvent.ShowHelp"))));
            this.listVieweEvent.UseCompatibleStateImageBehavior = false;
            this.listVieweEvent.View = System.Windows.Forms.View.Details;
            this.listVieweEvent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewHost1_KeyUp);
            // columnHeader1
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // cntLvEvent
            this.cntLvEvent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntLvEventClearLog,
            this.cntLvEventCopyLog,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.cntLvEvent.Name = "cntLvEvent";
            this.helpProvider1.SetShowHelp(this.cntLvEvent, ((bool)(resources.GetObject("cntLvEvent.ShowHelp"))));
            resources.ApplyResources(this.cntLvEvent, "cntLvEvent");
            this.cntLvEvent.Opening += new System.ComponentModel.CancelEventHandler(this.cntLvEvent_Opening);
            // cntLvEventClearLog
            this.cntLvEventClearLog.Name = "cntLvEventClearLog";
            resources.ApplyResources(this.cntLvEventClearLog, "cntLvEventClearLog");
            this.cntLvEventClearLog.Click += new System.EventHandler(this.btnEventLogClear_Click);
            // cntLvEventCopyLog
            this.cntLvEventCopyLog.Name = "cntLvEventCopyLog";
            resources.ApplyResources(this.cntLvEventCopyLog, "cntLvEventCopyLog");
            this.cntLvEventCopyLog.Click += new System.EventHandler(this.CopyLog_Click);
            // toolStripMenuItem1
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // toolStripMenuItem2
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // statusStrip1
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.statusLabel1,
            this.statusLabel2,
            this.statusLabel3,
            this.statusLabel4,
            this.languages});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.helpProvider1.SetShowHelp(this.statusStrip1, ((bool)(resources.GetObject("statusStrip1.ShowHelp"))));
            this.statusStrip1.SizingGrip = false;
            // toolStripStatusLabel1
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // statusLabel1
            this.statusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.statusLabel1.Name = "statusLabel1";
            resources.ApplyResources(this.statusLabel1, "statusLabel1");
            // statusLabel2
            this.statusLabel2.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.statusLabel2.Name = "statusLabel2";
            resources.ApplyResources(this.statusLabel2, "statusLabel2");
            // statusLabel3
            this.statusLabel3.Name = "statusLabel3";
            resources.ApplyResources(this.statusLabel3, "statusLabel3");
            // statusLabel4
            this.statusLabel4.Name = "statusLabel4";
            resources.ApplyResources(this.statusLabel4, "statusLabel4");
            // languages
            this.languages.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.languages.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enUSlanguage,
            this.itITlanguage,
            this.ruRUlanguage,
            this.ptPTlanguage,
            this.deDElanguage,
            this.csCZlanguage,
            this.zhCHSlanguage,
            this.zhCHTlanguage});
            resources.ApplyResources(this.languages, "languages");
            this.languages.Name = "languages";
            // enUSlanguage
            this.enUSlanguage.Image = global::PingAssist.Properties.Resources.en_US;
            this.enUSlanguage.Name = "enUSlanguage";
            resources.ApplyResources(this.enUSlanguage, "enUSlanguage");
            this.enUSlanguage.Click += new System.EventHandler(this.enUSlanguage_Click);
            // itITlanguage
            this.itITlanguage.Name = "itITlanguage";
            resources.ApplyResources(this.itITlanguage, "itITlanguage");
            this.itITlanguage.Click += new System.EventHandler(this.itITlanguage_Click);
            // ruRUlanguage
            this.ruRUlanguage.Image = global::PingAssist.Properties.Resources.ru_RU;
            this.ruRUlanguage.Name = "ruRUlanguage";
            resources.ApplyResources(this.ruRUlanguage, "ruRUlanguage");
            this.ruRUlanguage.Click += new System.EventHandler(this.ruRUlanguage_Click);
            // ptPTlanguage
            this.ptPTlanguage.Name = "ptPTlanguage";
            resources.ApplyResources(this.ptPTlanguage, "ptPTlanguage");
            this.ptPTlanguage.Click += new System.EventHandler(this.ptPTlanguage_Click);
            // deDElanguage
            this.deDElanguage.Name = "deDElanguage";
            resources.ApplyResources(this.deDElanguage, "deDElanguage");
            this.deDElanguage.Click += new System.EventHandler(this.deDElanguage_Click);
            // csCZlanguage
            this.csCZlanguage.Name = "csCZlanguage";
            resources.ApplyResources(this.csCZlanguage, "csCZlanguage");
            this.csCZlanguage.Click += new System.EventHandler(this.csCZlanguage_Click);
            // zhCHSlanguage
            this.zhCHSlanguage.Name = "zhCHSlanguage";
            resources.ApplyResources(this.zhCHSlanguage, "zhCHSlanguage");
            this.zhCHSlanguage.Click += new System.EventHandler(this.zhCHSlanguage_Click);
            // zhCHTlanguage
            this.zhCHTlanguage.Name = "zhCHTlanguage";
            resources.ApplyResources(this.zhCHTlanguage, "zhCHTlanguage");
            this.zhCHTlanguage.Click += new System.EventHandler(this.zhCHTlanguage_Click);
            // ribbon1
            resources.ApplyResources(this.ribbon1, "ribbon1");
            this.ribbon1.Minimized = false;
            this.ribbon1.Name = "ribbon1";
            this.ribbon1.OrbDropDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ribbon1.OrbDropDown.Anchor")));
            this.ribbon1.OrbDropDown.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("ribbon1.OrbDropDown.BackgroundImageLayout")));
            this.ribbon1.OrbDropDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ribbon1.OrbDropDown.ImeMode")));
            this.ribbon1.OrbDropDown.Location = ((System.Drawing.Point)(resources.GetObject("ribbon1.OrbDropDown.Location")));
            this.ribbon1.OrbDropDown.MenuItems.Add(this.ribbonOrbMenuStart);
            this.ribbon1.OrbDropDown.MenuItems.Add(this.ribbonOrbMenuStop);
            this.ribbon1.OrbDropDown.MenuItems.Add(this.ribbonSeparator2);
            this.ribbon1.OrbDropDown.MenuItems.Add(this.ribbonOrbMenuSettings);
            this.ribbon1.OrbDropDown.MenuItems.Add(this.ribbonSeparator6);
            this.ribbon1.OrbDropDown.MenuItems.Add(this.ribbonOrbMenuExit);
            this.ribbon1.OrbDropDown.Name = global::PingAssist.Properties.Resources.MainForm_Message5;
            this.ribbon1.OrbDropDown.NextPopup = null;
            this.ribbon1.OrbDropDown.PreviousPopup = null;
            this.ribbon1.OrbDropDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ribbon1.OrbDropDown.RightToLeft")));
            this.ribbon1.OrbDropDown.Size = ((System.Drawing.Size)(resources.GetObject("ribbon1.OrbDropDown.Size")));
            this.ribbon1.OrbDropDown.TabIndex = ((int)(resources.GetObject("ribbon1.OrbDropDown.TabIndex")));
            this.ribbon1.OrbDropDown.ToolStripDropDown = null;
            this.ribbon1.OrbImage = null;
            this.ribbon1.QuickAcessToolbar.AltKey = null;
            this.ribbon1.QuickAcessToolbar.Image = null;
            this.ribbon1.QuickAcessToolbar.Tag = null;
            this.ribbon1.QuickAcessToolbar.Text = null;
            this.ribbon1.QuickAcessToolbar.ToolTip = null;
            this.ribbon1.QuickAcessToolbar.ToolTipImage = null;
            this.ribbon1.QuickAcessToolbar.ToolTipTitle = null;
            this.helpProvider1.SetShowHelp(this.ribbon1, ((bool)(resources.GetObject("ribbon1.ShowHelp"))));
            this.ribbon1.Tabs.Add(this.ribbonTab1);
            this.ribbon1.Tabs.Add(this.ribbonTab2);
            this.ribbon1.Tabs.Add(this.ribbonTab3);
            this.ribbon1.Tabs.Add(this.ribbonTab4);
            this.ribbon1.Tabs.Add(this.ribbonTab5);
            this.ribbon1.TabSpacing = 6;
            this.ribbon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ribbon1_MouseMove);
            this.ribbon1.Click += new System.EventHandler(this.ribbon1_Click);
            this.ribbon1.SizeChanged += new System.EventHandler(this.ribbon1_SizeChanged);
            // ribbonOrbMenuStart
            this.ribbonOrbMenuStart.AltKey = null;
            this.ribbonOrbMenuStart.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuStart.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonOrbMenuStart.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuStart.Image")));
            this.ribbonOrbMenuStart.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuStart.SmallImage")));
            this.ribbonOrbMenuStart.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonOrbMenuStart.Tag = null;
            resources.ApplyResources(this.ribbonOrbMenuStart, "ribbonOrbMenuStart");
            this.ribbonOrbMenuStart.ToolTip = null;
            this.ribbonOrbMenuStart.ToolTipImage = null;
            this.ribbonOrbMenuStart.ToolTipTitle = null;
            this.ribbonOrbMenuStart.Click += new System.EventHandler(this.btnStart_Click);
            // ribbonOrbMenuStop
            this.ribbonOrbMenuStop.AltKey = null;
            this.ribbonOrbMenuStop.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuStop.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonOrbMenuStop.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuStop.Image")));
            this.ribbonOrbMenuStop.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuStop.SmallImage")));
            this.ribbonOrbMenuStop.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonOrbMenuStop.Tag = null;
            resources.ApplyResources(this.ribbonOrbMenuStop, "ribbonOrbMenuStop");
            this.ribbonOrbMenuStop.ToolTip = null;
            this.ribbonOrbMenuStop.ToolTipImage = null;
            this.ribbonOrbMenuStop.ToolTipTitle = null;
            this.ribbonOrbMenuStop.Click += new System.EventHandler(this.btnStop_Click);
            // ribbonSeparator2
            this.ribbonSeparator2.AltKey = null;
            this.ribbonSeparator2.Image = null;
            this.ribbonSeparator2.Tag = null;
            this.ribbonSeparator2.Text = null;
            this.ribbonSeparator2.ToolTip = null;
            this.ribbonSeparator2.ToolTipImage = null;
            this.ribbonSeparator2.ToolTipTitle = null;
            // ribbonOrbMenuSettings
            this.ribbonOrbMenuSettings.AltKey = null;
            this.ribbonOrbMenuSettings.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuSettings.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonOrbMenuSettings.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuSettings.Image")));
            this.ribbonOrbMenuSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuSettings.SmallImage")));
            this.ribbonOrbMenuSettings.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonOrbMenuSettings.Tag = null;
            resources.ApplyResources(this.ribbonOrbMenuSettings, "ribbonOrbMenuSettings");
            this.ribbonOrbMenuSettings.ToolTip = null;
            this.ribbonOrbMenuSettings.ToolTipImage = null;
            this.ribbonOrbMenuSettings.ToolTipTitle = null;
            this.ribbonOrbMenuSettings.Click += new System.EventHandler(this.btnAllSettings_Click);
            // ribbonSeparator6
            this.ribbonSeparator6.AltKey = null;
            this.ribbonSeparator6.Image = null;
            this.ribbonSeparator6.Tag = null;
            this.ribbonSeparator6.Text = null;
            this.ribbonSeparator6.ToolTip = null;
            this.ribbonSeparator6.ToolTipImage = null;
            this.ribbonSeparator6.ToolTipTitle = null;
            // ribbonOrbMenuExit
            this.ribbonOrbMenuExit.AltKey = null;
            this.ribbonOrbMenuExit.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuExit.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonOrbMenuExit.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuExit.Image")));
            this.ribbonOrbMenuExit.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuExit.SmallImage")));
            this.ribbonOrbMenuExit.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonOrbMenuExit.Tag = null;
            resources.ApplyResources(this.ribbonOrbMenuExit, "ribbonOrbMenuExit");
            this.ribbonOrbMenuExit.ToolTip = null;
            this.ribbonOrbMenuExit.ToolTipImage = null;
            this.ribbonOrbMenuExit.ToolTipTitle = null;
            this.ribbonOrbMenuExit.Click += new System.EventHandler(this.trayContextMenu6_Click);
            // ribbonTab1
            this.ribbonTab1.Panels.Add(this.ribbonPanel4);
            this.ribbonTab1.Panels.Add(this.ribbonPanel6);
            this.ribbonTab1.Panels.Add(this.ribbonPanel13);
            this.ribbonTab1.Panels.Add(this.ribbonPanel7);
            this.ribbonTab1.Panels.Add(this.ribbonPanel8);
            this.ribbonTab1.Panels.Add(this.ribbonPanel9);
            this.ribbonTab1.Tag = null;
            resources.ApplyResources(this.ribbonTab1, "ribbonTab1");
            // ribbonPanel4
            this.ribbonPanel4.ButtonMoreEnabled = false;
            this.ribbonPanel4.ButtonMoreVisible = false;
            this.ribbonPanel4.Items.Add(this.btnStart);
            this.ribbonPanel4.Items.Add(this.btnStop);
            this.ribbonPanel4.Tag = null;
            resources.ApplyResources(this.ribbonPanel4, "ribbonPanel4");
            this.ribbonPanel4.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnStart
            this.btnStart.AltKey = null;
            this.btnStart.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnStart.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnStart.Image = ((System.Drawing.Image)(resources.GetObject("btnStart.Image")));
            this.btnStart.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnStart.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnStart.SmallImage")));
            this.btnStart.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnStart.Tag = null;
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.ToolTipImage = null;
            this.btnStart.ToolTipTitle = "Cтарт";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStart.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnStart.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnStop
            this.btnStop.AltKey = null;
            this.btnStop.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnStop.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnStop.Image = ((System.Drawing.Image)(resources.GetObject("btnStop.Image")));
            this.btnStop.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnStop.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnStop.SmallImage")));
            this.btnStop.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnStop.Tag = null;
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.ToolTipImage = null;
            this.btnStop.ToolTipTitle = "Стоп";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnStop.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnStop.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel6
            this.ribbonPanel6.ButtonMoreEnabled = false;
            this.ribbonPanel6.ButtonMoreVisible = false;
            this.ribbonPanel6.Items.Add(this.btnGroups);
            this.ribbonPanel6.Items.Add(this.btnViewEventLog);
            this.ribbonPanel6.Items.Add(this.btnViewHostList);
            this.ribbonPanel6.Tag = null;
            resources.ApplyResources(this.ribbonPanel6, "ribbonPanel6");
            this.ribbonPanel6.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnGroups
            this.btnGroups.AltKey = null;
            this.btnGroups.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnGroups.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnGroups.Image = ((System.Drawing.Image)(resources.GetObject("btnGroups.Image")));
            this.btnGroups.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnGroups.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnGroups.SmallImage")));
            this.btnGroups.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnGroups.Tag = null;
            resources.ApplyResources(this.btnGroups, "btnGroups");
            this.btnGroups.ToolTipImage = null;
            this.btnGroups.ToolTipTitle = "Группы";
            this.btnGroups.Click += new System.EventHandler(this.btnShowGroups_Click);
            this.btnGroups.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnGroups.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnViewEventLog
            this.btnViewEventLog.AltKey = null;
            this.btnViewEventLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnViewEventLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewEventLog.Image = ((System.Drawing.Image)(resources.GetObject("btnViewEventLog.Image")));
            this.btnViewEventLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnViewEventLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewEventLog.SmallImage")));
            this.btnViewEventLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnViewEventLog.Tag = null;
            resources.ApplyResources(this.btnViewEventLog, "btnViewEventLog");
            this.btnViewEventLog.ToolTipImage = null;
            this.btnViewEventLog.ToolTipTitle = "Лог событий";
            this.btnViewEventLog.Click += new System.EventHandler(this.btnViewEventLog_Click);
            this.btnViewEventLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnViewEventLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnViewHostList
            this.btnViewHostList.AltKey = null;
            this.btnViewHostList.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnViewHostList.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewHostList.DropDownItems.Add(this.btnViewHostListNormal);
            this.btnViewHostList.DropDownItems.Add(this.btnViewHostListGraphical);
            this.btnViewHostList.Image = ((System.Drawing.Image)(resources.GetObject("btnViewHostList.Image")));
            this.btnViewHostList.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnViewHostList.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewHostList.SmallImage")));
            this.btnViewHostList.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
            this.btnViewHostList.Tag = null;
            resources.ApplyResources(this.btnViewHostList, "btnViewHostList");
            this.btnViewHostList.ToolTipImage = null;
            this.btnViewHostList.ToolTipTitle = "Изменение отображения списка хостов";
            this.btnViewHostList.Click += new System.EventHandler(this.btnViewHostList_Click);
            this.btnViewHostList.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnViewHostList.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnViewHostListNormal
            this.btnViewHostListNormal.AltKey = null;
            this.btnViewHostListNormal.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnViewHostListNormal.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewHostListNormal.Image = ((System.Drawing.Image)(resources.GetObject("btnViewHostListNormal.Image")));
            this.btnViewHostListNormal.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewHostListNormal.SmallImage")));
            this.btnViewHostListNormal.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnViewHostListNormal.Tag = null;
            resources.ApplyResources(this.btnViewHostListNormal, "btnViewHostListNormal");
            this.btnViewHostListNormal.ToolTip = null;
            this.btnViewHostListNormal.ToolTipImage = null;
            this.btnViewHostListNormal.ToolTipTitle = null;
            this.btnViewHostListNormal.Click += new System.EventHandler(this.btnViewHostListNormal_Click);
            // btnViewHostListGraphical
            this.btnViewHostListGraphical.AltKey = null;
            this.btnViewHostListGraphical.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnViewHostListGraphical.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewHostListGraphical.Image = ((System.Drawing.Image)(resources.GetObject("btnViewHostListGraphical.Image")));
            this.btnViewHostListGraphical.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewHostListGraphical.SmallImage")));
            this.btnViewHostListGraphical.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnViewHostListGraphical.Tag = null;
            resources.ApplyResources(this.btnViewHostListGraphical, "btnViewHostListGraphical");
            this.btnViewHostListGraphical.ToolTip = null;
            this.btnViewHostListGraphical.ToolTipImage = null;
            this.btnViewHostListGraphical.ToolTipTitle = null;
            this.btnViewHostListGraphical.Click += new System.EventHandler(this.btnViewHostListGraphical_Click);
            // ribbonPanel13
            this.ribbonPanel13.ButtonMoreEnabled = false;
            this.ribbonPanel13.ButtonMoreVisible = false;
            this.ribbonPanel13.Items.Add(this.btnOpenAlarmLog1);
            this.ribbonPanel13.Items.Add(this.btnOpenPingLog1);
            this.ribbonPanel13.Items.Add(this.btnOpenPingStatistics1);
            this.ribbonPanel13.Tag = null;
            resources.ApplyResources(this.ribbonPanel13, "ribbonPanel13");
            this.ribbonPanel13.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnOpenAlarmLog1
            this.btnOpenAlarmLog1.AltKey = null;
            this.btnOpenAlarmLog1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnOpenAlarmLog1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnOpenAlarmLog1.Enabled = false;
            this.btnOpenAlarmLog1.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenAlarmLog1.Image")));
            this.btnOpenAlarmLog1.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnOpenAlarmLog1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOpenAlarmLog1.SmallImage")));
            this.btnOpenAlarmLog1.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnOpenAlarmLog1.Tag = null;
            resources.ApplyResources(this.btnOpenAlarmLog1, "btnOpenAlarmLog1");
            this.btnOpenAlarmLog1.ToolTipImage = null;
            this.btnOpenAlarmLog1.ToolTipTitle = null;
            this.btnOpenAlarmLog1.Click += new System.EventHandler(this.btnAlarmLogShow1_Click);
            this.btnOpenAlarmLog1.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnOpenAlarmLog1.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnOpenPingLog1
            this.btnOpenPingLog1.AltKey = null;
            this.btnOpenPingLog1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnOpenPingLog1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnOpenPingLog1.Enabled = false;
            this.btnOpenPingLog1.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenPingLog1.Image")));
            this.btnOpenPingLog1.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnOpenPingLog1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOpenPingLog1.SmallImage")));
            this.btnOpenPingLog1.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnOpenPingLog1.Tag = null;
            resources.ApplyResources(this.btnOpenPingLog1, "btnOpenPingLog1");
            this.btnOpenPingLog1.ToolTipImage = null;
            this.btnOpenPingLog1.ToolTipTitle = null;
            this.btnOpenPingLog1.Click += new System.EventHandler(this.btnPingLogShow1_Click);
            this.btnOpenPingLog1.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnOpenPingLog1.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnOpenPingStatistics1
            this.btnOpenPingStatistics1.AltKey = null;
            this.btnOpenPingStatistics1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnOpenPingStatistics1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnOpenPingStatistics1.Enabled = false;
            this.btnOpenPingStatistics1.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenPingStatistics1.Image")));
            this.btnOpenPingStatistics1.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnOpenPingStatistics1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOpenPingStatistics1.SmallImage")));
            this.btnOpenPingStatistics1.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnOpenPingStatistics1.Tag = null;
            resources.ApplyResources(this.btnOpenPingStatistics1, "btnOpenPingStatistics1");
            this.btnOpenPingStatistics1.ToolTipImage = null;
            this.btnOpenPingStatistics1.ToolTipTitle = null;
            this.btnOpenPingStatistics1.Click += new System.EventHandler(this.btnPingStatisticsShow1_Click);
            this.btnOpenPingStatistics1.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnOpenPingStatistics1.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel7
            this.ribbonPanel7.ButtonMoreEnabled = false;
            this.ribbonPanel7.ButtonMoreVisible = false;
            this.ribbonPanel7.Items.Add(this.btnSoundNotifications);
            this.ribbonPanel7.Items.Add(this.btnTrayNotifications);
            this.ribbonPanel7.Tag = null;
            resources.ApplyResources(this.ribbonPanel7, "ribbonPanel7");
            this.ribbonPanel7.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnSoundNotifications
            this.btnSoundNotifications.AltKey = null;
            this.btnSoundNotifications.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnSoundNotifications.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnSoundNotifications.Image = ((System.Drawing.Image)(resources.GetObject("btnSoundNotifications.Image")));
            this.btnSoundNotifications.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnSoundNotifications.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnSoundNotifications.SmallImage")));
            this.btnSoundNotifications.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnSoundNotifications.Tag = null;
            resources.ApplyResources(this.btnSoundNotifications, "btnSoundNotifications");
            this.btnSoundNotifications.ToolTipImage = null;
            this.btnSoundNotifications.ToolTipTitle = "Звук";
            this.btnSoundNotifications.Click += new System.EventHandler(this.btnSoundNotifications_Click);
            this.btnSoundNotifications.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnSoundNotifications.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnTrayNotifications
            this.btnTrayNotifications.AltKey = null;
            this.btnTrayNotifications.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnTrayNotifications.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnTrayNotifications.Image = ((System.Drawing.Image)(resources.GetObject("btnTrayNotifications.Image")));
            this.btnTrayNotifications.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnTrayNotifications.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnTrayNotifications.SmallImage")));
            this.btnTrayNotifications.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnTrayNotifications.Tag = null;
            resources.ApplyResources(this.btnTrayNotifications, "btnTrayNotifications");
            this.btnTrayNotifications.ToolTipImage = null;
            this.btnTrayNotifications.ToolTipTitle = "Трей";
            this.btnTrayNotifications.Click += new System.EventHandler(this.btnTrayNotifications_Click);
            this.btnTrayNotifications.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnTrayNotifications.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel8
            this.ribbonPanel8.ButtonMoreEnabled = false;
            this.ribbonPanel8.ButtonMoreVisible = false;
            this.ribbonPanel8.Items.Add(this.btnEmailNotifications);
            this.ribbonPanel8.Items.Add(this.btnNetNotifications);
            this.ribbonPanel8.Items.Add(this.btnSmsNotifications);
            this.ribbonPanel8.Tag = null;
            resources.ApplyResources(this.ribbonPanel8, "ribbonPanel8");
            this.ribbonPanel8.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnEmailNotifications
            this.btnEmailNotifications.AltKey = null;
            this.btnEmailNotifications.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnEmailNotifications.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnEmailNotifications.Image = ((System.Drawing.Image)(resources.GetObject("btnEmailNotifications.Image")));
            this.btnEmailNotifications.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnEmailNotifications.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnEmailNotifications.SmallImage")));
            this.btnEmailNotifications.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnEmailNotifications.Tag = null;
            resources.ApplyResources(this.btnEmailNotifications, "btnEmailNotifications");
            this.btnEmailNotifications.ToolTipImage = null;
            this.btnEmailNotifications.ToolTipTitle = "Почта";
            this.btnEmailNotifications.Click += new System.EventHandler(this.btnEmailNotifications_Click);
            this.btnEmailNotifications.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnEmailNotifications.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnNetNotifications
            this.btnNetNotifications.AltKey = null;
            this.btnNetNotifications.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnNetNotifications.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnNetNotifications.Image = ((System.Drawing.Image)(resources.GetObject("btnNetNotifications.Image")));
            this.btnNetNotifications.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnNetNotifications.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnNetNotifications.SmallImage")));
            this.btnNetNotifications.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnNetNotifications.Tag = null;
            resources.ApplyResources(this.btnNetNotifications, "btnNetNotifications");
            this.btnNetNotifications.ToolTipImage = null;
            this.btnNetNotifications.ToolTipTitle = "Сеть";
            this.btnNetNotifications.Click += new System.EventHandler(this.btnNetNotifications_Click);
            this.btnNetNotifications.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnNetNotifications.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnSmsNotifications
            this.btnSmsNotifications.AltKey = null;
            this.btnSmsNotifications.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnSmsNotifications.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnSmsNotifications.Image = ((System.Drawing.Image)(resources.GetObject("btnSmsNotifications.Image")));
            this.btnSmsNotifications.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnSmsNotifications.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnSmsNotifications.SmallImage")));
            this.btnSmsNotifications.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnSmsNotifications.Tag = null;
            resources.ApplyResources(this.btnSmsNotifications, "btnSmsNotifications");
            this.btnSmsNotifications.ToolTipImage = null;
            this.btnSmsNotifications.ToolTipTitle = null;
            this.btnSmsNotifications.Click += new System.EventHandler(this.btnSmsNotifications_Click);
            this.btnSmsNotifications.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnSmsNotifications.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel9
            this.ribbonPanel9.ButtonMoreEnabled = false;
            this.ribbonPanel9.ButtonMoreVisible = false;
            this.ribbonPanel9.Items.Add(this.txtUser);
            this.ribbonPanel9.Items.Add(this.txtPassword);
            this.ribbonPanel9.Items.Add(this.btnLogin);
            this.ribbonPanel9.Items.Add(this.btnUsers);
            this.ribbonPanel9.Tag = null;
            resources.ApplyResources(this.ribbonPanel9, "ribbonPanel9");
            this.ribbonPanel9.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // txtUser
            this.txtUser.AllowTextEdit = false;
            this.txtUser.AltKey = null;
            this.txtUser.Image = null;
            this.txtUser.LabelAutoSize = false;
            this.txtUser.LabelWidth = 100;
            this.txtUser.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.txtUser.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.txtUser.Tag = null;
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.TextBoxPassword = true;
            this.txtUser.TextBoxText = null;
            this.txtUser.TextBoxWidth = 120;
            this.txtUser.ToolTipImage = null;
            this.txtUser.ToolTipTitle = null;
            this.txtUser.Click += new System.EventHandler(this.txtUser_Click);
            this.txtUser.TextBoxTextChanged += new System.EventHandler(this.txtUser_TextBoxTextChanged);
            // txtPassword
            this.txtPassword.AltKey = null;
            this.txtPassword.Image = null;
            this.txtPassword.LabelAutoSize = false;
            this.txtPassword.LabelWidth = 100;
            this.txtPassword.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.txtPassword.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.txtPassword.Tag = null;
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.TextBoxPassword = true;
            this.txtPassword.TextBoxText = null;
            this.txtPassword.TextBoxWidth = 120;
            this.txtPassword.ToolTipImage = null;
            this.txtPassword.ToolTipTitle = null;
            // btnLogin
            this.btnLogin.AltKey = null;
            this.btnLogin.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnLogin.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLogin.DropDownItems.Add(this.ribbonButton13);
            this.btnLogin.Image = ((System.Drawing.Image)(resources.GetObject("btnLogin.Image")));
            this.btnLogin.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.btnLogin.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.btnLogin.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLogin.SmallImage")));
            this.btnLogin.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLogin.Tag = null;
            resources.ApplyResources(this.btnLogin, "btnLogin");
            this.btnLogin.ToolTipImage = null;
            this.btnLogin.ToolTipTitle = "Авторизация";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.btnLogin.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnLogin.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonButton13
            this.ribbonButton13.AltKey = null;
            this.ribbonButton13.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton13.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton13.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton13.Image")));
            this.ribbonButton13.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton13.SmallImage")));
            this.ribbonButton13.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton13.Tag = null;
            resources.ApplyResources(this.ribbonButton13, "ribbonButton13");
            this.ribbonButton13.ToolTip = null;
            this.ribbonButton13.ToolTipImage = null;
            this.ribbonButton13.ToolTipTitle = null;
            // btnUsers
            this.btnUsers.AltKey = null;
            this.btnUsers.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnUsers.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnUsers.Image = ((System.Drawing.Image)(resources.GetObject("btnUsers.Image")));
            this.btnUsers.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.btnUsers.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.btnUsers.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnUsers.SmallImage")));
            this.btnUsers.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnUsers.Tag = null;
            resources.ApplyResources(this.btnUsers, "btnUsers");
            this.btnUsers.ToolTipImage = null;
            this.btnUsers.ToolTipTitle = "Учетные записи";
            this.btnUsers.Click += new System.EventHandler(this.btnUsers_Click);
            this.btnUsers.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnUsers.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonTab2
            this.ribbonTab2.Panels.Add(this.ribbonPanel1);
            this.ribbonTab2.Panels.Add(this.ribbonPanel2);
            this.ribbonTab2.Panels.Add(this.ribbonPanel3);
            this.ribbonTab2.Tag = null;
            resources.ApplyResources(this.ribbonTab2, "ribbonTab2");
            // ribbonPanel1
            this.ribbonPanel1.ButtonMoreEnabled = false;
            this.ribbonPanel1.ButtonMoreVisible = false;
            this.ribbonPanel1.Items.Add(this.btnAddGroup);
            this.ribbonPanel1.Items.Add(this.btnEditGroup);
            this.ribbonPanel1.Items.Add(this.btnDeleteGroup);
            this.ribbonPanel1.Items.Add(this.btnCollapseGroup);
            this.ribbonPanel1.Items.Add(this.btnExpandGroup);
            this.ribbonPanel1.Tag = null;
            resources.ApplyResources(this.ribbonPanel1, "ribbonPanel1");
            this.ribbonPanel1.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnAddGroup
            this.btnAddGroup.AltKey = null;
            this.btnAddGroup.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnAddGroup.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnAddGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnAddGroup.Image")));
            this.btnAddGroup.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnAddGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAddGroup.SmallImage")));
            this.btnAddGroup.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnAddGroup.Tag = null;
            resources.ApplyResources(this.btnAddGroup, "btnAddGroup");
            this.btnAddGroup.ToolTipImage = null;
            this.btnAddGroup.ToolTipTitle = null;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            this.btnAddGroup.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnAddGroup.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnEditGroup
            this.btnEditGroup.AltKey = null;
            this.btnEditGroup.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnEditGroup.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnEditGroup.Enabled = false;
            this.btnEditGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnEditGroup.Image")));
            this.btnEditGroup.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnEditGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnEditGroup.SmallImage")));
            this.btnEditGroup.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnEditGroup.Tag = null;
            resources.ApplyResources(this.btnEditGroup, "btnEditGroup");
            this.btnEditGroup.ToolTipImage = null;
            this.btnEditGroup.ToolTipTitle = null;
            this.btnEditGroup.Click += new System.EventHandler(this.btnEditGroup_Click);
            this.btnEditGroup.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnEditGroup.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnDeleteGroup
            this.btnDeleteGroup.AltKey = null;
            this.btnDeleteGroup.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnDeleteGroup.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnDeleteGroup.Enabled = false;
            this.btnDeleteGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteGroup.Image")));
            this.btnDeleteGroup.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnDeleteGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteGroup.SmallImage")));
            this.btnDeleteGroup.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnDeleteGroup.Tag = null;
            resources.ApplyResources(this.btnDeleteGroup, "btnDeleteGroup");
            this.btnDeleteGroup.ToolTipImage = null;
            this.btnDeleteGroup.ToolTipTitle = null;
            this.btnDeleteGroup.Click += new System.EventHandler(this.btnDeleteGroup_Click);
            this.btnDeleteGroup.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnDeleteGroup.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnCollapseGroup
            this.btnCollapseGroup.AltKey = null;
            this.btnCollapseGroup.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnCollapseGroup.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnCollapseGroup.Enabled = false;
            this.btnCollapseGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnCollapseGroup.Image")));
            this.btnCollapseGroup.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnCollapseGroup.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnCollapseGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCollapseGroup.SmallImage")));
            this.btnCollapseGroup.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnCollapseGroup.Tag = null;
            resources.ApplyResources(this.btnCollapseGroup, "btnCollapseGroup");
            this.btnCollapseGroup.ToolTipImage = null;
            this.btnCollapseGroup.ToolTipTitle = null;
            this.btnCollapseGroup.Click += new System.EventHandler(this.btnCollapseGroup_Click);
            this.btnCollapseGroup.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnCollapseGroup.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnExpandGroup
            this.btnExpandGroup.AltKey = null;
            this.btnExpandGroup.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnExpandGroup.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnExpandGroup.Enabled = false;
            this.btnExpandGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnExpandGroup.Image")));
            this.btnExpandGroup.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnExpandGroup.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnExpandGroup.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnExpandGroup.SmallImage")));
            this.btnExpandGroup.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnExpandGroup.Tag = null;
            resources.ApplyResources(this.btnExpandGroup, "btnExpandGroup");
            this.btnExpandGroup.ToolTipImage = null;
            this.btnExpandGroup.ToolTipTitle = null;
            this.btnExpandGroup.Click += new System.EventHandler(this.btnExpandGroup_Click);
            this.btnExpandGroup.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnExpandGroup.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel2
            this.ribbonPanel2.ButtonMoreEnabled = false;
            this.ribbonPanel2.ButtonMoreVisible = false;
            this.ribbonPanel2.Items.Add(this.btnAddHost);
            this.ribbonPanel2.Items.Add(this.btnEditHost);
            this.ribbonPanel2.Items.Add(this.btnDeleteHost);
            this.ribbonPanel2.Items.Add(this.btnSelectAll);
            this.ribbonPanel2.Items.Add(this.btnCutHost);
            this.ribbonPanel2.Items.Add(this.btnCopyHost);
            this.ribbonPanel2.Items.Add(this.btnPasteHost);
            this.ribbonPanel2.Tag = null;
            resources.ApplyResources(this.ribbonPanel2, "ribbonPanel2");
            this.ribbonPanel2.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnAddHost
            this.btnAddHost.AltKey = null;
            this.btnAddHost.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnAddHost.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnAddHost.Image = ((System.Drawing.Image)(resources.GetObject("btnAddHost.Image")));
            this.btnAddHost.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnAddHost.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAddHost.SmallImage")));
            this.btnAddHost.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnAddHost.Tag = null;
            resources.ApplyResources(this.btnAddHost, "btnAddHost");
            this.btnAddHost.ToolTipImage = null;
            this.btnAddHost.ToolTipTitle = null;
            this.btnAddHost.Click += new System.EventHandler(this.btnAddHost_Click);
            this.btnAddHost.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnAddHost.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnEditHost
            this.btnEditHost.AltKey = null;
            this.btnEditHost.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnEditHost.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnEditHost.Enabled = false;
            this.btnEditHost.Image = ((System.Drawing.Image)(resources.GetObject("btnEditHost.Image")));
            this.btnEditHost.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnEditHost.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnEditHost.SmallImage")));
            this.btnEditHost.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnEditHost.Tag = null;
            resources.ApplyResources(this.btnEditHost, "btnEditHost");
            this.btnEditHost.ToolTipImage = null;
            this.btnEditHost.ToolTipTitle = null;
            this.btnEditHost.Click += new System.EventHandler(this.btnEditHost_Click);
            this.btnEditHost.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnEditHost.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnDeleteHost
            this.btnDeleteHost.AltKey = null;
            this.btnDeleteHost.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnDeleteHost.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnDeleteHost.Enabled = false;
            this.btnDeleteHost.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteHost.Image")));
            this.btnDeleteHost.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnDeleteHost.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteHost.SmallImage")));
            this.btnDeleteHost.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnDeleteHost.Tag = null;
            resources.ApplyResources(this.btnDeleteHost, "btnDeleteHost");
            this.btnDeleteHost.ToolTipImage = null;
            this.btnDeleteHost.ToolTipTitle = null;
            this.btnDeleteHost.Click += new System.EventHandler(this.btnDeleteHost_Click);
            this.btnDeleteHost.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnDeleteHost.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnSelectAll
            this.btnSelectAll.AltKey = null;
            this.btnSelectAll.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnSelectAll.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnSelectAll.Enabled = false;
            this.btnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.Image")));
            this.btnSelectAll.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnSelectAll.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnSelectAll.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.SmallImage")));
            this.btnSelectAll.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnSelectAll.Tag = null;
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.ToolTipImage = null;
            this.btnSelectAll.ToolTipTitle = null;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            this.btnSelectAll.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnSelectAll.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnCutHost
            this.btnCutHost.AltKey = null;
            this.btnCutHost.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnCutHost.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnCutHost.Enabled = false;
            this.btnCutHost.Image = ((System.Drawing.Image)(resources.GetObject("btnCutHost.Image")));
            this.btnCutHost.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnCutHost.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnCutHost.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCutHost.SmallImage")));
            this.btnCutHost.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnCutHost.Tag = null;
            resources.ApplyResources(this.btnCutHost, "btnCutHost");
            this.btnCutHost.ToolTipImage = null;
            this.btnCutHost.ToolTipTitle = null;
            this.btnCutHost.Click += new System.EventHandler(this.btnCutHost_Click);
            this.btnCutHost.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnCutHost.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnCopyHost
            this.btnCopyHost.AltKey = null;
            this.btnCopyHost.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnCopyHost.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnCopyHost.Enabled = false;
            this.btnCopyHost.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyHost.Image")));
            this.btnCopyHost.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnCopyHost.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnCopyHost.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCopyHost.SmallImage")));
            this.btnCopyHost.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnCopyHost.Tag = null;
            resources.ApplyResources(this.btnCopyHost, "btnCopyHost");
            this.btnCopyHost.ToolTipImage = null;
            this.btnCopyHost.ToolTipTitle = null;
            this.btnCopyHost.Click += new System.EventHandler(this.btnCopyHost_Click);
            this.btnCopyHost.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnCopyHost.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnPasteHost
            this.btnPasteHost.AltKey = null;
            this.btnPasteHost.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnPasteHost.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnPasteHost.Enabled = false;
            this.btnPasteHost.Image = ((System.Drawing.Image)(resources.GetObject("btnPasteHost.Image")));
            this.btnPasteHost.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnPasteHost.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnPasteHost.SmallImage")));
            this.btnPasteHost.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnPasteHost.Tag = null;
            resources.ApplyResources(this.btnPasteHost, "btnPasteHost");
            this.btnPasteHost.ToolTipImage = null;
            this.btnPasteHost.ToolTipTitle = null;
            this.btnPasteHost.Click += new System.EventHandler(this.btnPasteHost_Click);
            this.btnPasteHost.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnPasteHost.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel3
            this.ribbonPanel3.ButtonMoreEnabled = false;
            this.ribbonPanel3.ButtonMoreVisible = false;
            this.ribbonPanel3.Items.Add(this.btnGroups1);
            this.ribbonPanel3.Items.Add(this.btnViewEventLog1);
            this.ribbonPanel3.Items.Add(this.btnViewHostList1);
            this.ribbonPanel3.Tag = null;
            resources.ApplyResources(this.ribbonPanel3, "ribbonPanel3");
            this.ribbonPanel3.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnGroups1
            this.btnGroups1.AltKey = null;
            this.btnGroups1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnGroups1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnGroups1.Image = ((System.Drawing.Image)(resources.GetObject("btnGroups1.Image")));
            this.btnGroups1.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnGroups1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnGroups1.SmallImage")));
            this.btnGroups1.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnGroups1.Tag = null;
            resources.ApplyResources(this.btnGroups1, "btnGroups1");
            this.btnGroups1.ToolTipImage = null;
            this.btnGroups1.ToolTipTitle = null;
            this.btnGroups1.Click += new System.EventHandler(this.btnShowGroups_Click);
            this.btnGroups1.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnGroups1.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnViewEventLog1
            this.btnViewEventLog1.AltKey = null;
            this.btnViewEventLog1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnViewEventLog1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewEventLog1.Image = ((System.Drawing.Image)(resources.GetObject("btnViewEventLog1.Image")));
            this.btnViewEventLog1.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnViewEventLog1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewEventLog1.SmallImage")));
            this.btnViewEventLog1.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnViewEventLog1.Tag = null;
            resources.ApplyResources(this.btnViewEventLog1, "btnViewEventLog1");
            this.btnViewEventLog1.ToolTipImage = null;
            this.btnViewEventLog1.ToolTipTitle = null;
            this.btnViewEventLog1.Click += new System.EventHandler(this.btnViewEventLog_Click);
            this.btnViewEventLog1.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnViewEventLog1.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnViewHostList1
            this.btnViewHostList1.AltKey = null;
            this.btnViewHostList1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnViewHostList1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewHostList1.DropDownItems.Add(this.btnViewHostListNormal1);
            this.btnViewHostList1.DropDownItems.Add(this.btnViewHostListGraphical1);
            this.btnViewHostList1.Image = ((System.Drawing.Image)(resources.GetObject("btnViewHostList1.Image")));
            this.btnViewHostList1.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.btnViewHostList1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewHostList1.SmallImage")));
            this.btnViewHostList1.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
            this.btnViewHostList1.Tag = null;
            resources.ApplyResources(this.btnViewHostList1, "btnViewHostList1");
            this.btnViewHostList1.ToolTipImage = null;
            this.btnViewHostList1.ToolTipTitle = null;
            this.btnViewHostList1.Click += new System.EventHandler(this.btnViewHostList_Click);
            this.btnViewHostList1.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnViewHostList1.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnViewHostListNormal1
            this.btnViewHostListNormal1.AltKey = null;
            this.btnViewHostListNormal1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnViewHostListNormal1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewHostListNormal1.Image = ((System.Drawing.Image)(resources.GetObject("btnViewHostListNormal1.Image")));
            this.btnViewHostListNormal1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewHostListNormal1.SmallImage")));
            this.btnViewHostListNormal1.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnViewHostListNormal1.Tag = null;
            resources.ApplyResources(this.btnViewHostListNormal1, "btnViewHostListNormal1");
            this.btnViewHostListNormal1.ToolTip = null;
            this.btnViewHostListNormal1.ToolTipImage = null;
            this.btnViewHostListNormal1.ToolTipTitle = null;
            this.btnViewHostListNormal1.Click += new System.EventHandler(this.btnViewHostListNormal_Click);
            // btnViewHostListGraphical1
            this.btnViewHostListGraphical1.AltKey = null;
            this.btnViewHostListGraphical1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnViewHostListGraphical1.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnViewHostListGraphical1.Image = ((System.Drawing.Image)(resources.GetObject("btnViewHostListGraphical1.Image")));
            this.btnViewHostListGraphical1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnViewHostListGraphical1.SmallImage")));
            this.btnViewHostListGraphical1.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnViewHostListGraphical1.Tag = null;
            resources.ApplyResources(this.btnViewHostListGraphical1, "btnViewHostListGraphical1");
            this.btnViewHostListGraphical1.ToolTip = null;
            this.btnViewHostListGraphical1.ToolTipImage = null;
            this.btnViewHostListGraphical1.ToolTipTitle = null;
            this.btnViewHostListGraphical1.Click += new System.EventHandler(this.btnViewHostListGraphical_Click);
            // ribbonTab3
            this.ribbonTab3.Panels.Add(this.ribbonPanel10);
            this.ribbonTab3.Panels.Add(this.ribbonPanel12);
            this.ribbonTab3.Panels.Add(this.ribbonPanel5);
            this.ribbonTab3.Tag = null;
            resources.ApplyResources(this.ribbonTab3, "ribbonTab3");
            // ribbonPanel10
            this.ribbonPanel10.ButtonMoreEnabled = false;
            this.ribbonPanel10.ButtonMoreVisible = false;
            this.ribbonPanel10.Items.Add(this.btnAllSettings);
            this.ribbonPanel10.Items.Add(this.btnMonitorSettings);
            this.ribbonPanel10.Items.Add(this.btnServiceSettings);
            this.ribbonPanel10.Tag = null;
            resources.ApplyResources(this.ribbonPanel10, "ribbonPanel10");
            this.ribbonPanel10.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnAllSettings
            this.btnAllSettings.AltKey = null;
            this.btnAllSettings.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnAllSettings.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnAllSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnAllSettings.Image")));
            this.btnAllSettings.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnAllSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAllSettings.SmallImage")));
            this.btnAllSettings.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnAllSettings.Tag = null;
            resources.ApplyResources(this.btnAllSettings, "btnAllSettings");
            this.btnAllSettings.ToolTipImage = null;
            this.btnAllSettings.ToolTipTitle = null;
            this.btnAllSettings.Click += new System.EventHandler(this.btnAllSettings_Click);
            this.btnAllSettings.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnAllSettings.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnMonitorSettings
            this.btnMonitorSettings.AltKey = null;
            this.btnMonitorSettings.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnMonitorSettings.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnMonitorSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnMonitorSettings.Image")));
            this.btnMonitorSettings.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnMonitorSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnMonitorSettings.SmallImage")));
            this.btnMonitorSettings.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnMonitorSettings.Tag = null;
            resources.ApplyResources(this.btnMonitorSettings, "btnMonitorSettings");
            this.btnMonitorSettings.ToolTipImage = null;
            this.btnMonitorSettings.ToolTipTitle = null;
            this.btnMonitorSettings.Click += new System.EventHandler(this.btnMonitorSettings_Click);
            this.btnMonitorSettings.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnMonitorSettings.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnServiceSettings
            this.btnServiceSettings.AltKey = null;
            this.btnServiceSettings.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnServiceSettings.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnServiceSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnServiceSettings.Image")));
            this.btnServiceSettings.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnServiceSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnServiceSettings.SmallImage")));
            this.btnServiceSettings.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnServiceSettings.Tag = null;
            resources.ApplyResources(this.btnServiceSettings, "btnServiceSettings");
            this.btnServiceSettings.ToolTipImage = null;
            this.btnServiceSettings.ToolTipTitle = null;
            this.btnServiceSettings.Click += new System.EventHandler(this.btnServiceSettings_Click);
            this.btnServiceSettings.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnServiceSettings.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel12
            this.ribbonPanel12.ButtonMoreEnabled = false;
            this.ribbonPanel12.ButtonMoreVisible = false;
            this.ribbonPanel12.Items.Add(this.btnServiceSettingsEml);
            this.ribbonPanel12.Items.Add(this.btnServiceSettingsNet);
            this.ribbonPanel12.Items.Add(this.btnServiceSettingsSms);
            this.ribbonPanel12.Items.Add(this.btnServiceSettingsTasks);
            this.ribbonPanel12.Tag = null;
            resources.ApplyResources(this.ribbonPanel12, "ribbonPanel12");
            this.ribbonPanel12.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnServiceSettingsEml
            this.btnServiceSettingsEml.AltKey = null;
            this.btnServiceSettingsEml.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnServiceSettingsEml.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnServiceSettingsEml.Image = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsEml.Image")));
            this.btnServiceSettingsEml.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnServiceSettingsEml.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsEml.SmallImage")));
            this.btnServiceSettingsEml.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnServiceSettingsEml.Tag = null;
            resources.ApplyResources(this.btnServiceSettingsEml, "btnServiceSettingsEml");
            this.btnServiceSettingsEml.ToolTipImage = null;
            this.btnServiceSettingsEml.ToolTipTitle = null;
            this.btnServiceSettingsEml.Click += new System.EventHandler(this.btnServiceSettingsEml_Click);
            this.btnServiceSettingsEml.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnServiceSettingsEml.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnServiceSettingsNet
            this.btnServiceSettingsNet.AltKey = null;
            this.btnServiceSettingsNet.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnServiceSettingsNet.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnServiceSettingsNet.Image = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsNet.Image")));
            this.btnServiceSettingsNet.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnServiceSettingsNet.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsNet.SmallImage")));
            this.btnServiceSettingsNet.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnServiceSettingsNet.Tag = null;
            resources.ApplyResources(this.btnServiceSettingsNet, "btnServiceSettingsNet");
            this.btnServiceSettingsNet.ToolTipImage = null;
            this.btnServiceSettingsNet.ToolTipTitle = null;
            this.btnServiceSettingsNet.Click += new System.EventHandler(this.btnServiceSettingsNet_Click);
            this.btnServiceSettingsNet.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnServiceSettingsNet.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnServiceSettingsSms
            this.btnServiceSettingsSms.AltKey = null;
            this.btnServiceSettingsSms.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnServiceSettingsSms.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnServiceSettingsSms.Image = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsSms.Image")));
            this.btnServiceSettingsSms.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsSms.SmallImage")));
            this.btnServiceSettingsSms.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnServiceSettingsSms.Tag = null;
            resources.ApplyResources(this.btnServiceSettingsSms, "btnServiceSettingsSms");
            this.btnServiceSettingsSms.ToolTipImage = null;
            this.btnServiceSettingsSms.ToolTipTitle = null;
            this.btnServiceSettingsSms.Click += new System.EventHandler(this.btnServiceSettingsSms_Click);
            this.btnServiceSettingsSms.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnServiceSettingsSms.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnServiceSettingsTasks
            this.btnServiceSettingsTasks.AltKey = null;
            this.btnServiceSettingsTasks.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnServiceSettingsTasks.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnServiceSettingsTasks.Image = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsTasks.Image")));
            this.btnServiceSettingsTasks.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnServiceSettingsTasks.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnServiceSettingsTasks.SmallImage")));
            this.btnServiceSettingsTasks.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnServiceSettingsTasks.Tag = null;
            resources.ApplyResources(this.btnServiceSettingsTasks, "btnServiceSettingsTasks");
            this.btnServiceSettingsTasks.ToolTipImage = null;
            this.btnServiceSettingsTasks.ToolTipTitle = null;
            this.btnServiceSettingsTasks.Click += new System.EventHandler(this.btnServiceSettingsTasks_Click);
            this.btnServiceSettingsTasks.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnServiceSettingsTasks.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel5
            this.ribbonPanel5.ButtonMoreEnabled = false;
            this.ribbonPanel5.ButtonMoreVisible = false;
            this.ribbonPanel5.Items.Add(this.btnLanguages);
            this.ribbonPanel5.Tag = null;
            resources.ApplyResources(this.ribbonPanel5, "ribbonPanel5");
            // btnLanguages
            this.btnLanguages.AltKey = null;
            this.btnLanguages.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnLanguages.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_en_US);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_it_IT);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_ru_RU);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_pt_PT);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_de_DE);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_cs_CZ);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_zh_CHS);
            this.btnLanguages.DropDownItems.Add(this.btnLanguage_zh_CHT);
            this.btnLanguages.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguages.Image")));
            this.btnLanguages.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnLanguages.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguages.SmallImage")));
            this.btnLanguages.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
            this.btnLanguages.Tag = null;
            resources.ApplyResources(this.btnLanguages, "btnLanguages");
            this.btnLanguages.ToolTip = null;
            this.btnLanguages.ToolTipImage = null;
            this.btnLanguages.ToolTipTitle = null;
            // btnLanguage_en_US
            this.btnLanguage_en_US.AltKey = null;
            this.btnLanguage_en_US.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_en_US.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_en_US.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_en_US.Image")));
            this.btnLanguage_en_US.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_en_US.SmallImage")));
            this.btnLanguage_en_US.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_en_US.Tag = null;
            resources.ApplyResources(this.btnLanguage_en_US, "btnLanguage_en_US");
            this.btnLanguage_en_US.ToolTip = null;
            this.btnLanguage_en_US.ToolTipImage = null;
            this.btnLanguage_en_US.ToolTipTitle = null;
            this.btnLanguage_en_US.Click += new System.EventHandler(this.enUSlanguage_Click);
            // btnLanguage_it_IT
            this.btnLanguage_it_IT.AltKey = null;
            this.btnLanguage_it_IT.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_it_IT.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_it_IT.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_it_IT.Image")));
            this.btnLanguage_it_IT.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_it_IT.SmallImage")));
            this.btnLanguage_it_IT.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_it_IT.Tag = null;
            resources.ApplyResources(this.btnLanguage_it_IT, "btnLanguage_it_IT");
            this.btnLanguage_it_IT.ToolTip = null;
            this.btnLanguage_it_IT.ToolTipImage = null;
            this.btnLanguage_it_IT.ToolTipTitle = null;
            this.btnLanguage_it_IT.Click += new System.EventHandler(this.itITlanguage_Click);
            // btnLanguage_ru_RU
            this.btnLanguage_ru_RU.AltKey = null;
            this.btnLanguage_ru_RU.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_ru_RU.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_ru_RU.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_ru_RU.Image")));
            this.btnLanguage_ru_RU.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_ru_RU.SmallImage")));
            this.btnLanguage_ru_RU.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_ru_RU.Tag = null;
            resources.ApplyResources(this.btnLanguage_ru_RU, "btnLanguage_ru_RU");
            this.btnLanguage_ru_RU.ToolTip = null;
            this.btnLanguage_ru_RU.ToolTipImage = null;
            this.btnLanguage_ru_RU.ToolTipTitle = null;
            this.btnLanguage_ru_RU.Click += new System.EventHandler(this.ruRUlanguage_Click);
            // btnLanguage_pt_PT
            this.btnLanguage_pt_PT.AltKey = null;
            this.btnLanguage_pt_PT.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_pt_PT.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_pt_PT.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_pt_PT.Image")));
            this.btnLanguage_pt_PT.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_pt_PT.SmallImage")));
            this.btnLanguage_pt_PT.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_pt_PT.Tag = null;
            resources.ApplyResources(this.btnLanguage_pt_PT, "btnLanguage_pt_PT");
            this.btnLanguage_pt_PT.ToolTip = null;
            this.btnLanguage_pt_PT.ToolTipImage = null;
            this.btnLanguage_pt_PT.ToolTipTitle = null;
            this.btnLanguage_pt_PT.Click += new System.EventHandler(this.ptPTlanguage_Click);
            // btnLanguage_de_DE
            this.btnLanguage_de_DE.AltKey = null;
            this.btnLanguage_de_DE.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_de_DE.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_de_DE.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_de_DE.Image")));
            this.btnLanguage_de_DE.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_de_DE.SmallImage")));
            this.btnLanguage_de_DE.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_de_DE.Tag = null;
            resources.ApplyResources(this.btnLanguage_de_DE, "btnLanguage_de_DE");
            this.btnLanguage_de_DE.ToolTip = null;
            this.btnLanguage_de_DE.ToolTipImage = null;
            this.btnLanguage_de_DE.ToolTipTitle = null;
            this.btnLanguage_de_DE.Click += new System.EventHandler(this.deDElanguage_Click);
            // btnLanguage_cs_CZ
            this.btnLanguage_cs_CZ.AltKey = null;
            this.btnLanguage_cs_CZ.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_cs_CZ.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_cs_CZ.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_cs_CZ.Image")));
            this.btnLanguage_cs_CZ.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_cs_CZ.SmallImage")));
            this.btnLanguage_cs_CZ.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_cs_CZ.Tag = null;
            resources.ApplyResources(this.btnLanguage_cs_CZ, "btnLanguage_cs_CZ");
            this.btnLanguage_cs_CZ.ToolTip = null;
            this.btnLanguage_cs_CZ.ToolTipImage = null;
            this.btnLanguage_cs_CZ.ToolTipTitle = null;
            this.btnLanguage_cs_CZ.Click += new System.EventHandler(this.csCZlanguage_Click);
            // btnLanguage_zh_CHS
            this.btnLanguage_zh_CHS.AltKey = null;
            this.btnLanguage_zh_CHS.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_zh_CHS.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_zh_CHS.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_zh_CHS.Image")));
            this.btnLanguage_zh_CHS.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_zh_CHS.SmallImage")));
            this.btnLanguage_zh_CHS.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_zh_CHS.Tag = null;
            resources.ApplyResources(this.btnLanguage_zh_CHS, "btnLanguage_zh_CHS");
            this.btnLanguage_zh_CHS.ToolTip = null;
            this.btnLanguage_zh_CHS.ToolTipImage = null;
            this.btnLanguage_zh_CHS.ToolTipTitle = null;
            this.btnLanguage_zh_CHS.Click += new System.EventHandler(this.zhCHSlanguage_Click);
            // btnLanguage_zh_CHT
            this.btnLanguage_zh_CHT.AltKey = null;
            this.btnLanguage_zh_CHT.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.btnLanguage_zh_CHT.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguage_zh_CHT.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage_zh_CHT.Image")));
            this.btnLanguage_zh_CHT.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguage_zh_CHT.SmallImage")));
            this.btnLanguage_zh_CHT.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguage_zh_CHT.Tag = null;
            resources.ApplyResources(this.btnLanguage_zh_CHT, "btnLanguage_zh_CHT");
            this.btnLanguage_zh_CHT.ToolTip = null;
            this.btnLanguage_zh_CHT.ToolTipImage = null;
            this.btnLanguage_zh_CHT.ToolTipTitle = null;
            this.btnLanguage_zh_CHT.Click += new System.EventHandler(this.zhCHTlanguage_Click);
            // ribbonTab4
            this.ribbonTab4.Panels.Add(this.ribbonPanel11);
            this.ribbonTab4.Panels.Add(this.ribbonPanel14);
            this.ribbonTab4.Panels.Add(this.ribbonPanel18);
            this.ribbonTab4.Panels.Add(this.ribbonPanel15);
            this.ribbonTab4.Tag = null;
            resources.ApplyResources(this.ribbonTab4, "ribbonTab4");
            // ribbonPanel11
            this.ribbonPanel11.ButtonMoreVisible = false;
            this.ribbonPanel11.Items.Add(this.btnOpenAlarmLog);
            this.ribbonPanel11.Items.Add(this.btnClearAlarmLog);
            this.ribbonPanel11.Items.Add(this.ribbonSeparator3);
            this.ribbonPanel11.Items.Add(this.btnClearAllAlarmLog);
            this.ribbonPanel11.Tag = null;
            resources.ApplyResources(this.ribbonPanel11, "ribbonPanel11");
            this.ribbonPanel11.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnOpenAlarmLog
            this.btnOpenAlarmLog.AltKey = null;
            this.btnOpenAlarmLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnOpenAlarmLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnOpenAlarmLog.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenAlarmLog.Image")));
            this.btnOpenAlarmLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnOpenAlarmLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOpenAlarmLog.SmallImage")));
            this.btnOpenAlarmLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnOpenAlarmLog.Tag = null;
            resources.ApplyResources(this.btnOpenAlarmLog, "btnOpenAlarmLog");
            this.btnOpenAlarmLog.ToolTipImage = null;
            this.btnOpenAlarmLog.ToolTipTitle = null;
            this.btnOpenAlarmLog.Click += new System.EventHandler(this.btnAlarmLogShow1_Click);
            this.btnOpenAlarmLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnOpenAlarmLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnClearAlarmLog
            this.btnClearAlarmLog.AltKey = null;
            this.btnClearAlarmLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClearAlarmLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClearAlarmLog.Image = ((System.Drawing.Image)(resources.GetObject("btnClearAlarmLog.Image")));
            this.btnClearAlarmLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnClearAlarmLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClearAlarmLog.SmallImage")));
            this.btnClearAlarmLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClearAlarmLog.Tag = null;
            resources.ApplyResources(this.btnClearAlarmLog, "btnClearAlarmLog");
            this.btnClearAlarmLog.ToolTipImage = null;
            this.btnClearAlarmLog.ToolTipTitle = null;
            this.btnClearAlarmLog.Click += new System.EventHandler(this.btnAlarmLogClear_Click);
            this.btnClearAlarmLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnClearAlarmLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonSeparator3
            this.ribbonSeparator3.AltKey = null;
            this.ribbonSeparator3.Image = null;
            this.ribbonSeparator3.Tag = null;
            this.ribbonSeparator3.Text = null;
            this.ribbonSeparator3.ToolTip = null;
            this.ribbonSeparator3.ToolTipImage = null;
            this.ribbonSeparator3.ToolTipTitle = null;
            // btnClearAllAlarmLog
            this.btnClearAllAlarmLog.AltKey = null;
            this.btnClearAllAlarmLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClearAllAlarmLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClearAllAlarmLog.Image = ((System.Drawing.Image)(resources.GetObject("btnClearAllAlarmLog.Image")));
            this.btnClearAllAlarmLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnClearAllAlarmLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClearAllAlarmLog.SmallImage")));
            this.btnClearAllAlarmLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClearAllAlarmLog.Tag = null;
            resources.ApplyResources(this.btnClearAllAlarmLog, "btnClearAllAlarmLog");
            this.btnClearAllAlarmLog.ToolTipImage = null;
            this.btnClearAllAlarmLog.ToolTipTitle = null;
            this.btnClearAllAlarmLog.Click += new System.EventHandler(this.btnAlarmLogClearAll_Click);
            this.btnClearAllAlarmLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnClearAllAlarmLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel14
            this.ribbonPanel14.ButtonMoreVisible = false;
            this.ribbonPanel14.Items.Add(this.btnOpenPingLog);
            this.ribbonPanel14.Items.Add(this.btnClearPingLog);
            this.ribbonPanel14.Items.Add(this.ribbonSeparator4);
            this.ribbonPanel14.Items.Add(this.btnClearAllPingLog);
            this.ribbonPanel14.Tag = null;
            resources.ApplyResources(this.ribbonPanel14, "ribbonPanel14");
            this.ribbonPanel14.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnOpenPingLog
            this.btnOpenPingLog.AltKey = null;
            this.btnOpenPingLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnOpenPingLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnOpenPingLog.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenPingLog.Image")));
            this.btnOpenPingLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnOpenPingLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOpenPingLog.SmallImage")));
            this.btnOpenPingLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnOpenPingLog.Tag = null;
            resources.ApplyResources(this.btnOpenPingLog, "btnOpenPingLog");
            this.btnOpenPingLog.ToolTipImage = null;
            this.btnOpenPingLog.ToolTipTitle = null;
            this.btnOpenPingLog.Click += new System.EventHandler(this.btnPingLogShow1_Click);
            this.btnOpenPingLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnOpenPingLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnClearPingLog
            this.btnClearPingLog.AltKey = null;
            this.btnClearPingLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClearPingLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClearPingLog.Image = ((System.Drawing.Image)(resources.GetObject("btnClearPingLog.Image")));
            this.btnClearPingLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnClearPingLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClearPingLog.SmallImage")));
            this.btnClearPingLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClearPingLog.Tag = null;
            resources.ApplyResources(this.btnClearPingLog, "btnClearPingLog");
            this.btnClearPingLog.ToolTipImage = null;
            this.btnClearPingLog.ToolTipTitle = null;
            this.btnClearPingLog.Click += new System.EventHandler(this.btnPingLogClear_Click);
            this.btnClearPingLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnClearPingLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonSeparator4
            this.ribbonSeparator4.AltKey = null;
            this.ribbonSeparator4.Image = null;
            this.ribbonSeparator4.Tag = null;
            this.ribbonSeparator4.Text = null;
            this.ribbonSeparator4.ToolTip = null;
            this.ribbonSeparator4.ToolTipImage = null;
            this.ribbonSeparator4.ToolTipTitle = null;
            // btnClearAllPingLog
            this.btnClearAllPingLog.AltKey = null;
            this.btnClearAllPingLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClearAllPingLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClearAllPingLog.Image = ((System.Drawing.Image)(resources.GetObject("btnClearAllPingLog.Image")));
            this.btnClearAllPingLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnClearAllPingLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClearAllPingLog.SmallImage")));
            this.btnClearAllPingLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClearAllPingLog.Tag = null;
            resources.ApplyResources(this.btnClearAllPingLog, "btnClearAllPingLog");
            this.btnClearAllPingLog.ToolTipImage = null;
            this.btnClearAllPingLog.ToolTipTitle = null;
            this.btnClearAllPingLog.Click += new System.EventHandler(this.btnPingLogClearAll_Click);
            this.btnClearAllPingLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnClearAllPingLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel18
            this.ribbonPanel18.ButtonMoreVisible = false;
            this.ribbonPanel18.Items.Add(this.btnOpenPingStatistics);
            this.ribbonPanel18.Items.Add(this.btnClearPingStatistics);
            this.ribbonPanel18.Items.Add(this.ribbonSeparator5);
            this.ribbonPanel18.Items.Add(this.btnClearAllPingStatistics);
            this.ribbonPanel18.Tag = null;
            resources.ApplyResources(this.ribbonPanel18, "ribbonPanel18");
            // btnOpenPingStatistics
            this.btnOpenPingStatistics.AltKey = null;
            this.btnOpenPingStatistics.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnOpenPingStatistics.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnOpenPingStatistics.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenPingStatistics.Image")));
            this.btnOpenPingStatistics.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnOpenPingStatistics.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOpenPingStatistics.SmallImage")));
            this.btnOpenPingStatistics.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnOpenPingStatistics.Tag = null;
            resources.ApplyResources(this.btnOpenPingStatistics, "btnOpenPingStatistics");
            this.btnOpenPingStatistics.ToolTipImage = null;
            this.btnOpenPingStatistics.ToolTipTitle = null;
            this.btnOpenPingStatistics.Click += new System.EventHandler(this.btnPingStatisticsShow1_Click);
            this.btnOpenPingStatistics.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnOpenPingStatistics.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnClearPingStatistics
            this.btnClearPingStatistics.AltKey = null;
            this.btnClearPingStatistics.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClearPingStatistics.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClearPingStatistics.Image = ((System.Drawing.Image)(resources.GetObject("btnClearPingStatistics.Image")));
            this.btnClearPingStatistics.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnClearPingStatistics.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClearPingStatistics.SmallImage")));
            this.btnClearPingStatistics.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClearPingStatistics.Tag = null;
            resources.ApplyResources(this.btnClearPingStatistics, "btnClearPingStatistics");
            this.btnClearPingStatistics.ToolTipImage = null;
            this.btnClearPingStatistics.ToolTipTitle = null;
            this.btnClearPingStatistics.Click += new System.EventHandler(this.btnPingStatisticsClear_Click);
            this.btnClearPingStatistics.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnClearPingStatistics.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonSeparator5
            this.ribbonSeparator5.AltKey = null;
            this.ribbonSeparator5.Image = null;
            this.ribbonSeparator5.Tag = null;
            this.ribbonSeparator5.Text = null;
            this.ribbonSeparator5.ToolTip = null;
            this.ribbonSeparator5.ToolTipImage = null;
            this.ribbonSeparator5.ToolTipTitle = null;
            // btnClearAllPingStatistics
            this.btnClearAllPingStatistics.AltKey = null;
            this.btnClearAllPingStatistics.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClearAllPingStatistics.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClearAllPingStatistics.Image = ((System.Drawing.Image)(resources.GetObject("btnClearAllPingStatistics.Image")));
            this.btnClearAllPingStatistics.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnClearAllPingStatistics.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClearAllPingStatistics.SmallImage")));
            this.btnClearAllPingStatistics.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClearAllPingStatistics.Tag = null;
            resources.ApplyResources(this.btnClearAllPingStatistics, "btnClearAllPingStatistics");
            this.btnClearAllPingStatistics.ToolTipImage = null;
            this.btnClearAllPingStatistics.ToolTipTitle = null;
            this.btnClearAllPingStatistics.Click += new System.EventHandler(this.btnPingStatisticsClearAll_Click);
            this.btnClearAllPingStatistics.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnClearAllPingStatistics.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel15
            this.ribbonPanel15.ButtonMoreVisible = false;
            this.ribbonPanel15.Items.Add(this.btnClearEventLog);
            this.ribbonPanel15.Tag = null;
            resources.ApplyResources(this.ribbonPanel15, "ribbonPanel15");
            this.ribbonPanel15.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnClearEventLog
            this.btnClearEventLog.AltKey = null;
            this.btnClearEventLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClearEventLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClearEventLog.Image = ((System.Drawing.Image)(resources.GetObject("btnClearEventLog.Image")));
            this.btnClearEventLog.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnClearEventLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClearEventLog.SmallImage")));
            this.btnClearEventLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClearEventLog.Tag = null;
            resources.ApplyResources(this.btnClearEventLog, "btnClearEventLog");
            this.btnClearEventLog.ToolTipImage = null;
            this.btnClearEventLog.ToolTipTitle = null;
            this.btnClearEventLog.Click += new System.EventHandler(this.btnEventLogClear_Click);
            this.btnClearEventLog.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnClearEventLog.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonTab5
            this.ribbonTab5.Panels.Add(this.ribbonPanel16);
            this.ribbonTab5.Panels.Add(this.ribbonPanel17);
            this.ribbonTab5.Tag = null;
            resources.ApplyResources(this.ribbonTab5, "ribbonTab5");
            // ribbonPanel16
            this.ribbonPanel16.ButtonMoreVisible = false;
            this.ribbonPanel16.Items.Add(this.btnGstart);
            this.ribbonPanel16.Items.Add(this.btnContents);
            this.ribbonPanel16.Items.Add(this.btnHomePage);
            this.ribbonPanel16.Items.Add(this.btnBugReport);
            this.ribbonPanel16.Items.Add(this.btnAbout);
            this.ribbonPanel16.Tag = null;
            resources.ApplyResources(this.ribbonPanel16, "ribbonPanel16");
            this.ribbonPanel16.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnGstart
            this.btnGstart.AltKey = null;
            this.btnGstart.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnGstart.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnGstart.Image = ((System.Drawing.Image)(resources.GetObject("btnGstart.Image")));
            this.btnGstart.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnGstart.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnGstart.SmallImage")));
            this.btnGstart.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnGstart.Tag = null;
            resources.ApplyResources(this.btnGstart, "btnGstart");
            this.btnGstart.ToolTipImage = null;
            this.btnGstart.ToolTipTitle = null;
            this.btnGstart.Click += new System.EventHandler(this.btnGstart_Click);
            this.btnGstart.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnGstart.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnContents
            this.btnContents.AltKey = null;
            this.btnContents.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnContents.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnContents.DropDownItems.Add(this.ribbonButton16);
            this.btnContents.Image = ((System.Drawing.Image)(resources.GetObject("btnContents.Image")));
            this.btnContents.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnContents.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnContents.SmallImage")));
            this.btnContents.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnContents.Tag = null;
            resources.ApplyResources(this.btnContents, "btnContents");
            this.btnContents.ToolTipImage = null;
            this.btnContents.ToolTipTitle = null;
            this.btnContents.Click += new System.EventHandler(this.btnContents_Click);
            this.btnContents.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnContents.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonButton16
            this.ribbonButton16.AltKey = null;
            this.ribbonButton16.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton16.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton16.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton16.Image")));
            this.ribbonButton16.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton16.SmallImage")));
            this.ribbonButton16.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton16.Tag = null;
            resources.ApplyResources(this.ribbonButton16, "ribbonButton16");
            this.ribbonButton16.ToolTip = null;
            this.ribbonButton16.ToolTipImage = null;
            this.ribbonButton16.ToolTipTitle = null;
            // btnHomePage
            this.btnHomePage.AltKey = null;
            this.btnHomePage.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnHomePage.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnHomePage.Image = ((System.Drawing.Image)(resources.GetObject("btnHomePage.Image")));
            this.btnHomePage.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnHomePage.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnHomePage.SmallImage")));
            this.btnHomePage.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnHomePage.Tag = null;
            resources.ApplyResources(this.btnHomePage, "btnHomePage");
            this.btnHomePage.ToolTipImage = null;
            this.btnHomePage.ToolTipTitle = null;
            this.btnHomePage.Click += new System.EventHandler(this.btnHomePage_Click);
            this.btnHomePage.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnHomePage.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnBugReport
            this.btnBugReport.AltKey = null;
            this.btnBugReport.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnBugReport.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnBugReport.Image = ((System.Drawing.Image)(resources.GetObject("btnBugReport.Image")));
            this.btnBugReport.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnBugReport.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnBugReport.SmallImage")));
            this.btnBugReport.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnBugReport.Tag = null;
            resources.ApplyResources(this.btnBugReport, "btnBugReport");
            this.btnBugReport.ToolTipImage = null;
            this.btnBugReport.ToolTipTitle = null;
            this.btnBugReport.Click += new System.EventHandler(this.btnBugReport_Click);
            this.btnBugReport.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnBugReport.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnAbout
            this.btnAbout.AltKey = null;
            this.btnAbout.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnAbout.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnAbout.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAbout.SmallImage")));
            this.btnAbout.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnAbout.Tag = null;
            resources.ApplyResources(this.btnAbout, "btnAbout");
            this.btnAbout.ToolTipImage = null;
            this.btnAbout.ToolTipTitle = null;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            this.btnAbout.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnAbout.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // ribbonPanel17
            this.ribbonPanel17.ButtonMoreVisible = false;
            this.ribbonPanel17.Items.Add(this.btnBuy);
            this.ribbonPanel17.Items.Add(this.btnKey);
            this.ribbonPanel17.Tag = null;
            resources.ApplyResources(this.ribbonPanel17, "ribbonPanel17");
            this.ribbonPanel17.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnBuy
            this.btnBuy.AltKey = null;
            this.btnBuy.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnBuy.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnBuy.Image = ((System.Drawing.Image)(resources.GetObject("btnBuy.Image")));
            this.btnBuy.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnBuy.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnBuy.SmallImage")));
            this.btnBuy.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnBuy.Tag = null;
            resources.ApplyResources(this.btnBuy, "btnBuy");
            this.btnBuy.ToolTipImage = null;
            this.btnBuy.ToolTipTitle = null;
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            this.btnBuy.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnBuy.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // btnKey
            this.btnKey.AltKey = null;
            this.btnKey.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnKey.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnKey.Image = ((System.Drawing.Image)(resources.GetObject("btnKey.Image")));
            this.btnKey.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
            this.btnKey.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnKey.SmallImage")));
            this.btnKey.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnKey.Tag = null;
            resources.ApplyResources(this.btnKey, "btnKey");
            this.btnKey.ToolTipImage = null;
            this.btnKey.ToolTipTitle = null;
            this.btnKey.Click += new System.EventHandler(this.btnKey_Click);
            this.btnKey.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseEnter);
            this.btnKey.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.RibbonButton_MouseLeave);
            // imageListDrag
            this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageListDrag, "imageListDrag");
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            // ribbonSeparator1
            this.ribbonSeparator1.AltKey = null;
            this.ribbonSeparator1.Image = null;
            this.ribbonSeparator1.Tag = null;
            this.ribbonSeparator1.Text = null;
            this.ribbonSeparator1.ToolTip = null;
            this.ribbonSeparator1.ToolTipImage = null;
            this.ribbonSeparator1.ToolTipTitle = null;
            // tmrUpdateResults
            this.tmrUpdateResults.Interval = 5000;
            this.tmrUpdateResults.Tick += new System.EventHandler(this.tmrUpdateResults_Tick);
            // bkgUpdateResults
            this.bkgUpdateResults.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkgUpdateResults_RunWorkerCompleted);
            // bkgSound
            this.bkgSound.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkgSound_DoWork);
            this.bkgSound.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkgSound_RunWorkerCompleted);
            // trayIcon
            this.trayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.trayIcon.ContextMenuStrip = this.trayContextMenu;
            resources.ApplyResources(this.trayIcon, "trayIcon");
            this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayIcon_MouseDoubleClick);
            // trayContextMenu
            this.trayContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trayContextMenuRestore,
            this.trayContextMenuMinimize,
            this.toolStripSeparator6,
            this.trayContextMenuStart,
            this.trayContextMenuStop,
            this.toolStripSeparator7,
            this.trayContextMenuHelp,
            this.toolStripSeparator8,
            this.trayContextMenuExit});
            this.trayContextMenu.Name = "trayContextMenu";
            this.helpProvider1.SetShowHelp(this.trayContextMenu, ((bool)(resources.GetObject("trayContextMenu.ShowHelp"))));
            resources.ApplyResources(this.trayContextMenu, "trayContextMenu");
            this.trayContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.trayContextMenu_Opening);
            // trayContextMenuRestore
            resources.ApplyResources(this.trayContextMenuRestore, "trayContextMenuRestore");
            this.trayContextMenuRestore.Name = "trayContextMenuRestore";
            this.trayContextMenuRestore.Click += new System.EventHandler(this.trayContextMenu1_Click);
            // trayContextMenuMinimize
            resources.ApplyResources(this.trayContextMenuMinimize, "trayContextMenuMinimize");
            this.trayContextMenuMinimize.Name = "trayContextMenuMinimize";
            this.trayContextMenuMinimize.Click += new System.EventHandler(this.trayContextMenu2_Click);
            // toolStripSeparator6
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // trayContextMenuStart
            this.trayContextMenuStart.Name = "trayContextMenuStart";
            resources.ApplyResources(this.trayContextMenuStart, "trayContextMenuStart");
            this.trayContextMenuStart.Click += new System.EventHandler(this.btnStart_Click);
            // trayContextMenuStop
            this.trayContextMenuStop.Name = "trayContextMenuStop";
            resources.ApplyResources(this.trayContextMenuStop, "trayContextMenuStop");
            this.trayContextMenuStop.Click += new System.EventHandler(this.btnStop_Click);
            // toolStripSeparator7
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // trayContextMenuHelp
            this.trayContextMenuHelp.Name = "trayContextMenuHelp";
            resources.ApplyResources(this.trayContextMenuHelp, "trayContextMenuHelp");
            this.trayContextMenuHelp.Click += new System.EventHandler(this.btnContents_Click);
            // toolStripSeparator8
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // trayContextMenuExit
            this.trayContextMenuExit.Name = "trayContextMenuExit";
            resources.ApplyResources(this.trayContextMenuExit, "trayContextMenuExit");
            this.trayContextMenuExit.Click += new System.EventHandler(this.trayContextMenu6_Click);
            // toolTip1
            this.toolTip1.AutomaticDelay = 0;
            this.toolTip1.AutoPopDelay = 25000;
            this.toolTip1.BackColor = System.Drawing.SystemColors.InfoText;
            this.toolTip1.InitialDelay = 1500;
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.ReshowDelay = 0;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            this.toolTip1.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTip1_Draw);
            // btnShowGroups
            this.btnShowGroups.AltKey = null;
            this.btnShowGroups.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnShowGroups.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnShowGroups.Image = ((System.Drawing.Image)(resources.GetObject("btnShowGroups.Image")));
            this.btnShowGroups.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnShowGroups.SmallImage")));
            this.btnShowGroups.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnShowGroups.Tag = null;
            resources.ApplyResources(this.btnShowGroups, "btnShowGroups");
            this.btnShowGroups.ToolTip = null;
            this.btnShowGroups.ToolTipImage = null;
            this.btnShowGroups.ToolTipTitle = null;
            this.btnShowGroups.Click += new System.EventHandler(this.btnShowGroups_Click);
            // ribbonButton20
            this.ribbonButton20.AltKey = null;
            this.ribbonButton20.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton20.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton20.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton20.Image")));
            this.ribbonButton20.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton20.SmallImage")));
            this.ribbonButton20.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton20.Tag = null;
            resources.ApplyResources(this.ribbonButton20, "ribbonButton20");
            this.ribbonButton20.ToolTip = null;
            this.ribbonButton20.ToolTipImage = null;
            this.ribbonButton20.ToolTipTitle = null;
            // ribbonButton2
            this.ribbonButton2.AltKey = null;
            this.ribbonButton2.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton2.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton2.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.Image")));
            this.ribbonButton2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.SmallImage")));
            this.ribbonButton2.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton2.Tag = null;
            this.ribbonButton2.Text = null;
            this.ribbonButton2.ToolTip = null;
            this.ribbonButton2.ToolTipImage = null;
            this.ribbonButton2.ToolTipTitle = null;
            // tmrRgn
            this.tmrRgn.Enabled = true;
            this.tmrRgn.Interval = 2000;
            this.tmrRgn.Tick += new System.EventHandler(this.tmrRgn_Tick);
            // ribbonButton3
            this.ribbonButton3.AltKey = null;
            this.ribbonButton3.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton3.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton3.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.Image")));
            this.ribbonButton3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.SmallImage")));
            this.ribbonButton3.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton3.Tag = null;
            this.ribbonButton3.Text = null;
            this.ribbonButton3.ToolTip = null;
            this.ribbonButton3.ToolTipImage = null;
            this.ribbonButton3.ToolTipTitle = null;
            // $this
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.ribbon1);
            this.Name = "MainForm";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panelNagScreen.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureNag)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.cntTrv.ResumeLayout(false);
            this.cntLvh.ResumeLayout(false);
            this.cntLvEvent.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.trayContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

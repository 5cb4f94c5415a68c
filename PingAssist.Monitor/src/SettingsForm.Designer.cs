using System;
using System.Windows.Forms;
namespace PingAssist {
   partial class SettingsForm {
       private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.listViewCommands = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.groupGeneral = new System.Windows.Forms.GroupBox();
            this.chkRunMonitor = new System.Windows.Forms.CheckBox();
            this.txtSrvAddr = new System.Windows.Forms.TextBox();
            this.lblSrvAddr = new System.Windows.Forms.Label();
            this.groupSoundNtf = new System.Windows.Forms.GroupBox();
            this.chkConfirmSoundNotifications = new System.Windows.Forms.CheckBox();
            this.btnSoundAlarmOff = new System.Windows.Forms.Button();
            this.btnSoundAlarmOn = new System.Windows.Forms.Button();
            this.txtSoundAlarmOff = new System.Windows.Forms.TextBox();
            this.txtSoundAlarmOn = new System.Windows.Forms.TextBox();
            this.lblSoundAlarmOff = new System.Windows.Forms.Label();
            this.lblSoundAlarmOn = new System.Windows.Forms.Label();
            this.groupListStyle = new System.Windows.Forms.GroupBox();
            this.numMxmValue = new System.Windows.Forms.NumericUpDown();
            this.rbtnGraphikalStyle = new System.Windows.Forms.RadioButton();
            this.lblMs = new System.Windows.Forms.Label();
            this.lblMxmValue = new System.Windows.Forms.Label();
            this.rbtnDetailedStyle = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnDbDirectory = new System.Windows.Forms.Button();
            this.txtDbPath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkUseScheduler = new System.Windows.Forms.CheckBox();
            this.numDelayPinging = new System.Windows.Forms.NumericUpDown();
            this.chkStartPinging = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnScheduler = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbtnSendSubject = new System.Windows.Forms.RadioButton();
            this.rbtnSendBody = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnUnCheckAllEmail = new System.Windows.Forms.Button();
            this.btnCheckAllEmail = new System.Windows.Forms.Button();
            this.chkEml_03 = new System.Windows.Forms.CheckBox();
            this.chkEml_02 = new System.Windows.Forms.CheckBox();
            this.chkEml_01 = new System.Windows.Forms.CheckBox();
            this.chkEml_23 = new System.Windows.Forms.CheckBox();
            this.chkEml_22 = new System.Windows.Forms.CheckBox();
            this.chkEml_21 = new System.Windows.Forms.CheckBox();
            this.chkEml_20 = new System.Windows.Forms.CheckBox();
            this.chkEml_19 = new System.Windows.Forms.CheckBox();
            this.chkEml_18 = new System.Windows.Forms.CheckBox();
            this.chkEml_17 = new System.Windows.Forms.CheckBox();
            this.chkEml_16 = new System.Windows.Forms.CheckBox();
            this.chkEml_15 = new System.Windows.Forms.CheckBox();
            this.chkEml_14 = new System.Windows.Forms.CheckBox();
            this.chkEml_13 = new System.Windows.Forms.CheckBox();
            this.chkEml_12 = new System.Windows.Forms.CheckBox();
            this.chkEml_11 = new System.Windows.Forms.CheckBox();
            this.chkEml_10 = new System.Windows.Forms.CheckBox();
            this.chkEml_09 = new System.Windows.Forms.CheckBox();
            this.chkEml_08 = new System.Windows.Forms.CheckBox();
            this.chkEml_07 = new System.Windows.Forms.CheckBox();
            this.chkEml_06 = new System.Windows.Forms.CheckBox();
            this.chkEml_05 = new System.Windows.Forms.CheckBox();
            this.chkEml_04 = new System.Windows.Forms.CheckBox();
            this.chkEml_00 = new System.Windows.Forms.CheckBox();
            this.txtEmailStatusNotifications = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtEmailAlarmNotifications2_1 = new System.Windows.Forms.TextBox();
            this.txtEmailAlarmNotifications2 = new System.Windows.Forms.TextBox();
            this.txtEmailAlarmNotifications1_1 = new System.Windows.Forms.TextBox();
            this.txtEmailAlarmNotifications1 = new System.Windows.Forms.TextBox();
            this.txtEmailAlarmNotifications = new System.Windows.Forms.TextBox();
            this.label5_3 = new System.Windows.Forms.Label();
            this.label5_1 = new System.Windows.Forms.Label();
            this.label5_2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.chkEmailStatusNotifications = new System.Windows.Forms.CheckBox();
            this.chkEmailAlarmNotifications = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDeleteEmail = new System.Windows.Forms.Button();
            this.btnAddEmail = new System.Windows.Forms.Button();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.listEmailRecipients = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbnSllSecure = new System.Windows.Forms.RadioButton();
            this.rbnNoSecure = new System.Windows.Forms.RadioButton();
            this.chkSmtpAuthentication = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSmtpPassword = new System.Windows.Forms.TextBox();
            this.txtSmtpUser = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnEmailTest = new System.Windows.Forms.Button();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.numSmtpPort = new System.Windows.Forms.NumericUpDown();
            this.txtSmtpEmail = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtSmtpServer = new System.Windows.Forms.TextBox();
            this.lbldefaultPort = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.btnUnCheckAllNet = new System.Windows.Forms.Button();
            this.btnCheckAllNet = new System.Windows.Forms.Button();
            this.chkNet_03 = new System.Windows.Forms.CheckBox();
            this.chkNet_02 = new System.Windows.Forms.CheckBox();
            this.chkNet_01 = new System.Windows.Forms.CheckBox();
            this.chkNet_23 = new System.Windows.Forms.CheckBox();
            this.chkNet_22 = new System.Windows.Forms.CheckBox();
            this.chkNet_21 = new System.Windows.Forms.CheckBox();
            this.chkNet_20 = new System.Windows.Forms.CheckBox();
            this.chkNet_19 = new System.Windows.Forms.CheckBox();
            this.chkNet_18 = new System.Windows.Forms.CheckBox();
            this.chkNet_17 = new System.Windows.Forms.CheckBox();
            this.chkNet_16 = new System.Windows.Forms.CheckBox();
            this.chkNet_15 = new System.Windows.Forms.CheckBox();
            this.chkNet_14 = new System.Windows.Forms.CheckBox();
            this.chkNet_13 = new System.Windows.Forms.CheckBox();
            this.chkNet_12 = new System.Windows.Forms.CheckBox();
            this.chkNet_11 = new System.Windows.Forms.CheckBox();
            this.chkNet_10 = new System.Windows.Forms.CheckBox();
            this.chkNet_09 = new System.Windows.Forms.CheckBox();
            this.chkNet_08 = new System.Windows.Forms.CheckBox();
            this.chkNet_07 = new System.Windows.Forms.CheckBox();
            this.chkNet_06 = new System.Windows.Forms.CheckBox();
            this.chkNet_05 = new System.Windows.Forms.CheckBox();
            this.chkNet_04 = new System.Windows.Forms.CheckBox();
            this.chkNet_00 = new System.Windows.Forms.CheckBox();
            this.chkNetworkStatusNotifications = new System.Windows.Forms.CheckBox();
            this.chkNetworkAlarmNotifications = new System.Windows.Forms.CheckBox();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDeleteNet = new System.Windows.Forms.Button();
            this.btnAddNet = new System.Windows.Forms.Button();
            this.txtNet = new System.Windows.Forms.TextBox();
            this.listNetworkRecipients = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.btnUpTask = new System.Windows.Forms.Button();
            this.btnDownTask = new System.Windows.Forms.Button();
            this.btnDeleteTask = new System.Windows.Forms.Button();
            this.btnAddTask = new System.Windows.Forms.Button();
            this.listTasks = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.chkSms_03 = new System.Windows.Forms.CheckBox();
            this.chkSms_02 = new System.Windows.Forms.CheckBox();
            this.chkSms_01 = new System.Windows.Forms.CheckBox();
            this.chkSms_23 = new System.Windows.Forms.CheckBox();
            this.chkSms_22 = new System.Windows.Forms.CheckBox();
            this.chkSms_21 = new System.Windows.Forms.CheckBox();
            this.chkSms_20 = new System.Windows.Forms.CheckBox();
            this.chkSms_19 = new System.Windows.Forms.CheckBox();
            this.chkSms_18 = new System.Windows.Forms.CheckBox();
            this.chkSms_17 = new System.Windows.Forms.CheckBox();
            this.chkSms_16 = new System.Windows.Forms.CheckBox();
            this.chkSms_15 = new System.Windows.Forms.CheckBox();
            this.chkSms_14 = new System.Windows.Forms.CheckBox();
            this.chkSms_13 = new System.Windows.Forms.CheckBox();
            this.chkSms_12 = new System.Windows.Forms.CheckBox();
            this.chkSms_11 = new System.Windows.Forms.CheckBox();
            this.chkSms_10 = new System.Windows.Forms.CheckBox();
            this.chkSms_09 = new System.Windows.Forms.CheckBox();
            this.chkSms_08 = new System.Windows.Forms.CheckBox();
            this.chkSms_07 = new System.Windows.Forms.CheckBox();
            this.chkSms_06 = new System.Windows.Forms.CheckBox();
            this.chkSms_05 = new System.Windows.Forms.CheckBox();
            this.chkSms_04 = new System.Windows.Forms.CheckBox();
            this.chkSms_00 = new System.Windows.Forms.CheckBox();
            this.chkSmsStatusNotifications = new System.Windows.Forms.CheckBox();
            this.chkSmsAlarmNotifications = new System.Windows.Forms.CheckBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.linkLabel4 = new System.Windows.Forms.LinkLabel();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.label19 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.btnDeleteSms = new System.Windows.Forms.Button();
            this.btnAddSms = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.listSmsRecipients = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.TabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupGeneral.SuspendLayout();
            this.groupSoundNtf.SuspendLayout();
            this.groupListStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMxmValue)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayPinging)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmtpPort)).BeginInit();
            this.tabPage6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.AccessibleDescription = null;
            this.treeView1.AccessibleName = null;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.BackgroundImage = null;
            this.treeView1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.treeView1, null);
            this.helpProvider1.SetHelpNavigator(this.treeView1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("treeView1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.treeView1, null);
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.helpProvider1.SetShowHelp(this.treeView1, ((bool)(resources.GetObject("treeView1.ShowHelp"))));
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // TabControl1
            // 
            this.TabControl1.AccessibleDescription = null;
            this.TabControl1.AccessibleName = null;
            resources.ApplyResources(this.TabControl1, "TabControl1");
            this.TabControl1.BackgroundImage = null;
            this.TabControl1.Controls.Add(this.tabPage1);
            this.TabControl1.Controls.Add(this.tabPage2);
            this.TabControl1.Controls.Add(this.tabPage3);
            this.TabControl1.Controls.Add(this.tabPage4);
            this.TabControl1.Controls.Add(this.tabPage5);
            this.TabControl1.Controls.Add(this.tabPage6);
            this.TabControl1.Controls.Add(this.tabPage7);
            this.TabControl1.Controls.Add(this.tabPage8);
            this.TabControl1.Controls.Add(this.tabPage9);
            this.TabControl1.Controls.Add(this.tabPage10);
            this.TabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.TabControl1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.TabControl1, null);
            this.helpProvider1.SetHelpNavigator(this.TabControl1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TabControl1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.TabControl1, null);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.TabControl1, ((bool)(resources.GetObject("TabControl1.ShowHelp"))));
            this.TabControl1.SelectedIndexChanged += new System.EventHandler(this.TabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.groupBox20);
            this.tabPage1.Controls.Add(this.groupGeneral);
            this.tabPage1.Controls.Add(this.groupSoundNtf);
            this.tabPage1.Controls.Add(this.groupListStyle);
            this.tabPage1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.tabPage1, null);
            this.helpProvider1.SetHelpNavigator(this.tabPage1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tabPage1, null);
            this.tabPage1.Name = "tabPage1";
            this.helpProvider1.SetShowHelp(this.tabPage1, ((bool)(resources.GetObject("tabPage1.ShowHelp"))));
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox20
            // 
            this.groupBox20.AccessibleDescription = null;
            this.groupBox20.AccessibleName = null;
            resources.ApplyResources(this.groupBox20, "groupBox20");
            this.groupBox20.BackgroundImage = null;
            this.groupBox20.Controls.Add(this.button1);
            this.groupBox20.Controls.Add(this.button4);
            this.groupBox20.Controls.Add(this.button7);
            this.groupBox20.Controls.Add(this.button9);
            this.groupBox20.Controls.Add(this.button8);
            this.groupBox20.Controls.Add(this.listViewCommands);
            this.groupBox20.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox20, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox20, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox20.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox20, null);
            this.groupBox20.Name = "groupBox20";
            this.helpProvider1.SetShowHelp(this.groupBox20, ((bool)(resources.GetObject("groupBox20.ShowHelp"))));
            this.groupBox20.TabStop = false;
            this.groupBox20.Enter += new System.EventHandler(this.groupGeneral_Enter);
            // 
            // button1
            // 
            this.button1.AccessibleDescription = null;
            this.button1.AccessibleName = null;
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackgroundImage = null;
            this.button1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button1, null);
            this.helpProvider1.SetHelpNavigator(this.button1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button1, null);
            this.button1.Image = global::PingAssist.Properties.Resources.up;
            this.button1.Name = "button1";
            this.helpProvider1.SetShowHelp(this.button1, ((bool)(resources.GetObject("button1.ShowHelp"))));
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.AccessibleDescription = null;
            this.button4.AccessibleName = null;
            resources.ApplyResources(this.button4, "button4");
            this.button4.BackgroundImage = null;
            this.button4.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button4, null);
            this.helpProvider1.SetHelpNavigator(this.button4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button4, null);
            this.button4.Image = global::PingAssist.Properties.Resources.down;
            this.button4.Name = "button4";
            this.helpProvider1.SetShowHelp(this.button4, ((bool)(resources.GetObject("button4.ShowHelp"))));
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click_1);
            // 
            // button7
            // 
            this.button7.AccessibleDescription = null;
            this.button7.AccessibleName = null;
            resources.ApplyResources(this.button7, "button7");
            this.button7.BackgroundImage = null;
            this.button7.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button7, null);
            this.helpProvider1.SetHelpNavigator(this.button7, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button7.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button7, null);
            this.button7.Name = "button7";
            this.helpProvider1.SetShowHelp(this.button7, ((bool)(resources.GetObject("button7.ShowHelp"))));
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button9
            // 
            this.button9.AccessibleDescription = null;
            this.button9.AccessibleName = null;
            resources.ApplyResources(this.button9, "button9");
            this.button9.BackgroundImage = null;
            this.button9.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button9, null);
            this.helpProvider1.SetHelpNavigator(this.button9, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button9.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button9, null);
            this.button9.Name = "button9";
            this.helpProvider1.SetShowHelp(this.button9, ((bool)(resources.GetObject("button9.ShowHelp"))));
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button8
            // 
            this.button8.AccessibleDescription = null;
            this.button8.AccessibleName = null;
            resources.ApplyResources(this.button8, "button8");
            this.button8.BackgroundImage = null;
            this.button8.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button8, null);
            this.helpProvider1.SetHelpNavigator(this.button8, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button8.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button8, null);
            this.button8.Name = "button8";
            this.helpProvider1.SetShowHelp(this.button8, ((bool)(resources.GetObject("button8.ShowHelp"))));
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // listViewCommands
            // 
            this.listViewCommands.AccessibleDescription = null;
            this.listViewCommands.AccessibleName = null;
            resources.ApplyResources(this.listViewCommands, "listViewCommands");
            this.listViewCommands.BackgroundImage = null;
            this.listViewCommands.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5});
            this.listViewCommands.Font = null;
            this.listViewCommands.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.helpProvider1.SetHelpKeyword(this.listViewCommands, null);
            this.helpProvider1.SetHelpNavigator(this.listViewCommands, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listViewCommands.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.listViewCommands, null);
            this.listViewCommands.HideSelection = false;
            this.listViewCommands.Name = "listViewCommands";
            this.helpProvider1.SetShowHelp(this.listViewCommands, ((bool)(resources.GetObject("listViewCommands.ShowHelp"))));
            this.listViewCommands.UseCompatibleStateImageBehavior = false;
            this.listViewCommands.View = System.Windows.Forms.View.Details;
            this.listViewCommands.SelectedIndexChanged += new System.EventHandler(this.listViewCommands_SelectedIndexChanged);
            this.listViewCommands.DoubleClick += new System.EventHandler(this.button9_Click);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = global::PingAssist.Properties.Resources.MainForm_Message2;
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // groupGeneral
            // 
            this.groupGeneral.AccessibleDescription = null;
            this.groupGeneral.AccessibleName = null;
            resources.ApplyResources(this.groupGeneral, "groupGeneral");
            this.groupGeneral.BackgroundImage = null;
            this.groupGeneral.Controls.Add(this.chkRunMonitor);
            this.groupGeneral.Controls.Add(this.txtSrvAddr);
            this.groupGeneral.Controls.Add(this.lblSrvAddr);
            this.groupGeneral.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupGeneral, null);
            this.helpProvider1.SetHelpNavigator(this.groupGeneral, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupGeneral.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupGeneral, null);
            this.groupGeneral.Name = "groupGeneral";
            this.helpProvider1.SetShowHelp(this.groupGeneral, ((bool)(resources.GetObject("groupGeneral.ShowHelp"))));
            this.groupGeneral.TabStop = false;
            this.groupGeneral.Enter += new System.EventHandler(this.groupGeneral_Enter);
            // 
            // chkRunMonitor
            // 
            this.chkRunMonitor.AccessibleDescription = null;
            this.chkRunMonitor.AccessibleName = null;
            resources.ApplyResources(this.chkRunMonitor, "chkRunMonitor");
            this.chkRunMonitor.BackgroundImage = null;
            this.chkRunMonitor.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkRunMonitor, null);
            this.helpProvider1.SetHelpNavigator(this.chkRunMonitor, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkRunMonitor.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkRunMonitor, null);
            this.chkRunMonitor.Name = "chkRunMonitor";
            this.helpProvider1.SetShowHelp(this.chkRunMonitor, ((bool)(resources.GetObject("chkRunMonitor.ShowHelp"))));
            this.chkRunMonitor.UseVisualStyleBackColor = true;
            // 
            // txtSrvAddr
            // 
            this.txtSrvAddr.AccessibleDescription = null;
            this.txtSrvAddr.AccessibleName = null;
            resources.ApplyResources(this.txtSrvAddr, "txtSrvAddr");
            this.txtSrvAddr.BackgroundImage = null;
            this.txtSrvAddr.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtSrvAddr, null);
            this.helpProvider1.SetHelpNavigator(this.txtSrvAddr, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtSrvAddr.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtSrvAddr, null);
            this.txtSrvAddr.Name = "txtSrvAddr";
            this.helpProvider1.SetShowHelp(this.txtSrvAddr, ((bool)(resources.GetObject("txtSrvAddr.ShowHelp"))));
            this.txtSrvAddr.TextChanged += new System.EventHandler(this.changed_monitor_settings);
            // 
            // lblSrvAddr
            // 
            this.lblSrvAddr.AccessibleDescription = null;
            this.lblSrvAddr.AccessibleName = null;
            resources.ApplyResources(this.lblSrvAddr, "lblSrvAddr");
            this.lblSrvAddr.Font = null;
            this.helpProvider1.SetHelpKeyword(this.lblSrvAddr, null);
            this.helpProvider1.SetHelpNavigator(this.lblSrvAddr, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblSrvAddr.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblSrvAddr, null);
            this.lblSrvAddr.Name = "lblSrvAddr";
            this.helpProvider1.SetShowHelp(this.lblSrvAddr, ((bool)(resources.GetObject("lblSrvAddr.ShowHelp"))));
            // 
            // groupSoundNtf
            // 
            this.groupSoundNtf.AccessibleDescription = null;
            this.groupSoundNtf.AccessibleName = null;
            resources.ApplyResources(this.groupSoundNtf, "groupSoundNtf");
            this.groupSoundNtf.BackgroundImage = null;
            this.groupSoundNtf.Controls.Add(this.chkConfirmSoundNotifications);
            this.groupSoundNtf.Controls.Add(this.btnSoundAlarmOff);
            this.groupSoundNtf.Controls.Add(this.btnSoundAlarmOn);
            this.groupSoundNtf.Controls.Add(this.txtSoundAlarmOff);
            this.groupSoundNtf.Controls.Add(this.txtSoundAlarmOn);
            this.groupSoundNtf.Controls.Add(this.lblSoundAlarmOff);
            this.groupSoundNtf.Controls.Add(this.lblSoundAlarmOn);
            this.groupSoundNtf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.groupSoundNtf, null);
            this.helpProvider1.SetHelpNavigator(this.groupSoundNtf, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupSoundNtf.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupSoundNtf, null);
            this.groupSoundNtf.Name = "groupSoundNtf";
            this.helpProvider1.SetShowHelp(this.groupSoundNtf, ((bool)(resources.GetObject("groupSoundNtf.ShowHelp"))));
            this.groupSoundNtf.TabStop = false;
            // 
            // chkConfirmSoundNotifications
            // 
            this.chkConfirmSoundNotifications.AccessibleDescription = null;
            this.chkConfirmSoundNotifications.AccessibleName = null;
            resources.ApplyResources(this.chkConfirmSoundNotifications, "chkConfirmSoundNotifications");
            this.chkConfirmSoundNotifications.BackgroundImage = null;
            this.chkConfirmSoundNotifications.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.chkConfirmSoundNotifications, null);
            this.helpProvider1.SetHelpNavigator(this.chkConfirmSoundNotifications, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkConfirmSoundNotifications.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkConfirmSoundNotifications, null);
            this.chkConfirmSoundNotifications.Name = "chkConfirmSoundNotifications";
            this.helpProvider1.SetShowHelp(this.chkConfirmSoundNotifications, ((bool)(resources.GetObject("chkConfirmSoundNotifications.ShowHelp"))));
            this.chkConfirmSoundNotifications.UseVisualStyleBackColor = true;
            // 
            // btnSoundAlarmOff
            // 
            this.btnSoundAlarmOff.AccessibleDescription = null;
            this.btnSoundAlarmOff.AccessibleName = null;
            resources.ApplyResources(this.btnSoundAlarmOff, "btnSoundAlarmOff");
            this.btnSoundAlarmOff.BackgroundImage = null;
            this.btnSoundAlarmOff.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnSoundAlarmOff, null);
            this.helpProvider1.SetHelpNavigator(this.btnSoundAlarmOff, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnSoundAlarmOff.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnSoundAlarmOff, null);
            this.btnSoundAlarmOff.Name = "btnSoundAlarmOff";
            this.helpProvider1.SetShowHelp(this.btnSoundAlarmOff, ((bool)(resources.GetObject("btnSoundAlarmOff.ShowHelp"))));
            this.btnSoundAlarmOff.UseVisualStyleBackColor = true;
            this.btnSoundAlarmOff.Click += new System.EventHandler(this.btnSoundAlarmOff_Click);
            // 
            // btnSoundAlarmOn
            // 
            this.btnSoundAlarmOn.AccessibleDescription = null;
            this.btnSoundAlarmOn.AccessibleName = null;
            resources.ApplyResources(this.btnSoundAlarmOn, "btnSoundAlarmOn");
            this.btnSoundAlarmOn.BackgroundImage = null;
            this.btnSoundAlarmOn.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnSoundAlarmOn, null);
            this.helpProvider1.SetHelpNavigator(this.btnSoundAlarmOn, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnSoundAlarmOn.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnSoundAlarmOn, null);
            this.btnSoundAlarmOn.Name = "btnSoundAlarmOn";
            this.helpProvider1.SetShowHelp(this.btnSoundAlarmOn, ((bool)(resources.GetObject("btnSoundAlarmOn.ShowHelp"))));
            this.btnSoundAlarmOn.UseVisualStyleBackColor = true;
            this.btnSoundAlarmOn.Click += new System.EventHandler(this.btnSoundAlarmOn_Click);
            // 
            // txtSoundAlarmOff
            // 
            this.txtSoundAlarmOff.AccessibleDescription = null;
            this.txtSoundAlarmOff.AccessibleName = null;
            resources.ApplyResources(this.txtSoundAlarmOff, "txtSoundAlarmOff");
            this.txtSoundAlarmOff.BackgroundImage = null;
            this.helpProvider1.SetHelpKeyword(this.txtSoundAlarmOff, null);
            this.helpProvider1.SetHelpNavigator(this.txtSoundAlarmOff, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtSoundAlarmOff.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtSoundAlarmOff, null);
            this.txtSoundAlarmOff.Name = "txtSoundAlarmOff";
            this.helpProvider1.SetShowHelp(this.txtSoundAlarmOff, ((bool)(resources.GetObject("txtSoundAlarmOff.ShowHelp"))));
            this.txtSoundAlarmOff.TextChanged += new System.EventHandler(this.changed_monitor_settings);
            // 
            // txtSoundAlarmOn
            // 
            this.txtSoundAlarmOn.AccessibleDescription = null;
            this.txtSoundAlarmOn.AccessibleName = null;
            resources.ApplyResources(this.txtSoundAlarmOn, "txtSoundAlarmOn");
            this.txtSoundAlarmOn.BackgroundImage = null;
            this.helpProvider1.SetHelpKeyword(this.txtSoundAlarmOn, null);
            this.helpProvider1.SetHelpNavigator(this.txtSoundAlarmOn, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtSoundAlarmOn.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtSoundAlarmOn, null);
            this.txtSoundAlarmOn.Name = "txtSoundAlarmOn";
            this.helpProvider1.SetShowHelp(this.txtSoundAlarmOn, ((bool)(resources.GetObject("txtSoundAlarmOn.ShowHelp"))));
            this.txtSoundAlarmOn.TextChanged += new System.EventHandler(this.changed_monitor_settings);
            // 
            // lblSoundAlarmOff
            // 
            this.lblSoundAlarmOff.AccessibleDescription = null;
            this.lblSoundAlarmOff.AccessibleName = null;
            resources.ApplyResources(this.lblSoundAlarmOff, "lblSoundAlarmOff");
            this.lblSoundAlarmOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.lblSoundAlarmOff, null);
            this.helpProvider1.SetHelpNavigator(this.lblSoundAlarmOff, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblSoundAlarmOff.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblSoundAlarmOff, null);
            this.lblSoundAlarmOff.Name = "lblSoundAlarmOff";
            this.helpProvider1.SetShowHelp(this.lblSoundAlarmOff, ((bool)(resources.GetObject("lblSoundAlarmOff.ShowHelp"))));
            // 
            // lblSoundAlarmOn
            // 
            this.lblSoundAlarmOn.AccessibleDescription = null;
            this.lblSoundAlarmOn.AccessibleName = null;
            resources.ApplyResources(this.lblSoundAlarmOn, "lblSoundAlarmOn");
            this.lblSoundAlarmOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.lblSoundAlarmOn, null);
            this.helpProvider1.SetHelpNavigator(this.lblSoundAlarmOn, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblSoundAlarmOn.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblSoundAlarmOn, null);
            this.lblSoundAlarmOn.Name = "lblSoundAlarmOn";
            this.helpProvider1.SetShowHelp(this.lblSoundAlarmOn, ((bool)(resources.GetObject("lblSoundAlarmOn.ShowHelp"))));
            // 
            // groupListStyle
            // 
            this.groupListStyle.AccessibleDescription = null;
            this.groupListStyle.AccessibleName = null;
            resources.ApplyResources(this.groupListStyle, "groupListStyle");
            this.groupListStyle.BackgroundImage = null;
            this.groupListStyle.Controls.Add(this.numMxmValue);
            this.groupListStyle.Controls.Add(this.rbtnGraphikalStyle);
            this.groupListStyle.Controls.Add(this.lblMs);
            this.groupListStyle.Controls.Add(this.lblMxmValue);
            this.groupListStyle.Controls.Add(this.rbtnDetailedStyle);
            this.groupListStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.groupListStyle, null);
            this.helpProvider1.SetHelpNavigator(this.groupListStyle, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupListStyle.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupListStyle, null);
            this.groupListStyle.Name = "groupListStyle";
            this.helpProvider1.SetShowHelp(this.groupListStyle, ((bool)(resources.GetObject("groupListStyle.ShowHelp"))));
            this.groupListStyle.TabStop = false;
            // 
            // numMxmValue
            // 
            this.numMxmValue.AccessibleDescription = null;
            this.numMxmValue.AccessibleName = null;
            resources.ApplyResources(this.numMxmValue, "numMxmValue");
            this.helpProvider1.SetHelpKeyword(this.numMxmValue, null);
            this.helpProvider1.SetHelpNavigator(this.numMxmValue, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("numMxmValue.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.numMxmValue, null);
            this.numMxmValue.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numMxmValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMxmValue.Name = "numMxmValue";
            this.helpProvider1.SetShowHelp(this.numMxmValue, ((bool)(resources.GetObject("numMxmValue.ShowHelp"))));
            this.numMxmValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMxmValue.ValueChanged += new System.EventHandler(this.changed_monitor_settings);
            // 
            // rbtnGraphikalStyle
            // 
            this.rbtnGraphikalStyle.AccessibleDescription = null;
            this.rbtnGraphikalStyle.AccessibleName = null;
            resources.ApplyResources(this.rbtnGraphikalStyle, "rbtnGraphikalStyle");
            this.rbtnGraphikalStyle.BackgroundImage = null;
            this.rbtnGraphikalStyle.Checked = true;
            this.rbtnGraphikalStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.rbtnGraphikalStyle, null);
            this.helpProvider1.SetHelpNavigator(this.rbtnGraphikalStyle, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnGraphikalStyle.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.rbtnGraphikalStyle, null);
            this.rbtnGraphikalStyle.Name = "rbtnGraphikalStyle";
            this.helpProvider1.SetShowHelp(this.rbtnGraphikalStyle, ((bool)(resources.GetObject("rbtnGraphikalStyle.ShowHelp"))));
            this.rbtnGraphikalStyle.TabStop = true;
            this.rbtnGraphikalStyle.UseVisualStyleBackColor = true;
            this.rbtnGraphikalStyle.CheckedChanged += new System.EventHandler(this.rbtnGraphikalStyle_CheckedChanged);
            // 
            // lblMs
            // 
            this.lblMs.AccessibleDescription = null;
            this.lblMs.AccessibleName = null;
            resources.ApplyResources(this.lblMs, "lblMs");
            this.lblMs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.lblMs, null);
            this.helpProvider1.SetHelpNavigator(this.lblMs, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblMs.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblMs, null);
            this.lblMs.Name = "lblMs";
            this.helpProvider1.SetShowHelp(this.lblMs, ((bool)(resources.GetObject("lblMs.ShowHelp"))));
            // 
            // lblMxmValue
            // 
            this.lblMxmValue.AccessibleDescription = null;
            this.lblMxmValue.AccessibleName = null;
            resources.ApplyResources(this.lblMxmValue, "lblMxmValue");
            this.lblMxmValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.lblMxmValue, null);
            this.helpProvider1.SetHelpNavigator(this.lblMxmValue, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblMxmValue.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblMxmValue, null);
            this.lblMxmValue.Name = "lblMxmValue";
            this.helpProvider1.SetShowHelp(this.lblMxmValue, ((bool)(resources.GetObject("lblMxmValue.ShowHelp"))));
            // 
            // rbtnDetailedStyle
            // 
            this.rbtnDetailedStyle.AccessibleDescription = null;
            this.rbtnDetailedStyle.AccessibleName = null;
            resources.ApplyResources(this.rbtnDetailedStyle, "rbtnDetailedStyle");
            this.rbtnDetailedStyle.BackgroundImage = null;
            this.rbtnDetailedStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.rbtnDetailedStyle, null);
            this.helpProvider1.SetHelpNavigator(this.rbtnDetailedStyle, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnDetailedStyle.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.rbtnDetailedStyle, null);
            this.rbtnDetailedStyle.Name = "rbtnDetailedStyle";
            this.helpProvider1.SetShowHelp(this.rbtnDetailedStyle, ((bool)(resources.GetObject("rbtnDetailedStyle.ShowHelp"))));
            this.rbtnDetailedStyle.UseVisualStyleBackColor = true;
            this.rbtnDetailedStyle.CheckedChanged += new System.EventHandler(this.rbtnDetailedStyle_CheckedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleDescription = null;
            this.tabPage2.AccessibleName = null;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackgroundImage = null;
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.tabPage2, null);
            this.helpProvider1.SetHelpNavigator(this.tabPage2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tabPage2, null);
            this.tabPage2.Name = "tabPage2";
            this.helpProvider1.SetShowHelp(this.tabPage2, ((bool)(resources.GetObject("tabPage2.ShowHelp"))));
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.AccessibleDescription = null;
            this.groupBox5.AccessibleName = null;
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.BackgroundImage = null;
            this.groupBox5.Controls.Add(this.btnDbDirectory);
            this.groupBox5.Controls.Add(this.txtDbPath);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.groupBox5, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox5.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox5, null);
            this.groupBox5.Name = "groupBox5";
            this.helpProvider1.SetShowHelp(this.groupBox5, ((bool)(resources.GetObject("groupBox5.ShowHelp"))));
            this.groupBox5.TabStop = false;
            // 
            // btnDbDirectory
            // 
            this.btnDbDirectory.AccessibleDescription = null;
            this.btnDbDirectory.AccessibleName = null;
            resources.ApplyResources(this.btnDbDirectory, "btnDbDirectory");
            this.btnDbDirectory.BackgroundImage = null;
            this.btnDbDirectory.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnDbDirectory, null);
            this.helpProvider1.SetHelpNavigator(this.btnDbDirectory, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnDbDirectory.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnDbDirectory, null);
            this.btnDbDirectory.Name = "btnDbDirectory";
            this.helpProvider1.SetShowHelp(this.btnDbDirectory, ((bool)(resources.GetObject("btnDbDirectory.ShowHelp"))));
            this.btnDbDirectory.UseVisualStyleBackColor = true;
            this.btnDbDirectory.Click += new System.EventHandler(this.btnDbDirectory_Click);
            // 
            // txtDbPath
            // 
            this.txtDbPath.AccessibleDescription = null;
            this.txtDbPath.AccessibleName = null;
            resources.ApplyResources(this.txtDbPath, "txtDbPath");
            this.txtDbPath.BackgroundImage = null;
            this.helpProvider1.SetHelpKeyword(this.txtDbPath, null);
            this.helpProvider1.SetHelpNavigator(this.txtDbPath, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtDbPath.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtDbPath, null);
            this.txtDbPath.Name = "txtDbPath";
            this.txtDbPath.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.txtDbPath, ((bool)(resources.GetObject("txtDbPath.ShowHelp"))));
            this.txtDbPath.TextChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.label8, null);
            this.helpProvider1.SetHelpNavigator(this.label8, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label8.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label8, null);
            this.label8.Name = "label8";
            this.helpProvider1.SetShowHelp(this.label8, ((bool)(resources.GetObject("label8.ShowHelp"))));
            // 
            // groupBox4
            // 
            this.groupBox4.AccessibleDescription = null;
            this.groupBox4.AccessibleName = null;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.BackgroundImage = null;
            this.groupBox4.Controls.Add(this.chkUseScheduler);
            this.groupBox4.Controls.Add(this.numDelayPinging);
            this.groupBox4.Controls.Add(this.chkStartPinging);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.btnScheduler);
            this.groupBox4.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox4, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox4, null);
            this.groupBox4.Name = "groupBox4";
            this.helpProvider1.SetShowHelp(this.groupBox4, ((bool)(resources.GetObject("groupBox4.ShowHelp"))));
            this.groupBox4.TabStop = false;
            // 
            // chkUseScheduler
            // 
            this.chkUseScheduler.AccessibleDescription = null;
            this.chkUseScheduler.AccessibleName = null;
            resources.ApplyResources(this.chkUseScheduler, "chkUseScheduler");
            this.chkUseScheduler.BackgroundImage = null;
            this.chkUseScheduler.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkUseScheduler, null);
            this.helpProvider1.SetHelpNavigator(this.chkUseScheduler, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkUseScheduler.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkUseScheduler, null);
            this.chkUseScheduler.Name = "chkUseScheduler";
            this.helpProvider1.SetShowHelp(this.chkUseScheduler, ((bool)(resources.GetObject("chkUseScheduler.ShowHelp"))));
            this.chkUseScheduler.UseVisualStyleBackColor = true;
            this.chkUseScheduler.CheckedChanged += new System.EventHandler(this.chkUseScheduler_CheckedChanged);
            // 
            // numDelayPinging
            // 
            this.numDelayPinging.AccessibleDescription = null;
            this.numDelayPinging.AccessibleName = null;
            resources.ApplyResources(this.numDelayPinging, "numDelayPinging");
            this.numDelayPinging.Font = null;
            this.helpProvider1.SetHelpKeyword(this.numDelayPinging, null);
            this.helpProvider1.SetHelpNavigator(this.numDelayPinging, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("numDelayPinging.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.numDelayPinging, null);
            this.numDelayPinging.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numDelayPinging.Name = "numDelayPinging";
            this.helpProvider1.SetShowHelp(this.numDelayPinging, ((bool)(resources.GetObject("numDelayPinging.ShowHelp"))));
            this.numDelayPinging.ValueChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkStartPinging
            // 
            this.chkStartPinging.AccessibleDescription = null;
            this.chkStartPinging.AccessibleName = null;
            resources.ApplyResources(this.chkStartPinging, "chkStartPinging");
            this.chkStartPinging.BackgroundImage = null;
            this.chkStartPinging.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkStartPinging, null);
            this.helpProvider1.SetHelpNavigator(this.chkStartPinging, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkStartPinging.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkStartPinging, null);
            this.chkStartPinging.Name = "chkStartPinging";
            this.helpProvider1.SetShowHelp(this.chkStartPinging, ((bool)(resources.GetObject("chkStartPinging.ShowHelp"))));
            this.chkStartPinging.UseVisualStyleBackColor = true;
            this.chkStartPinging.CheckedChanged += new System.EventHandler(this.chkStartPinging_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label6, null);
            this.helpProvider1.SetHelpNavigator(this.label6, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label6.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label6, null);
            this.label6.Name = "label6";
            this.helpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // btnScheduler
            // 
            this.btnScheduler.AccessibleDescription = null;
            this.btnScheduler.AccessibleName = null;
            resources.ApplyResources(this.btnScheduler, "btnScheduler");
            this.btnScheduler.BackgroundImage = null;
            this.btnScheduler.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnScheduler, null);
            this.helpProvider1.SetHelpNavigator(this.btnScheduler, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnScheduler.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnScheduler, null);
            this.btnScheduler.Name = "btnScheduler";
            this.helpProvider1.SetShowHelp(this.btnScheduler, ((bool)(resources.GetObject("btnScheduler.ShowHelp"))));
            this.btnScheduler.UseVisualStyleBackColor = true;
            this.btnScheduler.Click += new System.EventHandler(this.btnScheduler_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.AccessibleDescription = null;
            this.tabPage3.AccessibleName = null;
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.BackgroundImage = null;
            this.tabPage3.Controls.Add(this.groupBox6);
            this.tabPage3.Font = null;
            this.helpProvider1.SetHelpKeyword(this.tabPage3, null);
            this.helpProvider1.SetHelpNavigator(this.tabPage3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage3.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tabPage3, null);
            this.tabPage3.Name = "tabPage3";
            this.helpProvider1.SetShowHelp(this.tabPage3, ((bool)(resources.GetObject("tabPage3.ShowHelp"))));
            this.tabPage3.UseVisualStyleBackColor = true;
            this.tabPage3.Click += new System.EventHandler(this.tabPage3_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.AccessibleDescription = null;
            this.groupBox6.AccessibleName = null;
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.BackgroundImage = null;
            this.groupBox6.Controls.Add(this.comboBox4);
            this.groupBox6.Controls.Add(this.comboBox3);
            this.groupBox6.Controls.Add(this.comboBox2);
            this.groupBox6.Controls.Add(this.comboBox1);
            this.groupBox6.Controls.Add(this.groupBox2);
            this.groupBox6.Controls.Add(this.rbtnSendSubject);
            this.groupBox6.Controls.Add(this.rbtnSendBody);
            this.groupBox6.Controls.Add(this.groupBox7);
            this.groupBox6.Controls.Add(this.txtEmailStatusNotifications);
            this.groupBox6.Controls.Add(this.label9);
            this.groupBox6.Controls.Add(this.txtEmailAlarmNotifications2_1);
            this.groupBox6.Controls.Add(this.txtEmailAlarmNotifications2);
            this.groupBox6.Controls.Add(this.txtEmailAlarmNotifications1_1);
            this.groupBox6.Controls.Add(this.txtEmailAlarmNotifications1);
            this.groupBox6.Controls.Add(this.txtEmailAlarmNotifications);
            this.groupBox6.Controls.Add(this.label5_3);
            this.groupBox6.Controls.Add(this.label5_1);
            this.groupBox6.Controls.Add(this.label5_2);
            this.groupBox6.Controls.Add(this.label5);
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Controls.Add(this.chkEmailStatusNotifications);
            this.groupBox6.Controls.Add(this.chkEmailAlarmNotifications);
            this.groupBox6.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox6, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox6, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox6.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox6, null);
            this.groupBox6.Name = "groupBox6";
            this.helpProvider1.SetShowHelp(this.groupBox6, ((bool)(resources.GetObject("groupBox6.ShowHelp"))));
            this.groupBox6.TabStop = false;
            // 
            // comboBox4
            // 
            this.comboBox4.AccessibleDescription = null;
            this.comboBox4.AccessibleName = null;
            resources.ApplyResources(this.comboBox4, "comboBox4");
            this.comboBox4.BackgroundImage = null;
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.DropDownWidth = 200;
            this.comboBox4.Font = null;
            this.comboBox4.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.comboBox4, null);
            this.helpProvider1.SetHelpNavigator(this.comboBox4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBox4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.comboBox4, null);
            this.comboBox4.Items.AddRange(new object[] {
            resources.GetString("comboBox4.Items"),
            resources.GetString("comboBox4.Items1"),
            resources.GetString("comboBox4.Items2"),
            resources.GetString("comboBox4.Items3")});
            this.comboBox4.Name = "comboBox4";
            this.helpProvider1.SetShowHelp(this.comboBox4, ((bool)(resources.GetObject("comboBox4.ShowHelp"))));
            this.comboBox4.TabStop = false;
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // comboBox3
            // 
            this.comboBox3.AccessibleDescription = null;
            this.comboBox3.AccessibleName = null;
            resources.ApplyResources(this.comboBox3, "comboBox3");
            this.comboBox3.BackgroundImage = null;
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.DropDownWidth = 200;
            this.comboBox3.Font = null;
            this.comboBox3.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.comboBox3, null);
            this.helpProvider1.SetHelpNavigator(this.comboBox3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBox3.HelpNavigator"))));
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
   }
}

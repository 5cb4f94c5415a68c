/*
 * Shows a settings dialog that edits two DataSets in place: the monitor's local settings and, when
 * it is given one, the settings of a remote service. The constructor stores both sets and an index
 * that decides which branches the tree view shows and which page opens first. The Load handler
 * builds the tree, fills the controls from the DataSets and sets which controls are enabled.
 * Selecting a tree node switches the tab page through the node's Tag. On OK, the e-mail fields are
 * checked first, then the settings are written back, and the caller reads the results through the
 * getter properties.
 */
using System;
using System.IO;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using Microsoft.Win32;

using ServerClient;

namespace PingAssist
{
    public partial class SettingsForm : System.Windows.Forms.Form
    {
        private String smsBalance = "";

        /// <summary>
        /// Starts at 1 and is replaced by the "RelustsUpdateInterval" row in Load_MonitorSettings
        /// when that row exists.
        /// </summary>
        private int RelustsUpdateInterval = 1;

        /// <summary>
        /// Both sets are replaced by the constructor arguments, so these initial empty DataSets are
        /// never used after construction.
        /// </summary>
        private DataSet DS_MonitorSettings = new DataSet();
        private DataSet DS_ServiceSettings = new DataSet();

        #region Variables for schedule value

        /// <summary>
        /// Seven day flags, all true by default, with six pairs of start and end times below, each
        /// starting at midnight of the day the form is created.
        /// </summary>
        private bool statusSunday = true;
        private bool statusMonday = true;
        private bool statusTuesday = true;
        private bool statusWednesday = true;
        private bool statusThursday = true;
        private bool statusFriday = true;
        private bool statusSaturday = true;

        private DateTime rang1_1 = DateTime.Today;
        private DateTime rang1_2 = DateTime.Today;

        private DateTime rang2_1 = DateTime.Today;
        private DateTime rang2_2 = DateTime.Today;

        private DateTime rang3_1 = DateTime.Today;
        private DateTime rang3_2 = DateTime.Today;

        private DateTime rang4_1 = DateTime.Today;
        private DateTime rang4_2 = DateTime.Today;

        private DateTime rang5_1 = DateTime.Today;
        private DateTime rang5_2 = DateTime.Today;

        private DateTime rang6_1 = DateTime.Today;
        private DateTime rang6_2 = DateTime.Today;

        /// <summary>
        /// Lets the caller see, after the dialog closes, whether service settings were edited since
        /// loading finished.
        /// </summary>
        public bool Get_ChangedServiceSettingsStatus
        {
            get { return this.flagChangedServiceSettings; }
        }

        public bool Get_ChangedMonitorSettingsStatus
        {
            get { return this.flagChangedMonitorSettings; }
        }
        #endregion
        /// <summary>
        /// index picks the layout: 0 shows the monitor and service branches, 1 shows only the
        /// monitor branch, and 2 to 6 show only the service branch and open a given page in it.
        /// </summary>
        public SettingsForm(DataSet ds, DataSet ds2, byte index, Client cl, string _srvaddr)
        {
            InitializeComponent();

            this.DS_MonitorSettings = ds;
            this.indexSettings = index;
            this._client = cl;
            this._ServiceAddress = _srvaddr;

            if (ds2 == null)
            {
                this.DS_ServiceSettings = null;
            }
            else
            {
                this.DS_ServiceSettings = ds2;

                // A service DataSet without exactly five tables is treated like a missing one, so
                // the service branch is neither shown, loaded nor saved.
                if (this.DS_ServiceSettings.Tables.Count != 5)
                {
                    this.DS_ServiceSettings = null;
                }
            }
        }

        public DataSet Get_DS_MonitorSettings
        {
            get { return this.DS_MonitorSettings; }
        }

        public DataSet Get_DS_ServiceSettings
        {
            get { return this.DS_ServiceSettings; }
        }

        private void SettingsForm_Load(object sender, System.EventArgs e)
        {
            // Picks the help file by UI culture: only de-DE gets German.chm, and every other
            // culture, listed or not, gets English.chm.
            if (Thread.CurrentThread.CurrentUICulture.ToString() == "ru-RU")
            {
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
            }
            else if (Thread.CurrentThread.CurrentUICulture.ToString() == "en-US")
            {
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
            }
            else if (Thread.CurrentThread.CurrentUICulture.ToString() == "it-IT")
            {
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
            }
            else if (Thread.CurrentThread.CurrentUICulture.ToString() == "pt-PT")
            {
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
            }
            else if (Thread.CurrentThread.CurrentUICulture.ToString() == "de-DE")
            {
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\German.chm";
            }
            else
            {
                this.helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
            }

            this.label18.Text = "";

            TreeNode tn;

            // The monitor node is the first root node only for index 0 or 1, so in the other
            // layouts the service branch becomes Nodes[0].
            if (this.indexSettings == 0 || this.indexSettings == 1)
            {
                tn = this.treeView1.Nodes.Add(Properties.Resources.SettingForm_Menu1);
                tn.Tag = 0;

                // The monitor runs at logon when a "PingAssistMonitor" value exists in the current
                // user's Run key, so the checkbox only reflects whether that value is present.
                RegistryKey regkey = Registry.CurrentUser;
                // CreateSubKey opens the Run key, or creates it where it is missing (as under Mono).
                regkey = regkey.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");

                Object objKey = regkey.GetValue("PingAssistMonitor");

                regkey.Close();

                if (objKey != null)
                {
                    this.chkRunMonitor.Checked = true;
                }

                label18.Text = "";
            }

            // Each Tag is the index of the TabPage that treeView1_AfterSelect opens, so tags and
            // page order must stay in step.
            if (this.indexSettings != 1 && this.DS_ServiceSettings != null)
            {
                TreeNode tn2 = this.treeView1.Nodes.Add(Properties.Resources.SettingForm_Menu2);
                tn2.Tag = 1;

                TreeNode tn3 = tn2.Nodes.Add(Properties.Resources.SettingForm_Menu3);
                tn3.Tag = 2;

                tn = tn3.Nodes.Add(Properties.Resources.SettingForm_Menu4);
                tn.Tag = 3;

                tn = tn3.Nodes.Add(Properties.Resources.SettingForm_Menu5);
                tn.Tag = 4;

                tn = tn2.Nodes.Add(Properties.Resources.SettingForm_Menu6);
                tn.Tag = 5;

                // tn is reused as the parent here, so this node becomes a child of the Menu6 node
                // and not of the service root.
                tn = tn.Nodes.Add(Properties.Resources.SettingForm_Menu7);
                tn.Tag = 6;

                tn = tn2.Nodes.Add(Properties.Resources.SettingForm_Menu9);
                tn.Tag = 8;

                // The same reuse puts this second Menu7 node (Tag 9) under the Menu9 node (Tag 8).
                tn = tn.Nodes.Add(Properties.Resources.SettingForm_Menu7);
                tn.Tag = 9;

                // Menu8 is added last, so it is child index 3 of the service root even though its
                // Tag is 7, and child index 2 is the Menu9 node.
                tn = tn2.Nodes.Add(Properties.Resources.SettingForm_Menu8);
                tn.Tag = 7;
            }

            this.treeView1.ExpandAll();

            if (this.indexSettings == 0 || this.indexSettings == 1)
            {
                this.Load_MonitorSettings();
            }

            // If DS_ServiceSettings was dropped in the constructor, there is no service branch to
            // load or select.
            if (this.indexSettings != 1 && this.DS_ServiceSettings != null)
            {
                this.Load_ServiceSettings();

                // For indexes 2 to 6 the service root is Nodes[0], and each case selects the node
                // whose Tag equals the chosen page index, e.g. index 4 opens page 5 and selects
                // Nodes[0].Nodes[1] (Menu6, Tag 5).
                if (this.indexSettings == 2)
                {
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[1];
                    this.treeView1.SelectedNode = this.treeView1.Nodes[0];
                    this.treeView1.Select();
                }

                if (this.indexSettings == 3)
                {
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[2];
                    this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0];
                    this.treeView1.Select();
                }

                if (this.indexSettings == 4)
                {
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[5];
                    this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[1];
                    this.treeView1.Select();
                }

                if (this.indexSettings == 5)
                {
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[7];
                    this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[3];
                    this.treeView1.Select();
                }

                if (this.indexSettings == 6)
                {
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[8];
                    this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[2];
                    this.treeView1.Select();
                }
            }

            // Cleared after loading, so only later changes to the controls count as edits of the
            // service settings.
            this.flagChangedServiceSettings = false;

            // Alarm e-mail has two modes: body mode enables only txtEmailAlarmNotifications, and
            // subject mode enables the two pairs of text boxes and the four combo boxes. With
            // alarm e-mail off, everything is disabled, including the mode buttons.
            if (this.chkEmailAlarmNotifications.Checked == true)
            {
                this.rbtnSendBody.Enabled = true;
                this.rbtnSendSubject.Enabled = true;

                if (this.rbtnSendBody.Checked == true)
                {
                    this.label7.Enabled = true;
                    this.txtEmailAlarmNotifications.Enabled = true;

                    this.label5.Enabled = false;
                    this.label5_1.Enabled = false;
                    this.txtEmailAlarmNotifications1.Enabled = false;
                    this.txtEmailAlarmNotifications1_1.Enabled = false;
                    this.label5_2.Enabled = false;
                    this.label5_3.Enabled = false;
                    this.txtEmailAlarmNotifications2.Enabled = false;
                    this.txtEmailAlarmNotifications2_1.Enabled = false;
                    this.comboBox1.Enabled = false;
                    this.comboBox2.Enabled = false;
                    this.comboBox3.Enabled = false;
                    this.comboBox4.Enabled = false;
                }
                else
                {
                    this.label7.Enabled = false;
                    this.txtEmailAlarmNotifications.Enabled = false;

                    this.label5.Enabled = true;
                    this.label5_1.Enabled = true;
                    this.txtEmailAlarmNotifications1.Enabled = true;
                    this.txtEmailAlarmNotifications1_1.Enabled = true;
                    this.label5_2.Enabled = true;
                    this.label5_3.Enabled = true;
                    this.txtEmailAlarmNotifications2.Enabled = true;
                    this.txtEmailAlarmNotifications2_1.Enabled = true;
                    this.comboBox1.Enabled = true;
                    this.comboBox2.Enabled = true;
                    this.comboBox3.Enabled = true;
                    this.comboBox4.Enabled = true;
                }
            }
            else
            {
                this.rbtnSendBody.Enabled = false;
                this.rbtnSendSubject.Enabled = false;
                this.label7.Enabled = false;
                this.txtEmailAlarmNotifications.Enabled = false;

                this.label5.Enabled = false;
                this.label5_1.Enabled = false;
                this.txtEmailAlarmNotifications1.Enabled = false;
                this.txtEmailAlarmNotifications1_1.Enabled = false;
                this.label5_2.Enabled = false;
                this.label5_3.Enabled = false;
                this.txtEmailAlarmNotifications2.Enabled = false;
                this.txtEmailAlarmNotifications2_1.Enabled = false;
                this.comboBox1.Enabled = false;
                this.comboBox2.Enabled = false;
                this.comboBox3.Enabled = false;
                this.comboBox4.Enabled = false;
            }

            // The SMS status group can be used only while SMS status notifications are switched
            // on.
            this.groupBox19.Enabled = this.chkSmsStatusNotifications.Checked;

            // button2 and button3 are enabled only when textBox5 has text.
            if (this.textBox5.Text.Length > 0)
            {
                this.button2.Enabled = true;
                this.button3.Enabled = true;
            }
            else
            {
                this.button2.Enabled = false;
                this.button3.Enabled = false;
            }
        }

        /// <summary>
        /// Convert.ToInt32 unboxes the int stored in Tag. A tag with no matching TabPage index
        /// would throw.
        /// </summary>
        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            this.TabControl1.SelectedTab = this.TabControl1.TabPages[Convert.ToInt32(e.Node.Tag)];
        }

        /// <summary>
        /// The maximum value and its "ms" label apply only to the graphical style, so the detailed
        /// style disables them, and both handlers mark the monitor settings as changed.
        /// </summary>
        private void rbtnDetailedStyle_CheckedChanged(object sender, System.EventArgs e)
        {
            this.lblMxmValue.Enabled = false;
            this.numMxmValue.Enabled = false;
            this.lblMs.Enabled = false;
            flagChangedMonitorSettings = true;
        }

        private void rbtnGraphikalStyle_CheckedChanged(object sender, System.EventArgs e)
        {
            this.lblMxmValue.Enabled = true;
            this.numMxmValue.Enabled = true;
            this.lblMs.Enabled = true;
            flagChangedMonitorSettings = true;
        }

        /// <summary>
        /// Each failed check shows a message, moves to page 4 (the Menu5 node, Tag 4) and returns
        /// without closing, so DialogResult stays unset and nothing is saved.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (this.chkEmailAlarmNotifications.Checked == true || chkEmailStatusNotifications.Checked == true)
            {
                if (this.txtSmtpServer.Text.Length == 0)
                {
                    MessageBox.Show(Properties.Resources.SettingForm_MessageBox5, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[4];

                    // With index 0 the service branch is the second root node, so the Menu5 node
                    // is Nodes[1].Nodes[0].Nodes[1]. Otherwise the same path is taken from
                    // Nodes[0].
                    if (this.indexSettings == 0)
                    {
                        this.treeView1.SelectedNode = this.treeView1.Nodes[1].Nodes[0].Nodes[1];
                    }
                    else
                    {
                        this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0].Nodes[1];
                    }

                    return;
                }

                if (this.numSmtpPort.Value == 0)
                {
                    MessageBox.Show(Properties.Resources.SettingForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[4];

                    if (this.indexSettings == 0)
                    {
                        this.treeView1.SelectedNode = this.treeView1.Nodes[1].Nodes[0].Nodes[1];
                    }
                    else
                    {
                        this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0].Nodes[1];
                    }

                    return;
                }

                if (this.txtSmtpEmail.Text.Length == 0)
                {
                    MessageBox.Show(Properties.Resources.SettingForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.TabControl1.SelectedTab = this.TabControl1.TabPages[4];

                    if (this.indexSettings == 0)
                    {
                        this.treeView1.SelectedNode = this.treeView1.Nodes[1].Nodes[0].Nodes[1];
                    }
                    else
                    {
                        this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0].Nodes[1];
                    }

                    return;
                }

                // User name and password are required only when SMTP authentication is checked,
                // and the user name is checked first.
                if (this.chkSmtpAuthentication.Checked == true)
                {
                    if (this.txtSmtpUser.Text.Length == 0)
                    {
                        MessageBox.Show(Properties.Resources.SettingForm_MessageBox8, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.TabControl1.SelectedTab = this.TabControl1.TabPages[4];

                        if (this.indexSettings == 0)
                        {
                            this.treeView1.SelectedNode = this.treeView1.Nodes[1].Nodes[0].Nodes[1];
                        }
                        else
                        {
                            this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0].Nodes[1];
                        }

                        return;
                    }

                    if (this.txtSmtpPassword.Text.Length == 0)
                    {
                        MessageBox.Show(Properties.Resources.SettingForm_MessageBox9, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.TabControl1.SelectedTab = this.TabControl1.TabPages[4];

                        if (this.indexSettings == 0)
                        {
                            this.treeView1.SelectedNode = this.treeView1.Nodes[1].Nodes[0].Nodes[1];
                        }
                        else
                        {
                            this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0].Nodes[1];
                        }

                        return;
                    }
                }
            }

            // Monitor settings are saved only in layouts that show the monitor branch.
            // AcceptChanges then marks every row of DS_MonitorSettings as unchanged.
            if (this.indexSettings == 0 || this.indexSettings == 1)
            {
                this.Save_MonitorSettings();
                this.DS_MonitorSettings.AcceptChanges();

                if (this.chkRunMonitor.Checked == true)
                {
                    RegistryKey regkey = Registry.CurrentUser;
                    regkey = regkey.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                    // Writes the start command as StartupPath plus "\\PingMonitor.exe /hide". A
                    // later run of Load reads it back only as present or absent.
                    regkey.SetValue("PingAssistMonitor", Application.StartupPath.ToString() + "\\PingMonitor.exe /hide");
                    regkey.Close();
                }
                else
                {
                    RegistryKey regkey = Registry.CurrentUser;
                    regkey = regkey.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");

                    // The value is looked up first because the one-argument
                    // RegistryKey.DeleteValue throws ArgumentException when the value does not
                    // exist.
                    Object objKey = regkey.GetValue("PingAssistMonitor");

                    if (objKey != null)
                    {
                        regkey.DeleteValue("PingAssistMonitor");
                    }

                    regkey.Close();
                }
            }

            // Service settings are saved for every index except 1, the monitor-only case, when the
            // service gave them.
            if (this.indexSettings != 1 && this.DS_ServiceSettings != null)
            {
                this.Save_ServiceSettings();
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The chosen file goes into the text box only when the dialog returns OK. Cancelling keeps
        /// the old path, and the dialog is disposed either way.
        /// </summary>
        private void btnSoundAlarmOn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = Application.StartupPath + "\\Sounds";
            openFileDialog1.Filter = "Sound files (*.wav)|*.wav";
            openFileDialog1.AddExtension = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtSoundAlarmOn.Text = openFileDialog1.FileName;
            }

            openFileDialog1.Dispose();
        }

        /// <summary>
        /// Same as the alarm-on picker but fills txtSoundAlarmOff, starting in the Sounds folder
        /// under the startup path.
        /// </summary>
        private void btnSoundAlarmOff_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = Application.StartupPath + "\\Sounds";
            openFileDialog1.Filter = "Sound files (*.wav)|*.wav";
            openFileDialog1.AddExtension = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtSoundAlarmOff.Text = openFileDialog1.FileName;
            }

            openFileDialog1.Dispose();
        }

        /// <summary>
        /// Reads key and value rows from Tables[0] and command rows from Tables[1]. For each key
        /// that has no row, the control gets a fixed default.
        /// </summary>
        private void Load_MonitorSettings()
        {
            DataRow r;

            // Rows.Find needs a primary key on Tables[0]. Here the key is the setting name
            // ("Connect", "HostListStyle" and so on), and the setting itself is in the "Value"
            // column.
            r = this.DS_MonitorSettings.Tables[0].Rows.Find("Connect");

            if (r != null)
            {
                txtSrvAddr.Text = r["Value"].ToString();
                r = null;
            }
            else
            {
                txtSrvAddr.Text = "localhost";
                r = null;
            }

            r = DS_MonitorSettings.Tables[0].Rows.Find("RelustsUpdateInterval");

            if (r != null)
            {
                RelustsUpdateInterval = Convert.ToInt32(r["Value"]);
            }

            r = this.DS_MonitorSettings.Tables[0].Rows.Find("HostListStyle");

            if (r != null)
            {
                // Only the value 1 selects the graphical style, and any other number selects the
                // detailed style. A missing row also gives graphical, e.g. no row leaves the
                // maximum value field enabled.
                if (Convert.ToByte(r["Value"]) == 1)
                {
                    this.rbtnGraphikalStyle.Checked = true;
                    this.lblMxmValue.Enabled = true;
                    this.lblMs.Enabled = true;
                    this.numMxmValue.Enabled = true;
                }
                else
                {
                    this.rbtnDetailedStyle.Checked = true;
                    this.lblMxmValue.Enabled = false;
                    this.lblMs.Enabled = false;
                    this.numMxmValue.Enabled = false;
                }

                r = null;
            }
            else
            {
                this.rbtnGraphikalStyle.Checked = true;
                this.lblMxmValue.Enabled = true;
                this.lblMs.Enabled = true;
                this.numMxmValue.Enabled = true;

                r = null;
            }

            r = this.DS_MonitorSettings.Tables[0].Rows.Find("ProgressbarMxmValue");

            if (r != null)
            {
                // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored number is
                // outside the control's Minimum to Maximum range. With no row the value becomes
                // 500.
                this.numMxmValue.Value = Convert.ToInt32(r["Value"]);
                r = null;
            }
            else
            {
                this.numMxmValue.Value = 500;
                r = null;
            }

            r = this.DS_MonitorSettings.Tables[0].Rows.Find("SoundAlarmOn");

            if (r != null)
            {
                txtSoundAlarmOn.Text = r["Value"].ToString();
                r = null;
            }
            else
            {
                txtSoundAlarmOn.Text = Application.StartupPath + "\\Sounds\\AlarmON.wav";
                r = null;
            }

            r = DS_MonitorSettings.Tables[0].Rows.Find("SoundAlarmOff");

            if (r != null)
            {
                txtSoundAlarmOff.Text = r["Value"].ToString();
                r = null;
            }
            else
            {
                txtSoundAlarmOff.Text = Application.StartupPath + "\\Sounds\\AlarmOFF.wav";
                r = null;
            }

            r = this.DS_MonitorSettings.Tables[0].Rows.Find("ConfirmSoundAlarm");

            if (r != null)
            {
                // Convert.ToBoolean on a string accepts only "True" or "False" (ignoring case) and
                // throws FormatException for anything else.
                chkConfirmSoundNotifications.Checked = Convert.ToBoolean(r["Value"].ToString());
                r = null;
            }
            else
            {
                this.chkConfirmSoundNotifications.Checked = false;
                r = null;
            }
            // Each command row with a non-empty Name becomes one list item, with Path, Parameters
            // and Id as subitems in that column order. Rows with an empty Name are skipped.
            if (DS_MonitorSettings.Tables[1].Rows.Count > 0)
            {
                ListViewItem Item;
                foreach (DataRow dr in this.DS_MonitorSettings.Tables[1].Rows)
                {
                    if (dr["Name"].ToString() != "")
                    {
                        Item = new ListViewItem();
                        Item.Text = dr["Name"].ToString();
                        Item.SubItems.Add(dr["Path"].ToString());
                        Item.SubItems.Add(dr["Parameters"].ToString());
                        Item.SubItems.Add(dr["Id"].ToString());
                        listViewCommands.Items.Add(Item);
                    }
                }
            }
        }
    }
}

/*
 * Edits a host row. For an edit the constructor copies the row into the controls. For a new host
 * it fills them from template values looked up by key in the first table of DS_MonitorSettings.
 * The schedule lives in three arrays filled by LoadRow or LoadTemplate, replaced by the
 * SchedulerForm round trip, and flattened into per-day and per-range columns by SaveRow. OK writes
 * the row and, when the template box is checked and settings were supplied, inserts or updates the
 * template keys. Cancel writes nothing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using static PingAssist.DialogLayout;

namespace PingAssist
{
    /// <summary>
    /// Edits one host row of DS_Main (table Hosts). A new host starts from the template kept in
    /// the monitor settings; "Save as template" writes this host's values back to that template.
    /// OK writes every value into the row given to the constructor, which GetRow hands back. The
    /// detailed part of the form is shown or hidden by "More options", and getStatusMoreoptions
    /// tells the caller which state the user left it in.
    /// </summary>
    public class HostSettingsForm : Form
    {
        private IContainer components = null;
        private TextBox txtName;
        private TextBox txtIpAddress;
        private TextBox txtDescription;
        private Button btnMoreOptions;
        private TabControl tabOptions;
        private NumericUpDown numPingSize;
        private NumericUpDown numPingTTL;
        private NumericUpDown numPingTimeout;
        private NumericUpDown numPingInterval;
        private NumericUpDown numPingAttemptsAlarmOn;
        private NumericUpDown numPingAttemptsAlarmOff;
        private CheckBox chkPingDonotFragment;
        private CheckBox chkAlarmOnPingResponseMore;
        private NumericUpDown numAlarmOnPingResponseValue;
        private CheckBox chkUseScheduler;
        private Button btnScheduler;
        private AlarmTabs alarmTabs;
        private NumericUpDown numAlarmOnNotificationsDelay;
        private CheckBox chkAlarmLog;
        private CheckBox chkAlarmStatistics;
        private CheckBox chkPingLog;
        private CheckBox chkPingStatistics;
        private CheckBox chkSaveTemplate;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Index 0 is Sunday. The names build the "status" columns, and the order matches the
        /// SchedulerForm properties set in btnScheduler_Click.
        /// </summary>
        static readonly string[] days = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

        DataRow row;
        bool moreOptions;
        ServerClient.Client _client;
        string _serviceAddress;
        /// <summary>
        /// May be null, in which case Template returns null for every key and OK skips the template
        /// save.
        /// </summary>
        DataSet DS_MonitorSettings;

        // The schedule is edited in SchedulerForm: [0..6] days, ranges 2 to 6 switches, 12 times.
        bool[] statusDays = new bool[7];
        /// <summary>
        /// Index i maps to column "useRange" + (i + 1), so index 1 is useRange2. Index 0 is never
        /// read from or written to the row.
        /// </summary>
        bool[] useRange = new bool[6];
        /// <summary>
        /// Index i maps to column range(i/2+1)_(i%2+1), with even indexes as starts and odd ones as
        /// ends. For example, i = 5 gives range3_2.
        /// </summary>
        DateTime[] ranges = new DateTime[12];

        /// <summary>
        /// SetMoreOptions runs before any values are loaded and sizes the form to the caller's
        /// remembered state.
        /// </summary>
        public HostSettingsForm(bool isEdit, DataRow hostRow, ServerClient.Client client, string serviceAddress, DataSet _DS_MonitorSettings, bool moreOptions)
        {
            InitializeComponent();
            row = hostRow;
            _client = client;
            _serviceAddress = serviceAddress;
            DS_MonitorSettings = _DS_MonitorSettings;
            SetMoreOptions(moreOptions);
            if (isEdit)
            {
                Text = "Host settings";
                LoadRow();
            }
            else
            {
                Text = "New host";
                LoadTemplate();
            }
        }

        public DataRow GetRow
        {
            get { return row; }
        }

        /// <summary>
        /// Reads the check box live, so the caller can tell after OK whether template values in
        /// DS_MonitorSettings changed.
        /// </summary>
        public bool IsTplSave
        {
            get { return chkSaveTemplate.Checked; }
        }

        public bool getStatusMoreoptions
        {
            get { return moreOptions; }
        }

        /// <summary>
        /// Values are stored as ticks. Null, DBNull, or ticks below the picker's minimum (0, for
        /// example) become today's date so a DateTimePicker can display them. A non-numeric value
        /// makes Convert.ToInt64 throw.
        /// </summary>
        static DateTime ToTime(object value)
        {
            if (value == null || value == DBNull.Value || Convert.ToInt64(value) < DateTimePicker.MinimumDateTime.Ticks)
                return DateTime.Today;
            return new DateTime(Convert.ToInt64(value));
        }

        object Template(string key)
        {
            // Rows.Find searches the first table's primary key, and a missing key yields null,
            // which SetNum and ToBool then receive.
            DataRow dr = DS_MonitorSettings == null ? null : DS_MonitorSettings.Tables[0].Rows.Find(key);
            return dr == null ? null : dr["Value"];
        }

        /// <summary>
        /// A new host takes the ping, notification and log options of the template; its other
        /// options start at their plain defaults.
        /// </summary>
        private void LoadTemplate()
        {
            SetNum(numPingSize, Template("PingSize"));
            SetNum(numPingTTL, Template("PingTTL"));
            SetNum(numPingTimeout, Template("PingTimeout"));
            SetNum(numPingInterval, Template("PingInterval"));
            SetNum(numPingAttemptsAlarmOn, Template("PingAttemptsBeforeAlarmOn"));
            SetNum(numPingAttemptsAlarmOff, Template("PingAttemptsBeforeAlarmOff"));
            // The notification values come through the same key lookup, passed as a delegate.
            alarmTabs.LoadNotifications(Template);
            chkAlarmLog.Checked = ToBool(Template("AlarmLog"));
            chkAlarmStatistics.Checked = ToBool(Template("AlarmStatistics"));
            chkPingLog.Checked = ToBool(Template("PingLog"));
            chkPingStatistics.Checked = ToBool(Template("PingStatistics"));
            // A new host gets every day on and all twelve times set to today. useRange stays all
            // false and the scheduler box unchecked.
            for (int i = 0; i < 7; i++) statusDays[i] = true;
            for (int i = 0; i < 12; i++) ranges[i] = DateTime.Today;
        }

        private void LoadRow()
        {
            txtName.Text = row["Name"].ToString();
            txtIpAddress.Text = row["IpAddress"].ToString();
            txtDescription.Text = row["Description"].ToString();
            SetNum(numPingSize, row["PingSize"]);
            SetNum(numPingTTL, row["PingTTL"]);
            SetNum(numPingTimeout, row["PingTimeout"]);
            SetNum(numPingInterval, row["PingInterval"]);
            SetNum(numPingAttemptsAlarmOn, row["PingAttemptsBeforeAlarmOn"]);
            SetNum(numPingAttemptsAlarmOff, row["PingAttemptsBeforeAlarmOff"]);
            chkPingDonotFragment.Checked = ToBool(row["PingDonotFragment"]);
            chkAlarmOnPingResponseMore.Checked = ToBool(row["AlarmOnPingResponseMore"]);
            SetNum(numAlarmOnPingResponseValue, row["AlarmOnPingResponseValue"]);
            alarmTabs.Load(row);
            SetNum(numAlarmOnNotificationsDelay, row["AlarmOnNotificationsDelay"]);
            chkAlarmLog.Checked = ToBool(row["AlarmLog"]);
            chkAlarmStatistics.Checked = ToBool(row["AlarmStatistics"]);
            chkPingLog.Checked = ToBool(row["PingLog"]);
            chkPingStatistics.Checked = ToBool(row["PingStatistics"]);
            chkUseScheduler.Checked = ToBool(row["UseScheduler"]);
            // Builds names such as "statusSunday".
            for (int i = 0; i < 7; i++) statusDays[i] = ToBool(row["status" + days[i]]);
            for (int i = 1; i < 6; i++) useRange[i] = ToBool(row["useRange" + (i + 1)]);
            // i = 0 reads range1_1, and i = 11 reads range6_2.
            for (int i = 0; i < 12; i++) ranges[i] = ToTime(row["range" + (i / 2 + 1) + "_" + (i % 2 + 1)]);
        }

        private void SaveRow()
        {
            row["Name"] = txtName.Text;
            // Only the address is trimmed. The name and description are stored as typed.
            row["IpAddress"] = txtIpAddress.Text.Trim();
            row["Description"] = txtDescription.Text;
            row["PingSize"] = numPingSize.Value;
            row["PingTTL"] = numPingTTL.Value;
            row["PingTimeout"] = numPingTimeout.Value;
            row["PingInterval"] = numPingInterval.Value;
            row["PingAttemptsBeforeAlarmOn"] = numPingAttemptsAlarmOn.Value;
            row["PingAttemptsBeforeAlarmOff"] = numPingAttemptsAlarmOff.Value;
            row["PingDonotFragment"] = chkPingDonotFragment.Checked;
            row["AlarmOnPingResponseMore"] = chkAlarmOnPingResponseMore.Checked;
            row["AlarmOnPingResponseValue"] = numAlarmOnPingResponseValue.Value;
            alarmTabs.Save(row);
            row["AlarmOnNotificationsDelay"] = numAlarmOnNotificationsDelay.Value;
            row["AlarmLog"] = chkAlarmLog.Checked;
            row["AlarmStatistics"] = chkAlarmStatistics.Checked;
            row["PingLog"] = chkPingLog.Checked;
            row["PingStatistics"] = chkPingStatistics.Checked;
            row["UseScheduler"] = chkUseScheduler.Checked;
            // The schedule columns are written even when UseScheduler is off, so a saved schedule
            // survives switching it off.
            for (int i = 0; i < 7; i++) row["status" + days[i]] = statusDays[i];
            for (int i = 1; i < 6; i++) row["useRange" + (i + 1)] = useRange[i];
            // Stored as the full DateTime's ticks, date included, and read back through ToTime.
            for (int i = 0; i < 12; i++) row["range" + (i / 2 + 1) + "_" + (i % 2 + 1)] = ranges[i].Ticks;
        }

        void SetTemplate(string key, object value)
        {
            // Inserts a Key/Value row when the key is absent and otherwise overwrites Value. The
            // change stays in the DataSet, and nothing here persists it.
            DataRow dr = DS_MonitorSettings.Tables[0].Rows.Find(key);
            if (dr == null)
            {
                dr = DS_MonitorSettings.Tables[0].NewRow();
                dr["Key"] = key;
                dr["Value"] = value;
                DS_MonitorSettings.Tables[0].Rows.Add(dr);
            }
            else
            {
                dr["Value"] = value;
            }
        }

        private void SaveTemplate()
        {
            // Saves the same keys LoadTemplate reads. Do-not-fragment, the response alarm, the
            // notification delay and the schedule are not part of the template.
            SetTemplate("PingSize", numPingSize.Value);
            SetTemplate("PingTTL", numPingTTL.Value);
            SetTemplate("PingTimeout", numPingTimeout.Value);
            SetTemplate("PingInterval", numPingInterval.Value);
            SetTemplate("PingAttemptsBeforeAlarmOn", numPingAttemptsAlarmOn.Value);
            SetTemplate("PingAttemptsBeforeAlarmOff", numPingAttemptsAlarmOff.Value);
            // Gets SetTemplate as a callback, mirroring LoadNotifications(Template).
            alarmTabs.SaveNotifications(SetTemplate);
            SetTemplate("AlarmLog", chkAlarmLog.Checked);
            SetTemplate("AlarmStatistics", chkAlarmStatistics.Checked);
            SetTemplate("PingLog", chkPingLog.Checked);
            SetTemplate("PingStatistics", chkPingStatistics.Checked);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveRow();
            // The null check matters because SetTemplate dereferences DS_MonitorSettings without
            // testing it.
            if (chkSaveTemplate.Checked && DS_MonitorSettings != null)
            {
                SaveTemplate();
            }
            DialogResult = DialogResult.OK;
        }

        private void SetMoreOptions(bool show)
        {
            moreOptions = show;
            tabOptions.Visible = show;
            btnMoreOptions.Text = show ? "<< Fewer options" : "More options >>";
            // Keeps the width and switches the height between 446 with the tabs and 156 without
            // them.
            ClientSize = new Size(ClientSize.Width, show ? 446 : 156);
        }

        private void btnMoreOptions_Click(object sender, EventArgs e)
        {
            SetMoreOptions(!moreOptions);
        }

        private void chkAlarmOnPingResponseMore_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when LoadRow sets Checked, so a stored flag enables the threshold box.
            numAlarmOnPingResponseValue.Enabled = chkAlarmOnPingResponseMore.Checked;
        }

        private void chkUseScheduler_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when LoadRow sets Checked, so a stored flag enables the Scheduler button.
            btnScheduler.Enabled = chkUseScheduler.Checked;
        }

        private void btnScheduler_Click(object sender, EventArgs e)
        {
            // The dialog gets the current values, and the arrays are replaced only on OK, so
            // Cancel keeps the earlier schedule.
            SchedulerForm dlg = new SchedulerForm();
            dlg.GetSunday = statusDays[0];
            dlg.GetMonday = statusDays[1];
            dlg.GetTuesday = statusDays[2];
            dlg.GetWednesday = statusDays[3];
            dlg.GetThursday = statusDays[4];
            dlg.GetFriday = statusDays[5];
            dlg.GetSaturday = statusDays[6];
            dlg.GetRange2 = useRange[1];
            dlg.GetRange3 = useRange[2];
            dlg.GetRange4 = useRange[3];
            dlg.GetRange5 = useRange[4];
            dlg.GetRange6 = useRange[5];
            dlg.GetRange1_1 = ranges[0];
            dlg.GetRange1_2 = ranges[1];
            dlg.GetRange2_1 = ranges[2];
            dlg.GetRange2_2 = ranges[3];
            dlg.GetRange3_1 = ranges[4];
            dlg.GetRange3_2 = ranges[5];
            dlg.GetRange4_1 = ranges[6];
            dlg.GetRange4_2 = ranges[7];
            dlg.GetRange5_1 = ranges[8];
            dlg.GetRange5_2 = ranges[9];
            dlg.GetRange6_1 = ranges[10];
            dlg.GetRange6_2 = ranges[11];
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                statusDays = new bool[] { dlg.GetSunday, dlg.GetMonday, dlg.GetTuesday, dlg.GetWednesday, dlg.GetThursday, dlg.GetFriday, dlg.GetSaturday };
                // Slot 0 is always true because range 1 has no switch in the dialog.
                useRange = new bool[] { true, dlg.GetRange2, dlg.GetRange3, dlg.GetRange4, dlg.GetRange5, dlg.GetRange6 };
                ranges = new DateTime[] { dlg.GetRange1_1, dlg.GetRange1_2, dlg.GetRange2_1, dlg.GetRange2_2, dlg.GetRange3_1, dlg.GetRange3_2,
                    dlg.GetRange4_1, dlg.GetRange4_2, dlg.GetRange5_1, dlg.GetRange5_2, dlg.GetRange6_1, dlg.GetRange6_2 };
            }
            // A form shown with ShowDialog is not disposed on close, so it is released here.
            dlg.Dispose();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            DialogLayout.BrowseFile(sender, _client, _serviceAddress);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Controls are built with the DialogLayout helpers. The response threshold and Scheduler
        /// button start disabled until their check boxes are ticked. The notification delay box is
        /// placed on the notifications tab below the AlarmTabs controls. The template check box is
        /// created and then moved to y 416, anchored to the bottom left.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new Size(484, 446);

            AddLabel(this, "Name:", 12, 12);
            this.txtName = AddTextBox(this, 120, 12, 350);
            AddLabel(this, "IP address / DNS name:", 12, 38);
            this.txtIpAddress = AddTextBox(this, 160, 38, 310);
            AddLabel(this, "Description:", 12, 64);
            this.txtDescription = AddTextBox(this, 120, 64, 350);
            this.btnMoreOptions = new Button();
            this.btnMoreOptions.Location = new Point(12, 94);
            this.btnMoreOptions.Size = new Size(120, 23);
            this.btnMoreOptions.Click += new EventHandler(this.btnMoreOptions_Click);
            this.Controls.Add(this.btnMoreOptions);

            this.tabOptions = new TabControl();
            this.tabOptions.Location = new Point(12, 124);
            this.tabOptions.Size = new Size(460, 256);
            TabPage tabPing = new TabPage("Ping");
            TabPage tabNotifications = new TabPage("Notifications");
            TabPage tabRecipients = new TabPage("Recipients");
            TabPage tabActions = new TabPage("Actions");
            TabPage tabLogs = new TabPage("Logs");
            this.tabOptions.TabPages.AddRange(new TabPage[] { tabPing, tabNotifications, tabRecipients, tabActions, tabLogs });
            this.Controls.Add(this.tabOptions);
            // 
            // tabPing
            // 
            this.numPingSize = AddNumeric(tabPing, "Packet size (bytes):", 8, 1, 65500, 32);
            this.numPingTTL = AddNumeric(tabPing, "TTL:", 32, 1, 255, 255);
            this.numPingTimeout = AddNumeric(tabPing, "Timeout (ms):", 56, 1, 60000, 5000);
            this.numPingInterval = AddNumeric(tabPing, "Interval (s):", 80, 1, 86400, 60);
            this.numPingAttemptsAlarmOn = AddNumeric(tabPing, "Failed pings before alarm on:", 104, 1, 1000, 2);
            this.numPingAttemptsAlarmOff = AddNumeric(tabPing, "Successful pings before alarm off:", 128, 1, 1000, 2);
            this.chkPingDonotFragment = AddCheckBox(tabPing, "Do not fragment", 10, 152);
            this.chkAlarmOnPingResponseMore = AddCheckBox(tabPing, "Alarm when the response takes more than (ms):", 10, 176);
            this.chkAlarmOnPingResponseMore.CheckedChanged += new EventHandler(this.chkAlarmOnPingResponseMore_CheckedChanged);
            this.numAlarmOnPingResponseValue = new NumericUpDown();
            this.numAlarmOnPingResponseValue.Location = new Point(330, 175);
            this.numAlarmOnPingResponseValue.Size = new Size(80, 20);
            this.numAlarmOnPingResponseValue.Maximum = 60000;
            this.numAlarmOnPingResponseValue.Value = 1000;
            this.numAlarmOnPingResponseValue.Enabled = false;
            tabPing.Controls.Add(this.numAlarmOnPingResponseValue);
            this.chkUseScheduler = AddCheckBox(tabPing, "Ping on a schedule", 10, 200);
            this.chkUseScheduler.CheckedChanged += new EventHandler(this.chkUseScheduler_CheckedChanged);
            this.btnScheduler = new Button();
            this.btnScheduler.Enabled = false;
            this.btnScheduler.Location = new Point(250, 196);
            this.btnScheduler.Size = new Size(80, 23);
            this.btnScheduler.Text = "Scheduler...";
            this.btnScheduler.Click += new EventHandler(this.btnScheduler_Click);
            tabPing.Controls.Add(this.btnScheduler);
            // 
            // tabNotifications, tabRecipients, tabActions
            // 
            this.alarmTabs = new AlarmTabs(tabNotifications, tabRecipients, tabActions, this.btnBrowse_Click);
            this.numAlarmOnNotificationsDelay = AddNumeric(tabNotifications, "Delay alarm-on notifications (min):", 164, 0, 1440, 0);
            // 
            // tabLogs
            // 
            this.chkAlarmLog = AddCheckBox(tabLogs, "Alarm log", 10, 10);
            this.chkAlarmStatistics = AddCheckBox(tabLogs, "Alarm statistics", 10, 34);
            this.chkPingLog = AddCheckBox(tabLogs, "Ping log", 10, 58);
            this.chkPingStatistics = AddCheckBox(tabLogs, "Ping statistics", 10, 82);
            // 
            // chkSaveTemplate, btnOK, btnCancel
            // 
            this.chkSaveTemplate = AddCheckBox(this, "Save as template for new hosts", 12, 0);
            this.chkSaveTemplate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkSaveTemplate.Location = new Point(12, 416);
            DialogLayout.AddOkCancel(this, 412, new EventHandler(this.btnOK_Click), out this.btnOK, out this.btnCancel);
            // 
            // HostSettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HostSettingsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

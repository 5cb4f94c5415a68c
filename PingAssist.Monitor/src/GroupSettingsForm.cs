/*
 * Edits a group row. The constructor stores the row and service client, applies the caller's
 * expanded or collapsed state, and loads the row's values into the controls when editing. A new
 * group keeps the control defaults built by InitializeComponent. AlarmTabs owns the notification,
 * recipient and action tabs and reads and writes its own columns of the same row. Only btnOK_Click
 * writes to the row, so Cancel leaves it untouched.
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
    /// Edits one group row of DS_Main (table Groups). OK writes every value into the row given to
    /// the constructor, which GetRow hands back. The detailed part of the form is shown or hidden
    /// by "More options", and getStatusMoreoptions tells the caller which state the user left it in.
    /// </summary>
    public class GroupSettingsForm : Form
    {
        private IContainer components = null;
        private TextBox txtName;
        private TextBox txtDescription;
        private Button btnMoreOptions;
        private TabControl tabOptions;
        private CheckBox chkGenerateAlarmEvents;
        private NumericUpDown numGenerateAlarmEventValue;
        private AlarmTabs alarmTabs;
        private Button btnOK;
        private Button btnCancel;

        DataRow row;
        bool moreOptions;
        ServerClient.Client _client;
        string _serviceAddress;

        public GroupSettingsForm(bool isEdit, DataRow groupRow, ServerClient.Client client, string serviceAddress, bool moreOptions)
        {
            InitializeComponent();
            row = groupRow;
            _client = client;
            _serviceAddress = serviceAddress;
            // Overrides the 420 height set in InitializeComponent with the state the caller
            // remembered from the last dialog.
            SetMoreOptions(moreOptions);
            if (isEdit)
            {
                Text = "Group settings";
                LoadRow();
            }
            else
            {
                Text = "New group";
            }
        }

        public DataRow GetRow
        {
            get { return row; }
        }

        public bool getStatusMoreoptions
        {
            get { return moreOptions; }
        }

        private void LoadRow()
        {
            txtName.Text = row["Name"].ToString();
            txtDescription.Text = row["Description"].ToString();
            // Setting Checked raises CheckedChanged, which enables the percentage box when the
            // stored alarm flag is on.
            chkGenerateAlarmEvents.Checked = ToBool(row["GenerateAlarmEvents"]);
            SetNum(numGenerateAlarmEventValue, row["GenerateAlarmEventValue"]);
            alarmTabs.Load(row);
        }

        private void SaveRow()
        {
            row["Name"] = txtName.Text;
            row["Description"] = txtDescription.Text;
            row["GenerateAlarmEvents"] = chkGenerateAlarmEvents.Checked;
            // NumericUpDown.Value is a decimal, so that is the type stored in the column.
            row["GenerateAlarmEventValue"] = numGenerateAlarmEventValue.Value;
            alarmTabs.Save(row);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveRow();
            // The row is written before the result is set, and setting DialogResult closes a
            // modally shown form.
            DialogResult = DialogResult.OK;
        }

        private void SetMoreOptions(bool show)
        {
            moreOptions = show;
            tabOptions.Visible = show;
            btnMoreOptions.Text = show ? "<< Fewer options" : "More options >>";
            // Only the height changes: 420 shows the tabs, and 130 leaves the name, description
            // and toggle button.
            ClientSize = new Size(ClientSize.Width, show ? 420 : 130);
        }

        private void btnMoreOptions_Click(object sender, EventArgs e)
        {
            SetMoreOptions(!moreOptions);
        }

        private void chkGenerateAlarmEvents_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the percentage editable only while the group alarm is on.
            numGenerateAlarmEventValue.Enabled = chkGenerateAlarmEvents.Checked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Forwards the clicked button with the client and address to the shared file browser,
            // the same handler AlarmTabs receives.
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
        /// Controls are built with the statically imported DialogLayout helpers. The alarm
        /// percentage box starts disabled until its check box is ticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new Size(484, 420);

            AddLabel(this, "Name:", 12, 12);
            this.txtName = AddTextBox(this, 120, 12, 350);
            AddLabel(this, "Description:", 12, 38);
            this.txtDescription = AddTextBox(this, 120, 38, 350);
            this.btnMoreOptions = new Button();
            this.btnMoreOptions.Location = new Point(12, 68);
            this.btnMoreOptions.Size = new Size(120, 23);
            this.btnMoreOptions.Click += new EventHandler(this.btnMoreOptions_Click);
            this.Controls.Add(this.btnMoreOptions);

            this.tabOptions = new TabControl();
            this.tabOptions.Location = new Point(12, 98);
            this.tabOptions.Size = new Size(460, 256);
            TabPage tabAlarm = new TabPage("Group alarm");
            TabPage tabNotifications = new TabPage("Notifications");
            TabPage tabRecipients = new TabPage("Recipients");
            TabPage tabActions = new TabPage("Actions");
            this.tabOptions.TabPages.AddRange(new TabPage[] { tabAlarm, tabNotifications, tabRecipients, tabActions });
            this.Controls.Add(this.tabOptions);
            // 
            // tabAlarm
            // 
            this.chkGenerateAlarmEvents = AddCheckBox(tabAlarm, "Raise a group alarm", 10, 10);
            this.chkGenerateAlarmEvents.CheckedChanged += new EventHandler(this.chkGenerateAlarmEvents_CheckedChanged);
            this.numGenerateAlarmEventValue = AddNumeric(tabAlarm, "when more than this % of hosts alarm:", 36, 0, 100, 1);
            this.numGenerateAlarmEventValue.Enabled = false;
            // 
            // tabNotifications, tabRecipients, tabActions
            // 
            this.alarmTabs = new AlarmTabs(tabNotifications, tabRecipients, tabActions, this.btnBrowse_Click);
            // 
            // btnOK, btnCancel
            // 
            DialogLayout.AddOkCancel(this, 386, new EventHandler(this.btnOK_Click), out this.btnOK, out this.btnCancel);
            // 
            // GroupSettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupSettingsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

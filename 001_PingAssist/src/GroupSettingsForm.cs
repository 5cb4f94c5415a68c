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
        private CheckBox[] chkAlarmOn;
        private CheckBox[] chkAlarmOff;
        private ComboBox[] cmbListType;
        private TextBox[] txtLocalList;
        private TextBox txtAlarmOnExecute;
        private TextBox txtAlarmOnExecuteParameters;
        private TextBox txtAlarmOffExecute;
        private TextBox txtAlarmOffExecuteParameters;
        private Button btnOK;
        private Button btnCancel;

        // Column name parts, in the order of the notification and recipient controls.
        static readonly string[] notifications = { "Email", "Sound", "Tray", "Network", "Sms" };
        static readonly string[] recipients = { "Email", "Network", "Sms" };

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
            chkGenerateAlarmEvents.Checked = ToBool(row["GenerateAlarmEvents"]);
            SetNum(numGenerateAlarmEventValue, row["GenerateAlarmEventValue"]);
            for (int i = 0; i < notifications.Length; i++)
            {
                chkAlarmOn[i].Checked = ToBool(row["AlarmOn" + notifications[i] + "Notification"]);
                chkAlarmOff[i].Checked = ToBool(row["AlarmOff" + notifications[i] + "Notification"]);
            }
            for (int i = 0; i < recipients.Length; i++)
            {
                object type = row["ListTypeOf" + recipients[i] + "Recepients"];
                if (type != DBNull.Value && Convert.ToInt32(type) >= 1 && Convert.ToInt32(type) <= 3)
                    cmbListType[i].SelectedIndex = Convert.ToInt32(type) - 1;
                txtLocalList[i].Text = row["LocalList" + recipients[i] + "Recepients"].ToString();
            }
            txtAlarmOnExecute.Text = row["AlarmOnExecute"].ToString();
            txtAlarmOnExecuteParameters.Text = row["AlarmOnExecuteParameters"].ToString();
            txtAlarmOffExecute.Text = row["AlarmOffExecute"].ToString();
            txtAlarmOffExecuteParameters.Text = row["AlarmOffExecuteParameters"].ToString();
        }

        private void SaveRow()
        {
            row["Name"] = txtName.Text;
            row["Description"] = txtDescription.Text;
            row["GenerateAlarmEvents"] = chkGenerateAlarmEvents.Checked;
            row["GenerateAlarmEventValue"] = numGenerateAlarmEventValue.Value;
            for (int i = 0; i < notifications.Length; i++)
            {
                row["AlarmOn" + notifications[i] + "Notification"] = chkAlarmOn[i].Checked;
                row["AlarmOff" + notifications[i] + "Notification"] = chkAlarmOff[i].Checked;
            }
            for (int i = 0; i < recipients.Length; i++)
            {
                row["ListTypeOf" + recipients[i] + "Recepients"] = cmbListType[i].SelectedIndex + 1;
                row["LocalList" + recipients[i] + "Recepients"] = txtLocalList[i].Text;
            }
            row["AlarmOnExecute"] = txtAlarmOnExecute.Text;
            row["AlarmOnExecuteParameters"] = txtAlarmOnExecuteParameters.Text;
            row["AlarmOffExecute"] = txtAlarmOffExecute.Text;
            row["AlarmOffExecuteParameters"] = txtAlarmOffExecuteParameters.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveRow();
            DialogResult = DialogResult.OK;
        }

        private void SetMoreOptions(bool show)
        {
            moreOptions = show;
            tabOptions.Visible = show;
            btnMoreOptions.Text = show ? "<< Fewer options" : "More options >>";
            ClientSize = new Size(ClientSize.Width, show ? 420 : 130);
        }

        private void btnMoreOptions_Click(object sender, EventArgs e)
        {
            SetMoreOptions(!moreOptions);
        }

        private void chkGenerateAlarmEvents_CheckedChanged(object sender, EventArgs e)
        {
            numGenerateAlarmEventValue.Enabled = chkGenerateAlarmEvents.Checked;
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

        private void InitializeComponent()
        {
            string[] notificationNames = { "E-mail", "Sound", "Tray", "Network message", "SMS" };
            string[] recipientNames = { "E-mail recipients:", "Network recipients:", "SMS recipients:" };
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
            // tabNotifications
            // 
            AddLabel(tabNotifications, "Alarm on:", 10, 8);
            AddLabel(tabNotifications, "Alarm off:", 220, 8);
            this.chkAlarmOn = new CheckBox[notifications.Length];
            this.chkAlarmOff = new CheckBox[notifications.Length];
            for (int i = 0; i < notifications.Length; i++)
            {
                this.chkAlarmOn[i] = AddCheckBox(tabNotifications, notificationNames[i], 20, 32 + 24 * i);
                this.chkAlarmOff[i] = AddCheckBox(tabNotifications, notificationNames[i], 230, 32 + 24 * i);
            }
            // 
            // tabRecipients
            // 
            this.cmbListType = new ComboBox[recipients.Length];
            this.txtLocalList = new TextBox[recipients.Length];
            for (int i = 0; i < recipients.Length; i++)
            {
                AddLabel(tabRecipients, recipientNames[i], 10, 8 + 60 * i);
                this.cmbListType[i] = new ComboBox();
                this.cmbListType[i].DropDownStyle = ComboBoxStyle.DropDownList;
                this.cmbListType[i].Items.AddRange(new object[] { "General list", "General and local list", "Local list" });
                this.cmbListType[i].SelectedIndex = 0;
                this.cmbListType[i].Location = new Point(130, 8 + 60 * i);
                this.cmbListType[i].Size = new Size(200, 21);
                tabRecipients.Controls.Add(this.cmbListType[i]);
                AddLabel(tabRecipients, "Local list:", 20, 34 + 60 * i);
                this.txtLocalList[i] = AddTextBox(tabRecipients, 130, 34 + 60 * i, 310);
            }
            // 
            // tabActions
            // 
            this.txtAlarmOnExecute = AddProgram(tabActions, "Run on alarm on:", 10, this.btnBrowse_Click);
            AddLabel(tabActions, "Parameters:", 10, 36);
            this.txtAlarmOnExecuteParameters = AddTextBox(tabActions, 130, 36, 280);
            this.txtAlarmOffExecute = AddProgram(tabActions, "Run on alarm off:", 76, this.btnBrowse_Click);
            AddLabel(tabActions, "Parameters:", 10, 102);
            this.txtAlarmOffExecuteParameters = AddTextBox(tabActions, 130, 102, 280);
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

/*
 * Collects a new account's name and five right flags, which the caller reads through the public
 * properties after the dialog returns OK. OK is not a DialogResult button: its handler sets
 * DialogResult only after the name passes validation against the first table of the shared users
 * DataSet, so a rejected name keeps the dialog open. The form only reads the DataSet.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Creates a user account: its name, which no other account may hold, and its rights.
    /// </summary>
    public class UserAccountForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox txtUserName;
        private GroupBox groupBox1;
        private CheckBox chkStartStopPing;
        private CheckBox chkEditHost;
        private CheckBox chkEditService;
        private CheckBox chkNotifications;
        private CheckBox chkLogs;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The users table is expected at Tables[0] with a Name column.
        /// </summary>
        DataSet DS_Users;

        public UserAccountForm(DataSet _DS_Users)
        {
            InitializeComponent();
            DS_Users = _DS_Users;
        }

        /// <summary>
        /// The name is trimmed, so "  bob " is both checked and returned as "bob", and input made
        /// only of spaces counts as empty.
        /// </summary>
        public string UserName { get { return txtUserName.Text.Trim(); } }

        public bool StartStopPng { get { return chkStartStopPing.Checked; } }
        public bool EditHost { get { return chkEditHost.Checked; } }
        public bool EditService { get { return chkEditService.Checked; } }
        public bool Notifications { get { return chkNotifications.Checked; } }
        public bool Logs { get { return chkLogs.Checked; } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (UserName == "")
            {
                MessageBox.Show("Enter the user name.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Rows marked Deleted are skipped, so a name whose row was deleted but not yet
            // accepted can be used again. Reading a column of a deleted row would also throw.
            foreach (DataRow row in DS_Users.Tables[0].Rows)
            {
                // The comparison ignores case, so "Admin" clashes with an existing "admin".
                if (row.RowState != DataRowState.Deleted && string.Equals(row["Name"].ToString(), UserName, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("A user with this name already exists.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Setting DialogResult closes a modally shown dialog and returns OK to the caller.
            DialogResult = DialogResult.OK;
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
            this.label1 = new Label();
            this.txtUserName = new TextBox();
            this.groupBox1 = new GroupBox();
            this.chkStartStopPing = new CheckBox();
            this.chkEditHost = new CheckBox();
            this.chkEditService = new CheckBox();
            this.chkNotifications = new CheckBox();
            this.chkLogs = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new Point(90, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(232, 20);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkStartStopPing);
            this.groupBox1.Controls.Add(this.chkEditHost);
            this.groupBox1.Controls.Add(this.chkEditService);
            this.groupBox1.Controls.Add(this.chkNotifications);
            this.groupBox1.Controls.Add(this.chkLogs);
            this.groupBox1.Location = new Point(12, 42);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(310, 145);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rights";
            // 
            // chkStartStopPing
            // 
            this.chkStartStopPing.AutoSize = true;
            this.chkStartStopPing.Location = new Point(12, 22);
            this.chkStartStopPing.Name = "chkStartStopPing";
            this.chkStartStopPing.Text = "Start and stop pinging";
            // 
            // chkEditHost
            // 
            this.chkEditHost.AutoSize = true;
            this.chkEditHost.Location = new Point(12, 46);
            this.chkEditHost.Name = "chkEditHost";
            this.chkEditHost.Text = "Edit hosts and groups";
            // 
            // chkEditService
            // 
            this.chkEditService.AutoSize = true;
            this.chkEditService.Location = new Point(12, 70);
            this.chkEditService.Name = "chkEditService";
            this.chkEditService.Text = "Edit service settings";
            // 
            // chkNotifications
            // 
            this.chkNotifications.AutoSize = true;
            this.chkNotifications.Location = new Point(12, 94);
            this.chkNotifications.Name = "chkNotifications";
            this.chkNotifications.Text = "Enable and disable service notifications";
            // 
            // chkLogs
            // 
            this.chkLogs.AutoSize = true;
            this.chkLogs.Location = new Point(12, 118);
            this.chkLogs.Name = "chkLogs";
            this.chkLogs.Text = "Clear logs and statistics";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(166, 197);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(247, 197);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // UserAccountForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 232);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserAccountForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New user account";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

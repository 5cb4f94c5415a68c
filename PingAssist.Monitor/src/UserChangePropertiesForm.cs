/*
 * Shows five rights of one user as checkboxes, ticked from the constructor's arguments, and after
 * the dialog closes the caller reads each box back through a matching read-only property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Edits the rights of one user account.
    /// </summary>
    public class UserChangePropertiesForm : Form
    {
        private IContainer components = null;
        private GroupBox groupBox1;
        private CheckBox chkStartStopPing;
        private CheckBox chkEditHost;
        private CheckBox chkEditService;
        private CheckBox chkNotifications;
        private CheckBox chkLogs;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The arguments only set the initial ticks; nothing is kept apart from the checkboxes
        /// themselves.
        /// </summary>
        public UserChangePropertiesForm(bool startStopPing, bool editHost, bool editService, bool notifications, bool logs)
        {
            InitializeComponent();
            chkStartStopPing.Checked = startStopPing;
            chkEditHost.Checked = editHost;
            chkEditService.Checked = editService;
            chkNotifications.Checked = notifications;
            chkLogs.Checked = logs;
        }

        /// <summary>
        /// Like the four getters below it, this reads the control live, here the start and stop
        /// pinging box.
        /// </summary>
        public bool StartStopPng { get { return chkStartStopPing.Checked; } }
        public bool EditHost { get { return chkEditHost.Checked; } }
        public bool EditService { get { return chkEditService.Checked; } }
        public bool Notifications { get { return chkNotifications.Checked; } }
        public bool Logs { get { return chkLogs.Checked; } }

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
        /// OK and Cancel carry their DialogResult directly, so either one closes the dialog without
        /// any check; Enter and Esc reach them through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkStartStopPing);
            this.groupBox1.Controls.Add(this.chkEditHost);
            this.groupBox1.Controls.Add(this.chkEditService);
            this.groupBox1.Controls.Add(this.chkNotifications);
            this.groupBox1.Controls.Add(this.chkLogs);
            this.groupBox1.Location = new Point(12, 12);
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
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(166, 167);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(247, 167);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // UserChangePropertiesForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 202);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserChangePropertiesForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "User rights";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Modal dialog with four three-state boxes for the alarm log, alarm statistics, ping log and ping
 * statistics. The caller reads their states through the four Get...Status properties after
 * ShowDialog returns. OK and Cancel only set DialogResult, so the properties still report the
 * boxes as the user left them even after Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Changes the log and statistics options of the selected hosts at once. Each box starts
    /// Indeterminate, which leaves that option of every host as it is.
    /// </summary>
    public class ChangeLogOptionsForm : Form
    {
        private IContainer components = null;
        private GroupBox groupBox1;
        private CheckBox chkAlarmLog;
        private CheckBox chkAlarmStatistics;
        private CheckBox chkPingLog;
        private CheckBox chkPingStatistics;
        private Button btnOK;
        private Button btnCancel;

        public ChangeLogOptionsForm()
        {
            InitializeComponent();
        }

        public CheckState GetAlarmLogStatus { get { return chkAlarmLog.CheckState; } }
        public CheckState GetAlarmStatisticsStatus { get { return chkAlarmStatistics.CheckState; } }
        public CheckState GetPingLogStatus { get { return chkPingLog.CheckState; } }
        public CheckState GetPingStatisticsStatus { get { return chkPingStatistics.CheckState; } }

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
        /// The four boxes are placed 24 pixels apart, from y 22 to 94, inside a 120-pixel-high
        /// group box.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.chkAlarmLog = new CheckBox();
            this.chkAlarmStatistics = new CheckBox();
            this.chkPingLog = new CheckBox();
            this.chkPingStatistics = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkAlarmLog);
            this.groupBox1.Controls.Add(this.chkAlarmStatistics);
            this.groupBox1.Controls.Add(this.chkPingLog);
            this.groupBox1.Controls.Add(this.chkPingStatistics);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(250, 120);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Logs and statistics";
            // 
            // chkAlarmLog
            // 
            this.chkAlarmLog.AutoSize = true;
            this.chkAlarmLog.CheckState = CheckState.Indeterminate;
            this.chkAlarmLog.Location = new Point(12, 22);
            this.chkAlarmLog.Name = "chkAlarmLog";
            this.chkAlarmLog.Text = "Alarm log";
            this.chkAlarmLog.ThreeState = true;
            // 
            // chkAlarmStatistics
            // 
            this.chkAlarmStatistics.AutoSize = true;
            this.chkAlarmStatistics.CheckState = CheckState.Indeterminate;
            this.chkAlarmStatistics.Location = new Point(12, 46);
            this.chkAlarmStatistics.Name = "chkAlarmStatistics";
            this.chkAlarmStatistics.Text = "Alarm statistics";
            this.chkAlarmStatistics.ThreeState = true;
            // 
            // chkPingLog
            // 
            this.chkPingLog.AutoSize = true;
            this.chkPingLog.CheckState = CheckState.Indeterminate;
            this.chkPingLog.Location = new Point(12, 70);
            this.chkPingLog.Name = "chkPingLog";
            this.chkPingLog.Text = "Ping log";
            this.chkPingLog.ThreeState = true;
            // 
            // chkPingStatistics
            // 
            this.chkPingStatistics.AutoSize = true;
            this.chkPingStatistics.CheckState = CheckState.Indeterminate;
            this.chkPingStatistics.Location = new Point(12, 94);
            this.chkPingStatistics.Name = "chkPingStatistics";
            this.chkPingStatistics.Text = "Ping statistics";
            this.chkPingStatistics.ThreeState = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(106, 142);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(187, 142);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ChangeLogOptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(274, 177);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeLogOptionsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Log options";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Modal dialog that collects three-state choices for five alarm-on and five alarm-off notification
 * kinds, plus an optional alarm-on delay. The caller reads these through the Get... properties
 * after ShowDialog returns. One loop in InitializeComponent builds both CheckBox arrays, so index
 * 0 to 4 means Sound, E-mail, Tray, Network message and SMS in each of them. The properties depend
 * on that order. numDelay starts disabled, and the CheckStateChanged handler enables it only in
 * the Checked state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Changes the alarm notifications of the selected hosts at once. Each box starts
    /// Indeterminate, which leaves that notification of every host as it is. The delay value is
    /// applied only while its box is Checked.
    /// </summary>
    public class ChangeAlarmNotificationsForm : Form
    {
        private IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        /// <summary>
        /// Index order comes from the kinds array in InitializeComponent; the On and Off arrays
        /// share it.
        /// </summary>
        private CheckBox[] chkAlarmOn;
        private CheckBox[] chkAlarmOff;
        private CheckBox chkDelay;
        private NumericUpDown numDelay;
        private Button btnOK;
        private Button btnCancel;

        public ChangeAlarmNotificationsForm()
        {
            InitializeComponent();
        }

        public CheckState GetAlarmOnSoundStatus { get { return chkAlarmOn[0].CheckState; } }
        public CheckState GetAlarmOnEmailStatus { get { return chkAlarmOn[1].CheckState; } }
        public CheckState GetAlarmOnTrayStatus { get { return chkAlarmOn[2].CheckState; } }
        public CheckState GetAlarmOnNetworkStatus { get { return chkAlarmOn[3].CheckState; } }
        public CheckState GetAlarmOnSmsStatus { get { return chkAlarmOn[4].CheckState; } }
        public CheckState GetAlarmOffSoundStatus { get { return chkAlarmOff[0].CheckState; } }
        public CheckState GetAlarmOffEmailStatus { get { return chkAlarmOff[1].CheckState; } }
        public CheckState GetAlarmOffTrayStatus { get { return chkAlarmOff[2].CheckState; } }
        public CheckState GetAlarmOffNetworkStatus { get { return chkAlarmOff[3].CheckState; } }
        public CheckState GetAlarmOffSmsStatus { get { return chkAlarmOff[4].CheckState; } }
        public CheckState GetAlarmOnNotificationsDelayStatus { get { return chkDelay.CheckState; } }
        /// <summary>
        /// Returns numDelay.Value whatever the delay box's state, in the range 0 (the control's
        /// default minimum) to 1440.
        /// </summary>
        public decimal GetAlarmOnNotificationsDelayValue { get { return numDelay.Value; } }

        private void chkDelay_CheckStateChanged(object sender, EventArgs e)
        {
            // Indeterminate and Unchecked both disable the field, so the number can be edited only
            // while it will be applied.
            numDelay.Enabled = chkDelay.CheckState == CheckState.Checked;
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
        /// Row i of each group sits at y = 22 + 24 * i, so the SMS box (i = 4) lands at 118 inside
        /// the 150-pixel-high group box.
        /// </summary>
        private void InitializeComponent()
        {
            string[] kinds = { "Sound", "E-mail", "Tray", "Network message", "SMS" };
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.chkAlarmOn = new CheckBox[5];
            this.chkAlarmOff = new CheckBox[5];
            this.chkDelay = new CheckBox();
            this.numDelay = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.numDelay)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1, groupBox2
            // 
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(170, 150);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alarm on";
            this.groupBox2.Location = new Point(190, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(170, 150);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Alarm off";
            for (int i = 0; i < 5; i++)
            {
                this.chkAlarmOn[i] = new CheckBox();
                this.chkAlarmOff[i] = new CheckBox();
                foreach (CheckBox chk in new CheckBox[] { this.chkAlarmOn[i], this.chkAlarmOff[i] })
                {
                    chk.AutoSize = true;
                    chk.ThreeState = true;
                    chk.CheckState = CheckState.Indeterminate;
                    chk.Location = new Point(12, 22 + 24 * i);
                    chk.Text = kinds[i];
                }
                this.chkAlarmOn[i].Name = "chkAlarmOn" + i;
                this.chkAlarmOff[i].Name = "chkAlarmOff" + i;
                this.groupBox1.Controls.Add(this.chkAlarmOn[i]);
                this.groupBox2.Controls.Add(this.chkAlarmOff[i]);
            }
            // 
            // chkDelay
            // 
            this.chkDelay.AutoSize = true;
            this.chkDelay.CheckState = CheckState.Indeterminate;
            this.chkDelay.Location = new Point(24, 174);
            this.chkDelay.Name = "chkDelay";
            this.chkDelay.Text = "Delay alarm-on notifications (min):";
            this.chkDelay.ThreeState = true;
            this.chkDelay.CheckStateChanged += new EventHandler(this.chkDelay_CheckStateChanged);
            // 
            // numDelay
            // 
            this.numDelay.Enabled = false;
            this.numDelay.Location = new Point(250, 172);
            this.numDelay.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numDelay.Name = "numDelay";
            this.numDelay.Size = new Size(80, 20);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(204, 205);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(285, 205);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ChangeAlarmNotificationsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(372, 240);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.chkDelay);
            this.Controls.Add(this.numDelay);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeAlarmNotificationsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Alarm notifications";
            ((ISupportInitialize)(this.numDelay)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

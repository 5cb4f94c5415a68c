/*
 * Asks the user to acknowledge an alarm sound. However the form closes (the Confirm button, the
 * Enter key through AcceptButton, or the window's close box), the FormClosed handler resets three
 * static flags on MainForm. TopMost and CenterScreen keep the form visible even though it has no
 * owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Shown without a parent while alarm sounds must be confirmed. The sound timer of MainForm
    /// plays the alarm again on every tick until this form is closed; closing it clears the
    /// pending sound alarms and lets MainForm open the form again for the next alarm.
    /// </summary>
    public class SoundConfirmationForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private Button btnOK;

        public SoundConfirmationForm()
        {
            InitializeComponent();
        }

        private void SoundConfirmationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Both alarm flags are cleared together, so one confirmation acknowledges a pending
            // on-alarm and a pending off-alarm at once.
            MainForm.SoundNotificationAlarmOn = false;
            MainForm.SoundNotificationAlarmOff = false;
            MainForm.flagIsOpenedFormSoundConfirmation = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Close raises FormClosed, so the button and the close box reach the same reset.
            Close();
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
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(260, 30);
            this.label1.Text = "A host changed its alarm state. Confirm to stop the alarm sound.";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(98, 50);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 23);
            this.btnOK.Text = "Confirm";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // SoundConfirmationForm
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(284, 85);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SoundConfirmationForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Ping Assist";
            this.TopMost = true;
            this.FormClosed += new FormClosedEventHandler(this.SoundConfirmationForm_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

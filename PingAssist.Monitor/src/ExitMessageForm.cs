/*
 * Shows the exit confirmation and, only on OK with "Do not ask again" checked, saves
 * ShowExitMessage as false so the question is skipped next time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Asks before the monitor exits while pinging runs. OK confirms the exit; with "do not ask
    /// again" checked it also turns AppSettings.ShowExitMessage off.
    /// </summary>
    public class ExitMessageForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private CheckBox chkDontAsk;
        private Button btnOK;
        private Button btnCancel;

        public ExitMessageForm()
        {
            InitializeComponent();
        }

        private void ExitMessageForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Checked in FormClosed, when DialogResult is final. A Cancel result leaves the
            // setting unchanged even with the box checked.
            if (DialogResult == DialogResult.OK && chkDontAsk.Checked)
            {
                AppSettings.Default.ShowExitMessage = false;
                AppSettings.Default.Save();
            }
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
            this.chkDontAsk = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(310, 40);
            this.label1.Text = "Pinging is running. The service keeps pinging after the monitor is closed. Exit the monitor?";
            // 
            // chkDontAsk
            // 
            this.chkDontAsk.AutoSize = true;
            this.chkDontAsk.Location = new Point(12, 64);
            this.chkDontAsk.Name = "chkDontAsk";
            this.chkDontAsk.Text = "Do not ask again";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(166, 60);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(247, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ExitMessageForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 95);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkDontAsk);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitMessageForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Ping Assist";
            this.FormClosed += new FormClosedEventHandler(this.ExitMessageForm_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Collects a password in two masked boxes; the OK handler compares them, and only a match sets
 * DialogResult to OK and closes the dialog, after which the caller reads UserPassword.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Sets a user's password. The password is typed twice and both must match; an empty password
    /// removes it.
    /// </summary>
    public class UserChangePasswordForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox txtPassword;
        private TextBox txtConfirm;
        private Button btnOK;
        private Button btnCancel;

        public UserChangePasswordForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read live from the first box, so check DialogResult before trusting it.
        /// </summary>
        public string UserPassword { get { return txtPassword.Text; } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The comparison is ordinal, so two empty boxes match and the dialog closes with an
            // empty password.
            if (txtPassword.Text != txtConfirm.Text)
            {
                MessageBox.Show("The passwords do not match.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Setting DialogResult closes the modal dialog; btnOK has no DialogResult of its own,
            // so this line is the only way OK is returned.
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
            this.label2 = new Label();
            this.txtPassword = new TextBox();
            this.txtConfirm = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Password:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Confirm:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(90, 12);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(232, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtConfirm
            // 
            this.txtConfirm.Location = new Point(90, 38);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.Size = new Size(232, 20);
            this.txtConfirm.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(166, 71);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(247, 71);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // UserChangePasswordForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 106);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtConfirm);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserChangePasswordForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Prefills the box with the current name. On OK it checks the trimmed new name against the first
 * table of the users DataSet the same way account creation does, except that the row whose Id
 * equals the account being renamed is skipped. Only a passing name sets DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Renames a user account. The new name may not be held by another account.
    /// </summary>
    public class UserChangeNameForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox txtUserName;
        private Button btnOK;
        private Button btnCancel;

        DataSet DS_Users;
        /// <summary>
        /// This is the Id of the account being renamed, compared as text with each row's Id column.
        /// </summary>
        string userId;

        public UserChangeNameForm(DataSet _DS_Users, string userName, string id)
        {
            InitializeComponent();
            DS_Users = _DS_Users;
            userId = id;
            txtUserName.Text = userName;
        }

        /// <summary>
        /// The name is trimmed, so text made only of spaces fails the empty check.
        /// </summary>
        public string UserName { get { return txtUserName.Text.Trim(); } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (UserName == "")
            {
                MessageBox.Show("Enter the user name.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            foreach (DataRow row in DS_Users.Tables[0].Rows)
            {
                // Skipping the account's own row lets the user keep the name or change only its
                // case, for example "admin" to "Admin". Any other live row holding the name,
                // ignoring case, blocks the rename.
                if (row.RowState != DataRowState.Deleted && row["Id"].ToString() != userId
                    && string.Equals(row["Name"].ToString(), UserName, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("A user with this name already exists.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // This line is reached only when no clash was found; the caller then reads UserName.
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
            this.btnOK = new Button();
            this.btnCancel = new Button();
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
            // btnOK
            // 
            this.btnOK.Location = new Point(166, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(247, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // UserChangeNameForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserChangeNameForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rename user";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

namespace PingAssist
{
    partial class UsersForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersForm));
            this.listUsers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnNewAccount = new System.Windows.Forms.Button();
            this.btnChangeName = new System.Windows.Forms.Button();
            this.btnDeleteAccount = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnChangeProperties = new System.Windows.Forms.Button();
            this.btnChangePassword = new System.Windows.Forms.Button();
            this.btnAddPassword = new System.Windows.Forms.Button();
            this.btnDeletePassword = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listUsers
            // 
            this.listUsers.AccessibleDescription = null;
            this.listUsers.AccessibleName = null;
            resources.ApplyResources(this.listUsers, "listUsers");
            this.listUsers.BackgroundImage = null;
            this.listUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listUsers.Font = null;
            this.listUsers.FullRowSelect = true;
            this.listUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listUsers.HideSelection = false;
            this.listUsers.MultiSelect = false;
            this.listUsers.Name = "listUsers";
            this.listUsers.SmallImageList = this.imageList1;
            this.listUsers.UseCompatibleStateImageBehavior = false;
            this.listUsers.View = System.Windows.Forms.View.Details;
            this.listUsers.SelectedIndexChanged += new System.EventHandler(this.listUsers_SelectedIndexChanged);
            this.listUsers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listUsers_ItemSelectionChanged_1);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "login16.gif");
            // 
            // btnNewAccount
            // 
            this.btnNewAccount.AccessibleDescription = null;
            this.btnNewAccount.AccessibleName = null;
            resources.ApplyResources(this.btnNewAccount, "btnNewAccount");
            this.btnNewAccount.BackgroundImage = null;
            this.btnNewAccount.Font = null;
            this.btnNewAccount.Name = "btnNewAccount";
            this.btnNewAccount.UseVisualStyleBackColor = true;
            this.btnNewAccount.Click += new System.EventHandler(this.btnNewAccount_Click);
            // 
            // btnChangeName
            // 
            this.btnChangeName.AccessibleDescription = null;
            this.btnChangeName.AccessibleName = null;
            resources.ApplyResources(this.btnChangeName, "btnChangeName");
            this.btnChangeName.BackgroundImage = null;
            this.btnChangeName.Font = null;
            this.btnChangeName.Name = "btnChangeName";
            this.btnChangeName.UseVisualStyleBackColor = true;
            this.btnChangeName.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDeleteAccount
            // 
            this.btnDeleteAccount.AccessibleDescription = null;
            this.btnDeleteAccount.AccessibleName = null;
            resources.ApplyResources(this.btnDeleteAccount, "btnDeleteAccount");
            this.btnDeleteAccount.BackgroundImage = null;
            this.btnDeleteAccount.Font = null;
            this.btnDeleteAccount.Name = "btnDeleteAccount";
            this.btnDeleteAccount.UseVisualStyleBackColor = true;
            this.btnDeleteAccount.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = null;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnChangeProperties
            // 
            this.btnChangeProperties.AccessibleDescription = null;
            this.btnChangeProperties.AccessibleName = null;
            resources.ApplyResources(this.btnChangeProperties, "btnChangeProperties");
            this.btnChangeProperties.BackgroundImage = null;
            this.btnChangeProperties.Font = null;
            this.btnChangeProperties.Name = "btnChangeProperties";
            this.btnChangeProperties.UseVisualStyleBackColor = true;
            this.btnChangeProperties.Click += new System.EventHandler(this.btnChangeProperties_Click);
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.AccessibleDescription = null;
            this.btnChangePassword.AccessibleName = null;
            resources.ApplyResources(this.btnChangePassword, "btnChangePassword");
            this.btnChangePassword.BackgroundImage = null;
            this.btnChangePassword.Font = null;
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.UseVisualStyleBackColor = true;
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // btnAddPassword
            // 
            this.btnAddPassword.AccessibleDescription = null;
            this.btnAddPassword.AccessibleName = null;
            resources.ApplyResources(this.btnAddPassword, "btnAddPassword");
            this.btnAddPassword.BackgroundImage = null;
            this.btnAddPassword.Font = null;
            this.btnAddPassword.Name = "btnAddPassword";
            this.btnAddPassword.UseVisualStyleBackColor = true;
            this.btnAddPassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // btnDeletePassword
            // 
            this.btnDeletePassword.AccessibleDescription = null;
            this.btnDeletePassword.AccessibleName = null;
            resources.ApplyResources(this.btnDeletePassword, "btnDeletePassword");
            this.btnDeletePassword.BackgroundImage = null;
            this.btnDeletePassword.Font = null;
            this.btnDeletePassword.Name = "btnDeletePassword";
            this.btnDeletePassword.UseVisualStyleBackColor = true;
            this.btnDeletePassword.Click += new System.EventHandler(this.btnDeletePassword_Click);
            // 
            // UsersForm
            // 
            this.AcceptButton = this.btnClose;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.listUsers);
            this.Controls.Add(this.btnDeleteAccount);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnNewAccount);
            this.Controls.Add(this.btnAddPassword);
            this.Controls.Add(this.btnDeletePassword);
            this.Controls.Add(this.btnChangePassword);
            this.Controls.Add(this.btnChangeProperties);
            this.Controls.Add(this.btnChangeName);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UsersForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.UsersForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView listUsers;
        private System.Windows.Forms.Button btnNewAccount;
        private System.Windows.Forms.Button btnChangeName;
        private System.Windows.Forms.Button btnDeleteAccount;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnChangeProperties;
        private System.Windows.Forms.Button btnChangePassword;
        private System.Windows.Forms.Button btnAddPassword;
        private System.Windows.Forms.Button btnDeletePassword;
    }
}

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Takes a registration key. A key is accepted only when the licence rule finds it valid; the
    /// dialog then closes with OK and MainForm stores the monitor settings it hands back.
    /// </summary>
    public class RegForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox txtKey;
        private Button btnOK;
        private Button btnCancel;

        ServerClient.Client _client;
        DataSet DS_MonitorSettings;
        DataSet DS_ServiceSettings;

        public RegForm(ServerClient.Client client, DataSet _DS_MonitorSettings, DataSet _DS_ServiceSettings)
        {
            InitializeComponent();
            _client = client;
            DS_MonitorSettings = _DS_MonitorSettings;
            DS_ServiceSettings = _DS_ServiceSettings;
        }

        public DataSet Get_DS_MonitorSettings
        {
            get { return DS_MonitorSettings; }
        }

        /// <summary>
        /// The licence rule (which keys are valid) is not part of this source tree, so no key is
        /// valid.
        /// </summary>
        private bool IsValidKey(string key)
        {
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!IsValidKey(txtKey.Text.Trim()))
            {
                MessageBox.Show("The registration key is not valid.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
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
            this.txtKey = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Registration key:";
            // 
            // txtKey
            // 
            this.txtKey.Location = new Point(110, 12);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(262, 20);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(216, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RegForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Registration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Dialog that takes a service address, builds a ServerClient.Client from it under a freshly
 * generated name, and hands both back through GetClient and GetClientName. The address box is
 * prefilled from the constructor argument and read back trimmed. The Connect button has no
 * DialogResult of its own. btnOK_Click closes with OK only if the Client constructor returns;
 * otherwise it shows the exception message and leaves the dialog open for another try.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Asks for the address of the machine that runs the PingAssist service and connects a
    /// ServerClient.Client to it. OK closes the dialog only once the connection stands.
    /// </summary>
    public class ConnectForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox txtServiceAddress;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Stays null until a connection attempt succeeds, so after Cancel GetClient returns null.
        /// </summary>
        ServerClient.Client _client;
        string clientName;

        public ConnectForm(string serviceAddress)
        {
            InitializeComponent();
            txtServiceAddress.Text = serviceAddress;
        }

        public string GetServiceAddress
        {
            // Trim means an address typed as " host " is passed on as "host".
            get { return txtServiceAddress.Text.Trim(); }
        }

        public ServerClient.Client GetClient
        {
            get { return _client; }
        }

        public string GetClientName
        {
            get { return clientName; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every monitor registers with the service under its own name, and the service sends
            // its messages to each name it knows.
            string name = Environment.MachineName + "_" + Guid.NewGuid().ToString("N");
            // The name is the machine name, an underscore and 32 hex digits (format "N" has no
            // hyphens), so each click makes a new name.
            Cursor = Cursors.WaitCursor;
            try
            {
                // If the constructor throws, control jumps to the catch before the assignments
                // below, and _client and clientName keep their earlier values.
                _client = new ServerClient.Client(name, GetServiceAddress, 9000, "TalkIsGood");
                clientName = name;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Runs on both paths, restoring the cursor after a failed attempt as well as after
            // Close.
            Cursor = Cursors.Default;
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
            this.txtServiceAddress = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Service address:";
            // 
            // txtServiceAddress
            // 
            this.txtServiceAddress.Location = new Point(120, 12);
            this.txtServiceAddress.Name = "txtServiceAddress";
            this.txtServiceAddress.Size = new Size(200, 20);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(164, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "Connect";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(245, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ConnectForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtServiceAddress);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Ping Assist - Connect";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Builds a fixed-size About dialog that shows the product name, the executing assembly's version
 * and the registration expiry. The constructor calls InitializeComponent first so the labels exist
 * before their text is set. It asks the client for the registration only when the status code
 * allows it. OK is both the accept and the cancel button, so Enter and Escape both close the
 * dialog with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Shows the product name, the monitor's version and the registration state the service
    /// reports. The service is not asked while the monitor knows it is unreachable (status codes
    /// -2 and -3).
    /// </summary>
    public class AboutForm : Form
    {
        private IContainer components = null;
        private Label lblProduct;
        private Label lblVersion;
        private Label lblRegistration;
        private Button btnOK;

        public AboutForm(int statusCode, ServerClient.Client client)
        {
            InitializeComponent();
            lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;

            // GetRgnStatus answers the expiry date of the registration as DateTime binary, or 0
            // when the service is not registered.
            long rgnStatus = 0;
            if (statusCode != -2 && statusCode != -3)
            {
                try
                {
                    // Any exception from this call is swallowed, so a failed request shows as "Not
                    // registered" instead of keeping the dialog from opening.
                    rgnStatus = client.GetRgnStatus();
                }
                catch { }
            }
            // Only a positive answer is read as a date; 0 and any negative value show "Not
            // registered".
            lblRegistration.Text = rgnStatus > 0
                ? "Registered until " + DateTime.FromBinary(rgnStatus).ToShortDateString()
                : "Not registered";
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
            this.lblProduct = new Label();
            this.lblVersion = new Label();
            this.lblRegistration = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = "Ping Assist";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(12, 42);
            this.lblVersion.Name = "lblVersion";
            // 
            // lblRegistration
            // 
            this.lblRegistration.AutoSize = true;
            this.lblRegistration.Location = new Point(12, 64);
            this.lblRegistration.Name = "lblRegistration";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(197, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(284, 127);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblRegistration);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About Ping Assist";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Dialog that shows the given interval in a spinner limited to 1 to 3600 seconds. The caller reads
 * GetInerval afterwards, and OK and Cancel close the form through their DialogResult values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Edits how often, in seconds, the monitor asks the service for new results.
    /// </summary>
    public class UpdateResultsIntervalForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private NumericUpDown numInterval;
        private Button btnOK;
        private Button btnCancel;

        public UpdateResultsIntervalForm(int interval)
        {
            InitializeComponent();
            // The value is clamped first because assigning a Value outside Minimum..Maximum
            // throws. For example, 0 shows as 1 and 7200 shows as 3600.
            numInterval.Value = Math.Max(numInterval.Minimum, Math.Min(numInterval.Maximum, interval));
        }

        public int GetInerval
        {
            // The decimal spinner value is cast to int for the caller.
            get { return (int)numInterval.Value; }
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
            this.numInterval = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.numInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Text = "Results update interval (s):";
            // 
            // numInterval
            // 
            this.numInterval.Location = new Point(170, 12);
            this.numInterval.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numInterval.Name = "numInterval";
            this.numInterval.Size = new Size(70, 20);
            this.numInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(84, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(165, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // UpdateResultsIntervalForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(254, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numInterval);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateResultsIntervalForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ping Assist";
            ((ISupportInitialize)(this.numInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

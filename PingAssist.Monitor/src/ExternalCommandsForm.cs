/*
 * Shows a name, path and parameters prefilled from the constructor arguments. The three getters
 * read the text boxes as they are when called, so the caller uses them after ShowDialog returns
 * OK. No value is checked or trimmed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Edits one external command of the host list's context menu: its name, the program to run
    /// and the program's parameters.
    /// </summary>
    public class ExternalCommandsForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtName;
        private TextBox txtPath;
        private TextBox txtParameters;
        private Button btnOK;
        private Button btnCancel;

        public ExternalCommandsForm(string name, string path, string parameters)
        {
            InitializeComponent();
            txtName.Text = name;
            txtPath.Text = path;
            txtParameters.Text = parameters;
        }

        /// <summary>
        /// Returns the current box text. After Cancel it still holds whatever was typed, so callers
        /// must check the dialog result first.
        /// </summary>
        public string GetName
        {
            get { return txtName.Text; }
        }

        public string GetPath
        {
            get { return txtPath.Text; }
        }

        public string GetParameters
        {
            get { return txtParameters.Text; }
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
            this.label3 = new Label();
            this.txtName = new TextBox();
            this.txtPath = new TextBox();
            this.txtParameters = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Path:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Text = "Parameters:";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(90, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(300, 20);
            // 
            // txtPath
            // 
            this.txtPath.Location = new Point(90, 38);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(300, 20);
            // 
            // txtParameters
            // 
            this.txtParameters.Location = new Point(90, 64);
            this.txtParameters.Name = "txtParameters";
            this.txtParameters.Size = new Size(300, 20);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(234, 97);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(315, 97);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ExternalCommandsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(404, 132);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.txtParameters);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExternalCommandsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "External command";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

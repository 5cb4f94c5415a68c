using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Edits a ping schedule: the days of the week pinging runs on and up to six time ranges of
    /// the day. Range 1 is always used; ranges 2 to 6 each have their own switch.
    /// </summary>
    public class SchedulerForm : Form
    {
        private IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private CheckBox[] chkDays;
        private CheckBox[] chkRanges;
        private DateTimePicker[] dtpFrom;
        private DateTimePicker[] dtpTo;
        private Button btnOK;
        private Button btnCancel;

        public SchedulerForm()
        {
            InitializeComponent();
        }

        public bool GetSunday { get { return chkDays[0].Checked; } set { chkDays[0].Checked = value; } }
        public bool GetMonday { get { return chkDays[1].Checked; } set { chkDays[1].Checked = value; } }
        public bool GetTuesday { get { return chkDays[2].Checked; } set { chkDays[2].Checked = value; } }
        public bool GetWednesday { get { return chkDays[3].Checked; } set { chkDays[3].Checked = value; } }
        public bool GetThursday { get { return chkDays[4].Checked; } set { chkDays[4].Checked = value; } }
        public bool GetFriday { get { return chkDays[5].Checked; } set { chkDays[5].Checked = value; } }
        public bool GetSaturday { get { return chkDays[6].Checked; } set { chkDays[6].Checked = value; } }

        public bool GetRange2 { get { return chkRanges[1].Checked; } set { chkRanges[1].Checked = value; } }
        public bool GetRange3 { get { return chkRanges[2].Checked; } set { chkRanges[2].Checked = value; } }
        public bool GetRange4 { get { return chkRanges[3].Checked; } set { chkRanges[3].Checked = value; } }
        public bool GetRange5 { get { return chkRanges[4].Checked; } set { chkRanges[4].Checked = value; } }
        public bool GetRange6 { get { return chkRanges[5].Checked; } set { chkRanges[5].Checked = value; } }

        public DateTime GetRange1_1 { get { return dtpFrom[0].Value; } set { dtpFrom[0].Value = value; } }
        public DateTime GetRange1_2 { get { return dtpTo[0].Value; } set { dtpTo[0].Value = value; } }
        public DateTime GetRange2_1 { get { return dtpFrom[1].Value; } set { dtpFrom[1].Value = value; } }
        public DateTime GetRange2_2 { get { return dtpTo[1].Value; } set { dtpTo[1].Value = value; } }
        public DateTime GetRange3_1 { get { return dtpFrom[2].Value; } set { dtpFrom[2].Value = value; } }
        public DateTime GetRange3_2 { get { return dtpTo[2].Value; } set { dtpTo[2].Value = value; } }
        public DateTime GetRange4_1 { get { return dtpFrom[3].Value; } set { dtpFrom[3].Value = value; } }
        public DateTime GetRange4_2 { get { return dtpTo[3].Value; } set { dtpTo[3].Value = value; } }
        public DateTime GetRange5_1 { get { return dtpFrom[4].Value; } set { dtpFrom[4].Value = value; } }
        public DateTime GetRange5_2 { get { return dtpTo[4].Value; } set { dtpTo[4].Value = value; } }
        public DateTime GetRange6_1 { get { return dtpFrom[5].Value; } set { dtpFrom[5].Value = value; } }
        public DateTime GetRange6_2 { get { return dtpTo[5].Value; } set { dtpTo[5].Value = value; } }

        /// <summary>
        /// The time pickers of a range are editable only while the range is switched on.
        /// </summary>
        private void chkRange_CheckedChanged(object sender, EventArgs e)
        {
            int i = Array.IndexOf(chkRanges, sender);
            dtpFrom[i].Enabled = chkRanges[i].Checked;
            dtpTo[i].Enabled = chkRanges[i].Checked;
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
            string[] days = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.chkDays = new CheckBox[7];
            this.chkRanges = new CheckBox[6];
            this.dtpFrom = new DateTimePicker[6];
            this.dtpTo = new DateTimePicker[6];
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(130, 200);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Days";
            for (int i = 0; i < 7; i++)
            {
                this.chkDays[i] = new CheckBox();
                this.chkDays[i].AutoSize = true;
                this.chkDays[i].Checked = true;
                this.chkDays[i].Location = new Point(12, 22 + 24 * i);
                this.chkDays[i].Name = "chk" + days[i];
                this.chkDays[i].Text = days[i];
                this.groupBox1.Controls.Add(this.chkDays[i]);
            }
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new Point(150, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(300, 200);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Time ranges";
            for (int i = 0; i < 6; i++)
            {
                this.chkRanges[i] = new CheckBox();
                this.chkRanges[i].AutoSize = true;
                this.chkRanges[i].Location = new Point(12, 24 + 28 * i);
                this.chkRanges[i].Name = "chkRange" + (i + 1);
                this.chkRanges[i].Text = "Range " + (i + 1);
                this.dtpFrom[i] = new DateTimePicker();
                this.dtpTo[i] = new DateTimePicker();
                foreach (DateTimePicker dtp in new DateTimePicker[] { this.dtpFrom[i], this.dtpTo[i] })
                {
                    dtp.Format = DateTimePickerFormat.Time;
                    dtp.ShowUpDown = true;
                    dtp.Size = new Size(85, 20);
                    dtp.Value = DateTime.Today;
                }
                this.dtpFrom[i].Location = new Point(100, 22 + 28 * i);
                this.dtpFrom[i].Name = "dtpFrom" + (i + 1);
                this.dtpTo[i].Location = new Point(195, 22 + 28 * i);
                this.dtpTo[i].Name = "dtpTo" + (i + 1);
                this.groupBox2.Controls.Add(this.chkRanges[i]);
                this.groupBox2.Controls.Add(this.dtpFrom[i]);
                this.groupBox2.Controls.Add(this.dtpTo[i]);
            }
            // Range 1 is always on.
            this.chkRanges[0].Checked = true;
            this.chkRanges[0].Enabled = false;
            for (int i = 1; i < 6; i++)
            {
                this.dtpFrom[i].Enabled = false;
                this.dtpTo[i].Enabled = false;
                this.chkRanges[i].CheckedChanged += new EventHandler(this.chkRange_CheckedChanged);
            }
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(294, 222);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(375, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SchedulerForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(462, 257);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SchedulerForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Scheduler";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Presents a modal dialog for editing ping settings and a weekly schedule, seeded from the first
 * table of a caller-supplied DataSet. On load, seven numeric settings are looked up by key with
 * Rows.Find, and a built-in default is used when a key is absent. Each of six numeric boxes is
 * paired with a checkbox that enables it. After the dialog closes, the caller reads checkbox
 * states and values through the read-only Get properties. Schedule state lives in plain fields and
 * is edited through a SchedulerForm round trip.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

#endregion

namespace PingAssist
{
	public class ChangePingOptionsForm : Form
	{
		private IContainer components = null;
		private GroupBox groupBox4;
		private Label label8;
		private Label label7;
		private Label label10;
		private Label label9;
		private Label label6;
		private Label label11;
		private Button btnCancel;
		private Button btnOK;
		private NumericUpDown numPingSize;
		private NumericUpDown numPingTimeout;
		private NumericUpDown numPingTTL;
		private NumericUpDown numPingAttemptsAlarmOff;
		private NumericUpDown numPingAttemptsAlarmOn;
		private NumericUpDown numPingInterval;
		private CheckBox checkBox3;
		private CheckBox checkBox2;
		private CheckBox checkBox6;
		private CheckBox checkBox5;
		private CheckBox checkBox4;
		private CheckBox checkBox1;
		private Label label1;
		private CheckBox checkBox9;
		private CheckBox checkBox8;
		private NumericUpDown numAlarmOnPingResponseMore;
		private Button btnScheduler;
		private CheckBox checkBox7;
		private GroupBox groupBox1;

		/// <summary>
		/// Day flags start true, so every weekday is active until the scheduler dialog returns OK
		/// with other values.
		/// </summary>
		bool 		statusSunday = true;
		bool 		statusMonday = true;
		bool 		statusTuesday = true;
		bool 		statusWednesday = true;
		bool 		statusThursday = true;
		bool 		statusFriday = true;
		bool 		statusSaturday = true;

		/// <summary>
		/// Each range endpoint starts as midnight of the day the form is constructed, because
		/// DateTime.Today carries no time part.
		/// </summary>
		DateTime	rang1_1 = DateTime.Today;
		DateTime	rang1_2 = DateTime.Today;
		DateTime	rang2_1 = DateTime.Today;
		DateTime	rang2_2 = DateTime.Today;
		DateTime	rang3_1 = DateTime.Today;
		DateTime	rang3_2 = DateTime.Today;
		DateTime	rang4_1 = DateTime.Today;
		DateTime	rang4_2 = DateTime.Today;
		DateTime	rang5_1 = DateTime.Today;
		DateTime	rang5_2 = DateTime.Today;
		DateTime	rang6_1 = DateTime.Today;
		DateTime	rang6_2 = DateTime.Today;

		/// <summary>
		/// Only ranges 2 to 6 have use flags, and they start false; range 1 has no flag here.
		/// </summary>
		bool 		useRange2;
		bool 		useRange3;
		bool 		useRange4;
		bool 		useRange5;
		bool 		useRange6;

		DataSet		DS_MonitorSettings;
	
		/// <summary>
		/// The DataSet is only stored here; it is first read in the Load handler, which runs when
		/// the form is first shown.
		/// </summary>
		public ChangePingOptionsForm(DataSet _DS_MonitorSettings)
		{
            InitializeComponent();
			DS_MonitorSettings = _DS_MonitorSettings;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Controls take their text and layout from the form's resources via ApplyResources. The
		/// Minimum and Maximum set here also bound what the Load handler may assign; for example,
		/// numPingTTL accepts only values from 1 to 255.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangePingOptionsForm));
			this.groupBox4 = new GroupBox();
			this.btnScheduler = new Button();
			this.checkBox7 = new CheckBox();
			this.groupBox1 = new GroupBox();
			this.checkBox9 = new CheckBox();
			this.checkBox8 = new CheckBox();
			this.numAlarmOnPingResponseMore = new NumericUpDown();
			this.checkBox3 = new CheckBox();
			this.checkBox2 = new CheckBox();
			this.checkBox6 = new CheckBox();
			this.checkBox5 = new CheckBox();
			this.checkBox4 = new CheckBox();
			this.checkBox1 = new CheckBox();
			this.numPingTimeout = new NumericUpDown();
			this.numPingTTL = new NumericUpDown();
			this.numPingAttemptsAlarmOff = new NumericUpDown();
			this.numPingAttemptsAlarmOn = new NumericUpDown();
			this.numPingInterval = new NumericUpDown();
			this.numPingSize = new NumericUpDown();
			this.label8 = new Label();
			this.label7 = new Label();
			this.label11 = new Label();
			this.label10 = new Label();
			this.label9 = new Label();
			this.label6 = new Label();
			this.btnCancel = new Button();
			this.btnOK = new Button();
			this.label1 = new Label();
			this.groupBox4.SuspendLayout();
			((ISupportInitialize)(this.numAlarmOnPingResponseMore)).BeginInit();
			((ISupportInitialize)(this.numPingTimeout)).BeginInit();
			((ISupportInitialize)(this.numPingTTL)).BeginInit();
			((ISupportInitialize)(this.numPingAttemptsAlarmOff)).BeginInit();
			((ISupportInitialize)(this.numPingAttemptsAlarmOn)).BeginInit();
			((ISupportInitialize)(this.numPingInterval)).BeginInit();
			((ISupportInitialize)(this.numPingSize)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox4
			// 
			this.groupBox4.AccessibleDescription = null;
			this.groupBox4.AccessibleName = null;
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.BackgroundImage = null;
			this.groupBox4.Controls.Add(this.btnScheduler);
			this.groupBox4.Controls.Add(this.checkBox7);
			this.groupBox4.Controls.Add(this.groupBox1);
			this.groupBox4.Controls.Add(this.checkBox9);
			this.groupBox4.Controls.Add(this.checkBox8);
			this.groupBox4.Controls.Add(this.numAlarmOnPingResponseMore);
			this.groupBox4.Controls.Add(this.checkBox3);
			this.groupBox4.Controls.Add(this.checkBox2);
			this.groupBox4.Controls.Add(this.checkBox6);
			this.groupBox4.Controls.Add(this.checkBox5);
			this.groupBox4.Controls.Add(this.checkBox4);
			this.groupBox4.Controls.Add(this.checkBox1);
			this.groupBox4.Controls.Add(this.numPingTimeout);
			this.groupBox4.Controls.Add(this.numPingTTL);
			this.groupBox4.Controls.Add(this.numPingAttemptsAlarmOff);
			this.groupBox4.Controls.Add(this.numPingAttemptsAlarmOn);
			this.groupBox4.Controls.Add(this.numPingInterval);
			this.groupBox4.Controls.Add(this.numPingSize);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.ForeColor = SystemColors.ControlText;
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// btnScheduler
			// 
			this.btnScheduler.AccessibleDescription = null;
			this.btnScheduler.AccessibleName = null;
			resources.ApplyResources(this.btnScheduler, "btnScheduler");
			this.btnScheduler.BackgroundImage = null;
			this.btnScheduler.Font = null;
			this.btnScheduler.Name = "btnScheduler";
			this.btnScheduler.UseVisualStyleBackColor = true;
			this.btnScheduler.Click += new EventHandler(this.btnScheduler_Click);
			// 
			// checkBox7
			// 
			this.checkBox7.AccessibleDescription = null;
			this.checkBox7.AccessibleName = null;
			resources.ApplyResources(this.checkBox7, "checkBox7");
			this.checkBox7.BackgroundImage = null;
			this.checkBox7.Checked = true;
			this.checkBox7.CheckState = CheckState.Indeterminate;
			this.checkBox7.ForeColor = SystemColors.ControlText;
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.ThreeState = true;
			this.checkBox7.UseVisualStyleBackColor = true;
			this.checkBox7.CheckedChanged += new EventHandler(this.checkBox7_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// checkBox9
			// 
			this.checkBox9.AccessibleDescription = null;
			this.checkBox9.AccessibleName = null;
			resources.ApplyResources(this.checkBox9, "checkBox9");
			this.checkBox9.BackgroundImage = null;
			this.checkBox9.Checked = true;
			this.checkBox9.CheckState = CheckState.Indeterminate;
			this.checkBox9.ForeColor = SystemColors.ControlText;
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.ThreeState = true;
			this.checkBox9.UseVisualStyleBackColor = true;
			this.checkBox9.CheckStateChanged += new EventHandler(this.checkBox9_CheckStateChanged);
			this.checkBox9.CheckedChanged += new EventHandler(this.checkBox9_CheckedChanged);
			// 
			// checkBox8
			// 
			this.checkBox8.AccessibleDescription = null;
			this.checkBox8.AccessibleName = null;
			resources.ApplyResources(this.checkBox8, "checkBox8");
			this.checkBox8.BackgroundImage = null;
			this.checkBox8.Checked = true;
			this.checkBox8.CheckState = CheckState.Indeterminate;
			this.checkBox8.ForeColor = SystemColors.ControlText;
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.ThreeState = true;
			this.checkBox8.UseVisualStyleBackColor = true;
			// 
			// numAlarmOnPingResponseMore
			// 
			this.numAlarmOnPingResponseMore.AccessibleDescription = null;
			this.numAlarmOnPingResponseMore.AccessibleName = null;
			resources.ApplyResources(this.numAlarmOnPingResponseMore, "numAlarmOnPingResponseMore");
			this.numAlarmOnPingResponseMore.Font = null;
			this.numAlarmOnPingResponseMore.Increment = new decimal(new int[] { 100, 0, 0, 0 });
			this.numAlarmOnPingResponseMore.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numAlarmOnPingResponseMore.Name = "numAlarmOnPingResponseMore";
			// 
			// checkBox3
			// 
			this.checkBox3.AccessibleDescription = null;
			this.checkBox3.AccessibleName = null;
			resources.ApplyResources(this.checkBox3, "checkBox3");
			this.checkBox3.BackgroundImage = null;
			this.checkBox3.Font = null;
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.UseVisualStyleBackColor = true;
			this.checkBox3.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.AccessibleDescription = null;
			this.checkBox2.AccessibleName = null;
			resources.ApplyResources(this.checkBox2, "checkBox2");
			this.checkBox2.BackgroundImage = null;
			this.checkBox2.Font = null;
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
			// 
			// checkBox6
			// 
			this.checkBox6.AccessibleDescription = null;
			this.checkBox6.AccessibleName = null;
			resources.ApplyResources(this.checkBox6, "checkBox6");
			this.checkBox6.BackgroundImage = null;
			this.checkBox6.Font = null;
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.UseVisualStyleBackColor = true;
			this.checkBox6.CheckedChanged += new EventHandler(this.checkBox6_CheckedChanged);
			// 
			// checkBox5
			// 
			this.checkBox5.AccessibleDescription = null;
			this.checkBox5.AccessibleName = null;
			resources.ApplyResources(this.checkBox5, "checkBox5");
			this.checkBox5.BackgroundImage = null;
			this.checkBox5.Font = null;
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.UseVisualStyleBackColor = true;
			this.checkBox5.CheckedChanged += new EventHandler(this.checkBox5_CheckedChanged);
			// 
			// checkBox4
			// 
			this.checkBox4.AccessibleDescription = null;
			this.checkBox4.AccessibleName = null;
			resources.ApplyResources(this.checkBox4, "checkBox4");
			this.checkBox4.BackgroundImage = null;
			this.checkBox4.Font = null;
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.UseVisualStyleBackColor = true;
			this.checkBox4.CheckedChanged += new EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.AccessibleDescription = null;
			this.checkBox1.AccessibleName = null;
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.BackgroundImage = null;
			this.checkBox1.Font = null;
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
			// 
			// numPingTimeout
			// 
			this.numPingTimeout.AccessibleDescription = null;
			this.numPingTimeout.AccessibleName = null;
			resources.ApplyResources(this.numPingTimeout, "numPingTimeout");
			this.numPingTimeout.Font = null;
			this.numPingTimeout.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numPingTimeout.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numPingTimeout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numPingTimeout.Name = "numPingTimeout";
			this.numPingTimeout.Value = new decimal(new int[] { 5000, 0, 0, 0 });
			// 
			// numPingTTL
			// 
			this.numPingTTL.AccessibleDescription = null;
			this.numPingTTL.AccessibleName = null;
			resources.ApplyResources(this.numPingTTL, "numPingTTL");
			this.numPingTTL.Font = null;
			this.numPingTTL.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numPingTTL.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numPingTTL.Name = "numPingTTL";
			this.numPingTTL.Value = new decimal(new int[] { 255, 0, 0, 0 });
			// 
			// numPingAttemptsAlarmOff
			// 
			this.numPingAttemptsAlarmOff.AccessibleDescription = null;
			this.numPingAttemptsAlarmOff.AccessibleName = null;
			resources.ApplyResources(this.numPingAttemptsAlarmOff, "numPingAttemptsAlarmOff");
			this.numPingAttemptsAlarmOff.Font = null;
			this.numPingAttemptsAlarmOff.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numPingAttemptsAlarmOff.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numPingAttemptsAlarmOff.Name = "numPingAttemptsAlarmOff";
			this.numPingAttemptsAlarmOff.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// numPingAttemptsAlarmOn
			// 
			this.numPingAttemptsAlarmOn.AccessibleDescription = null;
			this.numPingAttemptsAlarmOn.AccessibleName = null;
			resources.ApplyResources(this.numPingAttemptsAlarmOn, "numPingAttemptsAlarmOn");
			this.numPingAttemptsAlarmOn.Font = null;
			this.numPingAttemptsAlarmOn.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numPingAttemptsAlarmOn.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numPingAttemptsAlarmOn.Name = "numPingAttemptsAlarmOn";
			this.numPingAttemptsAlarmOn.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// numPingInterval
			// 
			this.numPingInterval.AccessibleDescription = null;
			this.numPingInterval.AccessibleName = null;
			resources.ApplyResources(this.numPingInterval, "numPingInterval");
			this.numPingInterval.Font = null;
			this.numPingInterval.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numPingInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numPingInterval.Name = "numPingInterval";
			this.numPingInterval.Value = new decimal(new int[] { 60, 0, 0, 0 });
			// 
			// numPingSize
			// 
			this.numPingSize.AccessibleDescription = null;
			this.numPingSize.AccessibleName = null;
			resources.ApplyResources(this.numPingSize, "numPingSize");
			this.numPingSize.Font = null;
			this.numPingSize.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numPingSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numPingSize.Name = "numPingSize";
			this.numPingSize.Value = new decimal(new int[] { 32, 0, 0, 0 });
			// 
			// label8
			// 
			this.label8.AccessibleDescription = null;
			this.label8.AccessibleName = null;
			resources.ApplyResources(this.label8, "label8");
			this.label8.ForeColor = SystemColors.ControlText;
			this.label8.Name = "label8";
			// 
			// label7
			// 
			this.label7.AccessibleDescription = null;
			this.label7.AccessibleName = null;
			resources.ApplyResources(this.label7, "label7");
			this.label7.ForeColor = SystemColors.ControlText;
			this.label7.Name = "label7";
			// 
			// label11
			// 
			this.label11.AccessibleDescription = null;
			this.label11.AccessibleName = null;
			resources.ApplyResources(this.label11, "label11");
			this.label11.ForeColor = SystemColors.ControlText;
			this.label11.Name = "label11";
			// 
			// label10
			// 
			this.label10.AccessibleDescription = null;
			this.label10.AccessibleName = null;
			resources.ApplyResources(this.label10, "label10");
			this.label10.ForeColor = SystemColors.ControlText;
			this.label10.Name = "label10";
			// 
			// label9
			// 
			this.label9.AccessibleDescription = null;
			this.label9.AccessibleName = null;
			resources.ApplyResources(this.label9, "label9");
			this.label9.ForeColor = SystemColors.ControlText;
			this.label9.Name = "label9";
			// 
			// label6
			// 
			this.label6.AccessibleDescription = null;
			this.label6.AccessibleName = null;
			resources.ApplyResources(this.label6, "label6");
			this.label6.ForeColor = SystemColors.ControlText;
			this.label6.Name = "label6";
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Font = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ChangePingOptionsForm
			// 
			this.AcceptButton = this.btnOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnCancel;
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.groupBox4);
			this.Font = null;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangePingOptionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new EventHandler(this.ChangePingOptionsForm_Load);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((ISupportInitialize)(this.numAlarmOnPingResponseMore)).EndInit();
			((ISupportInitialize)(this.numPingTimeout)).EndInit();
			((ISupportInitialize)(this.numPingTTL)).EndInit();
			((ISupportInitialize)(this.numPingAttemptsAlarmOff)).EndInit();
			((ISupportInitialize)(this.numPingAttemptsAlarmOn)).EndInit();
			((ISupportInitialize)(this.numPingInterval)).EndInit();
			((ISupportInitialize)(this.numPingSize)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private void ChangePingOptionsForm_Load(object sender, EventArgs e)
		{
			// Rows.Find needs a primary key on the table and throws if none is defined. A stored
			// value outside a box's range also throws when assigned to Value, for example a stored
			// TTL of 300 against a maximum of 255. Either exception ends the whole block at that
			// point, so later settings keep their designer values (timeout 5000, interval 60, size
			// 32).
			try
			{
				DataRow			CurrentRow = null;
			
				CurrentRow = DS_MonitorSettings.Tables[0].Rows.Find("PingSize");
				if(CurrentRow != null)
				{
					numPingSize.Value = Convert.ToInt32(CurrentRow["Value"]);
					CurrentRow = null;
				}
				else
				{
					numPingSize.Value = 32;
				}

				CurrentRow = DS_MonitorSettings.Tables[0].Rows.Find("PingTTL");
				if(CurrentRow != null)
				{
					numPingTTL.Value = Convert.ToInt32(CurrentRow["Value"]);
					CurrentRow = null;
				}
				else
				{
					numPingTTL.Value = 255;
				}

				CurrentRow = DS_MonitorSettings.Tables[0].Rows.Find("PingTimeout");
				if(CurrentRow != null)
				{
					numPingTimeout.Value = Convert.ToInt32(CurrentRow["Value"]);
					CurrentRow = null;
				}
				else
				{
					numPingTimeout.Value = 5000;
				}

				CurrentRow = DS_MonitorSettings.Tables[0].Rows.Find("PingInterval");
				if(CurrentRow != null)
				{
					numPingInterval.Value = Convert.ToInt32(CurrentRow["Value"]);
					CurrentRow = null;
				}
				else
				{
					numPingInterval.Value = 60;
				}


				CurrentRow = DS_MonitorSettings.Tables[0].Rows.Find("PingAttemptsBeforeAlarmOn");
				if(CurrentRow != null)
				{
					numPingAttemptsAlarmOn.Value = Convert.ToInt32(CurrentRow["Value"]);
					CurrentRow = null;
				}
				else
				{
					// The fallback for a missing key is 2, although the designer's initial value
					// is 1.
					numPingAttemptsAlarmOn.Value = 2;
				}

				CurrentRow = DS_MonitorSettings.Tables[0].Rows.Find("PingAttemptsBeforeAlarmOff");
				if(CurrentRow != null)
				{
					numPingAttemptsAlarmOff.Value = Convert.ToInt32(CurrentRow["Value"]);
					CurrentRow = null;
				}
				else
				{
					numPingAttemptsAlarmOff.Value = 2;
				}

				CurrentRow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOnPingResponseValue");
				if(CurrentRow != null)
				{
					numAlarmOnPingResponseMore.Value = Convert.ToInt32(CurrentRow["Value"]);
					CurrentRow = null;
				}
				else
				{
					// Zero is the control's default Minimum, since the designer sets only
					// Increment and Maximum for this box.
					numAlarmOnPingResponseMore.Value = 0;
				}
			}
			catch{}
		}

		/// <summary>
		/// These handlers run only when the checked state changes, so a box's Enabled state follows
		/// its checkbox only after the user toggles it.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			numPingSize.Enabled = checkBox1.Checked;
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			numPingTTL.Enabled = checkBox2.Checked;
		}

		private void checkBox3_CheckedChanged(object sender, EventArgs e)
		{
			numPingTimeout.Enabled = checkBox3.Checked;
		}

		private void checkBox4_CheckedChanged(object sender, EventArgs e)
		{
			numPingInterval.Enabled = checkBox4.Checked;
		}

		private void checkBox5_CheckedChanged(object sender, EventArgs e)
		{
			numPingAttemptsAlarmOn.Enabled = checkBox5.Checked;
		}

		private void checkBox6_CheckedChanged(object sender, EventArgs e)
		{
			numPingAttemptsAlarmOff.Enabled = checkBox6.Checked;
		}
		
		/// <summary>
		/// The Get...Enabled properties return the checkbox state, not the numeric control's own
		/// Enabled property.
		/// </summary>
		public bool GetNumPingSizeEnabled
		{
			get
			{
				return checkBox1.Checked;
			}
		}

		public decimal GetNumPingSizeValue
		{
			get
			{
				return numPingSize.Value;
			}
		}

		public bool GetNumPingTTLEnabled
		{
			get
			{
				return checkBox2.Checked;
			}
		}

		public decimal GetNumPingTTLValue
		{
			get
			{
				return numPingTTL.Value;
			}
		}

		public bool GetNumPingTimeoutEnabled
		{
			get
			{
				return checkBox3.Checked;
			}
		}

		public decimal GetNumPingTimeoutValue
		{
			get
			{
				return numPingTimeout.Value;
			}
		}

		public bool GetNumPingIntervalEnabled
		{
			get
			{
				return checkBox4.Checked;
			}
		}

		public decimal GetNumPingIntervalValue
		{
			get
			{
				return numPingInterval.Value;
			}
		}

		public bool GetNumPingAttemptsAlarmOnEnabled
		{
			get
			{
				return checkBox5.Checked;
			}
		}

		public decimal GetNumPingAttemptsAlarmOnValue
		{
			get
			{
				return numPingAttemptsAlarmOn.Value;
			}
		}

		public bool GetNumPingAttemptsAlarmOffEnabled
		{
			get
			{
				return checkBox6.Checked;
			}
		}

		public decimal GetNumPingAttemptsAlarmOffValue
		{
			get
			{
				return numPingAttemptsAlarmOff.Value;
			}
		}

		/// <summary>
		/// Has no bool partner; whether this value applies is reported by the three-state
		/// GetAlarmOnPingResponseMore.
		/// </summary>
		public decimal GetAlarmOnPingResponseValue
		{
			get
			{
				return numAlarmOnPingResponseMore.Value;
			}
		}

		/// <summary>
		/// Returns the full CheckState, so callers can tell Indeterminate apart from Checked and
		/// Unchecked.
		/// </summary>
		public CheckState GetPingDonotFragment
		{
			get
			{
				return checkBox8.CheckState;
			}
		}
	
		public CheckState GetAlarmOnPingResponseMore
		{
			get
			{
				return checkBox9.CheckState;
			}
		}

		public CheckState GetUseScheduler
		{
			get
			{
				return checkBox7.CheckState;
			}
		}

		public bool		GetStatusSunday				{ get { return statusSunday;	} }
		public bool		GetStatusMonday				{ get { return statusMonday;	} }
		public bool		GetStatusTuesday			{ get { return statusTuesday;	} }
		public bool		GetStatusWednesday			{ get { return statusWednesday; } }
		public bool		GetStatusThursday			{ get { return statusThursday;	} }
		public bool		GetStatusFriday				{ get { return statusFriday;	} }
		public bool		GetStatusSaturday			{ get { return statusSaturday;	} }

		public bool		GetUseRange2				{ get { return useRange2; 		} }
		public bool		GetUseRange3				{ get { return useRange3; 		} }
		public bool		GetUseRange4				{ get { return useRange4; 		} }
		public bool		GetUseRange5				{ get { return useRange5; 		} }
		public bool		GetUseRange6				{ get { return useRange6; 		} }

		public DateTime	GetRange1_1					{ get { return rang1_1; 		} }
		public DateTime	GetRange1_2					{ get { return rang1_2; 		} }
		public DateTime	GetRange2_1					{ get { return rang2_1; 		} }
		public DateTime	GetRange2_2					{ get { return rang2_2; 		} }
		public DateTime	GetRange3_1					{ get { return rang3_1; 		} }
		public DateTime	GetRange3_2					{ get { return rang3_2; 		} }
		public DateTime	GetRange4_1					{ get { return rang4_1; 		} }
		public DateTime	GetRange4_2					{ get { return rang4_2; 		} }
		public DateTime	GetRange5_1					{ get { return rang5_1; 		} }
		public DateTime	GetRange5_2					{ get { return rang5_2; 		} }
		public DateTime	GetRange6_1					{ get { return rang6_1; 		} }
		public DateTime	GetRange6_2					{ get { return rang6_2; 		} }
	
		/// <summary>
		/// Enables the threshold only for a fully Checked state; both Indeterminate and Unchecked
		/// disable it.
		/// </summary>
		private void checkBox9_CheckStateChanged(object sender, EventArgs e)
		{
			if(checkBox9.CheckState == CheckState.Checked)
			{
				numAlarmOnPingResponseMore.Enabled = true;
			}
			else
			{
				numAlarmOnPingResponseMore.Enabled = false;
			}
		}

		private void checkBox9_CheckedChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// For a three-state box, Checked is true for both Checked and Indeterminate, so the button
		/// stays enabled in the Indeterminate state. CheckedChanged does not fire when the box
		/// moves between Checked and Indeterminate, because Checked stays true.
		/// </summary>
		private void checkBox7_CheckedChanged(object sender, EventArgs e)
		{
			btnScheduler.Enabled = checkBox7.Checked;
		}

		/// <summary>
		/// Copies the current day flags, range endpoints and range flags into a new SchedulerForm,
		/// then shows it modally.
		/// </summary>
		private void btnScheduler_Click(object sender, EventArgs e)
		{
			SchedulerForm ScheduleForm = new SchedulerForm();
			ScheduleForm.GetSunday		= statusSunday;
			ScheduleForm.GetMonday 		= statusMonday;
			ScheduleForm.GetTuesday		= statusTuesday;
			ScheduleForm.GetWednesday	= statusWednesday;
			ScheduleForm.GetThursday 	= statusThursday;
			ScheduleForm.GetFriday 		= statusFriday;
			ScheduleForm.GetSaturday 	= statusSaturday;
			ScheduleForm.GetRange1_1 	= rang1_1;
			ScheduleForm.GetRange1_2 	= rang1_2;
			ScheduleForm.GetRange2_1 	= rang2_1;
			ScheduleForm.GetRange2_2 	= rang2_2;
			ScheduleForm.GetRange3_1 	= rang3_1;
			ScheduleForm.GetRange3_2 	= rang3_2;
			ScheduleForm.GetRange4_1 	= rang4_1;
			ScheduleForm.GetRange4_2 	= rang4_2;
			ScheduleForm.GetRange5_1 	= rang5_1;
			ScheduleForm.GetRange5_2 	= rang5_2;
			ScheduleForm.GetRange6_1 	= rang6_1;
			ScheduleForm.GetRange6_2 	= rang6_2;
			ScheduleForm.GetRange2 		= useRange2;
			ScheduleForm.GetRange3 		= useRange3;
			ScheduleForm.GetRange4 		= useRange4;
			ScheduleForm.GetRange5 		= useRange5;
			ScheduleForm.GetRange6 		= useRange6;
			// Values are copied back only when the scheduler returns OK. Cancelling leaves every
			// field as it was, even if the scheduler changed its own copies.
			if(ScheduleForm.ShowDialog() == DialogResult.OK)
			{
				statusSunday		= ScheduleForm.GetSunday;
				statusMonday 		= ScheduleForm.GetMonday;
				statusTuesday		= ScheduleForm.GetTuesday;
				statusWednesday		= ScheduleForm.GetWednesday;
				statusThursday 		= ScheduleForm.GetThursday;
				statusFriday 		= ScheduleForm.GetFriday;
				statusSaturday 		= ScheduleForm.GetSaturday;
				rang1_1 			= ScheduleForm.GetRange1_1;
				rang1_2 			= ScheduleForm.GetRange1_2;
				rang2_1 			= ScheduleForm.GetRange2_1;
				rang2_2 			= ScheduleForm.GetRange2_2;
				rang3_1 			= ScheduleForm.GetRange3_1;
				rang3_2 			= ScheduleForm.GetRange3_2;
				rang4_1 			= ScheduleForm.GetRange4_1;
				rang4_2 			= ScheduleForm.GetRange4_2;
				rang5_1 			= ScheduleForm.GetRange5_1;
				rang5_2 			= ScheduleForm.GetRange5_2;
				rang6_1 			= ScheduleForm.GetRange6_1;
				rang6_2 			= ScheduleForm.GetRange6_2;
				useRange2 			= ScheduleForm.GetRange2;
				useRange3 			= ScheduleForm.GetRange3;
				useRange4 			= ScheduleForm.GetRange4;
				useRange5 			= ScheduleForm.GetRange5;
				useRange6 			= ScheduleForm.GetRange6;
			}
			// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
			// disposed here after its values have been read.
			ScheduleForm.Dispose();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{

		}


	}
}

/*
 * Holds two helpers for the host and group settings dialogs. DialogLayout builds labels, text
 * boxes, numeric fields, check boxes, program pickers and OK/Cancel pairs at fixed pixel
 * positions, and converts DataRow values that may be null or DBNull. AlarmTabs uses those builders
 * to fill three tab pages, then copies values between its controls and a DataRow. It composes the
 * column names from its static name arrays, so the order of each array ties every control to its
 * column. Browse buttons carry their target text box in Tag, and BrowseFile depends on that.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Layout and value helpers shared by the host and group settings forms.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Null and DBNull count as false; anything else goes through Convert.ToBoolean, so 1 is
        /// true, "True" is true, and a string other than True or False throws.
        /// </summary>
        internal static bool ToBool(object value)
        {
            return value != null && value != DBNull.Value && Convert.ToBoolean(value);
        }

        internal static void SetNum(NumericUpDown num, object value)
        {
            // Null or DBNull leaves the control's current value unchanged.
            if (value != null && value != DBNull.Value)
            {
                // Clamps into the control's range before assigning, because NumericUpDown.Value
                // throws outside it; with Minimum 1 and Maximum 60, 90 becomes 60 and -5 becomes
                // 1.
                num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, Convert.ToDecimal(value)));
            }
        }

        /// <summary>
        /// The program run on alarm lives on the service's machine, so it is picked there; the
        /// browse button's Tag is the text box that takes the file name.
        /// </summary>
        internal static void BrowseFile(object sender, ServerClient.Client client, string serviceAddress)
        {
            FileDialogForm dlg = new FileDialogForm(client, serviceAddress);
            // Only OK with a non-null file name changes the text box; Cancel keeps the old text.
            if (dlg.ShowDialog() == DialogResult.OK && dlg.GetFileName != null)
            {
                ((TextBox)((Button)sender).Tag).Text = dlg.GetFileName;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            dlg.Dispose();
        }

        internal static Label AddLabel(Control parent, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label is moved down 3 pixels so its text lines up with a text box or numeric
            // field placed at the same y.
            label.Location = new Point(x, y + 3);
            label.Text = text;
            parent.Controls.Add(label);
            return label;
        }

        internal static TextBox AddTextBox(Control parent, int x, int y, int width)
        {
            TextBox txt = new TextBox();
            txt.Location = new Point(x, y);
            txt.Size = new Size(width, 20);
            parent.Controls.Add(txt);
            return txt;
        }

        /// <summary>
        /// Minimum and Maximum are set before Value because NumericUpDown rejects a Value outside
        /// its range; the caller must pass a value between min and max.
        /// </summary>
        internal static NumericUpDown AddNumeric(Control parent, string text, int y, int min, int max, int value)
        {
            AddLabel(parent, text, 10, y);
            NumericUpDown num = new NumericUpDown();
            num.Location = new Point(250, y);
            num.Size = new Size(80, 20);
            num.Minimum = min;
            num.Maximum = max;
            num.Value = value;
            parent.Controls.Add(num);
            return num;
        }

        internal static CheckBox AddCheckBox(Control parent, string text, int x, int y)
        {
            CheckBox chk = new CheckBox();
            chk.AutoSize = true;
            chk.Location = new Point(x, y);
            chk.Text = text;
            parent.Controls.Add(chk);
            return chk;
        }

        /// <summary>
        /// The text box is at x 130 and 280 wide, with the browse button just to its right at x
        /// 415; the button's Tag points at the box.
        /// </summary>
        internal static TextBox AddProgram(Control parent, string text, int y, EventHandler browse)
        {
            AddLabel(parent, text, 10, y);
            TextBox txt = AddTextBox(parent, 130, y, 280);
            Button btn = new Button();
            btn.Location = new Point(415, y - 1);
            btn.Size = new Size(30, 22);
            btn.Text = "...";
            btn.Tag = txt;
            btn.Click += browse;
            parent.Controls.Add(btn);
            return txt;
        }

        /// <summary>
        /// OK gets no DialogResult, so the ok handler decides whether the form closes, while Cancel
        /// closes it at once with DialogResult.Cancel.
        /// </summary>
        internal static void AddOkCancel(Form form, int y, EventHandler ok, out Button btnOK, out Button btnCancel)
        {
            btnOK = new Button();
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(316, y);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += ok;
            btnCancel = new Button();
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(397, y);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
        }
    }

    /// <summary>
    /// The Notifications, Recipients and Actions tabs that the host and group forms share, read from and written to
    /// the columns that the Hosts and Groups tables both hold.
    /// </summary>
    internal class AlarmTabs
    {
        // Column name parts, in the order of the notification and recipient controls.
        static readonly string[] notifications = { "Email", "Sound", "Tray", "Network", "Sms" };
        /// <summary>
        /// Only three of the five notification kinds have recipient lists; each entry also names
        /// the matching list-type and local-list columns.
        /// </summary>
        static readonly string[] recipients = { "Email", "Network", "Sms" };
        static readonly string[] notificationNames = { "E-mail", "Sound", "Tray", "Network message", "SMS" };
        static readonly string[] recipientNames = { "E-mail recipients:", "Network recipients:", "SMS recipients:" };

        /// <summary>
        /// The arrays are sized from the name arrays, so each name gets exactly one control.
        /// </summary>
        readonly CheckBox[] chkAlarmOn = new CheckBox[notifications.Length];
        readonly CheckBox[] chkAlarmOff = new CheckBox[notifications.Length];
        readonly ComboBox[] cmbListType = new ComboBox[recipients.Length];
        readonly TextBox[] txtLocalList = new TextBox[recipients.Length];
        readonly TextBox txtAlarmOnExecute;
        readonly TextBox txtAlarmOnExecuteParameters;
        readonly TextBox txtAlarmOffExecute;
        readonly TextBox txtAlarmOffExecuteParameters;

        internal AlarmTabs(TabPage tabNotifications, TabPage tabRecipients, TabPage tabActions, EventHandler browse)
        {
            DialogLayout.AddLabel(tabNotifications, "Alarm on:", 10, 8);
            DialogLayout.AddLabel(tabNotifications, "Alarm off:", 220, 8);
            // Rows are 24 pixels apart: i = 4 lands at y 128, with alarm-on boxes at x 20 and
            // alarm-off boxes at x 230.
            for (int i = 0; i < notifications.Length; i++)
            {
                chkAlarmOn[i] = DialogLayout.AddCheckBox(tabNotifications, notificationNames[i], 20, 32 + 24 * i);
                chkAlarmOff[i] = DialogLayout.AddCheckBox(tabNotifications, notificationNames[i], 230, 32 + 24 * i);
            }
            for (int i = 0; i < recipients.Length; i++)
            {
                // Each recipient kind takes a 60-pixel block: the list-type combo on top and the
                // local-list box 26 pixels below.
                DialogLayout.AddLabel(tabRecipients, recipientNames[i], 10, 8 + 60 * i);
                cmbListType[i] = new ComboBox();
                cmbListType[i].DropDownStyle = ComboBoxStyle.DropDownList;
                // The item index plus one is the stored list type: General list 1, General and
                // local list 2, Local list 3.
                cmbListType[i].Items.AddRange(new object[] { "General list", "General and local list", "Local list" });
                cmbListType[i].SelectedIndex = 0;
                cmbListType[i].Location = new Point(130, 8 + 60 * i);
                cmbListType[i].Size = new Size(200, 21);
                tabRecipients.Controls.Add(cmbListType[i]);
                DialogLayout.AddLabel(tabRecipients, "Local list:", 20, 34 + 60 * i);
                txtLocalList[i] = DialogLayout.AddTextBox(tabRecipients, 130, 34 + 60 * i, 310);
            }
            // The browse handler is attached to both program pickers; the Actions rows sit at y
            // 10/36 and 76/102.
            txtAlarmOnExecute = DialogLayout.AddProgram(tabActions, "Run on alarm on:", 10, browse);
            DialogLayout.AddLabel(tabActions, "Parameters:", 10, 36);
            txtAlarmOnExecuteParameters = DialogLayout.AddTextBox(tabActions, 130, 36, 280);
            txtAlarmOffExecute = DialogLayout.AddProgram(tabActions, "Run on alarm off:", 76, browse);
            DialogLayout.AddLabel(tabActions, "Parameters:", 10, 102);
            txtAlarmOffExecuteParameters = DialogLayout.AddTextBox(tabActions, 130, 102, 280);
        }

        /// <summary>Sets the notification switches from the values a row or the host template holds.</summary>
        internal void LoadNotifications(Func<string, object> value)
        {
            for (int i = 0; i < notifications.Length; i++)
            {
                // Column names are composed as, for example, "AlarmOnEmailNotification"; a DBNull
                // value leaves the box unchecked.
                chkAlarmOn[i].Checked = DialogLayout.ToBool(value("AlarmOn" + notifications[i] + "Notification"));
                chkAlarmOff[i].Checked = DialogLayout.ToBool(value("AlarmOff" + notifications[i] + "Notification"));
            }
        }

        /// <summary>
        /// Writes all ten switches through set as bool values, under the same column names
        /// LoadNotifications reads.
        /// </summary>
        internal void SaveNotifications(Action<string, object> set)
        {
            for (int i = 0; i < notifications.Length; i++)
            {
                set("AlarmOn" + notifications[i] + "Notification", chkAlarmOn[i].Checked);
                set("AlarmOff" + notifications[i] + "Notification", chkAlarmOff[i].Checked);
            }
        }

        internal void Load(DataRow row)
        {
            // Reuses LoadNotifications with a lambda that reads the row, so both paths share the
            // same column names.
            LoadNotifications(column => row[column]);
            for (int i = 0; i < recipients.Length; i++)
            {
                object type = row["ListTypeOf" + recipients[i] + "Recepients"];
                // Stored values 1 to 3 select index 0 to 2 (3 gives "Local list"); DBNull or any
                // other number keeps the current selection.
                if (type != DBNull.Value && Convert.ToInt32(type) >= 1 && Convert.ToInt32(type) <= 3)
                    cmbListType[i].SelectedIndex = Convert.ToInt32(type) - 1;
                // DBNull.ToString gives an empty string, so a null column shows as an empty box.
                txtLocalList[i].Text = row["LocalList" + recipients[i] + "Recepients"].ToString();
            }
            txtAlarmOnExecute.Text = row["AlarmOnExecute"].ToString();
            txtAlarmOnExecuteParameters.Text = row["AlarmOnExecuteParameters"].ToString();
            txtAlarmOffExecute.Text = row["AlarmOffExecute"].ToString();
            txtAlarmOffExecuteParameters.Text = row["AlarmOffExecuteParameters"].ToString();
        }

        internal void Save(DataRow row)
        {
            // Save writes every column of the three tabs, so it overwrites any value the row held
            // before.
            SaveNotifications((column, value) => row[column] = value);
            for (int i = 0; i < recipients.Length; i++)
            {
                // SelectedIndex 0 to 2 is stored as 1 to 3, the inverse of Load.
                row["ListTypeOf" + recipients[i] + "Recepients"] = cmbListType[i].SelectedIndex + 1;
                row["LocalList" + recipients[i] + "Recepients"] = txtLocalList[i].Text;
            }
            row["AlarmOnExecute"] = txtAlarmOnExecute.Text;
            row["AlarmOnExecuteParameters"] = txtAlarmOnExecuteParameters.Text;
            row["AlarmOffExecute"] = txtAlarmOffExecute.Text;
            row["AlarmOffExecuteParameters"] = txtAlarmOffExecuteParameters.Text;
        }
    }
}

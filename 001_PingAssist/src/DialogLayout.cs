using System;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Layout and value helpers shared by the host and group settings forms.
    /// </summary>
    internal static class DialogLayout
    {
        internal static bool ToBool(object value)
        {
            return value != null && value != DBNull.Value && Convert.ToBoolean(value);
        }

        internal static void SetNum(NumericUpDown num, object value)
        {
            if (value != null && value != DBNull.Value)
            {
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
            if (dlg.ShowDialog() == DialogResult.OK && dlg.GetFileName != null)
            {
                ((TextBox)((Button)sender).Tag).Text = dlg.GetFileName;
            }
            dlg.Dispose();
        }

        internal static Label AddLabel(Control parent, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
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
}

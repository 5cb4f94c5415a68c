/*
 * Manages the user accounts held on a server. On load the form fetches a DataSet of users through
 * the client and shows each row as a list item; the buttons then add, rename or delete users,
 * change their permissions, and set or clear their password. Every edit follows the same path:
 * change a row in DS_Users, send it with Save_DS_Users, then either adopt the returned DataSet or
 * roll back with RejectChanges when the result is null or an exception is thrown. After each save
 * LoadUsers rebuilds the list from DS_Users, so list items hold no state of their own beyond the
 * Id in their third column. The selection handler enables the buttons and swaps the add and change
 * password buttons, which share one spot and one click handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PingAssist
{
    public partial class UsersForm : Form
    {
        /// <summary>
        /// Server connection passed in by the owner. Every load and save goes through it, and this
        /// form never creates or disposes it.
        /// </summary>
        private ServerClient.Client _client = null;

        /// <summary>
        /// Local copy of the users, read from Tables[0] with the columns Name, Id, Password and
        /// five permission flags. Each successful save replaces this reference with the DataSet the
        /// server returns, so no other code should keep hold of an earlier instance.
        /// </summary>
        private DataSet DS_Users = new DataSet();

        /// <summary>
        /// Stores the client only. Data is fetched in the Load handler, not here.
        /// </summary>
        public UsersForm(ServerClient.Client client)
        {
            InitializeComponent();

            _client = client;
        }

        /// <summary>
        /// Builds a new string by XORing each character's code with key, so applying it twice with
        /// the same key gives back the original text. Example with key 235: 'A' is 65, 65 ^ 235 =
        /// 170, and 170 ^ 235 = 65 again. With a key below 256 only the low eight bits change, so a
        /// character lands in the surrogate range 0xD800–0xDFFF, where ConvertFromUtf32 throws,
        /// only if it started there. An empty input returns an empty string.
        /// </summary>
        private string XorText(string text, int key)
        {
            string outText = "";

            for (int i = 0; i < text.Length; i++)
            {
                Int32 c = Convert.ToInt32(text[i]);

                c = c ^ key;

                outText += Char.ConvertFromUtf32(c);
            }

            return outText;
        }

        /// <summary>
        /// Renames the selected user. The dialog receives the DataSet, the current name and the Id;
        /// on OK only the Name column of the matching row changes before the save. An item must be
        /// selected, and SubItems[2] must hold the Id that LoadUsers wrote there.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            UserChangeNameForm frmUserChangeName = new UserChangeNameForm(DS_Users, listUsers.SelectedItems[0].Text, listUsers.SelectedItems[0].SubItems[2].Text);

            if (frmUserChangeName.ShowDialog() == DialogResult.OK)
            {
                DataRow[] foundRow;

                // Finds the row by the Id text from the third column. The quotes make it a string
                // comparison in the DataTable filter syntax.
                foundRow = DS_Users.Tables[0].Select("Id IN ('" + listUsers.SelectedItems[0].SubItems[2].Text + "')");

                if (foundRow.Length > 0)
                {
                    DataRow row = foundRow[0];

                    row["Name"] = frmUserChangeName.UserName;

                    Cursor = Cursors.WaitCursor;

                    try
                    {
                        // GetChanges copies only the added, modified or deleted rows, so the
                        // server receives the edit and not the whole table.
                        DataSet ds = DS_Users.GetChanges();

                        // A null return counts as a failed save and takes the rollback branch.
                        ds = _client.Save_DS_Users(ds);

                        if (ds == null)
                        {
                            MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            // RejectChanges returns the edited row to its last accepted values.
                            // The list is then rebuilt from that state with the first user
                            // selected.
                            DS_Users.RejectChanges();

                            LoadUsers();

                            if (listUsers.Items.Count > 0)
                            {
                                listUsers.Items[0].Selected = true;
                            }
                        }
                        else
                        {
                            // The returned DataSet becomes the whole local copy, so whatever it
                            // holds is all that the list shows after LoadUsers.
                            DS_Users = ds;

                            LoadUsers();

                            // Reselects the user by name because LoadUsers recreated every item.
                            // With duplicate names, the first match wins.
                            foreach (ListViewItem item in listUsers.Items)
                            {
                                if (item.Text == frmUserChangeName.UserName)
                                {
                                    item.Selected = true;
                                    item.Focused = true;
                                    break;
                                }
                            }

                            if (listUsers.SelectedItems.Count > 0)
                            {
                                listUsers.Focus();

                                // Scrolls the list so the reselected user is in view.
                                listUsers.EnsureVisible(listUsers.SelectedItems[0].Index);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from the client takes the same rollback path as a null
                        // result, with the exception text added to the message.
                        MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        DS_Users.RejectChanges();

                        LoadUsers();

                        if (listUsers.Items.Count > 0)
                        {
                            listUsers.Items[0].Selected = true;
                        }
                    }

                    Cursor = Cursors.Default;
                }
            }

            // The modal dialog is disposed here whether it returned OK or was cancelled.
            frmUserChangeName.Dispose();
        }

        /// <summary>
        /// Deletes the selected user after a Yes answer. The list item is removed before the save
        /// and its index is kept, so after a successful reload the selection lands on the user that
        /// moved into that slot, or on the previous one when the last item was deleted. Example:
        /// deleting index 4 of 5 leaves 4 items; 4 is not below 4, so index 3 is selected.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.Common_MessageBox3, "Ping Assist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            DataRow[] foundRow;

            foundRow = DS_Users.Tables[0].Select("Id IN ('" + listUsers.SelectedItems[0].SubItems[2].Text + "')");

            if (foundRow.Length > 0)
            {
                DataRow row = foundRow[0];

                // Delete only marks the row as Deleted. It stays in the table until AcceptChanges,
                // which is what lets RejectChanges restore it.
                row.Delete();

                ListViewItem item = listUsers.SelectedItems[0];
                int index = item.Index;

                item.Remove();

                try
                {
                    // Unlike the other edits, this sends the whole DataSet, deleted row included,
                    // rather than the GetChanges subset.
                    DataSet ds = _client.Save_DS_Users(DS_Users);

                    if (ds == null)
                    {
                        MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        DS_Users.RejectChanges();

                        LoadUsers();

                        if (listUsers.Items.Count > 0)
                        {
                            listUsers.Items[0].Selected = true;
                        }
                    }
                    else
                    {
                        DS_Users = ds;

                        // AcceptChanges clears the row states on the returned set, so the next
                        // GetChanges starts from a clean base.
                        DS_Users.AcceptChanges();

                        LoadUsers();

                        if (index < listUsers.Items.Count)
                        {
                            listUsers.Items[index].Selected = true;
                            listUsers.Items[index].Focused = true;
                        }
                        else
                        {
                            listUsers.Items[index - 1].Selected = true;
                            listUsers.Items[index - 1].Focused = true;
                        }

                        listUsers.Focus();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    DS_Users.RejectChanges();

                    LoadUsers();

                    if (listUsers.Items.Count > 0)
                    {
                        listUsers.Items[0].Selected = true;
                    }
                }

                // Reapplies the selection handler's button rules: rename follows any selection,
                // and delete stays off while the first user is selected.
                if (listUsers.SelectedItems.Count > 0)
                {
                    btnChangeName.Enabled = true;

                    if (listUsers.Items[0].Selected == false)
                    {
                        btnDeleteAccount.Enabled = true;
                    }
                    else
                    {
                        btnDeleteAccount.Enabled = false;
                    }
                }
                else
                {
                    btnChangeName.Enabled = false;
                    btnDeleteAccount.Enabled = false;
                }
            }
            else
            {
                // No row has the selected Id, so nothing was marked for deletion or removed from
                // the list.
                MessageBox.Show(Properties.Resources.UserForm_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Places the add password button exactly over the change password button so the selection
        /// handler can show one in place of the other. Then it loads the users, closing the form
        /// when none could be fetched.
        /// </summary>
        private void UsersForm_Load(object sender, EventArgs e)
        {
            btnAddPassword.Top = btnChangePassword.Top;
            btnAddPassword.Left = btnChangePassword.Left;

            try
            {
                // A null result and an exception are both treated as a failed fetch and leave
                // DS_Users null.
                DS_Users = _client.Get_DS_Users();

                if (DS_Users == null)
                {
                    MessageBox.Show(Properties.Resources.UserForm_MessageBox2, "Png Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                DS_Users = null;

                MessageBox.Show(Properties.Resources.UserForm_MessageBox2 + "\r\n(" + ex.Message + ")", "Png Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // An error has occured, close form.
            if (DS_Users == null)
            {
                // Close does not return from this method, so the code below still runs. With
                // DS_Users null, LoadUsers clears the list and ends in its catch.
                Close();
            }

            LoadUsers();

            if (listUsers.Items.Count > 0)
            {
                // Selecting the first item raises ItemSelectionChanged, which sets the initial
                // enabled state of the buttons.
                listUsers.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Rebuilds the list from Tables[0] in row order. Each item holds the name as its text, a
        /// label in the second column (UsersForm_Label1 for the first row, UsersForm_Label2 for the
        /// rest) and the Id in the third column, which every handler reads back to find its row.
        /// Any exception ends the rebuild and keeps the items added so far.
        /// </summary>
        private void LoadUsers()
        {
            try
            {
                listUsers.Items.Clear();

                bool first = true;

                foreach (DataRow row in DS_Users.Tables[0].Rows)
                {
                    ListViewItem item = new ListViewItem();

                    item.Text = row["Name"].ToString();

                    // Only the first row of the table gets the first label. The selection handler
                    // treats Items[0] the same way, blocking its deletion and property changes.
                    if (first)
                    {
                        item.SubItems.Add(Properties.Resources.UsersForm_Label1);
                        first = false;
                    }
                    else
                    {
                        item.SubItems.Add(Properties.Resources.UsersForm_Label2);
                    }

                    item.SubItems.Add(row["Id"].ToString());

                    // Index 0 is the only image in imageList1.
                    item.ImageIndex = 0;

                    listUsers.Items.Add(item);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on every select and deselect. While an item is selected it enables the common
        /// buttons, blocks delete and property changes for the first item, and shows either the add
        /// or the change password button depending on whether the stored password is empty. With
        /// nothing selected, every edit button is disabled.
        /// </summary>
        private void listUsers_ItemSelectionChanged_1(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            DataRow[] foundRow;

            // The row is looked up from the item whose state changed, before checking whether
            // anything is still selected.
            foundRow = DS_Users.Tables[0].Select("Id IN ('" + e.Item.SubItems[2].Text + "')");

            if (listUsers.SelectedItems.Count > 0)
            {
                btnChangeName.Enabled = true;

                btnAddPassword.Enabled = true;
                btnChangePassword.Enabled = true;

                if (listUsers.Items[0].Selected == false)
                {
                    btnDeleteAccount.Enabled = true;

                    btnChangeProperties.Enabled = true;
                }
                else
                {
                    btnDeleteAccount.Enabled = false;

                    btnChangeProperties.Enabled = false;
                }

                if (foundRow.Length > 0)
                {
                    DataRow row = foundRow[0];

                    // Show AddPassword button
                    if (row["Password"].ToString().Length == 0)
                    {
                        // An empty stored password means none is set, so the add button takes the
                        // change button's place and there is nothing to delete.
                        btnChangePassword.Visible = false;
                        btnAddPassword.Visible = true;

                        btnDeletePassword.Enabled = false;
                    }
                    else // Hide AddPassword button
                    {
                        btnChangePassword.Visible = true;
                        btnAddPassword.Visible = false;

                        btnDeletePassword.Enabled = true;
                    }
                }
            }
            else
            {
                btnChangeName.Enabled = false;
                btnDeleteAccount.Enabled = false;
                btnChangeProperties.Enabled = false;
                btnAddPassword.Enabled = false;
                btnChangePassword.Enabled = false;
                btnDeletePassword.Enabled = false;
            }
        }

        /// <summary>
        /// Creates a user from the account dialog. The new row gets the name and the five
        /// permission flags; Id and Password are not set here.
        /// </summary>
        private void btnNewAccount_Click(object sender, EventArgs e)
        {
            UserAccountForm frmUserAcount = new UserAccountForm(DS_Users);

            if (frmUserAcount.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;

                DataRow row = DS_Users.Tables[0].NewRow();

                row["Name"] = frmUserAcount.UserName;
                row["StartStopPing"] = frmUserAcount.StartStopPng;
                row["EditHost"] = frmUserAcount.EditHost;
                row["EditServiceSettings"] = frmUserAcount.EditService;
                row["EnableDisableServiceNotifications"] = frmUserAcount.Notifications;
                row["ClearLogs"] = frmUserAcount.Logs;

                // Adding the row marks it as Added, which is the state GetChanges picks up below.
                DS_Users.Tables[0].Rows.Add(row);

                try
                {
                    DataSet ds = DS_Users.GetChanges();

                    ds = _client.Save_DS_Users(ds);

                    if (ds == null)
                    {
                        MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        DS_Users.RejectChanges();

                        LoadUsers();

                        if (listUsers.Items.Count > 0)
                        {
                            listUsers.Items[0].Selected = true;
                        }
                    }
                    else
                    {
                        DS_Users = ds;

                        LoadUsers();

                        foreach (ListViewItem item in listUsers.Items)
                        {
                            if (item.Text == frmUserAcount.UserName)
                            {
                                item.Selected = true;
                                item.Focused = true;
                                break;
                            }
                        }

                        if (listUsers.SelectedItems.Count > 0)
                        {
                            listUsers.Focus();

                            listUsers.EnsureVisible(listUsers.SelectedItems[0].Index);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    DS_Users.RejectChanges();

                    LoadUsers();

                    if (listUsers.Items.Count > 0)
                    {
                        listUsers.Items[0].Selected = true;
                    }
                }

                Cursor = Cursors.Default;
            }

            // The modal dialog is disposed here on both outcomes.
            frmUserAcount.Dispose();
        }

        /// <summary>
        /// Shared by the add and change password buttons. On OK the new password is passed through
        /// XorText with key 235, stored in the selected row's Password column and saved.
        /// </summary>
        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            UserChangePasswordForm frmUserChangePassword = new UserChangePasswordForm();

            if (frmUserChangePassword.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;

                // The name is read before the items are rebuilt, because LoadUsers replaces them
                // and the name is used to reselect the user afterwards.
                string userName = listUsers.SelectedItems[0].Text;

                DataRow[] foundRow;

                foundRow = DS_Users.Tables[0].Select("Id IN ('" + listUsers.SelectedItems[0].SubItems[2].Text + "')");

                if (foundRow.Length > 0)
                {
                    DataRow row = foundRow[0];

                    row["Password"] = XorText(frmUserChangePassword.UserPassword, 235);
                }

                try
                {
                    // If no row matched, GetChanges has nothing to collect and returns null, which
                    // is passed to Save_DS_Users unchanged.
                    DataSet ds = DS_Users.GetChanges();

                    ds = _client.Save_DS_Users(ds);

                    if (ds == null)
                    {
                        MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        DS_Users.RejectChanges();

                        LoadUsers();

                        if (listUsers.Items.Count > 0)
                        {
                            listUsers.Items[0].Selected = true;
                        }
                    }
                    else
                    {
                        DS_Users = ds;

                        LoadUsers();

                        if (listUsers.Items.Count > 0)
                        {
                            foreach (ListViewItem item in listUsers.Items)
                            {
                                if (item.Text == userName)
                                {
                                    item.Selected = true;
                                    item.Focused = true;
                                    break;
                                }
                            }

                            if (listUsers.SelectedItems.Count > 0)
                            {
                                listUsers.Focus();

                                listUsers.EnsureVisible(listUsers.SelectedItems[0].Index);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    DS_Users.RejectChanges();

                    LoadUsers();

                    if (listUsers.Items.Count > 0)
                    {
                        listUsers.Items[0].Selected = true;
                    }
                }

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the selected user's password by storing an empty string, which the selection
        /// handler reads as no password and answers by showing the add button again. The save
        /// happens at once without a confirmation; on success an information message appears before
        /// the list is reloaded.
        /// </summary>
        private void btnDeletePassword_Click(object sender, EventArgs e)
        {
            string userName = listUsers.SelectedItems[0].Text;

            Cursor = Cursors.WaitCursor;

            DataRow[] foundRow;

            foundRow = DS_Users.Tables[0].Select("Id IN ('" + listUsers.SelectedItems[0].SubItems[2].Text + "')");

            if (foundRow.Length > 0)
            {
                DataRow row = foundRow[0];

                row["Password"] = "";
            }

            try
            {
                DataSet ds = DS_Users.GetChanges();

                ds = _client.Save_DS_Users(ds);

                if (ds == null)
                {
                    MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    DS_Users.RejectChanges();

                    LoadUsers();

                    if (listUsers.Items.Count > 0)
                    {
                        listUsers.Items[0].Selected = true;
                    }
                }
                else
                {
                    DS_Users = ds;

                    MessageBox.Show(Properties.Resources.UserForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    LoadUsers();

                    if (listUsers.Items.Count > 0)
                    {
                        foreach (ListViewItem item in listUsers.Items)
                        {
                            if (item.Text == userName)
                            {
                                item.Selected = true;
                                item.Focused = true;
                                break;
                            }
                        }

                        if (listUsers.SelectedItems.Count > 0)
                        {
                            listUsers.Focus();

                            listUsers.EnsureVisible(listUsers.SelectedItems[0].Index);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                DS_Users.RejectChanges();

                LoadUsers();

                if (listUsers.Items.Count > 0)
                {
                    listUsers.Items[0].Selected = true;
                }
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Opens the permissions dialog filled from the five flag columns of the selected row,
        /// writes the dialog's values back on OK, and saves. Convert.ToBoolean throws on a DBNull
        /// flag, before the dialog opens.
        /// </summary>
        private void btnChangeProperties_Click(object sender, EventArgs e)
        {
            string userName = listUsers.SelectedItems[0].Text;

            DataRow[] foundRow;

            foundRow = DS_Users.Tables[0].Select("Id IN ('" + listUsers.SelectedItems[0].SubItems[2].Text + "')");

            if (foundRow.Length > 0)
            {
                DataRow row = foundRow[0];

                UserChangePropertiesForm frmUserChangeProperties =
                    new UserChangePropertiesForm(Convert.ToBoolean(row["StartStopPing"]), Convert.ToBoolean(row["EditHost"]), Convert.ToBoolean(row["EditServiceSettings"]), Convert.ToBoolean(row["EnableDisableServiceNotifications"]), Convert.ToBoolean(row["ClearLogs"]));

                if (frmUserChangeProperties.ShowDialog() == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;

                    row["StartStopPing"] = frmUserChangeProperties.StartStopPng;
                    row["EditHost"] = frmUserChangeProperties.EditHost;
                    row["EditServiceSettings"] = frmUserChangeProperties.EditService;
                    row["EnableDisableServiceNotifications"] = frmUserChangeProperties.Notifications;
                    row["ClearLogs"] = frmUserChangeProperties.Logs;

                    try
                    {
                        DataSet ds = DS_Users.GetChanges();

                        ds = _client.Save_DS_Users(ds);

                        // This null branch rolls back and reloads without showing a message.
                        if (ds == null)
                        {
                            DS_Users.RejectChanges();

                            LoadUsers();

                            if (listUsers.Items.Count > 0)
                            {
                                listUsers.Items[0].Selected = true;
                            }
                        }
                        else
                        {
                            DS_Users = ds;

                            LoadUsers();

                            if (listUsers.Items.Count > 0)
                            {
                                foreach (ListViewItem item in listUsers.Items)
                                {
                                    if (item.Text == userName)
                                    {
                                        item.Selected = true;
                                        item.Focused = true;
                                        break;
                                    }
                                }

                                if (listUsers.SelectedItems.Count > 0)
                                {
                                    listUsers.Focus();

                                    listUsers.EnsureVisible(listUsers.SelectedItems[0].Index);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        DS_Users.RejectChanges();

                        LoadUsers();

                        if (listUsers.Items.Count > 0)
                        {
                            listUsers.Items[0].Selected = true;
                        }
                    }

                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Wired in the designer but does nothing; button state is set in ItemSelectionChanged.
        /// </summary>
        private void listUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}

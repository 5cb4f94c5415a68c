/*
 * Runs the host list's edit, delete, cut, copy and select-all actions on the main form. Edit and
 * delete share one path: check the monitor settings status, login and edit permission; read host
 * ids from sub-item 8 of the selected list items; change the matching rows of DS_Main table 0; and
 * send them through _client.Save_DS_Main. The returned status decides what follows. An error rolls
 * back, a conflict adopts the server's dataset, and success keeps the server's dataset and number,
 * notifies through SendCommand, reloads the list and resets control states. Cut and copy only
 * record ids in CutCopyDeleteList, set IsCopy and enable the paste controls.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using PingAssist.Properties;
using ServerClient;
#endregion

namespace PingAssist
{
    public partial class MainForm : Form
    {
        #region Events

        /// <summary>
        /// Opens one HostSettingsForm for each selected host in turn and sends every row the user
        /// confirmed to the server in a single save. IdHostForCmd is shared form state: it is
        /// cleared, filled with the selected ids, and used in the finally block to tell the server
        /// which hosts changed.
        /// </summary>
        private void btnEditHost_Click(Object sender, EventArgs e)
        {
            // Stops the tooltip timer and clears the tooltip parameters before any dialog or
            // message box can appear.
            timerToolTip.Stop();
            SetToolTipParameters(null);
            // Each of these two status codes blocks the action with its own warning, before login
            // and permission are checked.
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Editing needs a logged-in user who also holds the EditHost right; failing either
            // check shows a warning and does nothing.
            if (!User.LoginStatus)
            {
                MessageBox.Show(Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.EditHost)
            {
                MessageBox.Show(Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // module receives the server's copy of the dataset, IsCheckDataset marks that a save
            // succeeded, and LVI_Id_Lst keeps the selected ids so the same items can be selected
            // again after the list reloads.
            DataSet module = new DataSet();
            bool IsCheckDataset = false;            
            bool IsFormCancel = false;
            List<string> LVI_Id_Lst = new List<string>();            
            TreeNode tn = treeView1.SelectedNode;
            // While the tree panel is visible, a tree node must be selected. When the panel is
            // collapsed, this check is skipped.
            if (!splitContainer2.Panel1Collapsed && tn == null) return;
            if (DS_Main.Tables[0] == null) return;
            if (listViewHost1.SelectedItems.Count > 0)
            {
                try
                {
                    // Sub-item 8 of each list item holds the host Id. Convert.ToInt32 throws if it
                    // is not numeric, and the catch block below handles that. The filter quotes
                    // each id and adds a comma and a space, so ids 5 and 7 give "'5', '7', ".
                    IdHostForCmd.Clear();
                    string filter = "";
                    foreach (ListViewItem lvi in listViewHost1.SelectedItems)
                    {
                        IdHostForCmd.Add(Convert.ToInt32(lvi.SubItems[8].Text));
                        filter += "'" + lvi.SubItems[8].Text + "', ";
                        LVI_Id_Lst.Add(lvi.SubItems[8].Text);
                    }
                    DataRow[] drs = null;
                    if (filter.Length > 0)
                    {
                        // Select returns the rows in table order, not in the order the items were
                        // selected, so the dialogs open in table order.
                        drs = DS_Main.Tables[0].Select("Id IN (" + filter + ")");
                        // i tracks the position in drs so an edited row can replace the element it
                        // came from.
                        int i = 0;
                        foreach (DataRow dr in drs)
                        {
                            // Each dialog gets the current MonitorSizes_HostFormDetailed value. A
                            // change stored in one pass of the loop is therefore used by the next
                            // dialog.
                            HostSettingsForm frm = new HostSettingsForm(true, dr, _client, MonitorSettings_ServiceAddress, DS_MonitorSettings, MonitorSizes_HostFormDetailed);
                            if (frm.ShowDialog(this) == DialogResult.Cancel)
                            {
                                IsFormCancel = true;
                            }
                            else
                            {
                                if (frm.DialogResult == DialogResult.OK)
                                {
                                    // Writes the row returned by the dialog back into drs at the
                                    // current position, so the copy built below takes the edited
                                    // values.
                                    drs[i] = frm.GetRow;
                                    IsCheckDataset = true;
                                    // When the dialog reports a template save, the whole monitor
                                    // settings dataset is written back to its XML file straight
                                    // away, whatever happens to the host save.
                                    if (frm.IsTplSave) DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                                }
                            }
                            try
                            {
                                // If the dialog's more-options state changed, it is stored in the
                                // "HostFormDetailed" row of DS_MonitorSizes and written to its
                                // file. Nothing happens if that row is missing, and errors here
                                // are ignored so they cannot stop the edit loop.
                                if (MonitorSizes_HostFormDetailed != frm.getStatusMoreoptions)
                                {
                                    DataRow dr1 = DS_MonitorSizes.Tables[0].Rows.Find("HostFormDetailed");
                                    if (dr1 != null)
                                    {
                                        dr1["Value"] = frm.getStatusMoreoptions;
                                        MonitorSizes_HostFormDetailed = frm.getStatusMoreoptions;
                                        DS_MonitorSizes.WriteXml(MonitorSizes_FileName);
                                    }
                                }
                            }
                            catch { }
                            frm.Dispose();
                            // Cancel ends the loop. Rows confirmed before the cancel still count,
                            // because IsCheckDataset stays true once any dialog returned OK.
                            if (IsFormCancel) break;
                            i++;
                        }
                        // Copies every row in drs into an empty clone of table 0, whether it was
                        // edited or not, so the server gets a table with the same schema that
                        // holds only the selected hosts.
                        if (IsCheckDataset == true)
                        {
                            Cursor = Cursors.WaitCursor;
                            DataTable changedDataTable_save = DS_Main.Tables[0].Clone();
                            foreach (DataRow dr in drs)
                            {
                                DataRow newRow = changedDataTable_save.NewRow();
                                newRow.ItemArray = dr.ItemArray;
                                changedDataTable_save.Rows.Add(newRow);
                            }
                            // The result array holds the server's dataset at index 0, a
                            // SaveReturnStatus byte at index 1, and an int dataset number at index
                            // 2.
                            object[] obj = _client.Save_DS_Main(0, changedDataTable_save);
                            // A null result or an Error status undoes all pending changes in
                            // DS_Main and shows the generic failure message.
                            if (obj == null || (Byte)obj[1] == (byte)SaveReturnStatus.Error)
                            {
                                IsCheckDataset = false;
                                DS_Main.RejectChanges();
                                MessageBox.Show(Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if ((Byte)obj[1] == (byte)SaveReturnStatus.HostDeleted)
                            {
                                // HostDeleted means the host no longer exists on the server. The
                                // server's dataset and number replace the local ones and every
                                // list reloads, but only if a dataset was returned. IsCheckDataset
                                // is false, so no edit command is sent.
                                IsCheckDataset = false;
                                module = (DataSet)obj[0];
                                if (module != null)
                                {
                                    DS_Main = module;
                                    DS_Main_Number = (int)obj[2];
                                    ReloadAllLists();
                                }
                                MessageBox.Show(Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if ((Byte)obj[1] == (byte)SaveReturnStatus.Changed)
                            {
                                // Changed is handled like HostDeleted, but with a different
                                // warning: the local data is replaced by the server's copy and the
                                // edit is not sent on.
                                MessageBox.Show(Resources.MainForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                IsCheckDataset = false;
                                module = (DataSet)obj[0];
                                if (module != null)
                                {
                                    DS_Main = module;
                                    DS_Main_Number = (int)obj[2];
                                    ReloadAllLists();
                                }
                            }
                            else
                            {
                                // Any other status counts as success. The server's dataset is kept
                                // in module and is swapped into DS_Main only in the finally block,
                                // after the command is sent.
                                IsCheckDataset = true;
                                module = (DataSet)obj[0];
                                DS_Main_Number = (int)obj[2];
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception, including a bad id conversion or a bad cast of the result
                    // array, cancels the follow-up and rolls back table 0.
                    IsCheckDataset = false;
                    MessageBox.Show(Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DS_Main.Tables[0].RejectChanges();
                }
                finally
                {
                    // The follow-up runs only after a successful save. Because it sits in finally,
                    // the cursor is reset on every path that got past the selection check.
                    if (IsCheckDataset == true)
                    {
                        // The sender label is the machine's DNS host name with the user text box
                        // in parentheses, for example "PC01 (admin)".
                        string user_name = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                        try
                        {
                            // Errors while sending the notification are swallowed, so the local
                            // list is still refreshed.
                            if (IdHostForCmd.Count > 0) _client.SendCommand(Command.EditHost, IdHostForCmd, user_name, DS_Main_Number);
                        }
                        catch { }
                        IdHostForCmd.Clear();
                        // DS_Main is replaced by the dataset the server returned before the host
                        // list is rebuilt from it.
                        DS_Main = module;
                        Load_ListViewHost1();
                        btnPasteHost.Enabled = false;
                        cntLvhPasteHost.Enabled = false;
                        // Items are matched by the id in sub-item 8, not by position, because the
                        // reload builds a new set of items. Each id selects and focuses its first
                        // matching item.
                        if (LVI_Id_Lst.Count > 0)
                        {
                            foreach (string lvi1_id in LVI_Id_Lst)
                            {
                                foreach (ListViewItem lvi1 in listViewHost1.Items)
                                {
                                    if (lvi1.SubItems[8].Text == lvi1_id)
                                    {
                                        lvi1.Selected = true;
                                        lvi1.Focused = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Controls are enabled only if at least one edited host is still in the
                        // list. The first selected item is scrolled into view.
                        if (listViewHost1.SelectedItems.Count > 0)
                        {
                            listViewHost1.EnsureVisible(listViewHost1.SelectedItems[0].Index);
                            btnDeleteHost.Enabled = true;
                            btnEditHost.Enabled = true;
                            btnSelectAll.Enabled = true;
                            btnCutHost.Enabled = true;
                            btnCopyHost.Enabled = true;
                            cntLvhDeleteHost.Enabled = true;
                            cntLvhSelectAll.Enabled = true;
                            cntLvhCutHost.Enabled = true;
                            cntLvhCopyHost.Enabled = true;
                            cntLvhChangeAlarmNotifications.Enabled = true;
                            cntLvhChangePingOptions.Enabled = true;
                            cntLvhChangeLogStatisticsOptions.Enabled = true;
                            cntLvhTrace.Enabled = true;
                            cntLvhExternalCommands.Enabled = true;
                            // The log, statistics, trace and external command controls need
                            // exactly one selected host. With two or more selected, they are
                            // disabled.
                            if (listViewHost1.SelectedItems.Count == 1)
                            {
                                btnOpenAlarmLog.Enabled = true;
                                btnOpenPingLog.Enabled = true;
                                btnOpenPingStatistics.Enabled = true;
                                btnOpenAlarmLog1.Enabled = true;
                                btnOpenPingLog1.Enabled = true;
                                btnOpenPingStatistics1.Enabled = true;
                                btnClearAlarmLog.Enabled = true;
                                btnClearAllPingLog.Enabled = true;
                                btnClearPingStatistics.Enabled = true;
                                cntLvhAlarmLog.Enabled = true;
                                cntLvhPingLog.Enabled = true;
                                cntLvhPingStatistics.Enabled = true;
                                cntLvhTrace.Enabled = true;
                                cntLvhExternalCommands.Enabled = true;
                            }
                            else
                            {                                
                                btnOpenAlarmLog.Enabled = false;
                                btnOpenPingLog.Enabled = false;
                                btnOpenPingStatistics.Enabled = false;
                                btnOpenAlarmLog1.Enabled = false;
                                btnOpenPingLog1.Enabled = false;
                                btnOpenPingStatistics1.Enabled = false;
                                btnClearAlarmLog.Enabled = false;
                                btnClearAllPingLog.Enabled = false;
                                btnClearPingStatistics.Enabled = false;
                                cntLvhAlarmLog.Enabled = false;
                                cntLvhPingLog.Enabled = false;
                                cntLvhPingStatistics.Enabled = false;
                                cntLvhTrace.Enabled = false;
                                cntLvhExternalCommands.Enabled = false;
                            }
                            cntLvhExport.Enabled = true;                            
                        }
                    }
                    // The cursor is set to WaitCursor only once the save starts, but it is always
                    // set back to the default here.
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Deletes the selected hosts after a confirmation, saves the whole DS_Main through the
        /// server, and moves the selection to the item now at the first deleted item's position. It
        /// uses the same permission checks and result handling as the edit handler.
        /// </summary>
        private void btnDeleteHost_Click(Object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.LoginStatus)
            {
                MessageBox.Show(Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.EditHost)
            {
                MessageBox.Show(Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The confirmation message depends on whether one host or several are selected. With
            // nothing selected, no prompt appears, the filter stays empty, and nothing is saved.
            if (listViewHost1.SelectedItems.Count == 1)
            {
                if (MessageBox.Show(Resources.MainForm_MessageBox22, "Ping Assist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            else if (listViewHost1.SelectedItems.Count > 1)
            {
                if (MessageBox.Show(Resources.MainForm_MessageBox23, "Ping Assist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            DataSet module = new DataSet();
            bool IsCheckDataset = false;
            IdHostForCmd.Clear();
            // Holds the list index of the first item in SelectedItems, or -1 when nothing is
            // selected. It decides which item is selected after the reload.
            int listViewHotIndex = -1;            
            try
            {                
                Cursor = Cursors.WaitCursor;
                string filter = "";
                foreach (ListViewItem lvi in listViewHost1.SelectedItems)
                {
                    IdHostForCmd.Add(Convert.ToInt32(lvi.SubItems[8].Text));
                    filter += "'" + lvi.SubItems[8].Text + "', ";
                    if (listViewHotIndex == -1)
                        listViewHotIndex = listViewHost1.Items.IndexOf(lvi);
                }
                if (filter.Length > 0)
                {
                    // Delete only marks the rows as deleted, so RejectChanges can bring them back
                    // if the save fails.
                    DataRow[] drs = DS_Main.Tables[0].Select("Id IN (" + filter + ")");
                    foreach (DataRow dr in drs)
                    {
                        dr.Delete();
                    }
                    // Result rows for the same ids are also marked deleted, but only when
                    // DT_Results exists and has columns.
                    if (DT_Results != null)
                    {
                        if (DT_Results.Columns.Count > 0)
                        {
                            drs = DT_Results.Select("Id IN (" + filter + ")");
                            if (drs.Length > 0)
                            {
                                foreach (DataRow dr in drs)
                                {
                                    dr.Delete();
                                }
                            }
                        }
                    }
                    object[] obj = new object[3];
                    // Unlike the edit path, this overload sends the whole DS_Main, which carries
                    // the deleted rows.
                    obj = _client.Save_DS_Main(DS_Main);
                    // The Error, HostDeleted and Changed branches work as in the edit handler. An
                    // Error rolls back every pending change in DS_Main.
                    if (obj == null || (Byte)obj[1] == (byte)SaveReturnStatus.Error)
                    {
                        IsCheckDataset = false;
                        DS_Main.RejectChanges();
                        MessageBox.Show(Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if ((Byte)obj[1] == (byte)SaveReturnStatus.HostDeleted)
                    {
                        IsCheckDataset = false;
                        module = (DataSet)obj[0];
                        if (module != null)
                        {
                            DS_Main = module;
                            DS_Main_Number = (int)obj[2];
                            ReloadAllLists();
                        }
                        MessageBox.Show(Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if ((Byte)obj[1] == (byte)SaveReturnStatus.Changed)
                    {
                        MessageBox.Show(Resources.MainForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        IsCheckDataset = false;
                        module = (DataSet)obj[0];
                        if (module != null)
                        {
                            DS_Main = module;
                            DS_Main_Number = (int)obj[2];
                            ReloadAllLists();
                        }
                    }
                    else
                    {
                        // On success, the server's dataset and number are kept for the finally
                        // block, which sends DeleteHost and swaps the dataset in.
                        IsCheckDataset = true;
                        module = (DataSet)obj[0];
                        DS_Main_Number = (int)obj[2];
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is added in parentheses to the generic failure text, and
                // only table 0 is rolled back.
                IsCheckDataset = false;
                MessageBox.Show(Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DS_Main.Tables[0].RejectChanges();
            }
            finally
            {
                if (IsCheckDataset == true)
                {
                    if (IsCheckDataset == true)
                    {
                        // The DeleteHost command carries the removed ids and the new dataset
                        // number. Its failures are ignored.
                        string user_name = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                        try
                        {
                            _client.SendCommand(Command.DeleteHost, IdHostForCmd, user_name, DS_Main_Number);
                        }
                        catch { }
                        IdHostForCmd.Clear();
                        DS_Main = module;
                        Load_ListViewHost1();
                        // When no hosts remain, every control that needs a selection is disabled,
                        // including export.
                        if (listViewHost1.Items.Count == 0)
                        {                            
                            btnDeleteHost.Enabled = false;
                            btnEditHost.Enabled = false;
                            btnSelectAll.Enabled = false;
                            btnCutHost.Enabled = false;
                            btnCopyHost.Enabled = false;
                            cntLvhEditHost.Enabled = false;
                            cntLvhDeleteHost.Enabled = false;
                            cntLvhSelectAll.Enabled = false;
                            cntLvhCopyHost.Enabled = false;
                            cntLvhChangeAlarmNotifications.Enabled = false;
                            cntLvhChangePingOptions.Enabled = false;
                            cntLvhChangeLogStatisticsOptions.Enabled = false;
                            btnOpenAlarmLog.Enabled = false;
                            btnOpenPingLog.Enabled = false;
                            btnOpenPingStatistics.Enabled = false;
                            btnOpenAlarmLog1.Enabled = false;
                            btnOpenPingLog1.Enabled = false;
                            btnOpenPingStatistics1.Enabled = false;
                            btnClearAlarmLog.Enabled = false;
                            btnClearAllPingLog.Enabled = false;
                            btnClearPingStatistics.Enabled = false;
                            cntLvhAlarmLog.Enabled = false;
                            cntLvhPingLog.Enabled = false;
                            cntLvhPingStatistics.Enabled = false;
                            cntLvhTrace.Enabled = false;
                            cntLvhExternalCommands.Enabled = false;
                            cntLvhExport.Enabled = false;
                        }
                        else
                        {
                            // Selects the item that moved into the first deleted item's place, or
                            // the last item if that index is now past the end. Deleting index 3 of
                            // 5 items leaves 4 items, and index 3 is selected. Deleting index 4 of
                            // 5 selects index 3. Exactly one item ends up selected, so the
                            // single-host controls are enabled.
                            if (listViewHotIndex > -1)
                            {
                                if (listViewHotIndex < listViewHost1.Items.Count)
                                {
                                    listViewHost1.Items[listViewHotIndex].Selected = true;
                                }
                                else
                                {
                                    listViewHost1.Items[listViewHost1.Items.Count - 1].Selected = true;
                                }
                                btnDeleteHost.Enabled = true;
                                btnEditHost.Enabled = true;
                                btnSelectAll.Enabled = true;
                                btnCutHost.Enabled = true;
                                btnCopyHost.Enabled = true;
                                cntLvhEditHost.Enabled = true;
                                cntLvhDeleteHost.Enabled = true;
                                cntLvhSelectAll.Enabled = true;
                                cntLvhCutHost.Enabled = true;
                                cntLvhChangeAlarmNotifications.Enabled = true;
                                cntLvhChangePingOptions.Enabled = true;
                                cntLvhChangeLogStatisticsOptions.Enabled = true;
                                cntLvhTrace.Enabled = true;
                                cntLvhExternalCommands.Enabled = true;
                                if (listViewHost1.SelectedItems.Count == 1)
                                {                                    
                                    btnOpenAlarmLog.Enabled = true;
                                    btnOpenPingLog.Enabled = true;
                                    btnOpenPingStatistics.Enabled = true;
                                    btnOpenAlarmLog1.Enabled = true;
                                    btnOpenPingLog1.Enabled = true;
                                    btnOpenPingStatistics1.Enabled = true;
                                    btnClearAlarmLog.Enabled = true;
                                    btnClearAllPingLog.Enabled = true;
                                    btnClearPingStatistics.Enabled = true;
                                    cntLvhAlarmLog.Enabled = true;
                                    cntLvhPingLog.Enabled = true;
                                    cntLvhPingStatistics.Enabled = true;
                                    cntLvhTrace.Enabled = true;
                                    cntLvhExternalCommands.Enabled = true;
                                }
                                else
                                {                                    
                                    btnOpenAlarmLog.Enabled = false;
                                    btnOpenPingLog.Enabled = false;
                                    btnOpenPingStatistics.Enabled = false;
                                    btnOpenAlarmLog1.Enabled = false;
                                    btnOpenPingLog1.Enabled = false;
                                    btnOpenPingStatistics1.Enabled = false;
                                    btnClearAlarmLog.Enabled = false;
                                    btnClearAllPingLog.Enabled = false;
                                    btnClearPingStatistics.Enabled = false;
                                    cntLvhAlarmLog.Enabled = false;
                                    cntLvhPingLog.Enabled = false;
                                    cntLvhPingStatistics.Enabled = false;
                                    cntLvhTrace.Enabled = false;
                                    cntLvhExternalCommands.Enabled = false;
                                }
                                cntLvhExport.Enabled = true;
                                listViewHost1.Focus();
                                listViewHost1.EnsureVisible(listViewHost1.SelectedItems[0].Index);
                            }
                        }
                        // The paste controls are disabled after a successful delete whatever the
                        // list holds.
                        btnPasteHost.Enabled = false;
                        cntLvhPasteHost.Enabled = false;
                    }
                }
            }
            // The cursor is reset outside the finally block, after the follow-up work is done.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Marks the selected hosts for a move: their ids are stored in CutCopyDeleteList with
        /// IsCopy false, and the paste controls are enabled.
        /// </summary>
        private void btnCutHost_Click(Object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            if (DS_Main.Tables[0] == null) return;
            if (listViewHost1.SelectedItems.Count > 0)
            {
                // The list is replaced rather than appended to, so only the latest cut or copy
                // selection is kept.
                CutCopyDeleteList.Clear();
                foreach (ListViewItem lvi in listViewHost1.SelectedItems)
                {
                    string id_host = lvi.SubItems[8].Text;
                    CutCopyDeleteList.Add(id_host);
                }
            }
            // IsCopy false marks the stored ids as cut, not copied.
            IsCopy = false;
            btnPasteHost.Enabled = true;
            cntLvhPasteHost.Enabled = true;
        }

        /// <summary>
        /// Selects and focuses every item in the host list and turns on the controls that need a
        /// selection. An empty list only switches the cursor.
        /// </summary>
        private void btnSelectAll_Click(Object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            Cursor = Cursors.WaitCursor;
            if (listViewHost1.Items.Count > 0)
            {
                for (int i = 0; i < listViewHost1.Items.Count; i++)
                {
                    listViewHost1.Items[i].Selected = true;
                    listViewHost1.Items[i].Focused = true;
                }
                btnDeleteHost.Enabled = true;
                btnEditHost.Enabled = true;
                btnSelectAll.Enabled = true;
                btnCutHost.Enabled = true;
                btnCopyHost.Enabled = true;
                cntLvhEditHost.Enabled = true;
                cntLvhDeleteHost.Enabled = true;
                cntLvhSelectAll.Enabled = true;
                cntLvhCutHost.Enabled = true;
                cntLvhCopyHost.Enabled = true;
                cntLvhChangeAlarmNotifications.Enabled = true;
                cntLvhChangePingOptions.Enabled = true;
                cntLvhChangeLogStatisticsOptions.Enabled = true;
                cntLvhTrace.Enabled = true;
                cntLvhExternalCommands.Enabled = true;
                // After selecting all items, the count is 1 only when the list has exactly one
                // host. Only then are the single-host log and statistics controls enabled.
                if (listViewHost1.SelectedItems.Count == 1)
                {                    
                    btnOpenAlarmLog.Enabled = true;
                    btnOpenPingLog.Enabled = true;
                    btnOpenPingStatistics.Enabled = true;
                    btnOpenAlarmLog1.Enabled = true;
                    btnOpenPingLog1.Enabled = true;
                    btnOpenPingStatistics1.Enabled = true;
                    btnClearAlarmLog.Enabled = true;
                    btnClearAllPingLog.Enabled = true;
                    btnClearPingStatistics.Enabled = true;
                    cntLvhAlarmLog.Enabled = true;
                    cntLvhPingLog.Enabled = true;
                    cntLvhPingStatistics.Enabled = true;
                    cntLvhTrace.Enabled = true;
                    cntLvhExternalCommands.Enabled = true;
                }
                else
                {                    
                    btnOpenAlarmLog.Enabled = false;
                    btnOpenPingLog.Enabled = false;
                    btnOpenPingStatistics.Enabled = false;
                    btnOpenAlarmLog1.Enabled = false;
                    btnOpenPingLog1.Enabled = false;
                    btnOpenPingStatistics1.Enabled = false;
                    btnClearAlarmLog.Enabled = false;
                    btnClearAllPingLog.Enabled = false;
                    btnClearPingStatistics.Enabled = false;
                    cntLvhAlarmLog.Enabled = false;
                    cntLvhPingLog.Enabled = false;
                    cntLvhPingStatistics.Enabled = false;
                    cntLvhTrace.Enabled = false;
                    cntLvhExternalCommands.Enabled = false;
                }
                cntLvhExport.Enabled = true;
                listViewHost1.Focus();
            }
            Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Works like cut, but sets IsCopy to true so the stored ids are marked as a copy.
        /// </summary>
        private void btnCopyHost_Click(Object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            if (DS_Main.Tables[0] == null) return;
            if (listViewHost1.SelectedItems.Count > 0)
            {
                CutCopyDeleteList.Clear();
                foreach (ListViewItem lvi in listViewHost1.SelectedItems)
                {
                    string id_host = lvi.SubItems[8].Text;
                    CutCopyDeleteList.Add(id_host);
                }
            }
            // IsCopy true is the only difference from the cut handler. The same shared list and
            // paste controls are used.
            IsCopy = true;
            btnPasteHost.Enabled = true;
            cntLvhPasteHost.Enabled = true;
        }
        #endregion
    }
}

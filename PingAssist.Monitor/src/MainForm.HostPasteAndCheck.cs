/*
 * Handles pasting cut or copied hosts into the group selected in treeView1, and saving a host's
 * enabled state when its check box in listViewHost1 changes; it also keeps toolbar and
 * context-menu items in step with the host selection. Both edit paths first warn and stop when
 * MonitorSettings_StatusCode is -2 or -3, or when the user is not logged in or lacks EditHost
 * rights. Each changes rows of DS_Main table 0 locally and sends them through
 * _client.Save_DS_Main, which returns an object array holding a data set, a SaveReturnStatus byte
 * and a number kept in DS_Main_Number. On success the returned data set replaces DS_Main and
 * _client.SendCommand broadcasts the changed host Ids. On failure the local changes are rejected,
 * or the server's data set is loaded in their place.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Timers;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Resources;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using ProgressODoom;
using ServerClient;

namespace PingAssist
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pastes the Ids held in CutCopyDeleteList into the group of the selected tree node. A cut
        /// (IsCopy false) moves the existing rows, and a copy adds new rows. After a successful
        /// save it reselects the pasted hosts in the list, and it always ends by refreshing button
        /// states.
        /// </summary>
        private void btnPasteHost_Click(object sender, EventArgs e)
        {
            // Any pending tooltip is stopped and cleared first, so it cannot reappear over the
            // warning boxes or the wait cursor.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            // The two status-code checks come before the login and rights checks, so a bad
            // settings state is reported even to a user who is logged in.
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!User.LoginStatus)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.EditHost)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // DS_Temp starts as an empty, non-null data set; the copy loop sets it to null to
            // signal an abort, which is tested after the loop.
            DataSet DS_Temp = new DataSet();
            Boolean flag;
            DataRow[] r = null;
            // Returns before flagBlockedDS_UpdateReusts is raised, so this early exit needs no
            // reset.
            if (DS_Main.Tables[0] == null)
            {
                return;
            }
            // Raised for the whole paste and lowered again both on the abort path and at the end
            // of the method.
            flagBlockedDS_UpdateReusts = true;
            // With nothing cut or copied, the paste work is skipped and only the button refresh at
            // the end runs.
            if (CutCopyDeleteList.Count > 0)
            {
                //List of paste hosts
                ArrayList IdPasteHost = new ArrayList();

                this.Cursor = Cursors.WaitCursor;
                // A cut moves the original rows: each row's GroupTopId is changed, and no row is
                // added or removed.
                if (IsCopy == false)
                {
                    string id = "";
                    // Builds a quoted, comma-separated Id list for the filter; for the Ids "5" and
                    // "7" the string becomes "'5', '7', ".
                    foreach (string _id in CutCopyDeleteList)
                    {
                        id += "'" + _id + "', ";
                    }
                    if (id.Length > 0)
                    {
                        r = DS_Main.Tables[0].Select("Id IN (" + id + ")");
                        // The target group is the selected tree node, whose Tag is a string array
                        // holding the group Id at index 0.
                        TreeNode tn = treeView1.SelectedNode;
                        string[] Ids = (string[])tn.Tag;
                        foreach (DataRow row in r)
                        {
                            // Moving a host into an unchecked group disables it. Moving it into a
                            // checked group leaves its Enabled value as it was.
                            if (tn.Checked == false)
                            {
                                row["Enabled"] = false;
                            }
                            row["GroupTopId"] = Convert.ToInt32(Ids[0]);
                        }
                    }
                }
                else
                {
                    // A copy adds one new row per source row. Each new row gets its own Id, goes
                    // into the target group, and takes its Enabled value from the group node's
                    // check state.
                    string id = "";
                    foreach (string _id in CutCopyDeleteList)
                    {
                        id += "'" + _id + "', ";
                    }
                    if (id.Length > 0)
                    {
                        r = DS_Main.Tables[0].Select("Id IN (" + id + ")");
                        TreeNode tn = treeView1.SelectedNode;
                        string[] Ids = (string[])tn.Tag;
                        DataRow row_NewHost;
                        String sId;
                        foreach (DataRow row in r)
                        {
                            row_NewHost = DS_Main.Tables[0].NewRow();
                            // NewRow fills in the fresh row's Id, so that value is saved here
                            // before ItemArray overwrites every column with the source row's
                            // values.
                            int idHost = Convert.ToInt32(row_NewHost["Id"]);

                            //Copy Content from the old host to the new host
                            row_NewHost.ItemArray = row.ItemArray;

                            //Restore Id
                            row_NewHost["Id"] = idHost;
                            // Only the first copy attempt sets GroupTopId; the retry below copies
                            // row_NewHost, which already carries the target group.
                            row_NewHost["GroupTopId"] = Convert.ToInt32(Ids[0]);
                            
                            // Unlike a cut, a copy sets Enabled both ways, so a copied host
                            // follows the target group's check state in full.
                            if (tn.Checked == false)
                            {
                                row_NewHost["Enabled"] = false;
                            }
                            else
                            {
                                row_NewHost["Enabled"] = true;
                            }
                            // If the add throws, the code treats it as an Id clash: it takes one
                            // more fresh row with a new Id and copies the prepared values into it.
                            try
                            {
                                DS_Main.Tables[0].Rows.Add(row_NewHost);
                            }
                            catch
                            {
                                try
                                {
                                    //Duplicate Id - Fix
                                    if (DS_Main != null)
                                    {
                                        DataRow row_NewHostNew = DS_Main.Tables[0].NewRow();
                                        int idHostNew = Convert.ToInt32(row_NewHostNew["Id"]);

                                        //Copy Content from the old host to the new host
                                        row_NewHostNew.ItemArray = row_NewHost.ItemArray;

                                        //Restore Id
                                        row_NewHostNew["Id"] = idHostNew;

                                        if (tn.Checked == false)
                                        {
                                            row_NewHostNew["Enabled"] = false;
                                        }
                                        else
                                        {
                                            row_NewHostNew["Enabled"] = true;
                                        }
                                        DS_Main.Tables[0].Rows.Add(row_NewHostNew);
                                    }
                                }
                                catch
                                {
                                    // A second failure cancels the whole paste. Every pending
                                    // change in table 0 is rejected, including copies already
                                    // added, and the loop is left.
                                    MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    DS_Main.Tables[0].RejectChanges();
                                    // Setting DS_Temp to null is the abort signal tested right
                                    // after the loop.
                                    DS_Temp = null;
                                    flag = false;
                                    break;
                                }
                            }
                            // Records the Id kept from the first NewRow call for this copy; after
                            // a successful save these Ids are replaced by ones read from the
                            // returned table.
                            sId = idHost.ToString();
                            //Add new Id to the IdPasteHost list
                            IdPasteHost.Add(sId);
                        }
                    }
                }

                // Only the copy loop's abort sets DS_Temp to null. In that case the wait cursor
                // and the update block are undone here, because the save and the final refresh are
                // skipped.
                if (DS_Temp == null)
                {
                    this.Cursor = Cursors.Default;
                    flagBlockedDS_UpdateReusts = false;
                    return;
                }
                // The flag starts false and is set true only by the success branch of the save, so
                // every other outcome skips the work in finally.
                flag = false;

                    try
                    {
                        // The array is read as follows: element 0 is a DataSet, element 1 a
                        // SaveReturnStatus byte, element 2 an int stored in DS_Main_Number.
                        object[] Result = new object[3];
                        if (IsCopy == false)
                        {
                            // For a cut, only the moved rows are sent, copied into an empty clone
                            // of table 0 and passed with a byte argument of 0; a copy sends all of
                            // DS_Main.
                            DataTable dt_Main = DS_Main.Tables[0].Clone();
                            foreach (DataRow r1 in r)
                            {
                                DataRow row1 = dt_Main.NewRow();
                                row1.ItemArray = r1.ItemArray;
                                dt_Main.Rows.Add(row1);
                            }
                            Result = _client.Save_DS_Main((byte)0, dt_Main);
                        }
                        else
                        {
                            Result = _client.Save_DS_Main(DS_Main);
                        }
                        // A null result is treated like an Error status: every change in DS_Main
                        // is rolled back and a general warning is shown.
                        if (Result == null)
                        {
                            DS_Main.RejectChanges();
                            MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)Result[1] == (byte)SaveReturnStatus.Error)
                        {
                            DS_Main.RejectChanges();
                            MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)Result[1] == (byte)SaveReturnStatus.HostDeleted)
                        {
                            //Optimistic Cuncurency
                            flag = false;
                            DS_Temp = (DataSet)Result[0];
                            if (DS_Temp != null)
                            {
                                DS_Main = DS_Temp;
                                DS_Main_Number = (int)Result[2];
                                ReloadAllLists();
                            }
                            MessageBox.Show(Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)Result[1] == (byte)SaveReturnStatus.Changed)
                        {
                            //Error from the DataBase
                            MessageBox.Show(Properties.Resources.MainForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            flag = false;
                            DS_Temp = (DataSet)Result[0];
                            if (DS_Temp != null)
                            {
                                DS_Main = DS_Temp;
                                DS_Main_Number = (int)Result[2];
                                ReloadAllLists();
                            }
                        }
                        else
                        {
                            // Success: the returned data set is only put in place in finally,
                            // together with the list reload and reselection.
                            flag = true;
                            DS_Temp = (DataSet)Result[0];
                            DS_Main_Number = (int)Result[2];
                        }                        
                    }
                    catch (Exception)
                    {
                        flag = false; 
                        MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        DS_Main.Tables[0].RejectChanges();
                        
                    }
                    finally
                    {
                        // Runs on every outcome, but the reload, reselection and broadcast happen
                        // only after a successful save. The cursor is reset either way.
                        if (flag)
                        {
                            DS_Main = DS_Temp;
                            // The list is rebuilt from the new DS_Main and the old selection is
                            // cleared, so only the pasted hosts end up selected.
                            Load_ListViewHost1();
                            if (listViewHost1.SelectedItems.Count > 0)
                            {
                                foreach (ListViewItem _lvi in listViewHost1.SelectedItems)
                                {
                                    _lvi.Selected = false;
                                }
                            }

                            if (IsCopy == false)
                            {
                                IdHostForCmd.Clear();
                                // Subitem 8 of each list item holds the host Id. Every item whose
                                // Id was cut is selected and added to IdHostForCmd for the move
                                // broadcast.
                                foreach (ListViewItem _lvi in listViewHost1.Items)
                                {
                                    foreach (string s in CutCopyDeleteList)
                                    {
                                        if (_lvi.SubItems[8].Text == s)
                                        {
                                            IdHostForCmd.Add(System.Convert.ToInt32(s));
                                            _lvi.Selected = true;
                                            _lvi.Focused = true;
                                            break;
                                        }
                                    }
                                }
                                this.listViewHost1.Focus();
                                // Scrolls to the last selected item; this indexes SelectedItems,
                                // so at least one moved host must have been matched above.
                                this.listViewHost1.EnsureVisible(this.listViewHost1.SelectedItems[this.listViewHost1.SelectedItems.Count - 1].Index);

                                // Other workstations are told who made the change as "machine name
                                // (user text)".
                                String UserInfoSend = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                                try
                                {
                                    _client.SendCommand(ServerClient.Command.MoveHost, IdHostForCmd, UserInfoSend, DS_Main_Number);
                                }
                                catch { }
                                
                                //Clear ArrayList CutCopyDeleteList after Paste Host
                                CutCopyDeleteList.Clear();
                                btnPasteHost.Enabled = false;
                                cntLvhPasteHost.Enabled = false;
                            }
                            else
                            {
                                IdHostForCmd.Clear();
                                // The new Ids are read back from the saved table rather than taken
                                // from IdPasteHost.
                                int Count = IdPasteHost.Count;
                                IdPasteHost.Clear();
                                for (int i = 1; i <= Count; i++)
                                {
                                    // Reads the new rows from the end of the table, which requires
                                    // the saved copies to be its last rows. With 3 copies in a
                                    // 40-row table, i = 1..3 reads Rows[39], Rows[38] and
                                    // Rows[37].
                                    DataRow NewRow = DS_Main.Tables[0].Rows[DS_Main.Tables[0].Rows.Count - i];
                                    IdHostForCmd.Add(System.Convert.ToInt32(NewRow["Id"]));
                                    IdPasteHost.Add(NewRow["Id"].ToString());
                                }

                                String UserInfoSend = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                                try
                                {
                                    // As with a cut, a failed AddHost broadcast is ignored once
                                    // the save has succeeded.
                                    _client.SendCommand(ServerClient.Command.AddHost, IdHostForCmd, UserInfoSend, DS_Main_Number);
                                }
                                catch { } 
                                
                                // Emptied once the AddHost command has been sent, so later
                                // commands start from an empty list.
                                IdHostForCmd.Clear();

                                // Selects every list item whose Id is one of the newly read copy
                                // Ids, so the pasted copies are highlighted after the reload.
                                foreach (ListViewItem _lvi in listViewHost1.Items)
                                {
                                    foreach (string s in IdPasteHost)
                                    {
                                        if (s == _lvi.SubItems[8].Text)
                                        {
                                            _lvi.Selected = true;
                                            _lvi.Focused = true;
                                            break;
                                        }
                                    }
                                }
                                this.listViewHost1.Focus();
                                // As for a cut, this needs at least one copy to have been selected
                                // in the loop above.
                                this.listViewHost1.EnsureVisible(this.listViewHost1.SelectedItems[this.listViewHost1.SelectedItems.Count - 1].Index);
                            }
                            // Emptied on both paths after a successful save.
                            IdPasteHost.Clear();
                        }
                        this.Cursor = Cursors.Default;
                    }
                
            }
            
            // Enables the host actions when something is selected. Nothing is disabled here when
            // the selection is empty.
            if (listViewHost1.SelectedItems.Count > 0)
            {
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
                // Opening and clearing logs and statistics work on one host, so those controls are
                // enabled only when exactly one item is selected.
                if (listViewHost1.SelectedItems.Count == 1)
                    {
                        this.btnOpenAlarmLog.Enabled = true;
                        this.btnOpenPingLog.Enabled = true;
                        this.btnOpenPingStatistics.Enabled = true;

                        this.btnOpenAlarmLog1.Enabled = true;
                        this.btnOpenPingLog1.Enabled = true;
                        this.btnOpenPingStatistics1.Enabled = true;
                        
                        this.btnClearAlarmLog.Enabled = true;
                        this.btnClearAllPingLog.Enabled = true;
                        this.btnClearPingStatistics.Enabled = true;
                        
                        cntLvhAlarmLog.Enabled = true;
                        cntLvhPingLog.Enabled = true;
                        cntLvhPingStatistics.Enabled = true;
                        cntLvhTrace.Enabled = true;
                        cntLvhExternalCommands.Enabled = true;
                    }
                    else
                    {
                        this.btnOpenAlarmLog.Enabled = false;
                        this.btnOpenPingLog.Enabled = false;
                        this.btnOpenPingStatistics.Enabled = false;

                        this.btnOpenAlarmLog1.Enabled = false;
                        this.btnOpenPingLog1.Enabled = false;
                        this.btnOpenPingStatistics1.Enabled = false;

                        this.btnClearAlarmLog.Enabled = false;
                        this.btnClearAllPingLog.Enabled = false;
                        this.btnClearPingStatistics.Enabled = false;

                        cntLvhAlarmLog.Enabled = false;
                        cntLvhPingLog.Enabled = false;
                        cntLvhPingStatistics.Enabled = false;
                        cntLvhTrace.Enabled = false;
                        cntLvhExternalCommands.Enabled = false;
                    }

                cntLvhExport.Enabled = true;
            }
            // Lowered on every path that reaches the end of the method, including an empty paste
            // list.
            flagBlockedDS_UpdateReusts = false;
        }

        /// <summary>
        /// Keeps the toolbar buttons and list context menu in step with the host selection after
        /// each click. With no selection, every host action, log control and Export is disabled.
        /// </summary>
        private void listViewHost1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (listViewHost1.SelectedItems.Count > 0)
            {
                // Toolbar buttons are only set when not already enabled; context-menu items are
                // set every time.
                if (btnDeleteHost.Enabled != true)
                {
                    btnDeleteHost.Enabled = true;
                }
                if (btnEditHost.Enabled != true)
                {
                    btnEditHost.Enabled = true;
                }
                if (btnSelectAll.Enabled != true)
                {
                    btnSelectAll.Enabled = true;
                }
                if (btnCutHost.Enabled != true)
                {
                    btnCutHost.Enabled = true;
                }
                if (btnCopyHost.Enabled != true)
                {
                    btnCopyHost.Enabled = true;
                }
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
                // Log and statistics controls need exactly one selected host; with two or more
                // they are disabled.
                if (listViewHost1.SelectedItems.Count == 1)
                {
                    if (this.btnOpenAlarmLog.Enabled != true)
                    {
                        this.btnOpenAlarmLog.Enabled = true;
                    }
                    if (this.btnOpenPingLog.Enabled != true)
                    {
                        this.btnOpenPingLog.Enabled = true;
                    }
                    if (this.btnOpenPingStatistics.Enabled != true)
                    {
                        this.btnOpenPingStatistics.Enabled = true;
                    }

                    if (this.btnOpenAlarmLog1.Enabled != true)
                    {
                        this.btnOpenAlarmLog1.Enabled = true;
                    }
                    if (this.btnOpenPingLog1.Enabled != true)
                    {
                        this.btnOpenPingLog1.Enabled = true;
                    }
                    if (this.btnOpenPingStatistics1.Enabled != true)
                    {
                        this.btnOpenPingStatistics1.Enabled = true;
                    }
                    
                    if (this.btnClearAlarmLog.Enabled != true)
                    {
                        this.btnClearAlarmLog.Enabled = true;
                    }
                    if (this.btnClearAllPingLog.Enabled != true)
                    {
                        this.btnClearAllPingLog.Enabled = true;
                    }
                    if (this.btnClearPingStatistics.Enabled != true)
                    {
                        this.btnClearPingStatistics.Enabled = true;
                    }

                    cntLvhAlarmLog.Enabled = true;
                    cntLvhPingLog.Enabled = true;
                    cntLvhPingStatistics.Enabled = true;
                    cntLvhTrace.Enabled = true;
                    cntLvhExternalCommands.Enabled = true;
                }
                else
                {
                    this.btnOpenAlarmLog.Enabled = false;
                    this.btnOpenPingLog.Enabled = false;
                    this.btnOpenPingStatistics.Enabled = false;

                    this.btnOpenAlarmLog1.Enabled = false;
                    this.btnOpenPingLog1.Enabled = false;
                    this.btnOpenPingStatistics1.Enabled = false;

                    this.btnClearAlarmLog.Enabled = false;
                    this.btnClearAllPingLog.Enabled = false;
                    this.btnClearPingStatistics.Enabled = false;

                    cntLvhAlarmLog.Enabled = false;
                    cntLvhPingLog.Enabled = false;
                    cntLvhPingStatistics.Enabled = false;
                    cntLvhTrace.Enabled = false;
                    cntLvhExternalCommands.Enabled = false;
                }
                cntLvhExport.Enabled = true;
            }
            else
            {
                btnDeleteHost.Enabled = false;
                btnEditHost.Enabled = false;
                btnSelectAll.Enabled = false;
                btnCutHost.Enabled = false;
                btnCopyHost.Enabled = false;
                cntLvhEditHost.Enabled = false;
                cntLvhDeleteHost.Enabled = false;
                cntLvhSelectAll.Enabled = false;
                cntLvhCutHost.Enabled = false;
                cntLvhCopyHost.Enabled = false;
                cntLvhChangeAlarmNotifications.Enabled = false;
                cntLvhChangePingOptions.Enabled = false;
                cntLvhChangeLogStatisticsOptions.Enabled = false;
                this.btnOpenAlarmLog.Enabled = false;
                this.btnOpenPingLog.Enabled = false;
                this.btnOpenPingStatistics.Enabled = false;
                this.btnOpenAlarmLog1.Enabled = false;
                this.btnOpenPingLog1.Enabled = false;
                this.btnOpenPingStatistics1.Enabled = false;
                this.btnClearAlarmLog.Enabled = false;
                this.btnClearAllPingLog.Enabled = false;
                this.btnClearPingStatistics.Enabled = false;
                cntLvhAlarmLog.Enabled = false;
                cntLvhPingLog.Enabled = false;
                cntLvhPingStatistics.Enabled = false;
                cntLvhTrace.Enabled = false;
                cntLvhExternalCommands.Enabled = false;
                cntLvhExport.Enabled = false;
            }
        }

        /// <summary>
        /// No work is done before a check state changes; all handling happens in
        /// listViewHost1_ItemChecked after the change.
        /// </summary>
        private void listViewHost1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
                       
        }

        /// <summary>
        /// Saves a changed host check box as that host's Enabled value. Selected items are saved
        /// together with the item that raised the event, and the check is reverted if it is denied
        /// or the save fails.
        /// </summary>
        private void listViewHost1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Changing e.Item.Checked in code raises this event again. The flag is raised around
            // each such change so the nested call does nothing.
            if (!flagDisableItemCheckedlistViewHost1)
            {
                if (MonitorSettings_StatusCode == -2)
                {
                    flagDisableItemCheckedlistViewHost1 = true;
                    // A denied change is undone by flipping the check back inside the guard, then
                    // a warning is shown.
                    e.Item.Checked = !e.Item.Checked;
                    flagDisableItemCheckedlistViewHost1 = false;
                    MessageBox.Show(Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MonitorSettings_StatusCode == -3)
                {
                    flagDisableItemCheckedlistViewHost1 = true;
                    e.Item.Checked = !e.Item.Checked;
                    flagDisableItemCheckedlistViewHost1 = false;
                    MessageBox.Show(Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!User.LoginStatus)
                {
                    flagDisableItemCheckedlistViewHost1 = true;
                    e.Item.Checked = !e.Item.Checked;
                    flagDisableItemCheckedlistViewHost1 = false;
                    MessageBox.Show(Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!User.EditHost)
                {
                    flagDisableItemCheckedlistViewHost1 = true;
                    e.Item.Checked = !e.Item.Checked;
                    flagDisableItemCheckedlistViewHost1 = false;
                    MessageBox.Show(Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //Update Value for Enabled and Disabled in root in Dataset DS_Main and treeView1
                try
                {
                    // Checking a host inside an unchecked group checks the group node as well, and
                    // sets Enabled on the matching group row in table 1.
                    if (e.Item.Checked == true)
                    {
                        // Raised for the duration of the tree change and lowered after the try,
                        // whether or not it threw.
                        flagDisableItemCheckedTreeView1 = true;
                        //Take Id for group
                        TreeNode tn = treeView1.SelectedNode;
                        string[] Ids = (string[])tn.Tag;

                        if (tn != null)
                        {
                            if (tn.Checked == false)
                            {
                                tn.Checked = true;
                                foreach (DataRow row in DS_Main.Tables[1].Rows)
                                {
                                    // Group rows are matched by comparing their Id as text with
                                    // the tree node's first tag element; only the first match is
                                    // changed.
                                    if (row["Id"].ToString() == Ids[0])
                                    {
                                        row["Enabled"] = true;
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // Lowered outside the try, so an exception above cannot leave it raised.
                flagDisableItemCheckedTreeView1 = false;
                
                DataSet DS_Temp = new DataSet();
                Boolean flag = false;
                // DS_Temp and flag serve as in the paste handler: flag turns true only on a
                // successful save, and DS_Temp then holds the returned data set.
                if (DS_Main.Tables[0] != null)
                {
                    // Both Id lists are refilled from scratch for this save.
                    UpdateResultsIdList.Clear();
                    IdHostForCmd.Clear();
                    string _Id = "";
                                        
                    // The item that raised the event is saved with every selected item, each with
                    // its own current check state. Subitem 8 holds the host Id.
                    ArrayList items = new ArrayList(listViewHost1.SelectedItems);
                    // An item that is ticked without being selected is still saved. For example,
                    // ticking an unselected item while two others are selected saves three hosts.
                    if (!e.Item.Selected) items.Add(e.Item);
                    foreach (ListViewItem _lvi in items)
                    {
                        IdHostForCmd.Add(System.Convert.ToInt32(_lvi.SubItems[8].Text));
                        UpdateResultsIdList.Add(_lvi.SubItems[8].Text);
                        _Id = _lvi.SubItems[8].Text;
                        // The filter holds a single unquoted Id, so each pass matches the rows of
                        // that one host.
                        DataRow[] Rows = DS_Main.Tables[0].Select("Id IN (" + _Id + ")");
                        if (Rows.Length > 0)
                        {
                            foreach (DataRow r in Rows)
                            {
                                // Each row takes its own item's current check state, so selected
                                // items are saved as they are shown rather than all set to the new
                                // value.
                                r["Enabled"] = _lvi.Checked;
                            }
                        }
                    }
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;                             

                        // The whole DS_Main is sent, including any group row changed in table 1
                        // above.
                        object[] Result = _client.Save_DS_Main(DS_Main);
                        
                        // A null result or an Error status rolls back every change in DS_Main and
                        // flips the triggering item back under the re-entry guard.
                        if (Result == null)
                        {
                            DS_Main.RejectChanges();
                            flagDisableItemCheckedlistViewHost1 = true;
                            if (e.Item.Checked)
                            {
                                e.Item.Checked = false;
                            }
                            else
                            {
                                e.Item.Checked = true;
                            }
                            flagDisableItemCheckedlistViewHost1 = false;
                            MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)Result[1] == (byte)SaveReturnStatus.Error)
                        {
                            DS_Main.RejectChanges();
                            flagDisableItemCheckedlistViewHost1 = true;
                            if (e.Item.Checked)
                            {
                                e.Item.Checked = false;
                            }
                            else
                            {
                                e.Item.Checked = true;
                            }
                            flagDisableItemCheckedlistViewHost1 = false;
                            MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)Result[1] == (byte)SaveReturnStatus.HostDeleted)
                        {
                            //Concurrency error
                            flag = false;
                            DS_Temp = (DataSet)Result[0];
                            if (DS_Temp != null)
                            {
                                DS_Main = DS_Temp;
                                DS_Main_Number = (int)Result[2];
                                ReloadAllLists();
                            }
                            MessageBox.Show(Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)Result[1] == (byte)SaveReturnStatus.Changed)
                        {
                            //Error from the DataBase
                            MessageBox.Show(Properties.Resources.MainForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            flag = false;
                            DS_Temp = (DataSet)Result[0];
                            if (DS_Temp != null)
                            {
                                DS_Main = DS_Temp;
                                DS_Main_Number = (int)Result[2];
                                ReloadAllLists();
                            }
                        }
                        else
                        {
                            // Success: the returned data set is put in place in finally, after the
                            // CheckHost broadcast.
                            flag = true;
                            DS_Temp = (DataSet)Result[0];
                            DS_Main_Number = (int)Result[2];
                        }
                                                
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + er.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        flag=false;
                        DS_Main.Tables[0].RejectChanges();
                        flagDisableItemCheckedlistViewHost1 = true;
                        if (e.Item.Checked)
                        {
                            e.Item.Checked = false;
                        }
                        else
                        {
                            e.Item.Checked = true;
                        }
                        flagDisableItemCheckedlistViewHost1 = false;
                    }
                    finally
                    {
                        // After a successful save, other workstations are told which hosts
                        // changed, and results are refreshed from the new data set.
                        if (flag)
                        {
                            //Send a command to the other workstations for update
                            String UserInfoSend = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                            try
                            {
                                // A failed broadcast is ignored because the save has already
                                // succeeded.
                                _client.SendCommand(ServerClient.Command.CheckHost, IdHostForCmd, UserInfoSend, DS_Main_Number);
                            }
                            catch { } 
                            
                            IdHostForCmd.Clear();
                            DS_Main = DS_Temp;
                            // UpdateResultsIdList still holds the saved Ids when UpdateResults
                            // runs and is emptied only afterwards.
                            UpdateResults();
                            UpdateResultsIdList.Clear();
                            Update_GroupResults(null);
                        }
                        this.Cursor = Cursors.Default;
                    }
                }
                // Enables host actions for the current selection. Unlike the click handler there
                // is no branch for an empty selection, and the Select All controls are not
                // touched.
                if (listViewHost1.SelectedItems.Count > 0)
                {
                    btnEditHost.Enabled = true;
                    btnDeleteHost.Enabled = true;
                    btnCopyHost.Enabled = true;
                    btnCutHost.Enabled = true;
                    cntLvhEditHost.Enabled = true;
                    cntLvhDeleteHost.Enabled = true;
                    cntLvhCutHost.Enabled = true;
                    cntLvhCopyHost.Enabled = true;
                    cntLvhChangeAlarmNotifications.Enabled = true;
                    cntLvhChangePingOptions.Enabled = true;
                    cntLvhChangeLogStatisticsOptions.Enabled = true;
                    cntLvhTrace.Enabled = true;
                    cntLvhExternalCommands.Enabled = true;
                    // As elsewhere, log and statistics controls are enabled only for a single
                    // selected host.
                    if (listViewHost1.SelectedItems.Count == 1)
                    {
                        this.btnOpenAlarmLog.Enabled = true;
                        this.btnOpenPingLog.Enabled = true;
                        this.btnOpenPingStatistics.Enabled = true;

                        this.btnOpenAlarmLog1.Enabled = true;
                        this.btnOpenPingLog1.Enabled = true;
                        this.btnOpenPingStatistics1.Enabled = true;

                        this.btnClearAlarmLog.Enabled = true;
                        this.btnClearAllPingLog.Enabled = true;
                        this.btnClearPingStatistics.Enabled = true;

                        cntLvhAlarmLog.Enabled = true;
                        cntLvhPingLog.Enabled = true;
                        cntLvhPingStatistics.Enabled = true;
                        cntLvhTrace.Enabled = true;
                        cntLvhExternalCommands.Enabled = true;
                    }
                    else
                    {
                        this.btnOpenAlarmLog.Enabled = false;
                        this.btnOpenPingLog.Enabled = false;
                        this.btnOpenPingStatistics.Enabled = false;

                        this.btnOpenAlarmLog1.Enabled = false;
                        this.btnOpenPingLog1.Enabled = false;
                        this.btnOpenPingStatistics1.Enabled = false;

                        this.btnClearAlarmLog.Enabled = false;
                        this.btnClearAllPingLog.Enabled = false;
                        this.btnClearPingStatistics.Enabled = false;

                        cntLvhAlarmLog.Enabled = false;
                        cntLvhPingLog.Enabled = false;
                        cntLvhPingStatistics.Enabled = false;
                        cntLvhTrace.Enabled = false;
                        cntLvhExternalCommands.Enabled = false;
                    }
                    cntLvhExport.Enabled = true;
                }
            }
        }
    }
}

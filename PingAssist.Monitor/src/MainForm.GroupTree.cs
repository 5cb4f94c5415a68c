/*
 * Keeps the main form's group tree and host list in step with the shared DS_Main data set, whose
 * second table holds groups linked to their parent through TopId. A column click picks a sort mode
 * and rebuilds the host list. A drag from the host list is wrapped so that the selection and the
 * tree node survive the drop. Load_TreeView1 rebuilds the tree from the first root row downward
 * through recursive table scans. Adding or editing a group runs guard checks, opens a settings
 * dialog and saves to the server. It then patches the tree in place or reloads everything,
 * depending on the status byte the server returns.
 */
using System;
using System.Net;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using ServerClient;

namespace PingAssist
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Event Handlers
        /// <summary>
        /// Clicking column 0 flips SortTypeColumn1 between 1 and 2, and clicking column 1 flips it
        /// between 3 and 4. The clicked header shows image 1 or 2 and the other header shows 0. For
        /// example, starting from 3, a click on column 0 gives 1, a second click gives 2 and a
        /// third gives 1 again. Clicks on other columns change nothing here.
        /// </summary>
        private void listViewHost1_ColumnClick(object j, System.Windows.Forms.ColumnClickEventArgs t)
        {
            if (t.Column == 0)
            {
                // Any state other than 1, including the column-1 states 3 and 4, starts column 0
                // at 1, so switching columns always begins with the first direction.
                if (this.SortTypeColumn1 != 1)
                {
                    this.SortTypeColumn1 = 1;
                    this.listViewHost1.Columns[0].ImageIndex = 1;
                    this.listViewHost1.Columns[1].ImageIndex = 0;
                }
                else
                {
                    this.SortTypeColumn1 = 2;
                    this.listViewHost1.Columns[0].ImageIndex = 2;
                    this.listViewHost1.Columns[1].ImageIndex = 0;
                }
            }
            else if (t.Column == 1)
            {
                if (this.SortTypeColumn1 != 3)
                {
                    this.SortTypeColumn1 = 3;
                    this.listViewHost1.Columns[1].ImageIndex = 1;
                    this.listViewHost1.Columns[0].ImageIndex = 0;
                }
                else
                {
                    this.SortTypeColumn1 = 4;
                    this.listViewHost1.Columns[1].ImageIndex = 2;
                    this.listViewHost1.Columns[0].ImageIndex = 0;
                }
            }

            // Only a click on column 0 or 1, the ones that changed the sort mode, reloads the
            // list.
            if ((t.Column == 0) || (t.Column == 1))
            {
                // Subitem 8 holds the host id. It is collected before the reload because
                // Load_ListViewHost1 rebuilds the items, and the old selection goes with them.
                List<string> HostIdListSelected = new List<string>();
                // get all selected host
                if (this.listViewHost1.SelectedItems.Count > 0)
                {
                    foreach (ListViewItem li in this.listViewHost1.SelectedItems)
                    {
                        HostIdListSelected.Add(li.SubItems[8].Text);
                    }
                }

                // The wait cursor covers both the reload and the reselection loop below.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                this.Load_ListViewHost1();

                if (HostIdListSelected.Count > 0)
                {
                    // Each remembered id is matched against the rebuilt items, stopping at the
                    // first match, and ids no longer present are skipped. With k selected hosts
                    // and n items this costs up to k*n comparisons.
                    foreach (string sHostId in HostIdListSelected)
                    {
                        foreach (ListViewItem li in this.listViewHost1.Items)
                        {
                            if (li.SubItems[8].Text == sHostId)
                            {
                                li.Selected = true;
                                li.Focused = true;
                                break;
                            }
                        }
                    }
                }

                // Scrolls so that the first reselected item is in view in the new order.
                if (this.listViewHost1.SelectedItems.Count > 0)
                {
                    this.listViewHost1.EnsureVisible(this.listViewHost1.SelectedItems[0].Index);
                }

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Saves the ids of the dragged hosts and the current tree node before the drag, so both
        /// can be put back once the drop has been handled.
        /// </summary>
        private void listViewHost1_ItemDrag(object j, System.Windows.Forms.ItemDragEventArgs t)
        {
            List<string> IdList = new List<string>();

            //remember selected 
            foreach (ListViewItem li1 in this.listViewHost1.SelectedItems)
            {
                IdList.Add(li1.SubItems[8].Text);
            }

            //remember selectednode 
            this.selectedNodeFofDragDrop = this.treeView1.SelectedNode;

            // DoDragDrop blocks until the drop completes or is cancelled, so everything below runs
            // after the drop target has handled the data. The list control itself is the payload.
            this.listViewHost1.DoDragDrop(this.listViewHost1, DragDropEffects.All);

            // restore selection
            foreach (string s in IdList)
            {
                // Unlike the column-click restore, this loop has no break, so every item carrying
                // a remembered id is reselected.
                if (this.listViewHost1.Items.Count > 0)
                {
                    foreach (ListViewItem li1 in this.listViewHost1.Items)
                    {
                        if (li1.SubItems[8].Text == s)
                        {
                            li1.Selected = true;
                            li1.Focused = true;
                        }
                    }
                }
            }

            // Putting the remembered tree node back after the drop keeps the view on the group the
            // hosts were dragged from.
            if (this.selectedNodeFofDragDrop != this.treeView1.SelectedNode)
            {
                this.treeView1.SelectedNode = this.selectedNodeFofDragDrop;
            }

            // Button and menu states are set again because the restored selection may differ from
            // the one before the drag. With no selected items nothing here is changed.
            if (this.listViewHost1.SelectedItems.Count > 0)
            {
                this.btnEditHost.Enabled = true;
                this.btnDeleteHost.Enabled = true;
                this.btnCopyHost.Enabled = true;
                this.btnCutHost.Enabled = true;

                this.cntLvhEditHost.Enabled = true;
                this.cntLvhDeleteHost.Enabled = true;
                this.cntLvhCutHost.Enabled = true;
                this.cntLvhCopyHost.Enabled = true;
                this.cntLvhChangeAlarmNotifications.Enabled = true;
                this.cntLvhChangePingOptions.Enabled = true;
                this.cntLvhChangeLogStatisticsOptions.Enabled = true;
                this.cntLvhTrace.Enabled = true;
                this.cntLvhExternalCommands.Enabled = true;

                // The per-host log, statistics, trace and external-command actions are enabled
                // only when exactly one item is selected. With two or more they are disabled,
                // which overrides the trace and external-command settings made just above.
                if (this.listViewHost1.SelectedItems.Count == 1)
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

                    this.cntLvhAlarmLog.Enabled = true;
                    this.cntLvhPingLog.Enabled = true;
                    this.cntLvhPingStatistics.Enabled = true;
                    this.cntLvhTrace.Enabled = true;
                    this.cntLvhExternalCommands.Enabled = true;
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

                    this.cntLvhAlarmLog.Enabled = false;
                    this.cntLvhPingLog.Enabled = false;
                    this.cntLvhPingStatistics.Enabled = false;
                    this.cntLvhTrace.Enabled = false;
                    this.cntLvhExternalCommands.Enabled = false;
                }

                // Export stays enabled for any non-empty selection.
                this.cntLvhExport.Enabled = true;
            }
            this.listViewHost1.Focus();
        }
        #endregion

        #region Load TreeView1
        /// Loads all groups in TreeView1
        public void Load_TreeView1()
        {
            // The flag is raised before any node is added or checked. It is lowered only after the
            // build and the button updates have finished.
            this.flagDisableItemCheckedTreeView1 = true;

            this.treeView1.Nodes.Clear();

            this.treeView1.BeginUpdate();

            try
            {
                String[] NodeTag;
                TreeNode tn0;
                // Only the first row with TopId -1 becomes the root, because the break ignores any
                // further ones. Its tag is a three-string array of Id, Name and "0", the same
                // layout given to every child node.
                foreach (DataRow dr in DS_Main.Tables[1].Rows)
                {
                    if (Convert.ToInt32(dr["TopId"]) == -1)
                    {
                        NodeTag = new string[3];
                        NodeTag[0] = dr["Id"].ToString();
                        NodeTag[1] = dr["Name"].ToString();
                        NodeTag[2] = "0";
                        tn0 = this.treeView1.Nodes.Add(dr["Name"].ToString());
                        tn0.Tag = NodeTag;
                        // A value of 1 checks the node and any other number leaves it unchecked. A
                        // null or non-numeric value throws and ends in the error message below.
                        if (Convert.ToInt32(dr["Enabled"].ToString()) == 1)
                        {
                            tn0.Checked = true;
                        }
                        getChildrenNodesToAdd(tn0);
                        break;
                    }
                }
                
                // Sort orders sibling nodes by their text, so tree order follows group names
                // rather than row order.
                this.treeView1.Sort();

                this.treeView1.EndUpdate();

                // Nodes[0] is the root added above; if no row had TopId -1, this indexing throws
                // and the catch reports it. The collapse and expand buttons are enabled only when
                // the root has subgroups.
                if (this.treeView1.Nodes[0].Nodes.Count > 0)
                {
                    this.btnCollapseGroup.Enabled = true;
                    this.btnExpandGroup.Enabled = true;
                }
                else
                {
                    this.btnCollapseGroup.Enabled = false;
                    this.btnExpandGroup.Enabled = false;
                }

                this.flagDisableItemCheckedTreeView1 = false;
            }
            catch
            {
                // The tree was cleared before the build, so after a failure it holds only the
                // nodes added up to that point.
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox9, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
		
		// Adds child nodes to treeView1
        private void getChildrenNodesToAdd(TreeNode tn)
        {
            // Builds the subtree under tn by scanning every group row for a TopId whose text
            // equals tn's Id tag, adding each match as a child and recursing into it. For example,
            // a root with Id 1 receives every row whose TopId is "1", and each of those is then
            // searched for its own children. Each call scans the whole table, so n groups cost
            // about n squared row visits. Because the match compares strings, Id and TopId must
            // format the same way.
            TreeNode subTN = null;
            if (tn == null)
            {
                return;
            }
            string[] NodeTag = tn.Tag as string[];

            String[] NodeTag1;

            foreach (DataRow dr in DS_Main.Tables[1].Rows)
            {
                if (dr["TopId"].ToString() == NodeTag[0])
                {
                    NodeTag1 = new string[3];
                    NodeTag1[0] = dr["Id"].ToString();
                    NodeTag1[1] = dr["Name"].ToString();
                    NodeTag1[2] = "0";
                    subTN = tn.Nodes.Add(dr["Name"].ToString());
                    subTN.Tag = NodeTag1;
                    if (Convert.ToInt32(dr["Enabled"].ToString()) == 1)
                    {
                        subTN.Checked = true;
                    }
                    getChildrenNodesToAdd(subTN);
                }
            }
        }
        #endregion

        #region Add new group
        private void btnAddGroup_Click(object j, System.EventArgs t)
        {
            // Any pending tooltip is stopped and cleared before the checks and the modal dialog.
            this.timerToolTip.Stop();
            SetToolTipParameters(null);

            // Status codes -2 and -3, a user who is not logged in, or a user without the EditHost
            // right each show a warning and stop before any dialog opens.
            if (this.MonitorSettings_StatusCode == -2)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (this.MonitorSettings_StatusCode == -3)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.LoginStatus)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.EditHost)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DataSet sendDataSet = new DataSet();
            // The flag starts true so that only a failure in placing the new row can cancel before
            // the save. After that it is reset, and only a success status sets it true again.
            bool DS_Main_can_be_cleared = true;

            // sum receives the server reply: index 0 is a DataSet, index 1 a status byte and index
            // 2 the new data set number.
            Object[] sum = new Object[3];

            // The new row takes the group table's schema but is not yet in the table. The dialog
            // opens in add mode (false) with this row.
            DataRow dRow = DS_Main.Tables[1].NewRow();

            var GroupSettingsForm = new GroupSettingsForm(false, dRow, this._client, this.MonitorSettings_ServiceAddress, this.MonitorSizes_GroupFormDetailed);
            if (GroupSettingsForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // locker serializes this read-modify-save of DS_Main and the tree patch with any
                // other code that takes the same lock.
                lock (locker)
                {
                    dRow = GroupSettingsForm.GetRow;

                    // The new group becomes a child of the tree node selected when the dialog
                    // closed: that node's Id tag becomes TopId, and the group starts enabled with
                    // SortIndex 1.
                    String[] NodeTag = this.treeView1.SelectedNode.Tag as string[];
                    dRow["TopId"] = Convert.ToInt32(NodeTag[0]);
                    dRow["Enabled"] = 1;
                    dRow["SortIndex"] = 1;

                    try
                    {
                        DS_Main.Tables[1].Rows.Add(dRow);
                    }
                    catch
                    {
                        // If Rows.Add throws, this block repeats the field assignments on the
                        // dialog's row without adding it. The add is abandoned only if these
                        // assignments throw as well: the user is warned, Tables[0] changes are
                        // rejected and the flag is cleared.
                        try
                        {
                            DataRow drr;
                            drr = DS_Main.Tables[1].NewRow();
                            drr = GroupSettingsForm.GetRow;
                            drr["TopId"] = Convert.ToInt32(NodeTag[0]);
                            drr["Enabled"] = 1;
                            drr["SortIndex"] = 1;
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            DS_Main.Tables[0].RejectChanges();
                            DS_Main_can_be_cleared = false;
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                        }
                    }

                    // Returning here leaves both the lock and the handler immediately.
                    if (!DS_Main_can_be_cleared)
                        return;

                    DS_Main_can_be_cleared = false;

                    try
                    {
                        // GetChanges returns only added, modified or deleted rows, or null when
                        // there are none. With null nothing is sent and the flag stays false.
                        sendDataSet = DS_Main.GetChanges();
                        if (sendDataSet != null)
                        {
                            sum = this._client.Save_DS_Main(sendDataSet);
                            // No reply or status 10 rolls back every pending change in DS_Main.
                            // Statuses 3 and 2 both adopt the server's data set when one is
                            // returned and reload all lists; they differ in the warning text and
                            // in whether it appears before or after the reload. Any other status
                            // counts as success.
                            if ((sum == null) || ((byte)sum[1] == 10))
                            {
                                DS_Main.RejectChanges();
                                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if ((byte)sum[1] == 3)
                            {
                                DS_Main_can_be_cleared = false;
                                sendDataSet = (DataSet)sum[0];
                                if (sendDataSet != null)
                                {
                                    DS_Main = sendDataSet;
                                    this.DS_Main_Number = (int)sum[2];

                                    ReloadAllLists();
                                }

                                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if ((byte)sum[1] == 2)
                            {
                                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox8, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                DS_Main_can_be_cleared = false;
                                sendDataSet = (DataSet)sum[0];
                                if (sendDataSet != null)
                                {
                                    DS_Main = sendDataSet;
                                    this.DS_Main_Number = (int)sum[2];

                                    ReloadAllLists();
                                }
                            }
                            else
                            {
                                // Success: the flag lets the finally block swap in the returned
                                // data set and number.
                                DS_Main_can_be_cleared = true;
                                sendDataSet = (DataSet)sum[0];
                                this.DS_Main_Number = (int)sum[2];
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception during the save shows its message, rolls back pending
                        // changes and leaves the flag false, so the finally block only resets the
                        // cursor.
                        System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + e.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        DS_Main_can_be_cleared = false;
                        DS_Main.RejectChanges();
                    }

                    finally
                    {
                        // On success DS_Main is replaced by the returned data set. Status 0
                        // patches the tree in place, and any other success status rebuilds the
                        // tree and host list from scratch.
                        if (DS_Main_can_be_cleared)
                        {
                            DS_Main = sendDataSet;
                            if ((byte)sum[1] == 0)
                            {
                                this.treeView1.BeginUpdate();
                                // The new group is taken to be the last row of the returned group
                                // table, and its Id from there goes into the node tag. The tag's
                                // third entry is "" here rather than the "0" used by
                                // Load_TreeView1.
                                dRow = DS_Main.Tables[1].Rows[DS_Main.Tables[1].Rows.Count - 1];
                                TreeNode tn = this.treeView1.SelectedNode.Nodes.Add(dRow["Name"].ToString());
                                string[] tag = new string[3];
                                tag[0] = dRow["Id"].ToString();
                                tag[1] = dRow["Name"].ToString();
                                tag[2] = "";
                                tn.Tag = tag;

                                // The flag is raised around this programmatic check, the same
                                // guard Load_TreeView1 keeps up while it checks nodes.
                                this.flagDisableItemCheckedTreeView1 = true;
                                tn.Checked = true;
                                this.flagDisableItemCheckedTreeView1 = false;

                                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                                this.treeView1.SelectedNode.Expand();

                                this.treeView1.Sort();

                                // The new node is selected after the sort, so the selection lands
                                // on it whichever position it sorts into.
                                this.treeView1.SelectedNode = tn;

                                // IdHostForCmd is a shared list, cleared and filled with only the
                                // new group's Id for the AddGroup command. The command also
                                // carries "hostname (user)" and the new data set number. Send
                                // errors are ignored, since the save has already been applied by
                                // this point.
                                this.IdHostForCmd.Clear();
                                this.IdHostForCmd.Add(Convert.ToInt32(dRow["Id"].ToString()));
                                String sUser = Dns.GetHostName() + " (" + this.txtUser.TextBoxText + ")";
                                try
                                {
                                    this._client.SendCommand(ServerClient.Command.AddGroup, this.IdHostForCmd, sUser, this.DS_Main_Number);
                                }
                                catch { }


                                this.treeView1.EndUpdate();

                                // The parent now has at least one child, so both buttons are
                                // enabled.
                                this.btnCollapseGroup.Enabled = true;
                                this.btnExpandGroup.Enabled = true;
                            }
                            else
                            {
                                // Full reload path: the tree is rebuilt, the root is selected and
                                // fully expanded, and the host list is rebuilt.
                                this.Load_TreeView1();
                                TreeNode tn = this.treeView1.Nodes[0];
                                this.treeView1.SelectedNode = tn;
                                this.treeView1.ExpandAll();
                                this.Load_ListViewHost1();
                            }
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                        }
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
                // END lock (locker)
            }
            // END (GroupSettingsForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)

            try
            {
                // This runs whether or not the dialog was confirmed. If the dialog's extra-options
                // state changed, it is written to the GroupFormDetailed row of DS_MonitorSizes and
                // saved to its XML file. Rows.Find requires a primary key on that table, and any
                // error here is swallowed.
                if (this.MonitorSizes_GroupFormDetailed != GroupSettingsForm.getStatusMoreoptions)
                {
                    DataRow foundRow = this.DS_MonitorSizes.Tables[0].Rows.Find("GroupFormDetailed");
                    if (foundRow != null)
                    {
                        foundRow["Value"] = GroupSettingsForm.getStatusMoreoptions;

                        this.MonitorSizes_GroupFormDetailed = GroupSettingsForm.getStatusMoreoptions;
                        DS_MonitorSizes.WriteXml(this.MonitorSizes_FileName);
                    }
                }
            }
            catch { }

            GroupSettingsForm.Dispose();
        }
        #endregion

        #region Edit group
        private void btnEditGroup_Click(object j, System.EventArgs t)
        {
            this.timerToolTip.Stop();
            SetToolTipParameters(null);

            // Same four guards as the add handler, checked in the same order, before the selected
            // group can be edited.
            if (this.MonitorSettings_StatusCode == -2)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (this.MonitorSettings_StatusCode == -3)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.LoginStatus)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!User.EditHost)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DataSet sendDataSet = new DataSet();
            // The flag starts false because, unlike the add handler, there is no local row insert
            // before the save.
            bool DS_Main_can_be_cleared = false;

            Object[] sum = new Object[3];

            // The list is cleared up front and receives this group's Id only once a matching row
            // is found.
            this.IdHostForCmd.Clear();

            if (DS_Main.Tables[1] != null)
            {
                string sMyId = "";

                TreeNode tn = this.treeView1.SelectedNode;
                // With no selected node, an empty Id tag or no matching row, the handler ends
                // without opening a dialog.
                if (tn != null)
                {
                    string[] tag = tn.Tag as string[];
                    sMyId = tag[0];
                    if (sMyId.Length > 0)
                    {
                        // The Id is placed into a DataTable filter expression: a tag of "12" gives
                        // "Id IN (12)", and the call returns every row with that Id.
                        DataRow[] dRows = DS_Main.Tables[1].Select("Id IN (" + sMyId + ")");
                        if (dRows.Length > 0)
                        {
                            this.IdHostForCmd.Add(Convert.ToInt32(sMyId));
                            // Edit mode (true) hands the matched row itself to the dialog.
                            var GroupSettingsForm = new GroupSettingsForm(true, dRows[0], this._client, this.MonitorSettings_ServiceAddress, this.MonitorSizes_GroupFormDetailed);
                            if (GroupSettingsForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                try
                                {
                                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                                    // Clone copies only the schema. The matched rows' current
                                    // values are copied into it, so the server receives a
                                    // one-table snapshot through the overload taking byte 1,
                                    // rather than DS_Main.GetChanges as in the add handler.
                                    DataTable NewTable = DS_Main.Tables[1].Clone();
                                    foreach (DataRow dr in dRows)
                                    {
                                        DataRow NewRow = NewTable.NewRow();
                                        NewRow.ItemArray = dr.ItemArray;
                                        NewTable.Rows.Add(NewRow);
                                    }

                                    sum = this._client.Save_DS_Main((byte)1, NewTable);

                                    // The status handling matches the add handler: no reply or 10
                                    // rolls back, 3 and 2 adopt the server copy with a warning,
                                    // and any other value is success.
                                    if ((sum == null) || ((byte)sum[1] == 10))
                                    {
                                        DS_Main.RejectChanges();
                                        System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else if ((byte)sum[1] == 3)
                                    {
                                        DS_Main_can_be_cleared = false;
                                        sendDataSet = (DataSet)sum[0];
                                        if (sendDataSet != null)
                                        {
                                            DS_Main = sendDataSet;
                                            this.DS_Main_Number = (int)sum[2];
                                            ReloadAllLists();
                                        }
                                        System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else if ((byte)sum[1] == 2)
                                    {
                                        System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox8, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                        DS_Main_can_be_cleared = false;
                                        sendDataSet = (DataSet)sum[0];
                                        if (sendDataSet != null)
                                        {
                                            DS_Main = sendDataSet;
                                            this.DS_Main_Number = (int)sum[2];
                                            ReloadAllLists();
                                        }
                                    }
                                    else
                                    {
                                        DS_Main_can_be_cleared = true;
                                        sendDataSet = (DataSet)sum[0];
                                        this.DS_Main_Number = (int)sum[2];
                                    }
                                }
                                catch (Exception e)
                                {
                                    System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + e.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    DS_Main_can_be_cleared = false;
                                    DS_Main.RejectChanges();
                                }

                                finally
                                {
                                    if (DS_Main_can_be_cleared)
                                    {
                                        DS_Main = sendDataSet;
                                        // On status 0 the group is looked up again by the same Id
                                        // in the new data set. The node's text and tag are
                                        // refreshed in place, keeping the node where it is without
                                        // re-sorting, and Update_GroupResults(null) is called. The
                                        // EditGroup command is sent even if the row is not found.
                                        if ((byte)sum[1] == 0)
                                        {
                                            dRows = DS_Main.Tables[1].Select("Id IN (" + sMyId + ")");
                                            if (dRows.Length > 0)
                                            {
                                                tn.Text = dRows[0]["Name"].ToString();
                                                tag = new string[3];
                                                tag[0] = dRows[0]["Id"].ToString();
                                                tag[1] = dRows[0]["Name"].ToString();
                                                tag[2] = "";
                                                tn.Tag = tag;

                                                this.Update_GroupResults(null);
                                            }

                                            String sUser = Dns.GetHostName() + " (" + this.txtUser.TextBoxText + ")";
                                            try
                                            {
                                                this._client.SendCommand(ServerClient.Command.EditGroup, this.IdHostForCmd, sUser, this.DS_Main_Number);
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            // Other success statuses rebuild the tree and host
                                            // list, select the root and expand every node.
                                            this.Load_TreeView1();
                                            tn = this.treeView1.Nodes[0];
                                            this.treeView1.SelectedNode = tn;
                                            this.treeView1.ExpandAll();
                                            this.Load_ListViewHost1();
                                        }
                                        this.Cursor = System.Windows.Forms.Cursors.Default;
                                    }
                                    this.Cursor = System.Windows.Forms.Cursors.Default;
                                }
                            }
                            // END (GroupSettingsForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)

                            try
                            {
                                // The same options-state save as in the add handler, done whether
                                // or not the edit was confirmed; errors are swallowed.
                                if (this.MonitorSizes_GroupFormDetailed != GroupSettingsForm.getStatusMoreoptions)
                                {
                                    DataRow foundRow = this.DS_MonitorSizes.Tables[0].Rows.Find("GroupFormDetailed");
                                    if (foundRow != null)
                                    {
                                        foundRow["Value"] = GroupSettingsForm.getStatusMoreoptions;

                                        this.MonitorSizes_GroupFormDetailed = GroupSettingsForm.getStatusMoreoptions;
                                        DS_MonitorSizes.WriteXml(this.MonitorSizes_FileName);
                                    }
                                }
                            }
                            catch { }

                            GroupSettingsForm.Dispose();
                        }
                    }
                }
            }
        }
        #endregion

    }
}

/*
 * Keeps the main form's host list view and group tree in step with the host table
 * DS_Main.Tables[0], and adds new hosts through a dialog and the server client. Load_ListViewHost1
 * rebuilds the list from a sorted copy of that table. When the tree panel is shown, it keeps only
 * the rows whose GroupTopId matches the selected node's Tag[0]. It fills UpdateResultsIdList with
 * the shown Ids around its call to UpdateResults. ReloadListViewHost1 and ReloadAllLists wrap that
 * rebuild and restore the selected hosts by the Id in sub-item 8; ReloadAllLists also restores the
 * tree selection. btnAddHost_Click adds a row locally, saves the changes through _client and takes
 * the returned data set, doing all of this while holding the shared locker object.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Resources;

using Microsoft.Win32;
using ServerClient;
using ProgressODoom;

using PingAssist.Properties;

#endregion



namespace PingAssist
{
    public partial class MainForm : System.Windows.Forms.Form
    {
		#region Load_ListViewHost1()
		
        /// <summary>
        /// Rebuilds the host list and keeps the user's selection. The selected Ids are read before
        /// the rebuild, because Load_ListViewHost1 discards every item. They are matched again on
        /// the new items afterwards.
        /// </summary>
        private void ReloadListViewHost1()
        {
            // Sub-item 8 holds the host Id. Text is the name, sub-item 1 the IP, sub-items 2 to 7
            // are placeholders, 8 is the Id and 9 is the IP again. Selection therefore follows the
            // Id and not the row position, which can change with sorting or filtering.
            List<string> SelectItems = new List<string>();
            if (this.listViewHost1.SelectedItems.Count > 0)
            {                
                foreach (ListViewItem item in this.listViewHost1.SelectedItems)
                {
                    SelectItems.Add(item.SubItems[8].Text);
                }
            }
            
            Load_ListViewHost1();
            if (this.listViewHost1.Items.Count > 0)
            {
                if (SelectItems.Count > 0)
                {
                    // Each new item is compared with the remembered Ids, and the inner break stops
                    // at the first match. A host that is no longer shown, for example because it
                    // moved to another group, simply stays unselected.
                    foreach (ListViewItem item in this.listViewHost1.Items)
                    {
                        foreach (string id in SelectItems)
                        {
                            if (item.SubItems[8].Text == id)
                            {
                                item.Selected = true;
                                item.Focused = true;
                                break;
                            }
                        }
                    }
                }
                
                // The list takes focus and scrolls so that the first selected item in display
                // order is visible. Nothing happens when none of the remembered Ids survived.
                if (this.listViewHost1.SelectedItems.Count > 0)
                {
                    this.listViewHost1.Focus();
                    this.listViewHost1.EnsureVisible(this.listViewHost1.SelectedItems[0].Index);
                }
            }
        }
        
        /// <summary>
        /// Same as ReloadListViewHost1, but the group tree is rebuilt and its selection restored
        /// first. The order matters because Load_ListViewHost1 filters by the selected node's Tag.
        /// Restoring the tree after the list would leave the list filtered by the root node.
        /// </summary>
        private void ReloadAllLists()
        {
            List<string> SelectItems = new List<string>();
            if (this.listViewHost1.SelectedItems.Count > 0)
            {                
                foreach (ListViewItem item in this.listViewHost1.SelectedItems)
                {
                    SelectItems.Add(item.SubItems[8].Text);
                }
            }
            
            // Tag[0] of the selected node is remembered as a string. It is the value that later
            // matches the nodes of the rebuilt tree and the GroupTopId of the rows.
            TreeNode selectednode = this.treeView1.SelectedNode;
            string[] selectednodeTag = (selectednode.Tag as string[]);
            
            Load_TreeView1();
            this.treeView1.ExpandAll();
            // The root is checked here on its own, because searchNode looks only at the
            // descendants of the node it is given.
            string[] selectednodeTag2 = (this.treeView1.Nodes[0].Tag as string[]);
            if (selectednodeTag2[0] == selectednodeTag[0])
            {
                this.treeView1.SelectedNode = this.treeView1.Nodes[0];
            }
            else
            {
                // The field has to be cleared first, because searchNode writes it only on a match.
                // A node left over from an earlier search would otherwise be selected even though
                // it belongs to the old tree.
                searchSelecteNodeForReloadTreeView = null;
                searchNode(this.treeView1.Nodes[0], selectednodeTag[0]);
                if (searchSelecteNodeForReloadTreeView != null)
                {
                    this.treeView1.SelectedNode = searchSelecteNodeForReloadTreeView;
                }
                else
                {
                    // When the remembered group no longer exists in the rebuilt tree, the root is
                    // selected instead.
                    this.treeView1.SelectedNode = this.treeView1.Nodes[0];
                }
            }
            
            Load_ListViewHost1();
            if (this.listViewHost1.Items.Count > 0)
            {
                if (SelectItems.Count > 0)
                {
                    foreach (ListViewItem item in this.listViewHost1.Items)
                    {
                        foreach (string id in SelectItems)
                        {
                            if (item.SubItems[8].Text == id)
                            {
                                item.Selected = true;
                                item.Focused = true;
                                break;
                            }
                        }
                    }
                }
                
                if (this.listViewHost1.SelectedItems.Count > 0)
                {
                    this.listViewHost1.Focus();
                    this.listViewHost1.EnsureVisible(this.listViewHost1.SelectedItems[0].Index);
                }
            }                
        }
        
        /// <summary>
        /// Walks every descendant of Node depth-first, but never Node itself. It stores a matching
        /// node in searchSelecteNodeForReloadTreeView. It does not stop at a match, so when several
        /// nodes carry the same Tag[0], the last one met in depth-first order is kept. Every
        /// child's Tag is read as a string array.
        /// </summary>
        private void searchNode(TreeNode Node, string id)
        {
            string[] NodeTag;
            foreach (TreeNode item in Node.Nodes)
            {
                NodeTag = (item.Tag as string[]);
                if (NodeTag[0] == id)
                {
                    searchSelecteNodeForReloadTreeView = item;
                }
                searchNode(item, id);
            }
        }
        
        /// <summary>
        /// Rebuilds the host list from DS_Main.Tables[0]. It sorts by SortTypeColumn1 and filters
        /// by the selected tree group when the tree panel is shown. Each item starts with
        /// placeholder result columns, and UpdateResults then runs for the shown Ids. Any selection
        /// is cleared, and callers restore it themselves.
        /// </summary>
        private void Load_ListViewHost1()
        {
            UpdateResultsIdList.Clear();

            List<ListViewItem> items = new List<ListViewItem>();

            // This flag is raised while items are created with Checked set, so checked-change
            // handling can tell a load apart from a user click. It is lowered at the end of the
            // method and before the return for a missing tree selection; the return for a missing
            // table leaves it raised.
            flagDisableItemCheckedlistViewHost1 = true;
            // Painting is suspended until EndUpdate near the end, so the clear and the bulk add
            // appear as a single change.
            this.listViewHost1.BeginUpdate();            

            // Очищаем ListView
            if (this.listViewHost1.Items.Count > 0)
            {               
                // Progress bars are separate controls embedded in column 2. Each row's bar is
                // removed before Items.Clear, so that no bar stays attached to a row that no
                // longer exists.
                for (int i = 0; i < this.listViewHost1.Items.Count; i++)
                {
                    ProgressBarEx p = this.listViewHost1.GetEmbeddedControl(2, i) as ProgressBarEx;
                    if (p != null) this.listViewHost1.RemoveEmbeddedControl(p);                    
                }
            }
            this.listViewHost1.Items.Clear();
            
            string[] selectednodeTag;
            TreeNode selectednode = this.treeView1.SelectedNode;

            // With the tree panel shown, no selected node means there is no group to filter by.
            // The list is then left empty.
            if (splitContainer2.Panel1Collapsed == false)
            {
                if (selectednode == null)
                {
                    this.listViewHost1.EndUpdate();
                    flagDisableItemCheckedlistViewHost1 = false;
                    return;
                }
            }
            
            if (DS_Main.Tables[0] == null) return;

            // клонируем главную таблицу, для дальнейшей сортировки
            DataTable dtSort = DS_Main.Tables[0].Clone();
            // Blank names are filled in on a copy, so DS_Main itself is not changed. The Clone
            // above is an empty table with the same columns that receives the rows in sorted
            // order.
            DataTable dt = DS_Main.Tables[0].Copy();
            foreach (DataRow drow in dt.Rows)
            {
                if (drow["Name"].ToString() == "")
                {
                    drow["Name"] = drow["IpAddress"].ToString();
                }
            }            
            
            int i1 = DS_Main.Tables[0].Rows.Count;
            ListViewItem item;

            // SortTypeColumn1 values 1 to 4 select Name ascending, Name descending, IpAddress
            // ascending and IpAddress descending. Any other value leaves the sort string empty,
            // and Select then applies no requested order.
            string sortmode = "";
            if (SortTypeColumn1 == 1)
            {
                sortmode = "Name asc";
            } 
            else if (SortTypeColumn1 == 2)
            {
                sortmode = "Name desc";
            }
            else if (SortTypeColumn1 == 3)
            {
                sortmode = "IpAddress asc";
            }
            else if (SortTypeColumn1 == 4)
            {
                sortmode = "IpAddress desc";
            }
            else
            {
                sortmode = "";
            }
            
            // Сортируем для того, чтобы добавить (вывести)
            // записи отранжированы по сортировке выбранной пользователем
            DataRow[] _dataRows = dt.Select(null, sortmode);

            //копируем отсортированные записи во вторую таблицу из первой
            for (int i = 0; i < i1; i++) {
                // Each sorted row is copied value by value into dtSort, so dtSort's row order is
                // the display order. The loop bound i1 is the row count of DS_Main.Tables[0],
                // which dt was copied from.
                object[] row = new object[dt.Columns.Count];
                for (int k1 = 0; k1 < dt.Columns.Count; k1++) {
                    row[k1] = _dataRows[i][k1];
			    }
                DataRow newRow = dtSort.NewRow();
                newRow.ItemArray = row;
                dtSort.Rows.Add(newRow);
            }
            
            // The Tag is read only when a node is selected; with the panel collapsed no filter is
            // applied, so no node is needed in that case.
            selectednodeTag = (selectednode != null) ? (selectednode.Tag as string[]) : null;     
            
            {
                int y = 0;
                // The stripe flag toggles once per added item, not once per table row. Stripes
                // therefore alternate over the visible rows even when rows of other groups are
                // skipped. The first shown row gets the default background, the second WhiteSmoke,
                // the third the default again.
                bool color = false;
                foreach(DataRow NewDS_MainRow in dtSort.Rows)
                {
                	
                    if (splitContainer2.Panel1Collapsed == false)
                    {
                        // The group filter compares GroupTopId as text with the selected node's
                        // Tag[0]. A node tagged "3" shows only the rows whose GroupTopId is 3.
                        // With the panel collapsed, every row is shown.
                        if (NewDS_MainRow["GroupTopId"].ToString() != selectednodeTag[0]) continue;
                    }
                    item = new ListViewItem();
                    if (NewDS_MainRow["Name"].ToString() == "")
                    {
                        item.Text = NewDS_MainRow["IpAddress"].ToString();
                    }
                    else
                    {
                        item.Text = NewDS_MainRow["Name"].ToString();
                    }
                    // Enabled equal to 1 gives a checked item, and any other value an unchecked
                    // one. These Checked assignments happen while
                    // flagDisableItemCheckedlistViewHost1 is raised.
                    if (Convert.ToInt32(NewDS_MainRow["Enabled"]) == 1)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                    item.ImageIndex = 0;
                    // The sub-item order built here is the one that other code reads by index,
                    // most notably the Id at index 8.
                    item.SubItems.Add(NewDS_MainRow["IpAddress"].ToString());
                    item.SubItems.Add("----------");
                    item.SubItems.Add("----------");
                    item.SubItems.Add("----------");
                    item.SubItems.Add("----------");
                    item.SubItems.Add("----------");
                    item.SubItems.Add("----------");
                    item.SubItems.Add(NewDS_MainRow["Id"].ToString());
                    item.SubItems.Add(NewDS_MainRow["IpAddress"].ToString());
                    // UpdateResultsIdList ends up holding exactly the Ids of the shown rows, in
                    // display order.
                    UpdateResultsIdList.Add(NewDS_MainRow["Id"].ToString());
                    
                    // Для вывода таблицы в полосатый режим
                    if (color == false)
                    {
                        color = true; item.BackColor = System.Drawing.Color.Empty;
                    }
                    else
                    {
                        color = false; item.BackColor = System.Drawing.Color.WhiteSmoke;
                    }
                    
                    items.Add(item);
                    y++;
                }

                // добалвем хосты в ListView
                this.listViewHost1.Items.AddRange(items.ToArray());
                
                // With HostListStyle 1, each row gets its own new progress bar and painters in
                // column 2. The form fields are overwritten on each pass, so afterwards they refer
                // only to the bar of the last row.
                if (MonitorSettings_HostListStyle == 1)
                {
                    for (int i = 0; i < this.listViewHost1.Items.Count; i++)
                    {
                        TimeAnswerPgoressBar = new ProgressBarEx();

                        plainBackgroundPainterTimeAnswerPgoressBar = new PlainBackgroundPainter();
                        styledBorderPainterTimeAnswerPgoressBar = new StyledBorderPainter();
                        styledBorderPainterTimeAnswerPgoressBar.Border3D = System.Windows.Forms.Border3DStyle.Flat;
                        javaProgressPainterTimeAnswerPgoressBar = new JavaProgressPainter();
                        
                        // TimeAnswerPgoressBar
                        this.TimeAnswerPgoressBar.BackgroundPainter = this.plainBackgroundPainterTimeAnswerPgoressBar;
                        this.TimeAnswerPgoressBar.BorderPainter = this.styledBorderPainterTimeAnswerPgoressBar;
                        this.TimeAnswerPgoressBar.ProgressPainter = this.javaProgressPainterTimeAnswerPgoressBar;
                        this.TimeAnswerPgoressBar.BackColor = System.Drawing.Color.Gray;
                        this.TimeAnswerPgoressBar.ForeColor = System.Drawing.Color.Navy;
                        this.TimeAnswerPgoressBar.Value = 0;
                        // The bar's Maximum is MonitorSettings_ProgressbarMxmValue times 100; for
                        // example, a setting of 5 gives 500. Value starts at 0.
                        this.TimeAnswerPgoressBar.Maximum = MonitorSettings_ProgressbarMxmValue * 100;
                        this.plainBackgroundPainterTimeAnswerPgoressBar.Color = System.Drawing.Color.White;
                        this.javaProgressPainterTimeAnswerPgoressBar.Color = System.Drawing.Color.Gray;

                        this.listViewHost1.AddEmbeddedControl(this.TimeAnswerPgoressBar, 2, this.listViewHost1.Items[i].Index);
                    }
                }
                
                // Any selection is cleared, so that callers restoring a selection by Id start from
                // nothing selected.
                if(this.listViewHost1.SelectedItems.Count > 0)
                {
                    foreach(ListViewItem selectItem in this.listViewHost1.Items)
                    {                                        
                        selectItem.Selected = false;
                        selectItem.Focused = false;
                    }
                }
                
                // UpdateResults runs while UpdateResultsIdList holds the shown Ids and before
                // painting resumes. The list is emptied right after.
                UpdateResults();
                
                
                UpdateResultsIdList.Clear();

                this.listViewHost1.EndUpdate();
                this.listViewHost1.Refresh();
                
                // Select-all, both the button and the context menu entry, is enabled only when the
                // list has at least one row.
                if (this.listViewHost1.Items.Count == 0)
                {
                    btnSelectAll.Enabled = false;
                    cntLvhSelectAll.Enabled = false;
                }
                else
                {
                    btnSelectAll.Enabled = true;
                    cntLvhSelectAll.Enabled = true;
                }
                
                flagDisableItemCheckedlistViewHost1 = false;                
                
            }
        }
        
		#endregion
        
		#region Группа событий - Добавить хост!!!
		
		/// <summary>
		/// Adds a host. The server status, login and edit right are checked first. The host dialog
		/// is then shown, and the new row is added locally to the selected group (or group 0 when
		/// the panel is collapsed). Changes are then sent with Save_DS_Main. On success the new
		/// host is selected and an AddHost command is sent for it.
		/// </summary>
		private void btnAddHost_Click(object sender, EventArgs e)
		{
            // The tooltip timer is stopped and the tooltip reset before any message box or dialog
            // can appear.
            timerToolTip.Stop();
            SetToolTipParameters(null);
		    
            // Status codes -2 and -3 each stop the add with their own warning. These checks come
            // before the login and edit-right checks.
            if(MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            if(MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (User.LoginStatus == false)
            {
                MessageBox.Show(Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.EditHost == false)
            {
                MessageBox.Show(Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // flagResult first records whether the local add succeeded. It is then reused to
            // record whether the server save succeeded.
            DataSet NewDS = new DataSet();
            bool flagResult = true;
            TreeNode selectednode = this.treeView1.SelectedNode;
            // The node Tag is read only when a tree node is selected.
            string[] selectednodeTag = (selectednode != null) ? (selectednode.Tag as string[]) : null;
            
            // With the tree panel shown and no node selected, the click ends silently because
            // there is no group to put the host in.
            if (splitContainer2.Panel1Collapsed == false)
            {
                if (selectednode == null)
                {
                    return;
                }
            }
            
            if (DS_Main.Tables[0] == null) return;
            
            // NewRow gives a row with the table's columns and defaults that is not yet in the
            // table. The dialog works on it, and the filled row is read back from HostSHF.GetRow.
            DataRow NewDS_MainRow = DS_Main.Tables[0].NewRow();
            
            HostSettingsForm HostSHF = new HostSettingsForm(false, NewDS_MainRow, _client, 
            	MonitorSettings_ServiceAddress, DS_MonitorSettings, MonitorSizes_HostFormDetailed);
            
            // Only OK continues. Cancelling leaves DS_Main untouched.
            if (HostSHF.ShowDialog(this) == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // The local add, the server save, the replacement of DS_Main and the list reload
                // all happen while locker is held. Other code that locks the same object therefore
                // never sees these steps half done.
                lock (locker)
                {
                    NewDS_MainRow = HostSHF.GetRow;
                    NewDS_MainRow["Enabled"] = 1;
                    if (splitContainer2.Panel1Collapsed == false)
                    {
                        // The new host joins the selected group, so a node Tag of "7" gives
                        // GroupTopid 7. With the panel collapsed it gets 0.
                        NewDS_MainRow["GroupTopid"] = Convert.ToInt32(selectednodeTag[0]);
                    }
                    else
                    {
                        NewDS_MainRow["GroupTopid"] = 0;
                    }
                    try
                    {
                        // Rows.Add throws when the row breaks a table constraint; the fallback
                        // below then retries once.
                        DS_Main.Tables[0].Rows.Add(NewDS_MainRow);
                    }
                    catch
                    {
                        try
                        {
                            if (DS_Main != null)
                            {
                                // The fallback takes a fresh row from the table and keeps the
                                // default Id the table gives it. It copies every other value from
                                // the dialog's row, puts that Id back, and adds the row.
                                DataRow NewDS_MainRow2 = DS_Main.Tables[0].NewRow();
                                int LoanId = Convert.ToInt32(NewDS_MainRow2["Id"]);
                                NewDS_MainRow2.ItemArray = NewDS_MainRow.ItemArray;
                                NewDS_MainRow2["Id"] = LoanId;
                                DS_Main.Tables[0].Rows.Add(NewDS_MainRow2);
                            }
                        }
                        catch
                        {
                            MessageBox.Show(Resources.Common_MessageBox1, "Ping Assist",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // When the retry also fails, the table's pending changes are rejected
                            // and flagResult is set to false. The check below then ends the click.
                            DS_Main.Tables[0].RejectChanges();
                            flagResult = false;
                            this.Cursor = Cursors.Default;
                        }
                    }
                    if (flagResult == false)
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    
                    // flagResult is reset, so that only the success branch below can set it to
                    // true again.
                    flagResult = false;
                    try
                    {
                        // GetChanges takes the pending changes of DS_Main, which include the new
                        // row, and only these are sent to the server.
                        NewDS = DS_Main.GetChanges();
                        // The result is read as follows: element 0 is a data set, element 1 a
                        // status byte and element 2 the number stored in DS_Main_Number. A null
                        // result is treated like an error, and pending changes are rejected.
                        object[] result = _client.Save_DS_Main(NewDS);
                        
                        if(result == null)
                        {
                        	//Общая ошибка сохранения данных, данные сохранены не будут попробуйте позже
                        	DS_Main.RejectChanges();
                        	MessageBox.Show(Resources.Common_MessageBox1, "Ping Assist",
                        	                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if((byte)result[1] == (byte)SaveReturnStatus.Error)
                        {
                        	//Общая ошибка сохранения данных, данные сохранены не будут попробуйте позже
                        	DS_Main.RejectChanges();
                        	MessageBox.Show(Resources.Common_MessageBox1, "Ping Assist",
                        	                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if((byte)result[1] == (byte)SaveReturnStatus.HostDeleted)
                        {
                        	//Поиск и обновление таблицы данных
                        	flagResult = false;
                        	// For HostDeleted and for Changed, the server's data set replaces
                        	// DS_Main and the tree and list are reloaded. flagResult stays false,
                        	// so the finally block neither selects a host nor sends AddHost.
                        	NewDS = (DataSet)result[0];
                        	if (NewDS != null)
                        	{
	                        	DS_Main = NewDS;
	                        	DS_Main_Number = (int)result[2];
	                        	ReloadAllLists();
                        	}
                        	MessageBox.Show(Resources.MainForm_MessageBox6, "Ping Assist",
                        	                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if((byte)result[1] == (byte)SaveReturnStatus.Changed)
                        {
                        	MessageBox.Show(Resources.MainForm_MessageBox7, "Ping Assist",
                        	                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        	flagResult = false;
                        	NewDS = (DataSet)result[0];
                        	if (NewDS != null)
                        	{
	                        	DS_Main = NewDS;
	                        	DS_Main_Number = (int)result[2];
	                        	ReloadAllLists();
                        	}
                        }
                        else
                        {
                        	// Any other status counts as success. The returned data set is applied
                        	// to DS_Main in the finally block.
                        	flagResult = true;
                        	NewDS = (DataSet)result[0];
                        	DS_Main_Number = (int)result[2];
                        }
                    }
                    catch (Exception saveError)
                    {
                        // The warning includes the exception's message, and the local table
                        // changes are rejected.
                        MessageBox.Show(Resources.Common_MessageBox1 + "\r\n(" + saveError.Message + ")", "Ping Assist",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        flagResult = false;
                        DS_Main.Tables[0].RejectChanges();
                    }
                    finally
                    {
                        // This block runs after every branch, including an exception, but it acts
                        // only when the success branch set flagResult.
                        if (flagResult == true)
                        {
                            if (NewDS != null)
                            {
                                DS_Main = NewDS;
                                IdHostForCmd.Clear();
                                // The added host is taken to be the last row of the returned
                                // table. Its Id is both the Id selected in the list and the Id
                                // sent with the AddHost command.
                                DataRow ChangedRecordRow = DS_Main.Tables[0].Rows[DS_Main.Tables[0].Rows.Count - 1];
                                IdHostForCmd.Add(Convert.ToInt32(ChangedRecordRow["Id"]));
                                
                                List<string> SelectItem = new List<string>();
                                SelectItem.Add(ChangedRecordRow["Id"].ToString());

                                if (DS_Main.Tables[0] != null)
                                {
                                    // The rebuild clears all selection, so the new host is
                                    // selected again by matching its Id in sub-item 8.
                                    Load_ListViewHost1();

                                    if (SelectItem.Count > 0)
                                    {
                                        foreach (string id in SelectItem)
                                        {
                                            foreach (ListViewItem item in this.listViewHost1.Items)
                                            {
                                                if (item.SubItems[8].Text == id)
                                                {
                                                    item.Selected = true;
                                                    item.Focused = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }                                    
                                    // With the new host selected, the edit, delete, cut, copy and
                                    // option commands are enabled and paste is disabled.
                                    if (this.listViewHost1.SelectedItems.Count > 0)
                                    {
                                        this.listViewHost1.EnsureVisible(this.listViewHost1.SelectedItems[0].Index);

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
                                        
                                        btnPasteHost.Enabled = false;
                                        cntLvhPasteHost.Enabled = false;

                                        cntLvhChangeAlarmNotifications.Enabled = true;
                                        cntLvhChangePingOptions.Enabled = true;
                                        cntLvhChangeLogStatisticsOptions.Enabled = true;                                        
                                        cntLvhTrace.Enabled = true;
                                        cntLvhExternalCommands.Enabled = true;
                                        
                                        // The commands that open or clear a host's logs and
                                        // statistics need exactly one selected host.
                                        if (this.listViewHost1.SelectedItems.Count == 1)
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

                                    // The command carries the local machine name followed by the
                                    // user field's text in parentheses.
                                    string ClientMachineName = Dns.GetHostName() + " (" + this.txtUser.TextBoxText + ")";
                                    try
                                    {
                                        if (this.IdHostForCmd.Count > 0)
                                        {
                                            // AddHost is sent with the new Id and the data number
                                            // returned by the server. Any exception is swallowed,
                                            // so a failed send leaves the saved host and the
                                            // reloaded list in place.
                                            _client.SendCommand(Command.AddHost, this.IdHostForCmd, ClientMachineName, DS_Main_Number);
                                        }
                                    }
                                    catch { }

                                    // IdHostForCmd is emptied, so that the next command starts
                                    // from an empty Id list.
                                    this.IdHostForCmd.Clear();
                                }
                            }
                        }
                    }
                    // When the dialog reports a saved template, the monitor settings are written
                    // to their file. This happens whatever the outcome of the host save.
                    if (HostSHF.IsTplSave) DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                    this.Cursor = Cursors.Default;
                }
                
                // flagBlockedDS_UpdateReusts is lowered after the lock is released, on every path
                // that passed the dialog's OK.
                flagBlockedDS_UpdateReusts = false;
                try{
                    // The dialog's more-options state is saved to the sizes file only if it
                    // changed and the HostFormDetailed row exists. Any error here is ignored.
                    if (MonitorSizes_HostFormDetailed != HostSHF.getStatusMoreoptions)
                    {
                        DataRow MonitorSizes_DataRow = DS_MonitorSizes.Tables[0].Rows.Find("HostFormDetailed");
                        if (MonitorSizes_DataRow != null)
                        {
                            MonitorSizes_DataRow["Value"] = HostSHF.getStatusMoreoptions;
                            MonitorSizes_HostFormDetailed = HostSHF.getStatusMoreoptions;
                            DS_MonitorSizes.WriteXml(MonitorSizes_FileName);
                        }
                    }
                }
                catch{}
                // The dialog is disposed after its row and settings have been read.
                HostSHF.Dispose();
            }
		}
		
		#endregion
     }
}

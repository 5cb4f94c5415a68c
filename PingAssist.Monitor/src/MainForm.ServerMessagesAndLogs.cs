using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Data;
using System.Windows.Forms;
using ServerClient;

namespace PingAssist
{
    /// <summary>
    /// Alarm status of a host or group as the service reports it in the results table, in the
    /// values of the service's AlarmStatusEnum: hundreds give the alarm (1 = raised), tens the
    /// sound flag, units the tray flag. The Offline names go with the monitor's "alarm off"
    /// notifications, the Online names with its "alarm on" ones.
    /// </summary>
    public enum AlarmStatus
    {
        OfflineHost = 1,
        OfflineHostWithSound = 10,
        OfflineHostWithEverything = 11,
        OnlineHost = 101,
        OnlineHostWithSound = 110,
        OnlineHostWithEverything = 111
    }

    /// <summary>
    /// Indices of the host pictures in imageList1.
    /// </summary>
    public enum Pic
    {
        Host = 0,
        HostDisabled = 1,
        HostExpired = 2
    }

    /// <summary>
    /// Second element of the service's Save_DS_Main answer.
    /// </summary>
    public enum SaveReturnStatus : byte
    {
        /// <summary>The edited host no longer stands on the service.</summary>
        Changed = 1,
        /// <summary>The host's group no longer stands on the service; the answer carries fresh data.</summary>
        HostDeleted = 3,
        /// <summary>The service failed to save.</summary>
        Error = 10
    }

    public partial class MainForm : Form
    {
        delegate void Update_GroupResultsDelegate(TreeNode pNode);

        /// <summary>Hosts (table 0) and groups (table 1) as the service holds them.</summary>
        private DataSet DS_Main;
        /// <summary>The results of the previous poll.</summary>
        private DataTable DT_Results;
        /// <summary>Set when the monitor closes to start itself again.</summary>
        public static bool flagApplicationRestart = false;
        /// <summary>Alarm sounds waiting to be played; SoundConfirmationForm clears them.</summary>
        public static bool SoundNotificationAlarmOn = false;
        public static bool SoundNotificationAlarmOff = false;
        public static bool flagIsOpenedFormSoundConfirmation = false;

        /// <summary>
        /// Registration status of the hashed registration code. The rule that tells valid codes
        /// is not part of this program, so every code is answered as not registered (0).
        /// </summary>
        private int chkRgn(string hash)
        {
            return 0;
        }

        /// <summary>Restores the window from the tray or the task bar.</summary>
        private void ShowWindow()
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Messages of the service ("Command.X", from) come on a remoting thread: the event log
        /// gets a line, start/stop set the buttons, and a change of the hosts or groups made by
        /// another monitor reloads them.
        /// </summary>
        private void _client_OnServerToClient(string Message, DataSet Data, string Identifier)
        {
            if (Message == null || !IsHandleCreated) return;
            if (InvokeRequired)
            {
                try { BeginInvoke(new delOnServerToClient(_client_OnServerToClient), Message, Data, Identifier); }
                catch { }
                return;
            }
            string command = Message.Replace("Command.", "");
            string text = command + ": " + Identifier;
            switch (command)
            {
                case "HostAlarmOn":
                case "GroupAlarmOn":
                    text = Properties.Resources.AlarmOn + ": " + Identifier;
                    break;
                case "HostAlarmOff":
                case "GroupAlarmOff":
                    text = Properties.Resources.AlarmOff + ": " + Identifier;
                    break;
                case "StartPingProcess":
                case "StopPingProcess":
                case "StopTrialPingProcess":
                    bool running = command == "StartPingProcess";
                    btnStart.Enabled = !running;
                    trayContextMenuStart.Enabled = !running;
                    ribbonOrbMenuStart.Enabled = !running;
                    btnStop.Enabled = running;
                    trayContextMenuStop.Enabled = running;
                    ribbonOrbMenuStop.Enabled = running;
                    break;
                case "AddHost":
                case "EditHost":
                case "MoveHost":
                case "DeleteHost":
                case "CheckHost":
                case "AddGroup":
                case "EditGroup":
                case "DeleteGroup":
                case "CheckGroup":
                case "Refresh":
                    try
                    {
                        object[] result = _client.Get_DS_Main();
                        if (result[0] != null && (int)result[1] != DS_Main_Number)
                        {
                            DS_Main = (DataSet)result[0];
                            DS_Main_Number = (int)result[1];
                            ReloadAllLists();
                        }
                    }
                    catch { }
                    break;
            }
            listVieweEvent.Items.Insert(0, DateTime.Now.ToString() + "   " + text);
        }

        /// <summary>
        /// Saves the changed rows of DS_Main and tells the service with the command; on any
        /// other answer than 0 the lists are reloaded from the data the service sent back.
        /// </summary>
        private bool SaveGroupChanges(Command command, object parameter)
        {
            object[] sum = null;
            try
            {
                DataSet changes = DS_Main.GetChanges();
                if (changes == null) return false;
                sum = _client.Save_DS_Main(changes);
            }
            catch (Exception ex)
            {
                DS_Main.RejectChanges();
                MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (sum == null || (byte)sum[1] == (byte)SaveReturnStatus.Error)
            {
                DS_Main.RejectChanges();
                MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            DS_Main = (DataSet)sum[0];
            DS_Main_Number = (int)sum[2];
            if ((byte)sum[1] == 0)
            {
                try { _client.SendCommand(command, parameter, Dns.GetHostName() + " (" + txtUser.TextBoxText + ")", DS_Main_Number); }
                catch { }
            }
            ReloadAllLists();
            if ((byte)sum[1] == 2) MessageBox.Show(Properties.Resources.MainForm_MessageBox8, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if ((byte)sum[1] != 0) MessageBox.Show(Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return (byte)sum[1] == 0;
        }

        /// <summary>The group of the node and all groups under it, with the rows of their hosts.</summary>
        private void CollectGroup(TreeNode node, List<int> groupIds, List<int> hostIds)
        {
            string id = ((string[])node.Tag)[0];
            groupIds.Add(Convert.ToInt32(id));
            foreach (DataRow host in DS_Main.Tables[0].Select("GroupTopId = " + id))
                hostIds.Add(Convert.ToInt32(host["Id"]));
            foreach (TreeNode child in node.Nodes)
                CollectGroup(child, groupIds, hostIds);
        }

        /// <summary>The user may do what the given right of theirs allows (the checks the ribbon handlers make).</summary>
        private bool HasRight(bool right)
        {
            string message = MonitorSettings_StatusCode == -2 ? Properties.Resources.MainForm_MessageBox17
                : MonitorSettings_StatusCode == -3 ? Properties.Resources.MainForm_MessageBox19
                : !User.LoginStatus ? Properties.Resources.MainForm_MessageBox3
                : !right ? Properties.Resources.MainForm_MessageBox4 : null;
            if (message != null)
                MessageBox.Show(message, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return message == null;
        }

        #region Results poll
        /// <summary>
        /// Polls the service: the timer stays off while the worker runs DoWork, and
        /// bkgUpdateResults_RunWorkerCompleted switches it on again.
        /// </summary>
        private void tmrUpdateResults_Tick(object sender, EventArgs e)
        {
            if (bkgUpdateResults.IsBusy) return;
            tmrUpdateResults.Enabled = false;
            bkgUpdateResults.RunWorkerAsync();
        }

        private void bkgUpdateResults_DoWork(object sender, DoWorkEventArgs e)
        {
            DoWork(e.Argument);
        }
        #endregion

        #region Logs
        /// <summary>
        /// Days (newest first) for which the service holds a log of the given type of one host;
        /// GetDateList gives each day as DateTime.ToBinary text.
        /// </summary>
        private List<DateTime> GetLogDates(string id, string logType)
        {
            List<DateTime> dates = new List<DateTime>();
            foreach (string date in _client.GetDateList(id, logType) ?? new List<string>())
            {
                dates.Add(DateTime.FromBinary(Convert.ToInt64(date)).Date);
            }
            dates.Sort();
            dates.Reverse();
            return dates;
        }

        /// <summary>
        /// Shows the log of the given type ("AlarmLog", "PingLog", "PingStatistics") of the
        /// first selected host, read from the service: the newest day the service lists for it
        /// (today when it lists none); the other days are picked from the list above the table.
        /// </summary>
        private void ShowLog(string logType)
        {
            if (listViewHost1.SelectedItems.Count == 0) return;
            ListViewItem host = listViewHost1.SelectedItems[0];
            string id = host.SubItems[8].Text;
            List<DateTime> dates;
            try
            {
                dates = GetLogDates(id, logType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (dates.Count == 0) dates.Add(DateTime.Today);
            Form f = new Form();
            f.Text = logType + " - " + host.Text;
            f.Size = new System.Drawing.Size(700, 450);
            ComboBox cmbDate = new ComboBox();
            cmbDate.Dock = DockStyle.Top;
            cmbDate.DropDownStyle = ComboBoxStyle.DropDownList;
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            cmbDate.SelectedIndexChanged += delegate
            {
                try
                {
                    DataTable table = _client.GetStatTable(logType + id, dates[cmbDate.SelectedIndex]) ?? new DataTable();
                    // The service keeps each entry's time as DateTime.ToBinary text.
                    if (table.Columns.Contains("DateTime"))
                    {
                        foreach (DataRow row in table.Rows) row["DateTime"] = DateTime.FromBinary(Convert.ToInt64(row["DateTime"])).ToString();
                    }
                    grid.DataSource = table;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
            foreach (DateTime date in dates) cmbDate.Items.Add(date.ToShortDateString());
            f.Controls.Add(grid);
            f.Controls.Add(cmbDate);
            cmbDate.SelectedIndex = 0;
            f.Show(this);
        }

        /// <summary>
        /// Clears the log of the given type on every day the service holds it, of the selected
        /// hosts or (all) of every host, and tells the service, which tells every monitor.
        /// </summary>
        private void ClearLog(string logType, bool all)
        {
            if (!HasRight(User.ClearLogsAndStatistics))
            {
                return;
            }
            List<string> ids = new List<string>();
            if (all)
            {
                foreach (DataRow row in DS_Main.Tables[0].Rows) ids.Add(row["Id"].ToString());
            }
            else
            {
                foreach (ListViewItem host in listViewHost1.SelectedItems) ids.Add(host.SubItems[8].Text);
            }
            try
            {
                List<DateTime> cleared = new List<DateTime>();
                foreach (string id in ids)
                {
                    foreach (DateTime date in GetLogDates(id, logType))
                    {
                        // "All" drops the tables of every host of that day at once.
                        if (all && cleared.Contains(date)) continue;
                        cleared.Add(date);
                        if (logType == "AlarmLog") { if (all) _client.ClearALogAll(date); else _client.ClearALogOne(Convert.ToInt32(id), date); }
                        else if (logType == "PingLog") { if (all) _client.ClearPLogAll(date); else _client.ClearPLogOne(Convert.ToInt32(id), date); }
                        else { if (all) _client.ClearStatAll(date); else _client.ClearStatOne(Convert.ToInt32(id), date); }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // A failure to send is ignored: the logs are already cleared.
                _client.SendCommand(logType == "AlarmLog" ? Command.ClearAlarmLog : logType == "PingLog" ? Command.ClearPingLog : Command.ClearPingStatistics,
                    null, Dns.GetHostName() + " (" + txtUser.TextBoxText + ")", 0);
            }
            catch { }
        }

        private void btnAlarmLogShow1_Click(object sender, EventArgs e) { ShowLog("AlarmLog"); }
        private void btnAlarmLogClear_Click(object sender, EventArgs e) { ClearLog("AlarmLog", false); }
        private void btnAlarmLogClearAll_Click(object sender, EventArgs e) { ClearLog("AlarmLog", true); }
        private void btnPingLogShow1_Click(object sender, EventArgs e) { ShowLog("PingLog"); }
        private void btnPingLogClear_Click(object sender, EventArgs e) { ClearLog("PingLog", false); }
        private void btnPingLogClearAll_Click(object sender, EventArgs e) { ClearLog("PingLog", true); }
        private void btnPingStatisticsShow1_Click(object sender, EventArgs e) { ShowLog("PingStatistics"); }
        private void btnPingStatisticsClear_Click(object sender, EventArgs e) { ClearLog("PingStatistics", false); }
        private void btnPingStatisticsClearAll_Click(object sender, EventArgs e) { ClearLog("PingStatistics", true); }

        private void btnEventLogClear_Click(object sender, EventArgs e)
        {
            listVieweEvent.Items.Clear();
        }

        private void cntLvEvent_Opening(object sender, CancelEventArgs e)
        {
            cntLvEventClearLog.Enabled = listVieweEvent.Items.Count > 0;
        }
        #endregion

        #region Groups tree
        private void btnCollapseGroup_Click(object sender, EventArgs e)
        {
            treeView1.CollapseAll();
        }

        private void btnExpandGroup_Click(object sender, EventArgs e)
        {
            treeView1.ExpandAll();
        }

        /// <summary>
        /// The host list shows the hosts of the selected group; any group can be edited, and any
        /// but the root deleted.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            btnEditGroup.Enabled = e.Node != null;
            btnDeleteGroup.Enabled = e.Node != null && e.Node.Parent != null;
            Load_ListViewHost1();
        }

        /// <summary>
        /// Deletes the selected group (not the root) with its subgroups and their hosts; the
        /// service gets both id lists.
        /// </summary>
        private void btnDeleteGroup_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            if (node == null || node.Parent == null || !HasRight(User.EditHost)) return;
            if (MessageBox.Show(Properties.Resources.MainForm_MessageBox24, "Ping Assist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            List<int> groupIds = new List<int>();
            List<int> hostIds = new List<int>();
            CollectGroup(node, groupIds, hostIds);
            treeView1.SelectedNode = node.Parent;
            foreach (int id in hostIds) DS_Main.Tables[0].Rows.Find((long)id).Delete();
            foreach (int id in groupIds) DS_Main.Tables[1].Rows.Find((long)id).Delete();
            SaveGroupChanges(Command.DeleteGroup, new object[] { groupIds, hostIds });
        }

        /// <summary>
        /// Checking a group enables it, its subgroups and their hosts; unchecking disables them.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (flagDisableItemCheckedTreeView1 || e.Node == null) return;
            if (!HasRight(User.EditHost))
            {
                flagDisableItemCheckedTreeView1 = true;
                e.Node.Checked = !e.Node.Checked;
                flagDisableItemCheckedTreeView1 = false;
                return;
            }
            List<int> groupIds = new List<int>();
            List<int> hostIds = new List<int>();
            CollectGroup(e.Node, groupIds, hostIds);
            foreach (int id in groupIds) DS_Main.Tables[1].Rows.Find((long)id)["Enabled"] = e.Node.Checked ? 1 : 0;
            foreach (int id in hostIds) DS_Main.Tables[0].Rows.Find((long)id)["Enabled"] = e.Node.Checked ? 1 : 0;
            SaveGroupChanges(Command.CheckGroup, hostIds);
        }

        private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e) { }
        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e) { }

        private void treeView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert) btnAddGroup_Click(sender, e);
            else if (e.KeyCode == Keys.Return) btnEditGroup_Click(sender, e);
            else if (e.KeyCode == Keys.Delete) btnDeleteGroup_Click(sender, e);
        }

        /// <summary>A group (not the root) is dragged to another group.</summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            dragNode = e.Item as TreeNode;
            if (dragNode == null || dragNode.Parent == null) return;
            treeView1.DoDragDrop(dragNode, DragDropEffects.Move);
            dragNode = null;
        }

        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) || e.Data.GetDataPresent(typeof(ListViewHost)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Marks the group under the mouse; a group can't go into itself or below itself.
        /// Hosts are copied when Ctrl is held.
        /// </summary>
        private void treeView1_DragOver(object sender, DragEventArgs e)
        {
            TreeNode target = treeView1.GetNodeAt(treeView1.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            if (tempDropNode != target)
            {
                if (tempDropNode != null) tempDropNode.BackColor = treeView1.BackColor;
                tempDropNode = target;
                if (target != null) target.BackColor = System.Drawing.SystemColors.Highlight;
                timerExpand.Stop();
                if (target != null) timerExpand.Start();
            }
            TreeNode up = target;
            while (up != null && up != dragNode) up = up.Parent;
            if (target == null || up != null)
                e.Effect = DragDropEffects.None;
            else
                e.Effect = e.Data.GetDataPresent(typeof(ListViewHost)) && (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
            timerScrolling.Enabled = true;
        }

        /// <summary>
        /// A dropped group moves under the target group; dropped hosts are cut (or copied with
        /// Ctrl) and pasted into the target group.
        /// </summary>
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode target = tempDropNode;
            treeView1_DragLeave(sender, e);
            if (target == null || e.Effect == DragDropEffects.None) return;
            if (e.Data.GetDataPresent(typeof(ListViewHost)))
            {
                if (e.Effect == DragDropEffects.Copy) btnCopyHost_Click(sender, e);
                else btnCutHost_Click(sender, e);
                treeView1.SelectedNode = target;
                btnPasteHost_Click(sender, e);
                return;
            }
            if (dragNode == null || !HasRight(User.EditHost)) return;
            int id = Convert.ToInt32(((string[])dragNode.Tag)[0]);
            DS_Main.Tables[1].Rows.Find((long)id)["TopId"] = Convert.ToInt32(((string[])target.Tag)[0]);
            treeView1.SelectedNode = dragNode;
            SaveGroupChanges(Command.EditGroup, new List<int> { id });
        }

        private void treeView1_DragLeave(object sender, EventArgs e)
        {
            timerExpand.Stop();
            timerScrolling.Enabled = false;
            if (tempDropNode != null) tempDropNode.BackColor = treeView1.BackColor;
            tempDropNode = null;
        }

        private void treeView1_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = true;
        }

        /// <summary>Scrolls the tree while a drag is held near its top or bottom edge.</summary>
        private void timerScrolling_Tick(object sender, EventArgs e)
        {
            System.Drawing.Point pt = treeView1.PointToClient(Cursor.Position);
            TreeNode node = treeView1.GetNodeAt(pt);
            if (node == null) return;
            if (pt.Y < 20 && node.PrevVisibleNode != null) node.PrevVisibleNode.EnsureVisible();
            else if (pt.Y > treeView1.Height - 20 && node.NextVisibleNode != null) node.NextVisibleNode.EnsureVisible();
        }

        /// <summary>A group held under a drag for a while opens.</summary>
        private void timerExpand_Tick(object sender, EventArgs e)
        {
            timerExpand.Stop();
            if (tempDropNode != null) tempDropNode.Expand();
        }
        #endregion

        #region Window
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Splitter1Height = splitContainer1.Height;
        }

        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowWindow();
            Activate();
        }

        /// <summary>A minimised window goes to the tray; trayIcon and its menu bring it back.</summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            minimizedToTray = WindowState == FormWindowState.Minimized;
            if (minimizedToTray) Hide();
        }
        private void MainForm_KeyUp(object sender, KeyEventArgs e) { listViewHost1_KeyUp(sender, e); }
        /// <summary>
        /// While the service pings, MainForm_Load starts this timer at a random interval of 2 to
        /// 4 hours: an unregistered monitor then shows the nag panel, which linkLblStart_Click
        /// hides again.
        /// </summary>
        private void tmrRgn_Tick(object sender, EventArgs e)
        {
            if (chkRgn(getMd5Hash(MonitorSettings_Code)) > 0 || panelNagScreen.Visible) return;
            panelNagScreen.Visible = true;
            splitContainer2.Visible = false;
            if (MonitorSettings_ShowEvents)
            {
                splitContainer1.Panel2Collapsed = true;
            }
            ribbon1.Visible = false;
            ShowWindow();
        }
        private void labelNag_Click(object sender, EventArgs e) { btnBuy_Click(sender, e); }
        /// <summary>Opens the "getting started" page of the user guide (see btnContents_Click).</summary>
        private void btnGstart_Click(object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            string file = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "de-DE" ? "German.chm" : "English.chm";
            Help.ShowHelp(this, Application.StartupPath + "\\Help\\" + file, "GettingStarted.htm");
        }
        #endregion

        #region Hosts list
        private void listViewHost1_MouseUp(object sender, MouseEventArgs e) { }
        /// <summary>One line of text from the user; empty when cancelled.</summary>
        private string AskText(string title, string text)
        {
            Form f = new Form();
            f.Text = title;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.StartPosition = FormStartPosition.CenterParent;
            f.ClientSize = new System.Drawing.Size(320, 62);
            TextBox txtText = new TextBox();
            txtText.SetBounds(8, 8, 304, 20);
            txtText.Text = text;
            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(237, 34, 75, 23);
            f.Controls.Add(txtText);
            f.Controls.Add(btnOK);
            f.AcceptButton = btnOK;
            text = f.ShowDialog(this) == DialogResult.OK ? txtText.Text.Trim() : "";
            f.Dispose();
            return text;
        }

        /// <summary>
        /// Adds the hosts a scan finds: the service pings each address of the range the user gives
        /// (e.g. "192.168.0.1-192.168.0.254", the last byte varies), and every address that answers
        /// becomes a host of the selected group, with the settings chosen once in the new-host
        /// dialog and the address as its name, saved and announced as btnAddHost_Click does.
        /// </summary>
        private void cntLvhScanerAdd_Click(object sender, EventArgs e)
        {
            if (!HasRight(User.EditHost) || treeView1.SelectedNode == null) return;
            string[] range = AskText("Scanner - address range", "").Split('-');
            byte[] first, last;
            try
            {
                first = IPAddress.Parse(range[0].Trim()).GetAddressBytes();
                last = IPAddress.Parse(range[range.Length - 1].Trim()).GetAddressBytes();
            }
            catch
            {
                return;
            }
            List<string> found = new List<string>();
            Cursor = Cursors.WaitCursor;
            for (int i = first[3]; i <= last[3]; i++)
            {
                string address = first[0] + "." + first[1] + "." + first[2] + "." + i;
                try
                {
                    // An address already in the list is not added twice.
                    if (DS_Main.Tables[0].Select("IpAddress = '" + address + "'").Length == 0
                        && _client.PingForTrace(new string[] { address, "1000", "32", "128" })[2] == "Success") found.Add(address);
                }
                catch { }
            }
            Cursor = Cursors.Default;
            if (found.Count == 0)
            {
                MessageBox.Show(Properties.Resources.Common_Message1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            HostSettingsForm hsf = new HostSettingsForm(false, DS_Main.Tables[0].NewRow(), _client, MonitorSettings_ServiceAddress, DS_MonitorSettings, MonitorSizes_HostFormDetailed);
            hsf.Text = string.Join(", ", found.ToArray());
            if (hsf.ShowDialog(this) != DialogResult.OK) return;
            List<string> known = new List<string>();
            foreach (DataRow row in DS_Main.Tables[0].Rows) known.Add(row["Id"].ToString());
            foreach (string address in found)
            {
                DataRow row = DS_Main.Tables[0].NewRow();
                object id = row["Id"];
                row.ItemArray = hsf.GetRow.ItemArray;
                row["Id"] = id;
                row["Name"] = address;
                row["IpAddress"] = address;
                row["Enabled"] = 1;
                row["GroupTopId"] = Convert.ToInt32(((string[])treeView1.SelectedNode.Tag)[0]);
                DS_Main.Tables[0].Rows.Add(row);
            }
            object[] result = null;
            try
            {
                result = _client.Save_DS_Main(DS_Main.GetChanges());
            }
            catch { }
            if (result == null || (byte)result[1] != 0)
            {
                DS_Main.RejectChanges();
                MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DS_Main = (DataSet)result[0];
            DS_Main_Number = (int)result[2];
            foreach (DataRow row in DS_Main.Tables[0].Rows)
            {
                if (!known.Contains(row["Id"].ToString())) IdHostForCmd.Add(Convert.ToInt32(row["Id"]));
            }
            try
            {
                _client.SendCommand(Command.AddHost, IdHostForCmd, Dns.GetHostName() + " (" + txtUser.TextBoxText + ")", DS_Main_Number);
            }
            catch { }
            IdHostForCmd.Clear();
            Load_ListViewHost1();
        }
        /// <summary>
        /// Writes the selected hosts to a tab-separated text file, with the columns and the address
        /// column that cntLvhPrint_Click prints.
        /// </summary>
        private void cntLvhExport_Click(object sender, EventArgs e)
        {
            if (listViewHost1.SelectedItems.Count == 0) return;
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "Text File|*.txt";
            sf.ShowDialog();
            if (sf.FileName == "") return;
            List<string> lines = new List<string>();
            List<string> cells = new List<string>();
            for (int i = 0; i < 8; i++) cells.Add(listViewHost1.Columns[i].Text);
            lines.Add(string.Join("\t", cells.ToArray()));
            foreach (ListViewItem lvi in listViewHost1.SelectedItems)
            {
                cells.Clear();
                cells.Add(lvi.Text);
                cells.Add(lvi.SubItems[9].Text);
                for (int i = 2; i < 8; i++) cells.Add(lvi.SubItems[i].Text);
                lines.Add(string.Join("\t", cells.ToArray()));
            }
            try
            {
                System.IO.File.WriteAllLines(sf.FileName, lines.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Starts a program on the address of the first selected host (sub-item 9), in the form of
        /// the default commands of the monitor settings ("cmd" "/K ping %IP-addres or DNS-name% -t").
        /// A program that cannot be started is reported.
        /// </summary>
        private void RunExternalCommand(string path, string parameters)
        {
            if (listViewHost1.SelectedItems.Count == 0) return;
            parameters = parameters.Replace("%IP-addres or DNS-name%", listViewHost1.SelectedItems[0].SubItems[9].Text);
            try
            {
                System.Diagnostics.Process.Start(path, parameters);
            }
            catch (Exception ex)
            {
                MessageBox.Show(path + " " + parameters + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        private void cntLvhExternalCommandsPing_Click(object sender, EventArgs e) { RunExternalCommand("cmd", "/K ping %IP-addres or DNS-name% -t"); }
        private void cntLvhExternalCommandsTracert_Click(object sender, EventArgs e) { RunExternalCommand("cmd", "/K tracert %IP-addres or DNS-name%"); }
        private void cntLvhExternalCommandsNslookup_Click(object sender, EventArgs e) { RunExternalCommand("cmd", "/K nslookup %IP-addres or DNS-name%"); }
        private void cntLvhExternalCommandsTelnet_Click(object sender, EventArgs e) { RunExternalCommand("telnet", "%IP-addres or DNS-name%"); }
        /// <summary>
        /// Sends a messenger message, typed by the user, to the first selected host through
        /// NetMessageBufferSend (Netapi32). A failure is reported.
        /// </summary>
        private void cntLvhExternalCommandsNetsend_Click(object sender, EventArgs e)
        {
            if (listViewHost1.SelectedItems.Count == 0) return;
            string address = listViewHost1.SelectedItems[0].SubItems[9].Text;
            string message = AskText("Net send - " + address, "");
            if (message == "") return;
            try
            {
                int result = NetMessageBufferSend(null, address, null, message, message.Length * 2);
                if (result != 0) throw new System.ComponentModel.Win32Exception(result);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox14 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion
    }
}

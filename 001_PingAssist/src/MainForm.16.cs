using System;
using System.ComponentModel;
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

        private void _client_OnServerToClient(string Message, DataSet Data, string Identifier)
        {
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
        /// Shows today's log of the given type ("AlarmLog", "PingLog", "PingStatistics") of the
        /// first selected host, read from the service.
        /// </summary>
        private void ShowLog(string logType)
        {
            if (listViewHost1.SelectedItems.Count == 0) return;
            ListViewItem host = listViewHost1.SelectedItems[0];
            DataTable table;
            try
            {
                table = _client.GetStatTable(logType + host.SubItems[8].Text, DateTime.Today);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Form f = new Form();
            f.Text = logType + " - " + host.Text + " - " + DateTime.Today.ToShortDateString();
            f.Size = new System.Drawing.Size(700, 450);
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.DataSource = table ?? new DataTable();
            f.Controls.Add(grid);
            f.Show(this);
        }

        /// <summary>
        /// Clears today's log of the given type, of the selected hosts or (all) of every host.
        /// </summary>
        private void ClearLog(string logType, bool all)
        {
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
            if (!User.ClearLogsAndStatistics)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                if (all)
                {
                    if (logType == "AlarmLog") _client.ClearALogAll(DateTime.Today);
                    else if (logType == "PingLog") _client.ClearPLogAll(DateTime.Today);
                    else _client.ClearStatAll(DateTime.Today);
                    return;
                }
                foreach (ListViewItem host in listViewHost1.SelectedItems)
                {
                    int id = Convert.ToInt32(host.SubItems[8].Text);
                    if (logType == "AlarmLog") _client.ClearALogOne(id, DateTime.Today);
                    else if (logType == "PingLog") _client.ClearPLogOne(id, DateTime.Today);
                    else _client.ClearStatOne(id, DateTime.Today);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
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

        /// <summary>The host list shows the hosts of the selected group.</summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Load_ListViewHost1();
        }

        private void btnDeleteGroup_Click(object sender, EventArgs e) { }
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e) { }
        private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e) { }
        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e) { }
        private void treeView1_KeyUp(object sender, KeyEventArgs e) { }
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e) { }
        private void treeView1_DragEnter(object sender, DragEventArgs e) { }
        private void treeView1_DragOver(object sender, DragEventArgs e) { }
        private void treeView1_DragDrop(object sender, DragEventArgs e) { }
        private void treeView1_DragLeave(object sender, EventArgs e) { }
        private void treeView1_GiveFeedback(object sender, GiveFeedbackEventArgs e) { }
        private void timerScrolling_Tick(object sender, EventArgs e) { }
        private void timerExpand_Tick(object sender, EventArgs e) { }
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

        private void MainForm_Resize(object sender, EventArgs e) { }
        private void MainForm_KeyUp(object sender, KeyEventArgs e) { }
        private void tmrRgn_Tick(object sender, EventArgs e) { }
        private void labelNag_Click(object sender, EventArgs e) { }
        private void btnGstart_Click(object sender, EventArgs e) { }
        #endregion

        #region Hosts list
        private void listViewHost1_MouseUp(object sender, MouseEventArgs e) { }
        private void cntLvhScanerAdd_Click(object sender, EventArgs e) { }
        private void cntLvhExport_Click(object sender, EventArgs e) { }
        private void cntLvhExternalCommandsPing_Click(object sender, EventArgs e) { }
        private void cntLvhExternalCommandsTracert_Click(object sender, EventArgs e) { }
        private void cntLvhExternalCommandsNslookup_Click(object sender, EventArgs e) { }
        private void cntLvhExternalCommandsTelnet_Click(object sender, EventArgs e) { }
        private void cntLvhExternalCommandsNetsend_Click(object sender, EventArgs e) { }
        #endregion
    }
}

/*
 * Handles the ribbon buttons that toggle email and pop-up alarm notifications and the event log
 * pane, the tree refresh that marks groups containing failing hosts, the form closing behaviour,
 * right-click selection in the tree, and the bulk edit of alarm notification options on the
 * selected hosts. The two notification toggles send a command through _client before flipping the
 * local setting and icons. Update_GroupResults walks the tree depth-first. For each node it counts
 * failing enabled hosts by joining DT_Results with DS_Main. It calls Update_ParentNodes to carry
 * the red marking up to collapsed ancestors, then fills the status bar labels. The alarm edit
 * writes the dialog's choices into DS_Main, saves the changes through _client.Save_DS_Main and, on
 * success, broadcasts the edited host ids and reloads the host list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Media;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ProgressODoom;

using ServerClient;

namespace PingAssist
{
    public partial class MainForm : Form
    {
        #region Level View Events

        #region "Button View/Hide Email Notifications"

        /// <summary>
        /// Item "Email Notifications" Click Event of "Ping Assist" Form
        /// </summary>
        /// <param name="sender">Default Item</param>
        /// <param name="e">Default Item</param>
        private void btnEmailNotifications_Click(object sender, EventArgs e)
        {
            // The tooltip timer is stopped and SetToolTipParameters is given null before any
            // check, so this happens even when a check below returns early.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            // The checks run in a fixed order: status code -2, status code -3, login, then the
            // notification permission. Each one shows its own resource message and returns without
            // contacting the server.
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
            if (!User.EnableDisableServiceNotifications)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The wait cursor is set outside the try, and the reset after the catch restores it on
            // both the success path and the error path.
            Cursor = Cursors.WaitCursor;
            try
            {
                // The sender label is the local host name followed by the user text box value in
                // parentheses. The same format is used by the other commands sent in this file.
                string s = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                // The command is sent before the local state changes. If SendCommand throws, the
                // catch runs and the setting, the flag and the icons stay as they were.
                _client.SendCommand(Command.EmailNotification, null, s, 0);
                // The current setting decides the direction of the toggle. The setting and
                // FlagStatusEmailNotification always flip together, and both icon sizes are
                // replaced so the large and small button views show the same state.
                if (MonitorSettings_EnableEmailNotification)
                {
                    MonitorSettings_EnableEmailNotification = false;
                    FlagStatusEmailNotification = false;
                    btnEmailNotifications.Image = LoadImage("emailntfoff32.png");
                    btnEmailNotifications.SmallImage = LoadImage("emailntfoff16.gif");

                }
                else
                {
                    MonitorSettings_EnableEmailNotification = true;
                    FlagStatusEmailNotification = true;
                    btnEmailNotifications.Image = LoadImage("emailntfon32.png");
                    btnEmailNotifications.SmallImage = LoadImage("emailntfon16.gif");
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended on a new line in parentheses after the
                // localized warning text.
                MessageBox.Show(Properties.Resources.MainForm_MessageBox14 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Cursor = Cursors.Default;
        }

        #endregion

        #region "Button View/Hide Alarm Messages In Pop-Up Window"

        /// <summary>
        /// Item "Alarm Messages In Pop-Up Window" Click Event of "Ping Assist" Form
        /// </summary>
        /// <param name="sender">Default Item</param>
        /// <param name="e">Default Item</param>
        private void btnNetNotifications_Click(object sender, EventArgs e)
        {
            // Works the same way as the email toggle above, but sends Command.NetworkNotification
            // and flips the network notification setting and flag.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            // The guards match the email toggle, in the same order, with the same resource
            // messages and early returns.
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
            if (!User.EnableDisableServiceNotifications)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                string s = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                // As with email, the command goes out first, so a failed send leaves the pop-up
                // setting and icons unchanged.
                _client.SendCommand(Command.NetworkNotification, null, s, 0);
                // When the setting was on it is switched off and the "off" icons are loaded.
                // Otherwise it is switched on and the "on" icons are loaded.
                if (MonitorSettings_EnableNetworkNotification)
                {
                    MonitorSettings_EnableNetworkNotification = false;
                    FlagStatusNetworkNotification = false;
                    btnNetNotifications.Image = LoadImage("netntfoff32.png");
                    btnNetNotifications.SmallImage = LoadImage("netntfoff16.gif");
                }
                else
                {
                    MonitorSettings_EnableNetworkNotification = true;
                    FlagStatusNetworkNotification = true;
                    btnNetNotifications.Image = LoadImage("netntfon32.png");
                    btnNetNotifications.SmallImage = LoadImage("netntfon16.gif");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the send or from loading the images ends up here, after which
                // the cursor is reset.
                MessageBox.Show(Properties.Resources.MainForm_MessageBox14 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Cursor = Cursors.Default;
        }

        #endregion

        #region "Button View/Hide Event Log"

        /// <summary>
        /// Item "View/Hide Event Log" Click Event of "Ping Assist" Form
        /// </summary>
        /// <param name="sender">Default Item</param>
        /// <param name="e">Default Item</param>
        private void btnViewEventLog_Click(object sender, EventArgs e)
        {
            // Unlike the notification toggles, this handler has no login or permission checks and
            // sends nothing to the server. It only changes local layout and the stored setting.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            // The collapsed state of splitContainer1's second panel, not
            // MonitorSettings_ShowEvents, decides which way the toggle goes. A collapsed pane is
            // shown and a visible one is hidden.
            if (splitContainer1.Panel2Collapsed)
            {
                MonitorSettings_ShowEvents = true;
                // Both btnViewEventLog and btnViewEventLog1 get the same images so the two buttons
                // always show the same state.
                btnViewEventLog.Image = LoadImage("eventlogshow32.png");
                btnViewEventLog1.Image = LoadImage("eventlogshow32.png");
                btnViewEventLog.SmallImage = LoadImage("eventlogshow16.gif");
                btnViewEventLog1.SmallImage = LoadImage("eventlogshow16.gif");
                splitContainer1.Panel2Collapsed = false;
                MonitorSettings_ShowEvents = true;
            }
            else
            {
                MonitorSettings_ShowEvents = false;
                btnViewEventLog.Image = LoadImage("eventloghide32.png");
                btnViewEventLog1.Image = LoadImage("eventloghide32.png");
                btnViewEventLog.SmallImage = LoadImage("eventloghide16.gif");
                btnViewEventLog1.SmallImage = LoadImage("eventloghide16.gif");
                splitContainer1.Panel2Collapsed = true;
                MonitorSettings_ShowEvents = false;
            }
            // Rows.Find looks the setting up by the table's primary key. When no "ShowEvents" row
            // exists, the pane still toggles but the choice is not stored and Save_MonitorSettings
            // is not called.
            DataRow dRow = DS_MonitorSettings.Tables[0].Rows.Find("ShowEvents");
            if (dRow != null)
            {
                dRow["Value"] = MonitorSettings_ShowEvents;
                Save_MonitorSettings();
            }
        }

        #endregion

        #region Update Group Results

        /// <summary>
        /// Refresh Tree Nodes (TreeView) Of task Group or Subgroup
        /// </summary>
        /// <param name="pNode">Node of Group Or Subgroup of Tasks</param>
        private void Update_GroupResults(TreeNode pNode)
        {
            // Called from a background thread, the update is marshalled to the UI thread and this
            // call returns. If the Invoke throws, the call also returns without updating on the
            // calling thread.
            if (InvokeRequired)
            {
                try
                {
                    // The delegate must match this method's signature. Invoke blocks until the UI
                    // thread has run the update.
                    Update_GroupResultsDelegate d = Update_GroupResults;
                    Invoke(d, new object[] { pNode });
                    return;
                }
                catch
                {
                    return;
                }
            }
            // Holds locker while nodes are restyled, so this pass does not overlap other code that
            // locks the same object. A C# lock can be re-entered by the thread that holds it, so
            // the recursive calls below do not block themselves.
            lock (locker)
            {
                try
                {
                    // Suspends tree repainting while many node styles and texts change. Painting
                    // resumes at EndUpdate after the lock is released.
                    treeView1.BeginUpdate();
                    // No node is restyled when DT_Results is null, has no columns, or the tree
                    // panel is collapsed. The status bar code after the lock still runs in those
                    // cases.
                    if (DT_Results != null)
                    {
                        if (DT_Results.Columns.Count > 0)
                        {
                            if (!splitContainer2.Panel1Collapsed)
                            {
                                // A null pNode means the walk starts from the top-level nodes. A
                                // non-null pNode means only its direct children are processed
                                // here, and each child then recurses into its own children.
                                if (pNode == null)
                                {
                                    foreach (TreeNode n in treeView1.Nodes)
                                    {
                                        // Each node gets its own try. An exception, such as a null
                                        // Tag, skips the rest of that node's work, including its
                                        // recursive call, and the loop moves on to the next
                                        // sibling.
                                        try
                                        {
                                            // The node Tag is a string array. Item 0 is a list of
                                            // group ids placed inside an IN clause, item 1 is the
                                            // display name, and item 2 holds the failing count as
                                            // text, written by this method.
                                            string[] str = n.Tag as string[];
                                            string s = str[0];
                                            // Finds every result row whose GroupTopId is one of
                                            // the node's group ids. For example, a Tag id list of
                                            // "3,5" gives the filter "GroupTopId IN (3,5)".
                                            DataRow[] dRows = DT_Results.Select("GroupTopId IN (" + s + ")");
                                            if (dRows.Length > 0)
                                            {
                                                int acwn = 0;
                                                foreach (DataRow dRow in dRows)
                                                {
                                                    // The variable s is reused here for each result
                                                    // row's host Id. An empty Id is skipped instead of
                                                    // being put into the filter.
                                                    s = dRow["Id"].ToString();
                                                    if (s.Length > 0)
                                                    {
                                                        // The matching host row in DS_Main supplies the
                                                        // Enabled flag. A result row with no matching host
                                                        // row is never counted.
                                                        DataRow[] dRows1 = DS_Main.Tables[0].Select("Id IN (" + s + ")");
                                                        if (dRows1.Length > 0)
                                                        {
                                                            DataRow dRow1 = dRows1[0];
                                                            // A host counts as failing only if it is enabled and
                                                            // its last ping status is neither empty nor
                                                            // "Success". Disabled hosts and hosts without a
                                                            // status never raise the count.
                                                            if (Convert.ToBoolean(dRow1["Enabled"]) && dRow["LastPingStatus"].ToString() != "" && dRow["LastPingStatus"].ToString() != "Success")
                                                            {
                                                                acwn = acwn + 1;
                                                            }
                                                        }
                                                    }
                                                }
                                                // For example, a node named "Servers" with two
                                                // enabled hosts whose status is not "Success"
                                                // becomes red and bold, shows image 1 and reads
                                                // "Servers   (2)". With no such hosts it returns to
                                                // default colour, regular font, image 0 and its
                                                // plain name.
                                                if (acwn > 0)
                                                {
                                                    n.ForeColor = Color.Red;
                                                    n.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                                                    n.Text = str[1] + "   (" + acwn + ")";
                                                    n.ImageIndex = 1;
                                                    n.SelectedImageIndex = 1;
                                                }
                                                else
                                                {
                                                    n.ForeColor = Color.Empty;
                                                    n.NodeFont = new Font(treeView1.Font, FontStyle.Regular);
                                                    n.Text = str[1];
                                                    n.ImageIndex = 0;
                                                    n.SelectedImageIndex = 0;
                                                }
                                                // Tag is an array, so writing item 2 changes the
                                                // node's own Tag. The status bar code below reads
                                                // this value back for the selected node.
                                                str[2] = acwn.ToString();
                                            }
                                            else
                                            {
                                                // A group with no result rows at all is shown in the
                                                // default style without a count.
                                                n.ForeColor = Color.Empty;
                                                n.NodeFont = new Font(treeView1.Font, FontStyle.Regular);
                                                n.Text = str[1];
                                                n.ImageIndex = 0;
                                                n.SelectedImageIndex = 0;
                                            }
                                            // The recursion runs after this node has been
                                            // restyled. That way, a failing descendant's call to
                                            // Update_ParentNodes can still mark this node red when
                                            // it is collapsed.
                                            Update_GroupResults(n);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (TreeNode n1 in pNode.Nodes)
                                    {
                                        try
                                        {
                                            string[] str1 = n1.Tag as string[];
                                            string s1 = str1[0];
                                            // An empty group id list skips the Select entirely,
                                            // and the child is reset to the default style.
                                            if (s1.Length > 0)
                                            {
                                                DataRow[] dRows2 = DT_Results.Select("GroupTopId IN (" + s1 + ")");
                                                if (dRows2.Length > 0)
                                                {
                                                    int acwn1 = 0;
                                                    foreach (DataRow dR in dRows2)
                                                    {
                                                        s1 = dR["Id"].ToString();
                                                        // Each result row is joined to its host row the same
                                                        // way as in the top-level loop, and the same
                                                        // enabled-and-not-Success rule decides whether it
                                                        // counts.
                                                        DataRow[] dRows3 = DS_Main.Tables[0].Select("Id IN (" + s1 + ")");
                                                        if (dRows3.Length > 0)
                                                        {
                                                            DataRow dRow2 = dRows3[0];
                                                            if (Convert.ToBoolean(dRow2["Enabled"]) && dR["LastPingStatus"].ToString() != "" && dR["LastPingStatus"].ToString() != "Success")
                                                            {
                                                                acwn1 = acwn1 + 1;
                                                            }
                                                        }
                                                    }
                                                    if (acwn1 > 0)
                                                    {
                                                        n1.ForeColor = Color.Red;
                                                        n1.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                                                        n1.ImageIndex = 1;
                                                        n1.SelectedImageIndex = 1;
                                                        n1.Text = str1[1] + "   (" + acwn1 + ")";
                                                        // Only children with failures call
                                                        // Update_ParentNodes, which marks their collapsed
                                                        // ancestors so a failure stays visible without
                                                        // expanding the tree.
                                                        Update_ParentNodes(n1);
                                                    }
                                                    else
                                                    {
                                                        n1.Text = str1[1];
                                                        n1.ForeColor = Color.Empty;
                                                        n1.NodeFont = new Font(treeView1.Font, FontStyle.Regular);
                                                        n1.ImageIndex = 0;
                                                        n1.SelectedImageIndex = 0;
                                                    }
                                                    // Stores the child's count in its Tag. It is used
                                                    // when this child is the selected node.
                                                    str1[2] = acwn1.ToString();
                                                }
                                                else
                                                {
                                                    n1.Text = str1[1];
                                                    n1.ForeColor = Color.Empty;
                                                    n1.NodeFont = new Font(treeView1.Font, FontStyle.Regular);
                                                    n1.ImageIndex = 0;
                                                    n1.SelectedImageIndex = 0;
                                                }
                                            }
                                            else
                                            {
                                                n1.Text = str1[1];
                                                n1.ForeColor = Color.Empty;
                                                n1.NodeFont = new Font(treeView1.Font, FontStyle.Regular);
                                                n1.ImageIndex = 0;
                                                n1.SelectedImageIndex = 0;
                                            }
                                            // Descends into the child's own children. The same
                                            // recursive call also reruns the status bar code
                                            // below, so the labels end up set by the outermost
                                            // call, which finishes last.
                                            Update_GroupResults(n1);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            // Ends the update started at BeginUpdate, and the tree repaints with the new node
            // styles.
            treeView1.EndUpdate();
            // There are two status bar modes. While the tree panel is visible, the labels describe
            // the selected node. When it is collapsed, they describe every host.
            if (!splitContainer2.Panel1Collapsed)
            {
                if (treeView1.SelectedNode != null)
                {
                    int enabledCount = 0;
                    int hostCount = 0;
                    // The selected node's Tag supplies the group id list, its name for
                    // statusLabel1, and the failing count stored during the pass above.
                    string[] str2 = treeView1.SelectedNode.Tag as string[];
                    string s2 = str2[0];
                    if (s2.Length > 0)
                    {
                        // The host and enabled counts come from DS_Main, not DT_Results, so hosts
                        // without any ping result are still included in hostCount.
                        DataRow[] dRows4 = DS_Main.Tables[0].Select("GroupTopId IN (" + s2 + ")");
                        if (dRows4.Length > 0)
                        {
                            hostCount = dRows4.Length;
                            foreach (DataRow dRow3 in dRows4)
                            {
                                if (Convert.ToBoolean(dRow3["Enabled"]))
                                {
                                    enabledCount = enabledCount + 1;
                                }
                            }
                        }
                        else
                        {
                            hostCount = 0;
                            enabledCount = 0;
                        }
                    }
                    statusLabel1.Text = str2[1] + " - ";
                    statusLabel2.Text = Properties.Resources.MainForm_StatusMessage1 + " " + hostCount;
                    // While btnStart is enabled, the enabled and failing labels are blanked and
                    // only the name and host count are shown.
                    if (!btnStart.Enabled)
                    {
                        statusLabel3.Text = Properties.Resources.MainForm_StatusMessage2 + " " + enabledCount;
                        // The failing label shows 0 when the group has no hosts or none are
                        // enabled. Otherwise it shows the Tag's stored count. For example, 5 hosts
                        // with 4 enabled and a stored "2" gives a failing label ending in "2".
                        if (hostCount == 0 || enabledCount == 0)
                        {
                            statusLabel4.Text = Properties.Resources.MainForm_StatusMessage3 + " " + "0";
                        }
                        else
                        {
                            statusLabel4.Text = Properties.Resources.MainForm_StatusMessage3 + " " + str2[2];
                        }
                    }
                    else
                    {
                        statusLabel3.Text = "";
                        statusLabel4.Text = "";
                    }
                }
                else
                {
                    statusLabel1.Text = "";
                    statusLabel2.Text = "";
                    statusLabel3.Text = "";
                    statusLabel4.Text = "";
                }
            }
            else
            {
                // Whole-tree mode counts every host row in DS_Main and every enabled one. It also
                // counts the result rows whose status is neither empty nor "Success".
                int enabledCount = 0;
                int hostCount = 0;
                int failingCount = 0;
                if (DS_Main != null)
                {
                    if (DS_Main.Tables[0] != null)
                    {
                        hostCount = DS_Main.Tables[0].Rows.Count;
                        foreach (DataRow dRow4 in DS_Main.Tables[0].Rows)
                        {
                            if (Convert.ToBoolean(dRow4["Enabled"]))
                            {
                                enabledCount = enabledCount + 1;
                            }
                        }
                    }
                }
                if (DT_Results != null)
                {
                    foreach (DataRow dError in DT_Results.Rows)
                    {
                        // This total counts result rows directly, without looking up Enabled in
                        // DS_Main as the per-node counts do.
                        if (dError["LastPingStatus"].ToString() != "" && dError["LastPingStatus"].ToString() != "Success")
                        {
                            failingCount = failingCount + 1;
                        }
                    }
                }
                // No node name is shown in this mode, so statusLabel1 is cleared.
                statusLabel1.Text = "";
                statusLabel2.Text = Properties.Resources.MainForm_StatusMessage1 + " " + hostCount;
                if (!btnStart.Enabled)
                {
                    statusLabel3.Text = Properties.Resources.MainForm_StatusMessage2 + " " + enabledCount;
                    statusLabel4.Text = Properties.Resources.MainForm_StatusMessage3 + " " + failingCount;
                }
                else
                {
                    statusLabel3.Text = "";
                    statusLabel4.Text = "";
                }
            }
        }

        #endregion

        #region Update Parent Nodes

        /// <summary>
        /// Refresh Parent Nodes
        /// </summary>
        /// <param name="pNode">Parent Node</param>
        private void Update_ParentNodes(TreeNode pNode)
        {
            try
            {
                // Only a collapsed parent is marked red, bold and with image 1. An expanded parent
                // keeps the style Update_GroupResults gave it, because its failing children are
                // already visible. The parent's text and count are not touched.
                if (!pNode.Parent.IsExpanded)
                {
                    pNode.Parent.ForeColor = Color.Red;
                    pNode.Parent.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                    pNode.Parent.ImageIndex = 1;
                    pNode.Parent.SelectedImageIndex = 1;
                }
                // The walk climbs one level per call and stops after a level-1 node has marked its
                // top-level parent. For example, starting at level 3, the parents at levels 2, 1
                // and 0 are each considered. A top-level node has no parent, and the resulting
                // exception is swallowed by the catch.
                if (pNode.Level > 1)
                {
                    Update_ParentNodes(pNode.Parent);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Form Closing

        /// <summary>
        /// "Form Closing" Event For "Ping Assist" Form
        /// </summary>
        /// <param name="sender">Default Item</param>
        /// <param name="e">Default Item</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user-initiated close is cancelled and the window minimized unless an application
            // restart is pending, the nag panel is visible, or the exit came from the menu. In
            // those three cases, and for every other close reason, window sizes are saved and the
            // form closes.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (flagApplicationRestart)
                {
                    Save_MonitorSizes(null);
                }
                else
                {
                    if (panelNagScreen.Visible)
                    {
                        Save_MonitorSizes(null);
                    }
                    else
                    {
                        if (!flagMenuExit)
                        {
                            // Setting Cancel keeps the form and its monitoring alive. Minimizing
                            // it takes the place of closing.
                            e.Cancel = true;
                            WindowState = FormWindowState.Minimized;
                        }
                        else
                        {
                            Save_MonitorSizes(null);
                        }
                    }
                }
            }
            else
            {
                Save_MonitorSizes(null);
            }
        }
        #endregion
        #endregion

        #region Tree View Events
        #region Tree View Node Mouse Click
        /// <summary>
        /// Event On Mouse Click For TreeView
        /// </summary>
        /// <param name="sender">Default Item</param>
        /// <param name="e">Default Item</param>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the clicked node, so actions started from that click work on
            // the node under the mouse. Left-click selection is left to the TreeView's own
            // handling.
            if (e.Button == MouseButtons.Right)
            {
                treeView1.SelectedNode = e.Node;
            }
        }

        #endregion
        #endregion

        #region List View Events


        #region ListView Host - Change Alarm Notifications
        /// <summary>
        /// Applies the alarm notification choices from ChangeAlarmNotificationsForm to every
        /// selected host. It saves the change set to the server, and on success broadcasts the edit
        /// and rebuilds the host list with the same hosts reselected.
        /// </summary>
        private void cntLvhChangeAlarmNotifications_Click(object sender, EventArgs e)
        {
            // Requires that the status code is not -2, that the user is logged in, and that the
            // user has host edit rights. Each failed check shows a warning and returns before the
            // dialog opens.
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
            // tDS_Last receives the data set returned by the server, and isChanged records whether
            // the save succeeded. The finally block acts only when isChanged is true.
            DataSet tDS_Last = new DataSet();
            bool isChanged = false;
            List<string> lvhFocuse = new List<string>();
            ChangeAlarmNotificationsForm cantf = new ChangeAlarmNotificationsForm();
            // Nothing below runs unless the dialog is confirmed with OK, although the dialog is
            // still disposed at the end.
            if (cantf.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    string temp = "";
                    // Sub-item 8 of each list row holds the host Id. It goes into the shared
                    // IdHostForCmd list for the later command, into the filter text, and into
                    // lvhFocuse for reselection after the reload.
                    foreach (ListViewItem lvi in listViewHost1.SelectedItems)
                    {
                        IdHostForCmd.Add(Convert.ToInt32(lvi.SubItems[8].Text));
                        // For example, ids 12 and 15 give the text "'12', '15', ", which is placed
                        // inside an IN clause on DS_Main's Id column.
                        temp = temp + "'" + lvi.SubItems[8].Text + "', ";
                        lvhFocuse.Add(lvi.SubItems[8].Text);
                    }
                    // With no rows selected, nothing is changed or saved, and the finally block
                    // below runs with isChanged left false.
                    if (temp.Length > 0)
                    {
                        DataRow[] dRows = DS_Main.Tables[0].Select("Id IN (" + temp + ")");
                        foreach (DataRow dRow in dRows)
                        {
                            // Each option is tri-state. Checked writes true and Unchecked writes
                            // false. Indeterminate leaves the row's current value, so a bulk edit
                            // can change some options and keep mixed values in the others.
                            if (cantf.GetAlarmOnSoundStatus == CheckState.Checked)
                            {
                                dRow["AlarmOnSoundNotification"] = true;
                            }
                            else if (cantf.GetAlarmOnSoundStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOnSoundNotification"] = false;
                            }
                            if (cantf.GetAlarmOnEmailStatus == CheckState.Checked)
                            {
                                dRow["AlarmOnEmailNotification"] = true;
                            }
                            else if (cantf.GetAlarmOnEmailStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOnEmailNotification"] = false;
                            }
                            if (cantf.GetAlarmOnTrayStatus == CheckState.Checked)
                            {
                                dRow["AlarmOnTrayNotification"] = true;
                            }
                            else if (cantf.GetAlarmOnTrayStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOnTrayNotification"] = false;
                            }
                            if (cantf.GetAlarmOnNetworkStatus == CheckState.Checked)
                            {
                                dRow["AlarmOnNetworkNotification"] = true;
                            }
                            else if (cantf.GetAlarmOnNetworkStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOnNetworkNotification"] = false;
                            }
                            if (cantf.GetAlarmOnSmsStatus == CheckState.Checked)
                            {
                                dRow["AlarmOnSmsNotification"] = true;
                            }
                            else if (cantf.GetAlarmOnSmsStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOnSmsNotification"] = false;
                            }
                            if (cantf.GetAlarmOffSoundStatus == CheckState.Checked)
                            {
                                dRow["AlarmOffSoundNotification"] = true;
                            }
                            else if (cantf.GetAlarmOffSoundStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOffSoundNotification"] = false;
                            }
                            if (cantf.GetAlarmOffEmailStatus == CheckState.Checked)
                            {
                                dRow["AlarmOffEmailNotification"] = true;
                            }
                            else if (cantf.GetAlarmOffEmailStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOffEmailNotification"] = false;
                            }
                            if (cantf.GetAlarmOffTrayStatus == CheckState.Checked)
                            {
                                dRow["AlarmOffTrayNotification"] = true;
                            }
                            else if (cantf.GetAlarmOffTrayStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOffTrayNotification"] = false;
                            }
                            if (cantf.GetAlarmOffNetworkStatus == CheckState.Checked)
                            {
                                dRow["AlarmOffNetworkNotification"] = true;
                            }
                            else if (cantf.GetAlarmOffNetworkStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOffNetworkNotification"] = false;
                            }
                            if (cantf.GetAlarmOffSmsStatus == CheckState.Checked)
                            {
                                dRow["AlarmOffSmsNotification"] = true;
                            }
                            else if (cantf.GetAlarmOffSmsStatus == CheckState.Unchecked)
                            {
                                dRow["AlarmOffSmsNotification"] = false;
                            }
                            // The delay value is written only when its box is checked. Otherwise
                            // each host keeps its own delay.
                            if (cantf.GetAlarmOnNotificationsDelayStatus == CheckState.Checked)
                            {
                                dRow["AlarmOnNotificationsDelay"] = cantf.GetAlarmOnNotificationsDelayValue;

                            }
                        }
                        object[] odHelp = new object[3];
                        // GetChanges sends only the modified rows. The returned array holds the
                        // server's data set in slot 0, a SaveReturnStatus byte in slot 1, and the
                        // new DS_Main number in slot 2.
                        odHelp = _client.Save_DS_Main(DS_Main.GetChanges());
                        // A null reply or an Error status discards all local edits with
                        // RejectChanges, so DS_Main matches the server again.
                        if (odHelp == null || (byte)odHelp[1] == (byte)SaveReturnStatus.Error)
                        {
                            isChanged = false;
                            DS_Main.RejectChanges();
                            MessageBox.Show(Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)odHelp[1] == (byte)SaveReturnStatus.HostDeleted)
                        {
                            // When hosts were deleted on the server, its returned copy replaces
                            // DS_Main, if one came back, together with the new number, and all
                            // lists are reloaded before the warning appears.
                            isChanged = false;
                            tDS_Last = (DataSet)odHelp[0];
                            if (tDS_Last != null)
                            {
                                DS_Main = tDS_Last;
                                DS_Main_Number = (int)odHelp[2];
                                ReloadAllLists();
                            }
                            MessageBox.Show(Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if ((byte)odHelp[1] == (byte)SaveReturnStatus.Changed)
                        {
                            // When the server data has changed, the warning is shown first and
                            // then the server copy replaces the local data set. The local edits
                            // are not reapplied.
                            MessageBox.Show(Properties.Resources.MainForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            isChanged = false;
                            tDS_Last = (DataSet)odHelp[0];
                            if (tDS_Last != null)
                            {
                                DS_Main = tDS_Last;
                                DS_Main_Number = (int)odHelp[2];
                                ReloadAllLists();
                            }
                        }
                        else
                        {
                            // Any other status is treated as success. The returned data set and
                            // number are kept so the finally block can install them and announce
                            // the edit.
                            isChanged = true;
                            tDS_Last = (DataSet)odHelp[0];
                            DS_Main_Number = (int)odHelp[2];
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure during the edit or the save rejects the pending changes in
                    // DS_Main's first table and shows the exception text.
                    isChanged = false;
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DS_Main.Tables[0].RejectChanges();
                }
                finally
                {
                    // Everything below runs only after a successful save. On all other paths the
                    // host ids collected in IdHostForCmd are not cleared here.
                    if (isChanged)
                    {
                        string nameStr = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                        try
                        {
                            if (IdHostForCmd.Count > 0)
                            {
                                // Announces the edited host ids and the new DS_Main number under
                                // this machine's label. A failure to send is ignored, so the local
                                // reload still happens.
                                _client.SendCommand(Command.EditHost, IdHostForCmd, nameStr, DS_Main_Number);
                            }
                        }
                        catch
                        {
                        }
                        IdHostForCmd.Clear();
                        // The server's returned data set becomes the local copy before the host
                        // list is rebuilt from it.
                        DS_Main = tDS_Last;
                        Load_ListViewHost1();
                        // Paste is disabled after the reload.
                        btnPasteHost.Enabled = false;
                        cntLvhPasteHost.Enabled = false;
                        if (lvhFocuse.Count > 0)
                        {
                            // Reloading rebuilds the list items, so the earlier selection is
                            // restored by matching each saved Id against sub-item 8. The inner
                            // loop stops at the first match.
                            foreach (string ss in lvhFocuse)
                            {
                                foreach (ListViewItem lvi in listViewHost1.Items)
                                {
                                    if (lvi.SubItems[8].Text == ss)
                                    {
                                        lvi.Selected = true;
                                        lvi.Focused = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // With at least one host reselected, the list scrolls to the first one and
                        // the edit, delete, copy, cut and option commands are enabled.
                        if (listViewHost1.SelectedItems.Count > 0)
                        {
                            listViewHost1.EnsureVisible(listViewHost1.SelectedItems[0].Index);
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

                            // The log and statistics commands work on one host, so they are
                            // enabled only when exactly one row is selected and disabled for
                            // multiple selections. Trace and external commands follow the same
                            // rule, overriding the earlier enabling.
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
                            // Export is enabled for any non-empty selection.
                            cntLvhExport.Enabled = true;

                        }
                    }
                    // The cursor is reset in the finally block, so it returns to normal after both
                    // success and failure once the dialog was confirmed.
                    Cursor = Cursors.Default;
                }
            }
            // A form shown with ShowDialog is not disposed on close, so it is disposed here
            // whether or not the user confirmed it.
            cantf.Dispose();

        }

        #endregion
        #endregion
    }
}

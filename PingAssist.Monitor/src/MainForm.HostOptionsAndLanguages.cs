/*
 * Handles three menu actions of the main window: bulk changes to the logging and statistics flags
 * of the selected hosts, bulk changes to their ping and scheduler options, and switching the
 * interface language. Both host handlers follow one path. They check the monitor state, the login
 * and the edit right, show a dialog, write its choices into the matching DS_Main rows, send only
 * the changed rows through _client, and on success broadcast an EditHost command with the new
 * DS_Main_Number and rebuild the host list. The language handlers store a culture code in the
 * Language row of DS_ServiceSettings, save it, switch the UI culture and offer a restart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using ServerClient;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.Resources;

namespace PingAssist
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Applies the four tri-state choices of ChangeLogOptionsForm to every selected host in one
        /// save. It shares IdHostForCmd, DS_Main and DS_Main_Number with the rest of MainForm.
        /// </summary>
        private void cntLvhChangeLogStatisticsOptions_Click(object sender, EventArgs e)
        {
            // A status code of -2 blocks all editing: the message appears and the method returns
            // before any dialog is created or any row is touched.
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The checks run in a fixed order. A user who is not logged in sees the login message
            // even if they also lack the edit right.
            if (!User.LoginStatus)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Logged-in users still need the EditHost right. Without it nothing below runs.
            if (!User.EditHost)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // DS2 receives the server's copy of the data. It is swapped into DS_Main in the
            // finally block only when the save reported success.
            DataSet DS2 = new DataSet();
            bool flagOp = false;
            List<string> selectedHostName = new List<string>();

            // The dialog is disposed at the end of the method whichever button closed it, since
            // nothing between here and there returns early.
            ChangeLogOptionsForm formChange = new ChangeLogOptionsForm();

            if (formChange.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    string searchFilter = "";

                    // Sub-item 8 of each list row carries the host Id. Each selected host adds
                    // that Id as an int to IdHostForCmd for the broadcast, as quoted text to the
                    // row filter, and as text to selectedHostName for reselecting later. For
                    // example, selecting hosts 5 and 9 puts 5 and 9 into all three.
                    foreach (ListViewItem item in listViewHost1.SelectedItems)
                    {
                        IdHostForCmd.Add(Convert.ToInt32(item.SubItems[8].Text));
                        searchFilter += "'" + item.SubItems[8].Text + "', ";
                        selectedHostName.Add(item.SubItems[8].Text);
                    }

                    // With nothing selected the filter stays empty, so nothing is saved, flagOp
                    // stays false and the finally block only restores the cursor.
                    if (searchFilter.Length > 0)
                    {
                        DataRow[] rows;
                        rows = DS_Main.Tables[0].Select("Id IN (" + searchFilter + ")");
                        foreach (DataRow row in rows)
                        {
                            // Indeterminate leaves the column as it was, so a dialog opened on
                            // several hosts changes only the flags the user actually set. If host
                            // 5 has AlarmLog true and host 9 false, Indeterminate keeps both
                            // values.
                            if (formChange.GetAlarmLogStatus == CheckState.Checked)
                            {
                                row["AlarmLog"] = true;
                            }
                            else
                            {
                                if (formChange.GetAlarmLogStatus == CheckState.Unchecked)
                                {
                                    row["AlarmLog"] = false;
                                }
                            }

                            if (formChange.GetAlarmStatisticsStatus == CheckState.Checked)
                            {
                                row["AlarmStatistics"] = true;
                            }
                            else
                            {
                                if (formChange.GetAlarmStatisticsStatus == CheckState.Unchecked)
                                {
                                    row["AlarmStatistics"] = false;
                                }
                            }

                            if (formChange.GetPingLogStatus == CheckState.Checked)
                            {
                                row["PingLog"] = true;
                            }
                            else
                            {
                                if (formChange.GetPingLogStatus == CheckState.Unchecked)
                                {
                                    row["PingLog"] = false;
                                }
                            }

                            if (formChange.GetPingStatisticsStatus == CheckState.Checked)
                            {
                                row["PingStatistics"] = true;
                            }
                            else
                            {
                                if (formChange.GetPingStatisticsStatus == CheckState.Unchecked)
                                {
                                    row["PingStatistics"] = false;
                                }
                            }
                        }
                       

                        // The server reply holds three items: index 0 is the server's DataSet,
                        // index 1 a SaveReturnStatus byte, and index 2 the new DS_Main_Number.
                        System.Object[] results = new Object[3];

                        // GetChanges collects only modified rows. If every box was left
                        // Indeterminate, no row changed and GetChanges yields null.
                        results = _client.Save_DS_Main(DS_Main.GetChanges());

                        // On a null reply or an Error status, RejectChanges puts the edited rows
                        // back to their last accepted values, so the list does not show settings
                        // the server never stored.
                        if (results == null || (byte)results[1] == (byte)SaveReturnStatus.Error)
                        {
                            // gives error: maybe the server is offline!
                            flagOp = false;

                            DS_Main.RejectChanges();

                            MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if ((byte)results[1] == (byte)SaveReturnStatus.HostDeleted)
                        {
                            // update failed due to concurrency error
                            flagOp = false;

                            // When a host was removed on the server, its current DataSet replaces
                            // the local one and all lists reload. DS_Main and the lists are then
                            // no longer the copies that were edited.
                            DS2 = (DataSet)results[0];

                            if (DS2 != null)
                            {
                                DS_Main = DS2;
                                // The number returned with the server's DataSet is kept alongside
                                // it, because later commands send DS_Main_Number to identify which
                                // data state they refer to.
                                DS_Main_Number = (int)results[2];
                                ReloadAllLists();
                            }

                            MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if ((byte)results[1] == (byte)SaveReturnStatus.Changed)
                        {
                            // duplicate record(s) error
                            MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            // The refresh below mirrors the HostDeleted branch, but the message is
                            // shown first. The edits are dropped and the server's DataSet takes
                            // over.
                            flagOp = false;

                            DS2 = (DataSet)results[0];

                            if (DS2 != null)
                            {
                                DS_Main = DS2;
                                DS_Main_Number = (int)results[2];
                                ReloadAllLists();
                            }

                        }
                        else
                        {
                            // ok  
                            flagOp = true;

                            // On success the returned DataSet is only held in DS2. The finally
                            // block sends the command before swapping it into DS_Main.
                            DS2 = (DataSet)results[0];

                            DS_Main_Number = (int)results[2];
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the loop or the save, such as a failed Id conversion or a
                    // cast of the reply, ends here. The first table's pending edits are undone and
                    // the finally block skips the refresh.
                    flagOp = false;

                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DS_Main.Tables[0].RejectChanges();
                }
                finally
                {
                    // The finally block runs after every branch and after the catch. Only the
                    // success branch sets flagOp, so only a confirmed save rebuilds the list.
                    if (flagOp == true)
                    {
                        // The sender label is the local machine name followed by the user text in
                        // brackets, for example PC1 (admin).
                        string userNameInfo = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                        try
                        {
                            // A failed broadcast is swallowed. The save has already succeeded, so
                            // the local refresh below still runs.
                            if (IdHostForCmd.Count > 0)
                                _client.SendCommand(Command.EditHost, IdHostForCmd, userNameInfo, DS_Main_Number);
                        }
                        catch
                        {

                        }

                        // IdHostForCmd is cleared only on this path, after the Ids have been
                        // handed to SendCommand.
                        IdHostForCmd.Clear();

                        // The server's copy replaces DS_Main before the list is rebuilt, so the
                        // list shows the data as the server stored it.
                        DS_Main = DS2;

                        Load_ListViewHost1();

                        // Paste is switched off after the save, whatever state it had before.
                        btnPasteHost.Enabled = false;
                        cntLvhPasteHost.Enabled = false;

                        // The hosts that were selected before the save are selected again by
                        // matching sub-item 8 against the saved Ids. The break stops at the first
                        // row with that Id. For example, with saved Ids 5 and 9, two rows end up
                        // selected and the last one matched holds focus.
                        if (selectedHostName.Count > 0)
                        {
                            foreach (string item in selectedHostName)
                            {
                                foreach (ListViewItem item1 in listViewHost1.Items)
                                {
                                    if (item1.SubItems[8].Text == item)
                                    {
                                        item1.Selected = true;
                                        item1.Focused = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // If no saved Id is found in the rebuilt list, the buttons keep whatever
                        // state they had.
                        if (listViewHost1.SelectedItems.Count > 0)
                        {
                            // The list scrolls to the first selected row so the edited hosts are
                            // on screen.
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

                            // The log and statistics buttons work on one host only. They are
                            // enabled when exactly one row is selected and disabled for a
                            // multi-selection.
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
                                // This branch and the one below set Trace and ExternalCommands
                                // again. They end up enabled only when exactly one host is
                                // selected, overriding the true set a few lines above.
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

                            // Export stays available for any non-empty selection.
                            cntLvhExport.Enabled = true;

                        }
                    }

                    // Resetting the cursor inside finally restores it even after the catch showed
                    // an error.
                    this.Cursor = Cursors.Default;

                }
            }

            formChange.Dispose();
        }

        /// <summary>
        /// Applies ChangePingOptionsForm to every selected host in one save. Numeric options change
        /// only when their enabled flag is set, and the flag options use the same tri-state rule as
        /// the log options. It uses the same save, broadcast and reselect flow as the log options
        /// handler.
        /// </summary>
        private void cntLvhChangePingOptions_Click(object sender, EventArgs e)
        {
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (!User.LoginStatus)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (!User.EditHost)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DataSet DS2 = new DataSet();
            bool flagOp = false;
            List<string> selectedHostName = new List<string>();

            // The dialog receives DS_MonitorSettings.
            ChangePingOptionsForm formOptions = new ChangePingOptionsForm(DS_MonitorSettings);

            if (formOptions.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    string searchFilter = "";

                    // As in the log options handler, sub-item 8 is the host Id, collected three
                    // times: for the broadcast, the row filter and reselecting.
                    foreach (ListViewItem item in listViewHost1.SelectedItems)
                    {
                        IdHostForCmd.Add(Convert.ToInt32(item.SubItems[8].Text));
                        searchFilter += "'" + item.SubItems[8].Text + "', ";
                        selectedHostName.Add(item.SubItems[8].Text);
                    }

                    if (searchFilter.Length > 0)
                    {
                        DataRow[] rows;
                        rows = DS_Main.Tables[0].Select("Id IN (" + searchFilter + ")");
                        foreach (DataRow row in rows)
                        {
                            // Each numeric option is written only when enabled. For example,
                            // enabling only the timeout sets PingTimeout on every selected host
                            // and keeps each host's own size, TTL, interval and attempt counts.
                            if (formOptions.GetNumPingSizeEnabled == true)
                            {
                                row["PingSize"] = formOptions.GetNumPingSizeValue;
                            }

                            if (formOptions.GetNumPingTTLEnabled == true)
                            {
                                row["PingTTL"] = formOptions.GetNumPingTTLValue;
                            }

                            if (formOptions.GetNumPingTimeoutEnabled == true)
                            {
                                row["PingTimeout"] = formOptions.GetNumPingTimeoutValue;
                            }

                            if (formOptions.GetNumPingIntervalEnabled == true)
                            {
                                row["PingInterval"] = formOptions.GetNumPingIntervalValue;
                            }

                            if (formOptions.GetNumPingAttemptsAlarmOnEnabled == true)
                            {
                                row["PingAttemptsBeforeAlarmOn"] = formOptions.GetNumPingAttemptsAlarmOnValue;
                            }

                            if (formOptions.GetNumPingAttemptsAlarmOffEnabled == true)
                            {
                                row["PingAttemptsBeforeAlarmOff"] = formOptions.GetNumPingAttemptsAlarmOffValue;
                            }

                            // Checked or Unchecked overwrites PingDonotFragment on every selected
                            // host. Indeterminate keeps each host's own value.
                            if (formOptions.GetPingDonotFragment == CheckState.Checked)
                            {
                                row["PingDonotFragment"] = true;
                            }
                            else
                            {
                                if (formOptions.GetPingDonotFragment == CheckState.Unchecked)
                                {
                                    row["PingDonotFragment"] = false;
                                }
                            }

                            // The threshold value is written together with the flag whether the
                            // flag is Checked or Unchecked. Under Indeterminate both columns stay
                            // as they were.
                            if (formOptions.GetAlarmOnPingResponseMore == CheckState.Checked)
                            {
                                row["AlarmOnPingResponseMore"] = true;
                                row["AlarmOnPingResponseValue"] = formOptions.GetAlarmOnPingResponseValue;
                            }
                            else
                            {
                                if (formOptions.GetAlarmOnPingResponseMore == CheckState.Unchecked)
                                {
                                    row["AlarmOnPingResponseMore"] = false;
                                    row["AlarmOnPingResponseValue"] = formOptions.GetAlarmOnPingResponseValue;
                                }
                            }

                            // A Checked scheduler writes the whole schedule: seven day statuses,
                            // the use flags for ranges 2 to 6, and the start and end of all six
                            // ranges. No use flag is written for range 1.
                            if (formOptions.GetUseScheduler == CheckState.Checked)
                            {
                                row["UseScheduler"] = true;

                                row["statusSunday"] = formOptions.GetStatusSunday;
                                row["statusMonday"] = formOptions.GetStatusMonday;
                                row["statusTuesday"] = formOptions.GetStatusTuesday;
                                row["statusWednesday"] = formOptions.GetStatusWednesday;
                                row["statusThursday"] = formOptions.GetStatusThursday;
                                row["statusFriday"] = formOptions.GetStatusFriday;
                                row["statusSaturday"] = formOptions.GetStatusSaturday;

                                row["useRange2"] = formOptions.GetUseRange2;
                                row["useRange3"] = formOptions.GetUseRange3;
                                row["useRange4"] = formOptions.GetUseRange4;
                                row["useRange5"] = formOptions.GetUseRange5;
                                row["useRange6"] = formOptions.GetUseRange6;

                                // Each range bound is stored as its Ticks count, in 100-nanosecond
                                // units. Whatever reads these columns must rebuild the same type
                                // from that count.
                                row["range1_1"] = formOptions.GetRange1_1.Ticks;
                                row["range1_2"] = formOptions.GetRange1_2.Ticks;

                                row["range2_1"] = formOptions.GetRange2_1.Ticks;
                                row["range2_2"] = formOptions.GetRange2_2.Ticks;

                                row["range3_1"] = formOptions.GetRange3_1.Ticks;
                                row["range3_2"] = formOptions.GetRange3_2.Ticks;

                                row["range4_1"] = formOptions.GetRange4_1.Ticks;
                                row["range4_2"] = formOptions.GetRange4_2.Ticks;

                                row["range5_1"] = formOptions.GetRange5_1.Ticks;
                                row["range5_2"] = formOptions.GetRange5_2.Ticks;

                                row["range6_1"] = formOptions.GetRange6_1.Ticks;
                                row["range6_2"] = formOptions.GetRange6_2.Ticks;
                                
                            }
                            else
                            {
                                // Unchecked clears only UseScheduler. The stored day statuses and
                                // ranges stay in the row.
                                if (formOptions.GetUseScheduler == CheckState.Unchecked)
                                {
                                    row["UseScheduler"] = false;
                                }
                            }

                        }

                        System.Object[] results = new Object[3];

                        // Only the modified rows go to the server, and the reply uses the same
                        // three-item layout as the log options save.
                        results = _client.Save_DS_Main(DS_Main.GetChanges());

                        // On a null reply or an Error status, the local edits are rolled back so
                        // the list matches what the server holds.
                        if (results == null || (byte)results[1] == (byte)SaveReturnStatus.Error)
                        {
                            // gives error: maybe the server is offline!
                            flagOp = false;

                            DS_Main.RejectChanges();

                            MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if ((byte)results[1] == (byte)SaveReturnStatus.HostDeleted)
                        {
                            // update failed due to concurrency error
                            flagOp = false;

                            // A host removed on the server makes its DataSet replace the local
                            // one. Everything is reloaded and the edits are dropped.
                            DS2 = (DataSet)results[0];

                            if (DS2 != null)
                            {
                                DS_Main = DS2;
                                DS_Main_Number = (int)results[2];
                                ReloadAllLists();
                            }

                            MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if ((byte)results[1] == (byte)SaveReturnStatus.Changed)
                        {
                            // duplicate record(s) error
                            MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            flagOp = false;

                            // A Changed status also replaces the local data with the server's and
                            // discards the edits.
                            DS2 = (DataSet)results[0];

                            if (DS2 != null)
                            {
                                DS_Main = DS2;
                                DS_Main_Number = (int)results[2];
                                ReloadAllLists();
                            }

                        }
                        else
                        {
                            // ok  
                            flagOp = true;

                            // On success DS2 waits until the command has been sent, then becomes
                            // DS_Main in the finally block.
                            DS2 = (DataSet)results[0];

                            DS_Main_Number = (int)results[2];
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception rolls back the first table's edits, and flagOp stays false so
                    // the list is not rebuilt.
                    flagOp = false;

                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DS_Main.Tables[0].RejectChanges();
                }
                finally
                {
                    // Only a confirmed save broadcasts EditHost with the new DS_Main_Number and
                    // rebuilds the list.
                    if (flagOp == true)
                    {
                        string userNameInfo = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                        try
                        {
                            // A broadcast failure is ignored, because the server has already
                            // stored the change.
                            if (IdHostForCmd.Count > 0)
                                _client.SendCommand(Command.EditHost, IdHostForCmd, userNameInfo, DS_Main_Number);
                        }
                        catch
                        {

                        }

                        // Clearing the Ids here keeps them out of the next command.
                        IdHostForCmd.Clear();

                        DS_Main = DS2;

                        Load_ListViewHost1();

                        btnPasteHost.Enabled = false;
                        cntLvhPasteHost.Enabled = false;

                        // The previous selection is restored by host Id, taking the first matching
                        // row for each Id.
                        if (selectedHostName.Count > 0)
                        {
                            foreach (string item in selectedHostName)
                            {
                                foreach (ListViewItem item1 in listViewHost1.Items)
                                {
                                    if (item1.SubItems[8].Text == item)
                                    {
                                        item1.Selected = true;
                                        item1.Focused = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // The button states follow the restored selection. The log buttons need
                        // exactly one selected host.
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

                    // The cursor resets here even after an error.
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Switches the stored language to en-US, saves it on the server, updates the language menu
        /// and the UI culture, and offers to restart the program. If the settings table has no
        /// Language row, nothing happens.
        /// </summary>
        private void enUSlanguage_Click(object sender, EventArgs e)
        {
        
            DataRow foundRow;

            // Rows.Find looks up the first table by its primary key, so that table must have one.
            // The key value here is the setting name Language.
            foundRow = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (foundRow != null)
            {
                this.Cursor = Cursors.WaitCursor;

                // The value is changed before the try block. If the save throws, the catch undoes
                // it with RejectChanges.
                foundRow["Value"] = "en-US";

                try
                {
                    // The whole settings DataSet is sent, and the DataSet the server returns
                    // replaces the local one a few lines below.
                    DataSet DS = _client.Save_DS_ServiceSettings(DS_ServiceSettings);


                    // The language menu header copies the picture and text of the chosen item.
                    languages.Image = enUSlanguage.Image;
                    languages.Text = enUSlanguage.Text;

                    btnLanguages.Image = LoadImage("Flags\\us32.png");
                    btnLanguages.Text = "English (US)";
                    
                    DS_ServiceSettings = DS;

                    // Only the UI culture of the current thread changes. Controls already built
                    // keep their text, which is why a restart is offered below.
                    CultureInfo newCulture = new CultureInfo("en-US");
                    Thread.CurrentThread.CurrentUICulture = newCulture;

                    string userNameInfo = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        // The ChangeLanguage command carries no host list and a data number of 0.
                        // It is sent only while IdHostForCmd has entries, and any failure is
                        // ignored.
                        if (IdHostForCmd.Count > 0)
                            _client.SendCommand(Command.ChangeLanguage, null, userNameInfo, 0);
                    }
                    catch
                    {

                    }
                 

                  
                    
                    // OK closes this window and starts a new process. Cancel keeps the program
                    // running with the new culture applied only to resources loaded from now on.
                    if (MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox15, "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // The flag is set before Close, so code that runs while the form closes
                        // can read it.
                        flagApplicationRestart = true;

                        try
                        {
                            this.Close();

                            // The new process is started from the program's startup folder after
                            // Close. Any exception from closing or starting is swallowed.
                            System.Diagnostics.Process.Start(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "PingMonitor.exe"));

                        }
                        catch
                        {

                        }
                    
                    }
                    

                }
                catch (Exception ex)
                {
                    // The error shows the common message plus the exception text. RejectChanges
                    // then undoes the pending Language value.
                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DS_ServiceSettings.RejectChanges();
                }
                // The cursor is restored whether the save succeeded or failed.
                this.Cursor = Cursors.Default;
            }
 
        }

        /// <summary>
        /// Works like the en-US handler, but stores it-IT, shows the Italian flag and label, and
        /// sets the it-IT UI culture.
        /// </summary>
        private void itITlanguage_Click(object sender, EventArgs e)
        {

            DataRow foundRow;

            foundRow = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (foundRow != null)
            {
                this.Cursor = Cursors.WaitCursor;

                // The value is written before saving, so a failed save rolls it back in the catch
                // below.
                foundRow["Value"] = "it-IT";

                try
                {
                    DataSet DS = _client.Save_DS_ServiceSettings(DS_ServiceSettings);


                    languages.Image = itITlanguage.Image;
                    languages.Text = itITlanguage.Text;

                    // The server's returned settings replace the local copy before the culture is
                    // switched.
                    DS_ServiceSettings = DS;

                    btnLanguages.Image = LoadImage("Flags\\it32.png");
                    btnLanguages.Text = "Italiano (Italia)";

                    CultureInfo newCulture = new CultureInfo("it-IT");
                    // Only the current thread's UI culture changes. Already-built controls keep
                    // their text until the restart.
                    Thread.CurrentThread.CurrentUICulture = newCulture;

                    string userNameInfo = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        if (IdHostForCmd.Count > 0)
                            _client.SendCommand(Command.ChangeLanguage, null, userNameInfo, 0);
                    }
                    catch
                    {

                    }


                    if (MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox15, "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // The restart flag is set before Close so it is in place while the form
                        // closes.
                        flagApplicationRestart = true;

                        try
                        {
                            this.Close();

                            System.Diagnostics.Process.Start(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "PingMonitor.exe"));

                        }
                        catch
                        {

                        }
                    }


                }
                catch (Exception ex)
                {
                    // A save failure reports the exception and undoes the Language value.
                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DS_ServiceSettings.RejectChanges();
                }
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Works like the en-US handler, but stores pt-PT, shows the Portuguese flag and label, and
        /// sets the pt-PT UI culture.
        /// </summary>
        private void ptPTlanguage_Click(object sender, EventArgs e)
        {

            DataRow foundRow;

            foundRow = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (foundRow != null)
            {
                this.Cursor = Cursors.WaitCursor;

                // The change is pending until the save returns. The catch rejects it if the save
                // throws.
                foundRow["Value"] = "pt-PT";

                try
                {
                    DataSet DS = _client.Save_DS_ServiceSettings(DS_ServiceSettings);


                    languages.Image = ptPTlanguage.Image;
                    languages.Text = ptPTlanguage.Text;

                    // The DataSet returned by the server becomes the local settings copy.
                    DS_ServiceSettings = DS;

                    btnLanguages.Image = LoadImage("Flags\\pt32.png");
                    btnLanguages.Text = "Português (Portugal)";

                    CultureInfo newCulture = new CultureInfo("pt-PT");
                    // Resources loaded after this point use pt-PT. Text already on screen changes
                    // only after a restart.
                    Thread.CurrentThread.CurrentUICulture = newCulture;

                    string userNameInfo = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        if (IdHostForCmd.Count > 0)
                            _client.SendCommand(Command.ChangeLanguage, null, userNameInfo, 0);
                    }
                    catch
                    {

                    }


                    if (MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox15, "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // Setting the flag before Close lets code that runs during closing see
                        // that a restart is under way.
                        flagApplicationRestart = true;

                        try
                        {
                            this.Close();

                            System.Diagnostics.Process.Start(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "PingMonitor.exe"));

                        }
                        catch
                        {

                        }
                    }


                }
                catch (Exception ex)
                {
                    // On failure the user sees the exception text and the Language row goes back
                    // to its previous value.
                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DS_ServiceSettings.RejectChanges();
                }
                this.Cursor = Cursors.Default;
            }

        }


    }
}

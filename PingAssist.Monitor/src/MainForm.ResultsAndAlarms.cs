/*
 * Polls the monitoring service for the latest ping results, compares each new snapshot with the
 * previous one, and turns alarm-status changes into queued tray and sound notifications. DoWork
 * fetches a seven-element reply with up to five tries and keeps a copy of the snapshot in
 * DT_Results under locker. It also collects the host Ids to redraw in UpdateResultsIdList and then
 * calls UpdateResults, which moves itself onto the UI thread through Invoke to repaint the host
 * list or show the nag screen. Alarm flags and message lists are shared under
 * AlarmNotificationLocker with two timer handlers: one drains the message lists into tray
 * balloons, the other starts bkgSound to play the on and off alarm sounds. DT_Results_Number is
 * sent with every request and replaced by each processed reply's DisplayExpression, so a reply
 * carrying the same value is skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using ProgressODoom;

namespace PingAssist
{
    public partial class MainForm : Form
	{
        /// <summary>
        /// Retrieves the current results from the service and queues alarm notifications
        /// </summary>
        private void DoWork(object state)
        {
            // _DT_Results is a scratch table reused by every call. Clearing its rows first means a
            // fetch that fails or returns early leaves no rows from the previous run behind.
            // DataTable.Clear removes rows only, so the columns and the DisplayExpression stay as
            // they were.
            if (_DT_Results != null)
            {
                _DT_Results.Clear();
            }

            // With status code -2 no service call is made at all. The method returns before the
            // retry loop, so flagGetDT_Results and _connectToServiceStatus are not touched on this
            // path.
            if (MonitorSettings_StatusCode == -2)
            {
                return;
            }

            // Receives the reply from Get_DT_Results. The array allocated here is simply replaced
            // by the array the service returns.
            Object[] Return_Value = new Object[7];

            bool flagIsSuccess = true;

            // Makes at most five attempts. A successful attempt breaks out after its finally block
            // has run, and a failed one sleeps 50 ms before retrying. Five failures in a row
            // therefore cost five calls plus 250 ms of sleep.
            for (int i = 0; i < 5; i++)
            {
                // Reset at the start of every attempt, so a failure on an earlier attempt cannot
                // block the result processing in the finally block of a later, successful one.
                flagIsSuccess = true;

                try
                {
                    // The DisplayExpression value stored from the last processed snapshot is
                    // passed along with the client name and settings code on every call.
                    Return_Value = _client.Get_DT_Results(clientName, DT_Results_Number, MonitorSettings_Code);

                    // Element 6 of the service reply is the licence status: -2 and -3 switch the
                    // form to the nag screen. Element 5 is stored as _DS_Main_Number. Element 0 is
                    // the results table, and elements 1 to 4 are the ping, email, network and SMS
                    // flags.
                    if ((Int32)Return_Value[6] == -2)
                    {
                        // The reply table is stored and the status code switched only on the first
                        // reply that changes the code to -2, and only when no application restart
                        // is in progress. Later replies with the same code leave _DT_Results as
                        // the emptied table cleared above.
                        if ((!flagApplicationRestart) && MonitorSettings_StatusCode != -2)
                        {
                            _DT_Results = (DataTable)Return_Value[0];
                            MonitorSettings_StatusCode = -2;
                        }
                    }
                    else if ((Int32)Return_Value[6] == -3)
                    {
                        // Same rule for code -3: the table and code are taken only when the code
                        // changes and no restart is in progress.
                        if ((!flagApplicationRestart) && MonitorSettings_StatusCode != -3)
                        {
                            _DT_Results = (DataTable)Return_Value[0];
                            MonitorSettings_StatusCode = -3;
                        }
                    }
                    else
                    {
                        // For a normal reply the table is always taken, and the flags below are
                        // overwritten from elements 1 to 5.
                        _DT_Results = (DataTable)Return_Value[0];

                        // Runs only when the service reports that the ping process has stopped
                        // while the form still thinks it is running. It is called before
                        // FlagStatusPingProcess is overwritten on the next line, so UpdateResults
                        // still sees the old true value.
                        if (FlagStatusPingProcess && !(bool)Return_Value[1])
                        {
                            UpdateResults();
                        }

                        FlagStatusPingProcess = (bool)Return_Value[1];
                        FlagStatusEmailNotification = (bool)Return_Value[2];
                        FlagStatusNetworkNotification = (bool)Return_Value[3];
                        FlagStatusSmsNotification = (bool)Return_Value[4];
                        _DS_Main_Number = (Int32)Return_Value[5];

                        // A normal reply resets the count of consecutive failed calls to zero.
                        // Replies with code -2 or -3 leave the count unchanged.
                        _connectToServiceStatus = 0;
                    }
                }
                catch (System.Exception)
                {
                    // Any exception from the call or from casting the reply marks this attempt as
                    // failed. The count below grows by one for each failed attempt, so it can grow
                    // by up to five per DoWork call.
                    flagIsSuccess = false;
                    _connectToServiceStatus++;
                }
                finally
                {
                    // The finally block runs after success and failure alike. The flagIsSuccess
                    // test limits processing to successful calls, and the column check skips
                    // replies whose table has no columns.
                    if ((flagIsSuccess) && (_DT_Results != null) && (_DT_Results.Columns.Count > 0))
                    {
                        // DT_Results holds the previous snapshot. When it has columns, the new
                        // rows are compared against it and only changes raise alarms; otherwise
                        // the else branch treats this reply as the first snapshot.
                        if ((DT_Results != null) && (DT_Results.Columns.Count > 0))
                        {
                            // An equal DisplayExpression means this reply carries the snapshot
                            // that was already processed. In that case nothing is compared, queued
                            // or redrawn.
                            if (DT_Results_Number != _DT_Results.DisplayExpression)
                            {
                                // Stored before the rows are processed, so the next request sends
                                // this value.
                                DT_Results_Number = _DT_Results.DisplayExpression;

                                UpdateResultsIdList.Clear();

                                // locker guards DT_Results and the host list. UpdateResults takes
                                // the same lock when it reads DT_Results, so the rows are never
                                // read while a new copy is being assigned.
                                lock (locker)
                                {
                                    foreach (DataRow H in _DT_Results.Rows)
                                    {
                                        String Id = H["Id"].ToString();

                                        // Rows with an empty Id are skipped entirely: they are
                                        // neither redrawn nor checked for alarms.
                                        if (Id.Length > 0)
                                        {
                                            // Rows whose Type is exactly "Host" take the host path
                                            // and end with continue. Every other Type falls
                                            // through to the group path further down.
                                            if (H["Type"].ToString() == "Host")
                                            {
                                                // The Id is added before the alarm comparison. A
                                                // host whose alarm status has not changed is
                                                // therefore still redrawn with its new ping figures;
                                                // it just raises no notification.
                                                UpdateResultsIdList.Add(H["Id"].ToString());

                                                // Looks up the same host in the previous snapshot.
                                                // The Id is quoted in the filter, so it is compared
                                                // as text.
                                                DataRow[] DR_Results = DT_Results.Select("Id = '" + Id + "' and Type = 'Host'");

                                                // When the host has no row in the previous snapshot,
                                                // the comparison is skipped. Its current status is
                                                // then handled as a change and can queue a
                                                // notification.
                                                if (DR_Results.Length > 0)
                                                {
                                                    DataRow DRH_Results = DR_Results[0];

                                                    // The statuses are compared as strings. An equal
                                                    // status means no transition happened, so the
                                                    // notification switch is skipped.
                                                    if ((H["AlarmStatus"].ToString() == DRH_Results["AlarmStatus"].ToString()))
                                                    {
                                                        continue;
                                                    }
                                                }

                                                // AlarmNotificationLocker is shared with
                                                // bkgSound_DoWork and the tray timer. It is held
                                                // while the flags and message lists are updated, so
                                                // a timer never drains a list halfway through an
                                                // addition.
                                                lock (AlarmNotificationLocker)
                                                {
                                                    // The unboxing cast needs the AlarmStatus column to
                                                    // hold Int32 values. Status values not listed in the
                                                    // switch queue nothing. Example: a host going from
                                                    // OnlineHost to OfflineHostWithEverything, with both
                                                    // settings enabled, sets SoundNotificationAlarmOff
                                                    // and TrayNotificationAlarmOff and adds the host's
                                                    // name to TrayMessagesAlarmOff.
                                                    switch ((int)H["AlarmStatus"])
                                                    {
                                                        // Tray only. The message is the host's Name from
                                                        // DS_Main.Tables[0], or its IpAddress when Name is
                                                        // empty. If no row with this Id exists there, the
                                                        // flag is still set but no message is added.
                                                        case (int)AlarmStatus.OfflineHost:
                                                            {
                                                                if (MonitorSettings_EnableTrayNotification)
                                                                {
                                                                    TrayNotificationAlarmOff = true;

                                                                    DataRow[] HR = DS_Main.Tables[0].Select("Id = '" + Id + "'");

                                                                    if (HR != null && HR.Length > 0)
                                                                    {
                                                                        if (HR[0]["Name"].ToString() == "")
                                                                        {
                                                                            TrayMessagesAlarmOff.Add(HR[0]["IpAddress"].ToString());
                                                                        }
                                                                        else
                                                                        {
                                                                            TrayMessagesAlarmOff.Add(HR[0]["Name"].ToString());
                                                                        }
                                                                    }
                                                                }
                                                                break;
                                                            }
                                                        // Sound only: the flag is set and no message text is
                                                        // queued.
                                                        case (int)AlarmStatus.OfflineHostWithSound:
                                                            {
                                                                if (MonitorSettings_EnableSoundNotification)
                                                                {
                                                                    SoundNotificationAlarmOff = true;
                                                                }
                                                                break;
                                                            }
                                                        // Queues both the sound flag and a tray message.
                                                        // Each part is gated by its own setting, so one can
                                                        // be queued without the other.
                                                        case (int)AlarmStatus.OfflineHostWithEverything:
                                                            {
                                                                if (MonitorSettings_EnableSoundNotification)
                                                                {
                                                                    SoundNotificationAlarmOff = true;
                                                                }

                                                                if (MonitorSettings_EnableTrayNotification)
                                                                {
                                                                    TrayNotificationAlarmOff = true;

                                                                    DataRow[] HR = DS_Main.Tables[0].Select("Id = '" + Id + "'");

                                                                    if (HR != null && HR.Length > 0)
                                                                    {
                                                                        if (HR[0]["Name"].ToString() == "")
                                                                        {
                                                                            TrayMessagesAlarmOff.Add(HR[0]["IpAddress"].ToString());
                                                                        }
                                                                        else
                                                                        {
                                                                            TrayMessagesAlarmOff.Add(HR[0]["Name"].ToString());
                                                                        }
                                                                    }
                                                                }
                                                                break;
                                                            }
                                                        // Online transitions mirror the offline cases, but
                                                        // they use the AlarmOn flags and
                                                        // TrayMessagesAlarmOn.
                                                        case (int)AlarmStatus.OnlineHost:
                                                            {
                                                                if (MonitorSettings_EnableTrayNotification)
                                                                {
                                                                    TrayNotificationAlarmOn = true;

                                                                    DataRow[] HR = DS_Main.Tables[0].Select("Id = '" + Id + "'");

                                                                    if (HR != null && HR.Length > 0)
                                                                    {
                                                                        if (HR[0]["Name"].ToString() == "")
                                                                        {
                                                                            TrayMessagesAlarmOn.Add(HR[0]["IpAddress"].ToString());
                                                                        }
                                                                        else
                                                                        {
                                                                            TrayMessagesAlarmOn.Add(HR[0]["Name"].ToString());
                                                                        }
                                                                    }
                                                                }
                                                                break;
                                                            }
                                                        case (int)AlarmStatus.OnlineHostWithSound:
                                                            {
                                                                if (MonitorSettings_EnableSoundNotification)
                                                                {
                                                                    SoundNotificationAlarmOn = true;
                                                                }
                                                                break;
                                                            }
                                                        case (int)AlarmStatus.OnlineHostWithEverything:
                                                            {
                                                                if (MonitorSettings_EnableSoundNotification)
                                                                {
                                                                    SoundNotificationAlarmOn = true;
                                                                }

                                                                if (MonitorSettings_EnableTrayNotification)
                                                                {
                                                                    TrayNotificationAlarmOn = true;

                                                                    DataRow[] HR = DS_Main.Tables[0].Select("Id = '" + Id + "'");

                                                                    if (HR != null && HR.Length > 0)
                                                                    {
                                                                        if (HR[0]["Name"].ToString() == "")
                                                                        {
                                                                            TrayMessagesAlarmOn.Add(HR[0]["IpAddress"].ToString());
                                                                        }
                                                                        else
                                                                        {
                                                                            TrayMessagesAlarmOn.Add(HR[0]["Name"].ToString());
                                                                        }
                                                                    }
                                                                }
                                                                break;
                                                            }
                                                    }
                                                }
                                                // Ends the host handling so that a host row never
                                                // also runs the group path below.
                                                continue;
                                            }

                                            // The group path looks for the previous row with Type
                                            // 'Group'. A row whose Type is neither "Host" nor
                                            // "Group" never finds a match, so its status is
                                            // handled as a change on every new snapshot.
                                            DataRow[] DR_GroupResults = DT_Results.Select("Id = '" + Id + "' and Type = 'Group'");

                                            if (DR_GroupResults.Length > 0)
                                            {
                                                DataRow DRG_Results = DR_GroupResults[0];
                                                if ((H["AlarmStatus"].ToString() == DRG_Results["AlarmStatus"].ToString()))
                                                {
                                                    continue;
                                                }
                                            }

                                            // Uses the same status mapping as hosts, with two
                                            // differences: names come from DS_Main.Tables[1], and
                                            // there is no IpAddress fallback. Group Ids are never
                                            // added to UpdateResultsIdList, so only
                                            // Update_GroupResults redraws groups.
                                            lock (AlarmNotificationLocker)
                                            {
                                                switch ((int)H["AlarmStatus"])
                                                {
                                                    case (int)AlarmStatus.OfflineHost:
                                                        {
                                                            if (MonitorSettings_EnableTrayNotification)
                                                            {
                                                                TrayNotificationAlarmOff = true;

                                                                DataRow[] HR = DS_Main.Tables[1].Select("Id = '" + Id + "'");

                                                                if (HR != null && HR.Length > 0)
                                                                {
                                                                    TrayMessagesAlarmOff.Add(HR[0]["Name"].ToString());
                                                                }
                                                            }
                                                            break;
                                                        }
                                                    case (int)AlarmStatus.OfflineHostWithSound:
                                                        {
                                                            if (MonitorSettings_EnableSoundNotification)
                                                            {
                                                                SoundNotificationAlarmOff = true;
                                                            }
                                                            break;
                                                        }
                                                    case (int)AlarmStatus.OfflineHostWithEverything:
                                                        {
                                                            if (MonitorSettings_EnableSoundNotification)
                                                            {
                                                                SoundNotificationAlarmOff = true;
                                                            }

                                                            if (MonitorSettings_EnableTrayNotification)
                                                            {
                                                                TrayNotificationAlarmOff = true;

                                                                DataRow[] HR = DS_Main.Tables[1].Select("Id = '" + Id + "'");

                                                                if (HR != null && HR.Length > 0)
                                                                {
                                                                    TrayMessagesAlarmOff.Add(HR[0]["Name"].ToString());
                                                                }
                                                            }
                                                            break;
                                                        }
                                                    case (int)AlarmStatus.OnlineHost:
                                                        {
                                                            if (MonitorSettings_EnableTrayNotification)
                                                            {
                                                                TrayNotificationAlarmOn = true;

                                                                DataRow[] HR = DS_Main.Tables[1].Select("Id = '" + Id + "'");

                                                                if (HR != null && HR.Length > 0)
                                                                {
                                                                    TrayMessagesAlarmOn.Add(HR[0]["Name"].ToString());
                                                                }
                                                            }
                                                            break;
                                                        }
                                                    case (int)AlarmStatus.OnlineHostWithSound:
                                                        {
                                                            if (MonitorSettings_EnableSoundNotification)
                                                            {
                                                                SoundNotificationAlarmOn = true;
                                                            }
                                                            break;
                                                        }
                                                    case (int)AlarmStatus.OnlineHostWithEverything:
                                                        {
                                                            if (MonitorSettings_EnableSoundNotification)
                                                            {
                                                                SoundNotificationAlarmOn = true;
                                                            }

                                                            if (MonitorSettings_EnableTrayNotification)
                                                            {
                                                                TrayNotificationAlarmOn = true;

                                                                DataRow[] HR = DS_Main.Tables[1].Select("Id = '" + Id + "'");

                                                                if (HR != null && HR.Length > 0)
                                                                {
                                                                    TrayMessagesAlarmOn.Add(HR[0]["Name"].ToString());
                                                                }
                                                            }
                                                            break;
                                                        }
                                                }
                                            }
                                        }
                                    }

                                    // Copy gives DT_Results its own rows. Those rows survive the
                                    // Clear of _DT_Results at the end of this method and at the
                                    // start of the next call, and they become the baseline for the
                                    // next comparison.
                                    DT_Results = _DT_Results.Copy();
                                }

                                // The list is non-empty whenever the snapshot holds at least one
                                // host row with a non-empty Id. This holds even if no alarm
                                // changed.
                                if (UpdateResultsIdList.Count > 0)
                                {
                                    // UpdateResults reads DT_Results and UpdateResultsIdList and
                                    // empties the list itself. The Clear that follows guarantees
                                    // an empty list before the groups are refreshed.
                                    UpdateResults();

                                    UpdateResultsIdList.Clear();

                                    Update_GroupResults(null);
                                }
                            }
                        }
                        else
                        {
                            // First snapshot, when there is no previous DT_Results or it has no
                            // columns. With nothing to compare against, only the online statuses
                            // queue notifications; offline statuses in this snapshot raise none.
                            // Rows are not filtered by Id length here.
                            if (_DT_Results != null && _DT_Results.Columns.Count > 0)
                            {
                                // Stored so the next request sends this snapshot's value and an
                                // identical reply is then skipped.
                                DT_Results_Number = _DT_Results.DisplayExpression;

                                UpdateResultsIdList.Clear();

                                foreach (DataRow HR in _DT_Results.Rows)
                                {
                                    String Id = HR["Id"].ToString();
                                    // Every row not typed "Host" goes to the group branch, and its
                                    // name is looked up in DS_Main.Tables[1].
                                    if (HR["Type"].ToString() == "Host")
                                    {
                                        // Every host row, whatever its status, is added to the
                                        // list to be redrawn.
                                        UpdateResultsIdList.Add(HR["Id"].ToString());

                                        lock (AlarmNotificationLocker)
                                        {
                                            // Only the three online statuses are handled. Any
                                            // other value falls through with no notification.
                                            switch ((int)HR["AlarmStatus"])
                                            {
                                                case (int)AlarmStatus.OnlineHost:
                                                    {
                                                        if (MonitorSettings_EnableTrayNotification)
                                                        {
                                                            TrayNotificationAlarmOn = true;

                                                            // The name lookup and the IpAddress fallback work as
                                                            // in the comparison path above.
                                                            DataRow[] HRR = DS_Main.Tables[0].Select("Id = '" + Id + "'");

                                                            if (HRR != null && HRR.Length > 0)
                                                            {
                                                                if (HRR[0]["Name"].ToString() == "")
                                                                {
                                                                    TrayMessagesAlarmOn.Add(HRR[0]["IpAddress"].ToString());
                                                                }
                                                                else
                                                                {
                                                                    TrayMessagesAlarmOn.Add(HRR[0]["Name"].ToString());
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    }
                                                case (int)AlarmStatus.OnlineHostWithSound:
                                                    {
                                                        if (MonitorSettings_EnableSoundNotification)
                                                        {
                                                            SoundNotificationAlarmOn = true;
                                                        }
                                                        break;
                                                    }
                                                case (int)AlarmStatus.OnlineHostWithEverything:
                                                    {
                                                        if (MonitorSettings_EnableSoundNotification)
                                                        {
                                                            SoundNotificationAlarmOn = true;
                                                        }

                                                        if (MonitorSettings_EnableTrayNotification)
                                                        {
                                                            TrayNotificationAlarmOn = true;

                                                            DataRow[] HRR = DS_Main.Tables[0].Select("Id = '" + Id + "'");

                                                            if (HRR != null && HRR.Length > 0)
                                                            {
                                                                if (HRR[0]["Name"].ToString() == "")
                                                                {
                                                                    TrayMessagesAlarmOn.Add(HRR[0]["IpAddress"].ToString());
                                                                }
                                                                else
                                                                {
                                                                    TrayMessagesAlarmOn.Add(HRR[0]["Name"].ToString());
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Group rows queue online notifications only, using the
                                        // group's Name with no fallback.
                                        lock (AlarmNotificationLocker)
                                        {
                                            switch ((int)HR["AlarmStatus"])
                                            {
                                                case (int)AlarmStatus.OnlineHost:
                                                    {
                                                        if (MonitorSettings_EnableTrayNotification)
                                                        {
                                                            TrayNotificationAlarmOn = true;

                                                            DataRow[] HRR = DS_Main.Tables[1].Select("Id = '" + Id + "'");

                                                            if (HRR != null && HRR.Length > 0)
                                                            {
                                                                TrayMessagesAlarmOn.Add(HRR[0]["Name"].ToString());
                                                            }
                                                        }
                                                        break;
                                                    }
                                                case (int)AlarmStatus.OnlineHostWithSound:
                                                    {
                                                        if (MonitorSettings_EnableSoundNotification)
                                                        {
                                                            SoundNotificationAlarmOn = true;
                                                        }
                                                        break;
                                                    }
                                                case (int)AlarmStatus.OnlineHostWithEverything:
                                                    {
                                                        if (MonitorSettings_EnableSoundNotification)
                                                        {
                                                            SoundNotificationAlarmOn = true;
                                                        }

                                                        if (MonitorSettings_EnableTrayNotification)
                                                        {
                                                            TrayNotificationAlarmOn = true;

                                                            DataRow[] HRR = DS_Main.Tables[1].Select("Id = '" + Id + "'");

                                                            if (HRR != null && HRR.Length > 0)
                                                            {
                                                                TrayMessagesAlarmOn.Add(HRR[0]["Name"].ToString());
                                                            }
                                                        }
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                }

                                // Here locker is taken only for the copy. The loop above ran
                                // without it, because DT_Results is not read during this branch.
                                lock (locker)
                                {
                                    DT_Results = _DT_Results.Copy();
                                }

                                // Redraws the hosts and then the groups, as in the comparison
                                // path.
                                if (UpdateResultsIdList.Count > 0)
                                {
                                    UpdateResults();

                                    UpdateResultsIdList.Clear();
                                    
                                    Update_GroupResults(null);
                                }
                            }
                        }
                    }
                }

                // A successful attempt ends the retry loop. Only failed attempts reach the 50 ms
                // pause and the next try.
                if (flagIsSuccess)
                {
                    flagIsSuccess = false;
                    break;
                }
                else
                {
                    Thread.Sleep(50);
                }
            }
            
            // Empties the scratch table again after processing. DT_Results keeps its own copy.
            if (_DT_Results != null)
            {
                _DT_Results.Clear();
            }

            // Marks the fetch as finished. The early return for status -2 above does not reach
            // this line.
            flagGetDT_Results = false;
        }

        /// <summary>
        /// Callback method
        /// </summary>
        private void bkgUpdateResults_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The update timer is enabled only once the background work has completed.
            tmrUpdateResults.Enabled = true;
            // Disposes bkgUpdateResults after each completed run.
            bkgUpdateResults.Dispose();
        }

        /// <summary>
        /// Updates the results
        /// </summary>
        delegate void UpdateResultsDelegate();
        /// <summary>
        /// Redraws the host list from DT_Results for the Ids in UpdateResultsIdList. When the
        /// status code is -2 or -3, it first switches the form to the nag screen and disables the
        /// monitoring controls. Callers on other threads are redirected to the UI thread.
        /// </summary>
        private void UpdateResults()
        {
            // Invoke is synchronous. DoWork therefore waits until the redraw has finished before
            // it clears UpdateResultsIdList and calls Update_GroupResults.
            if (InvokeRequired)
            {
                try
                {
                    // Calls this same method again on the UI thread, where InvokeRequired is
                    // false, and returns once that call has finished.
                    Invoke(new UpdateResultsDelegate(UpdateResults));
                    return;
                }
                catch (System.Exception ex)
                {
                    // If Invoke throws, the exception's message is shown in a message box.
                    MessageBox.Show(ex.Message);
                }
            }

            // Codes -2 and -3 each get their own label text and group box caption from the
            // resources. Everything else in this block is shared by both codes.
            if (MonitorSettings_StatusCode == -3 || MonitorSettings_StatusCode == -2)
            {
                if (MonitorSettings_StatusCode == -2)
                {
                    labelNag.Text = PingAssist.Properties.Resources.MainForm_MessageBox17;
                    groupBox1.Text = PingAssist.Properties.Resources.MainForm_GroupLbl2;
                }
                else
                {
                    labelNag.Text = PingAssist.Properties.Resources.MainForm_MessageBox19;
                    groupBox1.Text = PingAssist.Properties.Resources.MainForm_GroupLbl3;
                }

                // Shows the nag panel in place of the main split container and hides the start
                // link.
                panelNagScreen.Visible = true;
                splitContainer2.Visible = false;
                linkLblStart.Visible = false;

                // The events panel is collapsed only when the setting to show events is on.
                if (MonitorSettings_ShowEvents)
                {
                    splitContainer1.Panel2Collapsed = true;
                }

                // Refresh repaints the form immediately instead of waiting for queued paint
                // messages.
                this.Refresh();

                // The start entries stay usable and the stop entries are disabled, leaving start
                // as the only action offered from the tray and the orb menu.
                trayContextMenuStart.Enabled = true;

                ribbonOrbMenuStart.Enabled = true;

                btnStop.Enabled = false;

                trayContextMenuStop.Enabled = false;
                ribbonOrbMenuStop.Enabled = false;

                // Disables the listed ribbon panels while the nag screen is shown.
                ribbonPanel1.Enabled = false;
                ribbonPanel2.Enabled = false;
                ribbonPanel3.Enabled = false;
                ribbonPanel4.Enabled = false;
                ribbonPanel6.Enabled = false;
                ribbonPanel7.Enabled = false;
                ribbonPanel8.Enabled = false;
                ribbonPanel9.Enabled = false;
                ribbonPanel10.Enabled = false;
                ribbonPanel11.Enabled = false;
                ribbonPanel12.Enabled = false;
                ribbonPanel13.Enabled = false;
                ribbonPanel14.Enabled = false;
                ribbonPanel15.Enabled = false;
                ribbonPanel18.Enabled = false;
            }

            // Position of the current item in listViewHost1. GetEmbeddedControl(2, listCounter)
            // fetches the control embedded in column 2 of that row, so the counter must advance
            // once for every item, including items that match no Id.
            int listCounter = 0;

            // locker is held for the whole pass so that DoWork cannot replace DT_Results while
            // rows are being read from it.
            lock (locker)
            {
                try
                {
                    // Every item is visited, and the list of changed Ids is scanned once for each
                    // item.
                    foreach (ListViewItem Itm in listViewHost1.Items)
                    {
                        // When the ping process is stopped, or the item is unchecked, the row is
                        // blanked first. This resets the progress bar, shows dashes in columns 2
                        // to 7 and sets the plain host icon.
                        if (!FlagStatusPingProcess || !Itm.Checked)
                        {
                            if ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter) != null)
                            {
                                ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Value = 0;
                                ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Text = "";
                            }

                            Itm.SubItems[2].Text = "----------";
                            Itm.SubItems[3].Text = "----------";
                            Itm.SubItems[4].Text = "----------";
                            Itm.SubItems[5].Text = "----------";
                            Itm.SubItems[6].Text = "----------";
                            Itm.SubItems[7].Text = "----------";
                            Itm.ImageIndex = (int)Pic.Host;
                        }

                        // SubItems[8] holds the item's Id, which is matched against the Ids
                        // collected by DoWork.
                        foreach (String Id in UpdateResultsIdList)
                        {
                            if (Id == Itm.SubItems[8].Text)
                            {
                                // Values are shown only for checked items while btnStart is
                                // disabled. Any other matched row is blanked in the else branch
                                // below.
                                if (Itm.Checked && !btnStart.Enabled)
                                {
                                    // Re-entering locker on the thread that already holds it
                                    // succeeds immediately, because Monitor locks are re-entrant.
                                    lock (locker)
                                    {
                                        String Ids = Id;
                                        if (Ids.Length > 0)
                                        {
                                            // Takes this host's row from the copied snapshot. Only
                                            // the first matching row is used.
                                            DataRow[] DR_Results = DT_Results.Select("Id IN (" + Ids + ")");
                                            if (DR_Results.Length > 0)
                                            {
                                                DataRow DRH_Results = DR_Results[0];

                                                // The progress bar is touched only when an embedded
                                                // control exists and LastPingStatus is not empty.
                                                // The text columns below are filled in either way.
                                                if ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter) != null && DRH_Results["LastPingStatus"].ToString() != "")
                                                {
                                                    // Any status other than "Success" fills the bar
                                                    // completely, in orange when the text contains "Ping
                                                    // response > " and in red otherwise.
                                                    if ((DRH_Results["LastPingStatus"].ToString() != "Success"))
                                                    {
                                                        if ((DRH_Results["LastPingStatus"].ToString().Contains("Ping response > ")))
                                                        {
                                                            ((JavaProgressPainter)((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).ProgressPainter).Color = Color.Orange;
                                                        }
                                                        else
                                                        {
                                                            ((JavaProgressPainter)((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).ProgressPainter).Color = Color.Red;
                                                        }
                                                        ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).ForeColor = Color.White;

                                                        // The status text "1231" is replaced with the
                                                        // Common_Message1 resource. Any other status is
                                                        // shown as it stands.
                                                        if (DRH_Results["LastPingStatus"].ToString() == "1231")
                                                        {
                                                            ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Text = PingAssist.Properties.Resources.Common_Message1;
                                                        }
                                                        else
                                                        {
                                                            ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Text = DRH_Results["LastPingStatus"].ToString();
                                                        }

                                                        ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Value = ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Maximum;
                                                    }
                                                    else
                                                    {
                                                        // The bar value is the response time multiplied by
                                                        // 100, capped at Maximum. Example with a Maximum of
                                                        // 100000: a 1200 ms reply gives 120000, so the bar
                                                        // is set to 100000, while a 40 ms reply gives 4000.
                                                        if ((Convert.ToInt32(DRH_Results["LastPingResponse"]) * 100) >= ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Maximum)
                                                        {
                                                            ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Value = ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Maximum;
                                                        }
                                                        else if (Convert.ToInt32(DRH_Results["LastPingResponse"]) > -1)
                                                        {
                                                            // Short replies still get a visible bar. The floor
                                                            // is Maximum / 100, using integer division, times
                                                            // 1.5. With a Maximum of 100000 the floor is 1500,
                                                            // so a 3 ms reply (300) is drawn as 1500.
                                                            if ((Convert.ToInt32(DRH_Results["LastPingResponse"]) * 100) < Convert.ToDecimal((((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Maximum) / 100 * 1.5))
                                                            {
                                                                ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Value = Convert.ToInt32((((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Maximum) / 100 * 1.5);
                                                            }
                                                            else
                                                            {
                                                                ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Value = Convert.ToInt32(DRH_Results["LastPingResponse"]) * 100;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Value = 0;
                                                        }
                                                        ((JavaProgressPainter)((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).ProgressPainter).Color = Color.SpringGreen;
                                                        ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).ForeColor = Color.Navy;

                                                        ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Text = DRH_Results["LastPingResponse"].ToString() + " ms";
                                                    }
                                                }

                                                // A LastPingResponse of -1 means no time was
                                                // measured. Column 2 then shows the status text,
                                                // with the same "1231" substitution as the bar.
                                                if (DRH_Results["LastPingResponse"].ToString() == "-1")
                                                {
                                                    if (DRH_Results["LastPingStatus"].ToString() == "1231")
                                                    {
                                                        Itm.SubItems[2].Text = PingAssist.Properties.Resources.Common_Message1;
                                                    }
                                                    else
                                                    {
                                                        Itm.SubItems[2].Text = DRH_Results["LastPingStatus"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    Itm.SubItems[2].Text = DRH_Results["LastPingResponse"].ToString() + " ms";
                                                }

                                                // -1 in each statistic is shown as dashes. Otherwise
                                                // the value is shown with " ms" appended.
                                                if (DRH_Results["MinimalPingResponse"].ToString() == "-1")
                                                {
                                                    Itm.SubItems[3].Text = "----------";
                                                }
                                                else
                                                {
                                                    Itm.SubItems[3].Text = DRH_Results["MinimalPingResponse"].ToString() + " ms";
                                                }

                                                if (DRH_Results["AveragePingResponse"].ToString() == "-1")
                                                {
                                                    Itm.SubItems[4].Text = "----------";
                                                }
                                                else
                                                {
                                                    Itm.SubItems[4].Text = DRH_Results["AveragePingResponse"].ToString() + " ms";
                                                }

                                                if (DRH_Results["MaximalPingResponse"].ToString() == "-1")
                                                {
                                                    Itm.SubItems[5].Text = "----------";
                                                }
                                                else
                                                {
                                                    Itm.SubItems[5].Text = DRH_Results["MaximalPingResponse"].ToString() + " ms";
                                                }

                                                // Lost packets are shown with a percent sign, and -1
                                                // again becomes dashes.
                                                if (DRH_Results["LostPackets"].ToString() == "-1")
                                                {
                                                    Itm.SubItems[6].Text = "----------";
                                                }
                                                else
                                                {
                                                    Itm.SubItems[6].Text = DRH_Results["LostPackets"].ToString() + " %";
                                                }

                                                // Duration is shown as the raw column text, with no
                                                // unit added.
                                                if (DRH_Results["Duration"].ToString() == "-1")
                                                {
                                                    Itm.SubItems[7].Text = "----------";
                                                }
                                                else
                                                {
                                                    Itm.SubItems[7].Text = DRH_Results["Duration"].ToString();
                                                }

                                                // SchedulerStatus values 0, 1 and 2 select the
                                                // normal, disabled and expired host icons. Other
                                                // values leave the icon unchanged. Convert.ToByte
                                                // throws for non-numeric values or values outside 0
                                                // to 255, and that exception ends the loop in the
                                                // catch below.
                                                if (Convert.ToByte(DRH_Results["SchedulerStatus"]) == 0)
                                                {
                                                    Itm.ImageIndex = (int)Pic.Host;
                                                }
                                                else if (Convert.ToByte(DRH_Results["SchedulerStatus"]) == 1)
                                                {
                                                    Itm.ImageIndex = (int)Pic.HostDisabled;
                                                }
                                                else if (Convert.ToByte(DRH_Results["SchedulerStatus"]) == 2)
                                                {
                                                    Itm.ImageIndex = (int)Pic.HostExpired;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A matched host that is unchecked, or is listed while
                                    // btnStart is enabled, is blanked instead of filled.
                                    if ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter) != null)
                                    {
                                        ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Value = 0;
                                        ((ProgressBarEx)listViewHost1.GetEmbeddedControl(2, listCounter)).Text = "";
                                    }

                                    Itm.SubItems[2].Text = "----------";
                                    Itm.SubItems[3].Text = "----------";
                                    Itm.SubItems[4].Text = "----------";
                                    Itm.SubItems[5].Text = "----------";
                                    Itm.SubItems[6].Text = "----------";
                                    Itm.SubItems[7].Text = "----------";
                                    Itm.ImageIndex = (int)Pic.Host;
                                }
                            }
                        }
                        // Advanced after the Id scan so the next item's embedded control is
                        // fetched from the right row.
                        listCounter++;
                    }
                }
                catch { }

                // Also reached after the empty catch. An exception anywhere in the loop leaves the
                // remaining items as they were, and the list is still emptied.
                UpdateResultsIdList.Clear();
            }
        }

        /// <summary>
        /// Callback method
        /// </summary>
        private void bkgSound_DoWork(object sender, DoWorkEventArgs e)
        {
            // Plays the alarm sounds on the background worker thread. The flags are read as a
            // snapshot under AlarmNotificationLocker, and playback happens outside the lock, so
            // DoWork is never held up by a sound.
            bool flagIsOpenedOn = false;
            bool flagIsOpenedOff = false;

            lock (AlarmNotificationLocker)
            {
                flagIsOpenedOn = SoundNotificationAlarmOn;
                flagIsOpenedOff = SoundNotificationAlarmOff;

                // Without confirmation the flags are cleared here, so each queued alarm plays
                // once. With confirmation they stay set, and every timer tick that finds the
                // worker idle plays them again.
                if ((!MonitorSettings_ConfirmSoundAlarm))
                {
                    SoundNotificationAlarmOn = false;
                    SoundNotificationAlarmOff = false;
                }
            }

            // This initial player is replaced before use by the one built with the configured
            // sound path.
            SoundPlayer sp = new SoundPlayer();

            if (flagIsOpenedOn)
            {
                try
                {
                    // The on sound plays before the off sound when both are pending. PlaySync
                    // blocks this worker thread until playback ends, which keeps bkgSound busy for
                    // that time. Errors such as a missing or unreadable file are ignored.
                    sp = new SoundPlayer(MonitorSettings_SoundAlarmOn);
                    sp.PlaySync();
                }
                catch { }
            }
            
            if (flagIsOpenedOff)
            {
                try
                {
                    // The off sound uses its own configured path and the same error handling as
                    // the on sound.
                    sp = new SoundPlayer(MonitorSettings_SoundAlarmOff);
                    sp.PlaySync();
                }
                catch { }
            }
        }

        /// <summary>
        /// Callback method
        /// </summary>
        private void bkgSound_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Disposes bkgSound after each playback run.
            bkgSound.Dispose();
        }

        /// <summary>
        /// Callback method
        /// </summary>
        private void timerAlarmSoundNotifications_Tick(object sender, EventArgs e)
        {
            // Starts sound playback when either sound flag is pending and sound notifications are
            // enabled.
            if (MonitorSettings_EnableSoundNotification)
            {
                if (SoundNotificationAlarmOn || SoundNotificationAlarmOff)
                {
                    // The confirmation form is opened only while the ping process is running.
                    // flagIsOpenedFormSoundConfirmation is set before Show, so later ticks open no
                    // second form while the flag remains set.
                    if (MonitorSettings_ConfirmSoundAlarm && FlagStatusPingProcess && !flagIsOpenedFormSoundConfirmation)
                    {
                        flagIsOpenedFormSoundConfirmation = true;

                        SoundConfirmationForm soundConfirmationForm = new SoundConfirmationForm();
                        soundConfirmationForm.Show();
                    }
                    
                    // RunWorkerAsync throws InvalidOperationException when the worker is already
                    // running, so a tick during playback just waits for the next tick.
                    if (!bkgSound.IsBusy)
                    {
                        bkgSound.RunWorkerAsync();
                    }
                }
            }
            else
            {
                // With sound notifications disabled, pending sound flags are dropped so they do
                // not play once the setting is turned back on.
                SoundNotificationAlarmOn = false;
                SoundNotificationAlarmOff = false;
            }
        }

        /// <summary>
        /// Callback method
        /// </summary>
        private void timerAlarmNotifications_Tick(object sender, EventArgs e)
        {
            // Turns the queued tray messages into balloon tips, handling the on messages first and
            // then the off messages.
            if (MonitorSettings_EnableTrayNotification)
            {
                // On messages are shown only while the ping process is running. Otherwise they
                // stay queued, with the flag still set, until it runs again.
                if (TrayNotificationAlarmOn && FlagStatusPingProcess)
                {
                    // The messages are copied and the list and flag are cleared under the lock.
                    // The balloons are then shown outside the lock, so DoWork can keep queuing
                    // while the sleeps below run.
                    List<String> tmpTrayMessages = new List<String>();

                    lock (AlarmNotificationLocker)
                    {
                        tmpTrayMessages.AddRange(TrayMessagesAlarmOn);

                        TrayMessagesAlarmOn.Clear();

                        TrayNotificationAlarmOn = false;
                    }

                    foreach (String Message in tmpTrayMessages)
                    {
                        // The conditions are checked again before each message. Turning tray
                        // notifications off, or stopping the ping process, mid-batch suppresses
                        // the rest of that batch.
                        if (MonitorSettings_EnableTrayNotification && FlagStatusPingProcess)
                        {
                            // Each balloon has a 2000 ms timeout, and the following Sleep blocks
                            // the thread running this handler for the same time. Three queued
                            // messages hold it for about six seconds.
                            trayIcon.ShowBalloonTip(2000, PingAssist.Properties.Resources.AlarmOn, Message, ToolTipIcon.Info);
                            Thread.Sleep(2000);
                        }
                    }
                }

                // Off messages are shown whether or not the ping process is running.
                if (TrayNotificationAlarmOff)
                {
                    List<String> tmpTrayMessages = new List<String>();

                    lock (AlarmNotificationLocker)
                    {
                        tmpTrayMessages.AddRange(TrayMessagesAlarmOff);

                        TrayMessagesAlarmOff.Clear();

                        TrayNotificationAlarmOff = false;
                    }

                    foreach (String Message in tmpTrayMessages)
                    {
                        // Only the tray setting is checked again here, because off messages do not
                        // depend on the ping process.
                        if (MonitorSettings_EnableTrayNotification)
                        {
                            trayIcon.ShowBalloonTip(2000, PingAssist.Properties.Resources.AlarmOff, Message, ToolTipIcon.Info);
                            Thread.Sleep(2000);
                        }
                    }
                }
            }
            else
            {
                // Only the two flags are reset. TrayMessagesAlarmOn and TrayMessagesAlarmOff keep
                // their entries.
                TrayNotificationAlarmOn = false;
                TrayNotificationAlarmOff = false;
            }
        }
	}
}

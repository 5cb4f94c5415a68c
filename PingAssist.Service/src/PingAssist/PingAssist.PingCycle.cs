/*
 * Runs one monitoring cycle each time the ping timer fires. It stops the timer, applies queued
 * deletions of groups and hosts, and empties the shared result table. It then walks the hosts,
 * handing those that are due to the thread pool through PingHost and adding a result row for each
 * enabled host, and adds a row for each enabled group after re-evaluating its alarm state. The
 * table is saved through server, and pending alarm-on and alarm-off messages are sent. Once the
 * elapsed time passes alarmThresholdMinutes after auto start, a one-time check of the stored Code
 * setting can stop monitoring altogether.
 */
using System;
using System.Data;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Net.NetworkInformation;
using System.Timers;
using RSA_Lib;
using ServerClient;
using PingFunctional;
using System.Configuration.Install;

namespace PingAssist
{
    public partial class PingAssist:ServiceBase
    {
        private void OnPingTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // pendingCycles counts elapsed events as a watchdog for pollTimer: on the 201st
                // event, if pollTimer is stopped it is restarted and the count starts over. While
                // pollTimer stays enabled the count keeps growing. The empty catch keeps any
                // failure here from ending the cycle.
                pendingCycles = pendingCycles + 1;
                if (pendingCycles > 200)
                {
                    if (!pollTimer.Enabled)
                    {
                        pollTimer.Start();
                        pendingCycles = 0;
                    }
                }
            }
            catch { }
            // GetAvailableThreads writes the number of currently available worker threads into
            // MaxThreads, and it is refreshed before each queue attempt below.
            int MaxThreads = 0;
            int MaxIOThreads = 0;
            (sender as System.Timers.Timer).Stop();
            try
            {
            #region DELETE hosts & groups
            // groupIds holds IDs queued for removal. Each ID removes at most the first matching
            // group, and the break is required because removing from groups invalidates the
            // foreach enumerator. Setting the field to null afterwards makes each queued batch
            // apply only once.
            if (groupIds != null)
            {
                foreach (var id in groupIds)
                {
                    lock (groups)
                    {
                        foreach (GroupClass group in groups)
                        {
                            if (id == group.ID)
                            {
                                groups.RemoveAt(groups.IndexOf(group));
                                break;
                            }
                        }
                    }
                }
                groupIds = null;
            }
            if (hostIds != null)
            {
                foreach (var id in hostIds)
                {
                    lock (hosts)
                    {
                        foreach (HostClass host in hosts)
                        {
                            if (id == host.ID)
                            {
                                // Busy-waits while the host is still marked Pinging, so a host
                                // already handed to PingHost is not removed mid-ping. The loop
                                // itself changes nothing, so Pinging must be cleared on another
                                // thread; the hosts lock is held the whole time.
                                do
                                {
                                    //wait for host ping executed  
                                } while (host.Pinging == true);                               
                                hosts.RemoveAt(hosts.IndexOf(host));
                                break;
                            }
                        }
                    }
                }
                hostIds = null;
            }
            #endregion

            lock(resultTable)
            {
                // The table is rebuilt from scratch each cycle, so it only ever holds rows
                // produced in this pass.
                resultTable.Clear();
            }
            #region PerProcessIteration
            lock (hosts)
            {
                foreach (HostClass host in hosts)
                {
                    // On the first host only, every group's counter is reset before the
                    // IncreaseForOneHost calls below add to it. With an empty hosts list this
                    // reset never runs.
                    if (host == hosts[0])
                    {
                        lock (groups)
                        {
                            foreach (GroupClass group in groups)
                            {
                                group.ResetBeforeCount();                                
                            }
                        }
                    }
                    // ThisPingFirst marks the host where a pinging round resumes, and reaching it
                    // turns alarmsEnabled back on. If a host cannot be queued because threads are
                    // short, it gets the flag and alarmsEnabled goes false. Every later host in
                    // this cycle, and earlier ones next cycle, are then skipped until that host
                    // comes round again.
                    if (host.ThisPingFirst == true)
                    {
                        host.ThisPingFirst = false;
                        alarmsEnabled = true;
                    }
                    if (host.Enabled && !host.Pinging && alarmsEnabled)
                    {                        
                        // Once a host is alarmed and its alarm-on notification is not yet sent,
                        // SetPingInterval(true) is called when the previous duration exceeds the
                        // delay in minutes, or at once when the delay is 0. For example, a delay
                        // of 2 needs PrevDur above 120 seconds.
                        if (host.AlarmFlag && !host.IsAlarmOnNotificationsSended)
                        {
                            TimeSpan t = host.PrevDur;
                            if (t.TotalSeconds > Convert.ToDouble(host.AlarmOnNotificationsDelay) * 60 ||
                                Convert.ToDouble(host.AlarmOnNotificationsDelay) == 0)
                            {
                                host.SetPingInterval(true);
                            }
                        }
                        // Only a host for which DecreasePingInterval returns true is considered
                        // for pinging in this cycle; the other conditions above only gate reaching
                        // this call.
                        if (host.DecreasePingInterval())
                        {
                            if (host.UseScheduler)
                            {
                                bool day = false;
                                // The host may run today only if the weekday flag matching
                                // DateTime.Today is set. If none matches, SchedulerStatus keeps
                                // its previous value and the host is not pinged.
                                if (DateTime.Today.DayOfWeek == DayOfWeek.Sunday && host.StatusSunday
                                   || DateTime.Today.DayOfWeek == DayOfWeek.Monday && host.StatusMonday
                                   || DateTime.Today.DayOfWeek == DayOfWeek.Tuesday && host.StatusTuesday
                                   || DateTime.Today.DayOfWeek == DayOfWeek.Wednesday && host.StatusWednesday
                                   || DateTime.Today.DayOfWeek == DayOfWeek.Thursday && host.StatusThursday
                                   || DateTime.Today.DayOfWeek == DayOfWeek.Friday && host.StatusFriday
                                   || DateTime.Today.DayOfWeek == DayOfWeek.Saturday && host.StatusSaturday)
                                {
                                    day = true;
                                }
                                if(day)
                                {
                                    bool time = false;
                                    // Window checks compare seconds since midnight, inclusive at
                                    // both ends. Range 1 is always checked, ranges 2 to 6 only
                                    // when their Use flag is set, and a match in any one allows
                                    // pinging. A window whose start is later than its end, such as
                                    // 22:00 to 02:00, cannot match because both bounds are on the
                                    // same day.
                                    if (DateTime.Now.TimeOfDay.TotalSeconds >= host.Range1_1.TimeOfDay.TotalSeconds
                                        && DateTime.Now.TimeOfDay.TotalSeconds <= host.Range1_2.TimeOfDay.TotalSeconds)
                                    {
                                        time = true;
                                    }                                    
                                    if (host.UseRange2)
                                    {
                                        if (DateTime.Now.TimeOfDay.TotalSeconds >= host.Range2_1.TimeOfDay.TotalSeconds
                                            && DateTime.Now.TimeOfDay.TotalSeconds <= host.Range2_2.TimeOfDay.TotalSeconds)
                                        {
                                            time = true;
                                        }
                                    }
                                    if (host.UseRange3)
                                    {
                                        if (DateTime.Now.TimeOfDay.TotalSeconds >= host.Range3_1.TimeOfDay.TotalSeconds
                                            && DateTime.Now.TimeOfDay.TotalSeconds <= host.Range3_2.TimeOfDay.TotalSeconds)
                                        {
                                            time = true;
                                        }
                                    }
                                    if (host.UseRange4)
                                    {
                                        if (DateTime.Now.TimeOfDay.TotalSeconds >= host.Range4_1.TimeOfDay.TotalSeconds
                                            && DateTime.Now.TimeOfDay.TotalSeconds <= host.Range4_2.TimeOfDay.TotalSeconds)
                                        {
                                            time = true;
                                        }
                                    }
                                    if (host.UseRange5)
                                    {
                                        if (DateTime.Now.TimeOfDay.TotalSeconds >= host.Range5_1.TimeOfDay.TotalSeconds
                                            && DateTime.Now.TimeOfDay.TotalSeconds <= host.Range5_2.TimeOfDay.TotalSeconds)
                                        {
                                            time = true;
                                        }
                                    }
                                    if (host.UseRange6)
                                    {
                                        if (DateTime.Now.TimeOfDay.TotalSeconds >= host.Range6_1.TimeOfDay.TotalSeconds
                                            && DateTime.Now.TimeOfDay.TotalSeconds <= host.Range6_2.TimeOfDay.TotalSeconds)
                                        {
                                            time = true;
                                        }
                                    }
                                    // SchedulerStatus is 1 when today is allowed but no window
                                    // matches, 2 inside a window, and 0 when the scheduler is off.
                                    // The value is copied into the host's result row.
                                    if (!time)
                                    {
                                        host.SchedulerStatus = 1;
                                    }
                                    else
                                    {
                                        host.SchedulerStatus = 2;
                                        // A host is queued only while more than 5 worker threads
                                        // are free. Pinging is set before queueing so the same
                                        // host is not queued again (the !host.Pinging check) and
                                        // so a deletion waits for it.
                                        ThreadPool.GetAvailableThreads(out MaxThreads, out MaxIOThreads);
                                        if (MaxThreads > 5)
                                        {
                                            host.Pinging = true;
                                            ThreadPool.QueueUserWorkItem(new WaitCallback(PingHost), host);
                                            // Queueing the last host in the list marks hosts[0],
                                            // so the next round starts from the top.
                                            if (hosts.IndexOf(host) == hosts.Count - 1)
                                            {
                                                hosts[0].ThisPingFirst = true;
                                            }
                                        }
                                        else
                                        {
                                            host.ThisPingFirst = true;
                                            alarmsEnabled = false;
                                        }
                                    }                                   
                                }
                            }
                            else
                            {
                                host.SchedulerStatus = 0;
                                ThreadPool.GetAvailableThreads(out MaxThreads, out MaxIOThreads);
                                if (MaxThreads > 5)
                                {
                                    host.Pinging = true;
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(PingHost), host);
                                    if (hosts.IndexOf(host) == hosts.Count - 1)
                                    {
                                        hosts[0].ThisPingFirst = true;
                                    }
                                }
                                else
                                {
                                    host.ThisPingFirst = true;
                                    alarmsEnabled = false;
                                }
                            }
                        }
                    }   
                    if (host.Enabled)
                    {
                        // now is the time since AlarmDateTime. If it differs from last cycle's
                        // value by more than 5 minutes in either direction, the start point is
                        // reset and the duration restarts at zero. For example, PrevDur 00:10:00
                        // against now 01:10:05 is an hour apart, so the duration becomes 00:00:00.
                        TimeSpan now = DateTime.Now - host.AlarmDateTime;
                        if ((now -  host.PrevDur) > TimeSpan.FromMinutes(5) || (host.PrevDur - now) > TimeSpan.FromMinutes(5))
                        {
                            host.AlarmDateTime = DateTime.Now;
                            now = DateTime.Now - host.AlarmDateTime;
                        }
                        // Duration is shown as hh:mm:ss, with a days prefix only when nonzero: 1
                        // day 2 h 3 m 4 s gives "1:02:03:04", while 2 h 3 m 4 s gives "02:03:04".
                        host.ForResultTable.Duration = ((now.Days != 0) ? now.Days + ":" : "") + now.Hours.ToString("D2") + ":"
                                + now.Minutes.ToString("D2") + ":"
                                + now.Seconds.ToString("D2");                        
                        // This block runs at most once after auto start, because autoStarted is
                        // cleared inside it regardless of the outcome.
                        if (now.TotalMinutes >= alarmThresholdMinutes && autoStarted)
                        {
                            serviceSettings = server.Get_DS_ServiceSettings().Copy();
                            // Rows.Find looks the row up by the table's primary key, so the
                            // settings table must have one containing "Code".
                            DataRow foundRow = serviceSettings.Tables[0].Rows.Find("Code");
                            string code = foundRow["Value"].ToString();
                            string test = null;
                            bool trial = false;
                            autoStarted = false;
                            // test is the result of XorWithKey on the stored code. A non-empty
                            // result is Base64-decoded, passed through PublicDecryption, and read
                            // as UTF-8 digits holding a binary DateTime. trial becomes true when
                            // today is on or before that date, and any failure in these steps
                            // leaves trial false through the empty catch.
                            test = XorWithKey(code, 777);
                            string xxx = test;
                            if (xxx.Length > 0)
                            {
                                try
                                {
                                    byte[] myarray = Convert.FromBase64String(xxx);
                                    byte[] decrypted = null;
                                    decrypted = licenseDecryptor.PublicDecryption(myarray);
                                    xxx = Encoding.UTF8.GetString(decrypted);
                                    DateTime dt = DateTime.FromBinary(Convert.ToInt64(xxx));
                                    if (DateTime.Today <= dt)
                                        trial = true;
                                }
                                catch { }
                            }
                            // A positive GetAccessLevel for the MD5 of test clears isReady and
                            // flags the server as registered, and the cycle carries on normally;
                            // trial is only consulted when this level is 0 or less.
                            int fortest = GetAccessLevel(ComputeMd5(test));
                            if (fortest > 0)
                            {
                                isReady = false;
                                server.StatusIsRegBasic = true;
                            }
                            else if (!trial)
                            {
                                // isReady true together with isActive false keeps the finally
                                // block from restarting the ping timer, so monitoring ends here.
                                isReady = true;
                                isActive = false;
                                pingTimer.Enabled = false;
                                pollTimer.Enabled = false;
                                pingTimer.Stop();
                                lock (resultTable)
                                {
                                    resultTable.Clear();
                                }
                                // Every host is reset to a fresh state and given a default result
                                // row, so the saved table shows cleared values instead of the last
                                // readings.
                                foreach (HostClass app in hosts)
                                {
                                    app.PingItNow();
                                    app.AlarmDateTime = DateTime.Now;
                                    app.AverageSum = 0;
                                    app.AverageCount = 0;
                                    app.ForResultTable.ResetToDefault();
                                    app.ForStatistics.ResetToDefault();
                                    app.ForResultTable.Duration = @"00:00:00";
                                    if (app.AlarmFlag)
                                    {
                                        app.AlarmFlag = false;
                                    }
                                    // The alarm-on and alarm-off attempt counters are reloaded
                                    // from the configured attempt limits.
                                    app.numtriesalarmon = app.PingAttemptsBeforeAlarmOn;
                                    app.numtriesalarmoff = app.PingAttemptsBeforeAlarmOff;                                    
                                    lock (resultTable)
                                    {
                                        DataRow row = resultTable.NewRow();
                                        row["Id"] = app.ID;
                                        row["Type"] = "Host";
                                        row["LastPingResponse"] = app.ForResultTable.LastPingResponse;
                                        row["LastPingStatus"] = app.ForResultTable.LastPingStatus;
                                        row["MinimalPingResponse"] = app.ForResultTable.MinPingResponse;
                                        row["AveragePingResponse"] = app.ForResultTable.AveragePingResponse;
                                        row["MaximalPingResponse"] = app.ForResultTable.MaxPingResponse;
                                        row["LostPackets"] = app.ForResultTable.LostPackets;
                                        row["Duration"] = app.ForResultTable.Duration;
                                        row["AlarmStatus"] = app.ForResultTable.AlarmStatus;
                                        row["GroupTopId"] = app.GroupTopId;
                                        row["SchedulerStatus"] = app.SchedulerStatus;
                                        resultTable.Rows.Add(row);
                                    }
                                    lock (groups)
                                    {
                                        foreach (GroupClass group in groups)
                                        {
                                            if (group.GenerateAlarmEvents && group.ID == app.GroupTopId)
                                            {
                                                group.IncreaseForOneHost(app.AlarmFlag);
                                            }
                                        }
                                    }
                                }                                
                                lock (resultTable)
                                {                                    
                                    // The reset table is saved before the stop message is sent to
                                    // clients.
                                    server.Save_DT_Results(resultTable);
                                }
                                pollTimer.Stop();
                                server.StatusPingProcess = false;
                                server.StatusIsRegBasic = false;
                                server.StatusTrnProcess = true;
                                server.SendMessage("Command.StopTrialPingProcess", "Service");
                                // The break leaves the host loop, skipping the remaining hosts.
                                // The group section below still runs and adds group rows before
                                // the table is saved again.
                                break;
                            }
                        } 
                        // PrevDur keeps this cycle's duration for the 5-minute jump check and the
                        // notification delay check in the next cycle.
                        host.PrevDur = now;
                        lock (resultTable)
                        {
                            DataRow row = resultTable.NewRow();
                            row["Id"] = host.ID;
                            row["Type"] = "Host";
                            row["LastPingResponse"] = host.ForResultTable.LastPingResponse;
                            row["LastPingStatus"] = host.ForResultTable.LastPingStatus;
                            row["MinimalPingResponse"] = host.ForResultTable.MinPingResponse;
                            row["AveragePingResponse"] = host.ForResultTable.AveragePingResponse;
                            row["MaximalPingResponse"] = host.ForResultTable.MaxPingResponse;
                            row["LostPackets"] = host.ForResultTable.LostPackets;
                            row["Duration"] = host.ForResultTable.Duration;
                            row["AlarmStatus"] = host.ForResultTable.AlarmStatus;
                            row["GroupTopId"] = host.GroupTopId;
                            row["SchedulerStatus"] = host.SchedulerStatus;
                            resultTable.Rows.Add(row);
                        }
                        lock (groups)
                        {
                            foreach (GroupClass group in groups)
                            {
                                // Only groups that generate alarm events count this host, and only
                                // for the group matching its GroupTopId.
                                if (group.GenerateAlarmEvents && group.ID == host.GroupTopId)
                                {
                                    group.IncreaseForOneHost(host.AlarmFlag);
                                }
                            }
                        }
                    }                    
                }
            }
            lock (groups)
            {
                foreach (GroupClass group in groups)
                {
                    if (group.Enabled)
                    {
                        // Group alarm state changes only on a transition. RaiseGroupAlarm or
                        // ClearGroupAlarm returns the status text that goes into the group's row,
                        // so an unchanged group keeps its previous AlarmStatus.
                        if (group.AlarmFlag != group.IsGroupAlarmed())
                        {
                            if (group.IsGroupAlarmed())
                            {
                                group.AlarmStatus = this.RaiseGroupAlarm(group);
                                group.AlarmFlag = true;
                            }
                            else
                            {
                                group.AlarmStatus = this.ClearGroupAlarm(group);
                                group.AlarmFlag = false;
                            }
                        }
                        lock (resultTable)
                        {
                            // Group rows carry zeros and nulls in the ping columns, and the TopId
                            // of the group goes in GroupTopId.
                            DataRow row = resultTable.NewRow();
                            row["Id"] = group.ID;
                            row["Type"] = "Group";
                            row["LastPingResponse"] = 0;
                            row["LastPingStatus"] = null;
                            row["MinimalPingResponse"] = 0;
                            row["AveragePingResponse"] = 0;
                            row["MaximalPingResponse"] = 0;
                            row["LostPackets"] = 0;
                            row["Duration"] = null;
                            row["AlarmStatus"] = group.AlarmStatus;
                            row["GroupTopId"] = group.TopId;
                            row["SchedulerStatus"] = 0;
                            resultTable.Rows.Add(row);
                        }
                    }
                }
            }
            lock (resultTable)
            {
                // One save pushes the host and group rows of this cycle together.
                server.Save_DT_Results(resultTable);
            }
            #region Events
            // Each pending message is sent and cleared under lockObject, so it goes out only once.
            if (this.statusMessage != null)
            {
                lock (lockObject)
                {
                    server.SendMessage("Command.HostAlarmOn", this.statusMessage);
                    this.statusMessage = null;
                }
            }
            if (this.pendingAlarmOffHost != null)
            {
                lock (lockObject)
                {
                    server.SendMessage("Command.HostAlarmOff", this.pendingAlarmOffHost);
                    this.pendingAlarmOffHost = null;
                }
            }
            }
            finally
            {
                // The timer restarts even after an exception, but only while monitoring is active
                // and the stop path above has not set isReady.
                if (this.isActive && !this.isReady)
                {
                    (sender as System.Timers.Timer).Start();
                }
            }
            #endregion
            #endregion
        }
    }
}

/*
 * Runs the service's timed start/stop of pinging and its delayed first start. On each scheduler
 * tick, OnSchedulerTick reads settings row by row from serviceSettings.Tables[0], checks whether
 * today's weekday is enabled, and compares the current second of the day with up to six stored
 * start or stop times. A match starts the pingTimer and pollTimer and resets every host, or stops
 * them, resets hosts and groups and saves a fresh result table through the server. OnWatchdogTick
 * counts its own ticks and, after a threshold, launches the configured tasks and starts pinging.
 * Both methods use server.StatusPingProcess as the shared "pinging is running" flag that chooses
 * their branch.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.ServiceProcess;
using ServerClient;
using PingFunctional;
namespace PingAssist
{
    public partial class PingAssist : ServiceBase
    {
        #region Private methods
        /// <summary>
        /// Start and stop are chosen by server.StatusPingProcess: when it is false only start times
        /// (keys ending "_1") are checked, when true only stop times (keys ending "_2"). All
        /// settings are looked up by key with Rows.Find, so the first table must have a primary key
        /// on the key column.
        /// </summary>
        private void OnSchedulerTick(object objSender, System.Timers.ElapsedEventArgs stEvent)
        {
            // This row is read without a null check, so the "UseScheduler" key must be present;
            // when its value parses as false the whole schedule is skipped but the timer is still
            // re-armed at the end.
            DataRow row = serviceSettings.Tables[0].Rows.Find("UseScheduler");
            if (Boolean.Parse(row["Value"].ToString()) == true)
            {
                bool schedulerStatus = false;
                // Not pinging: look for a start time. The seven weekday checks below are
                // exclusive, so at most one "status<Day>" row is read; if that row is missing,
                // schedulerStatus stays false and nothing starts today.
                if (!server.StatusPingProcess)
                {
                    if (System.DateTime.Today.DayOfWeek == DayOfWeek.Sunday)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("statusSunday");
                        if (row != null)
                        {
                            schedulerStatus = Convert.ToBoolean(row["Value"]);
                        }
                    }
                    if (System.DateTime.Today.DayOfWeek == DayOfWeek.Monday)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("statusMonday");
                        if (row != null)
                        {
                            schedulerStatus = Convert.ToBoolean(row["Value"]);
                        }
                    }
                    if (System.DateTime.Today.DayOfWeek == DayOfWeek.Tuesday)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("statusTuesday");
                        if (row != null)
                        {
                            schedulerStatus = Convert.ToBoolean(row["Value"]);
                        }
                    }
                    if (System.DateTime.Today.DayOfWeek == DayOfWeek.Wednesday)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("statusWednesday");
                        if (row != null)
                        {
                            schedulerStatus = Convert.ToBoolean(row["Value"]);
                        }
                    }
                    if (System.DateTime.Today.DayOfWeek == DayOfWeek.Thursday)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("statusThursday");
                        if (row != null)
                        {
                            schedulerStatus = Convert.ToBoolean(row["Value"]);
                        }
                    }
                    if (System.DateTime.Today.DayOfWeek == DayOfWeek.Friday)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("statusFriday");
                        if (row != null)
                        {
                            schedulerStatus = Convert.ToBoolean(row["Value"]);
                        }
                    }
                    if (System.DateTime.Today.DayOfWeek == DayOfWeek.Saturday)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("statusSaturday");
                        if (row != null)
                        {
                            schedulerStatus = Convert.ToBoolean(row["Value"]);
                        }
                    }
                    // startMustBe is only ever set to true, so any one matching range is enough to
                    // start.
                    bool startMustBe = false;
                    // This Now is kept as the fallback when "range1_1" is missing; the later Now
                    // read almost always lands in the same second, so a missing range1_1 makes the
                    // start fire on that tick.
                    DateTime rangeStart = System.DateTime.Now;
                    if (schedulerStatus)
                    {
                        row = serviceSettings.Tables[0].Rows.Find("range1_1");
                        if (row != null)
                        {
                            // Each range value is stored as DateTime ticks in text form; only its
                            // TimeOfDay is used, so the date part has no effect.
                            rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                            row = null;
                        }
                        // Convert.ToInt32 rounds TotalSeconds to the nearest whole second (halves
                        // to even). Example: a stored 08:30:00 gives 30600; a tick at 08:30:00.4
                        // gives 30600.4, rounded 30600, and matches; a tick at 08:30:00.6 rounds
                        // to 30601 and does not. A start happens only on a tick whose rounded
                        // second equals the stored one.
                        if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                        {
                            startMustBe = true;
                        }
                        // Ranges 2 to 6 are checked only when their "useRangeN" row exists and is
                        // true. If "rangeN_1" itself is missing, rangeStart keeps the previous
                        // range's value and that comparison is simply repeated.
                        row = serviceSettings.Tables[0].Rows.Find("useRange2");
                        if (row != null)
                        {
                            if (Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range2_1");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                }

                                if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                {
                                    startMustBe = true;
                                }
                            }
                            row = null;
                        }

                        row = serviceSettings.Tables[0].Rows.Find("useRange3");
                        if (row != null)
                        {
                            if (Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range3_1");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                }
                                if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                {
                                    startMustBe = true;
                                }
                            }
                            row = null;
                        }

                        row = serviceSettings.Tables[0].Rows.Find("useRange4");
                        if (row != null)
                        {
                            if (Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range4_1");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                }
                                if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                {
                                    startMustBe = true;
                                }
                            }
                            row = null;
                        }
                        row = serviceSettings.Tables[0].Rows.Find("useRange5");
                        if (row != null)
                        {
                            if (Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range5_1");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                }
                                if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                {
                                    startMustBe = true;
                                }
                            }
                            row = null;
                        }
                        row = serviceSettings.Tables[0].Rows.Find("useRange6");
                        if (row != null)
                        {
                            if (Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range6_1");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                }
                                if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                {
                                    startMustBe = true;
                                }
                            }
                            row = null;
                        }
                        // Start action: hosts are reset before the flags and timers change, so the
                        // first ping and poll ticks see cleared statistics.
                        if (startMustBe)
                        {
                            // Host state is changed under the hosts lock, the same object the stop
                            // branch locks.
                            lock (hosts)
                            {
                                foreach (HostClass aHost in hosts)
                                {
                                    aHost.PingItNow();
                                    aHost.AlarmDateTime = System.DateTime.Now;
                                    // Both sides read Now separately, so PrevDur is zero or a few
                                    // ticks.
                                    aHost.PrevDur = System.DateTime.Now - aHost.AlarmDateTime;
                                    aHost.AverageSum = 0;
                                    aHost.AverageCount = 0;
                                    aHost.ForResultTable.ResetToDefault();
                                    // TimeSpan.Zero.ToString() yields "00:00:00", the text shown
                                    // as the starting duration.
                                    aHost.ForResultTable.Duration = TimeSpan.Zero.ToString();
                                }
                            }
                            // Setting StatusPingProcess to true here sends the next scheduler tick
                            // into the stop branch below and makes OnWatchdogTick do nothing more
                            // than count.
                            server.StatusPingProcess = true;
                            server.SendMessage("Command.StartPingProcess", "Ping Assist Scheduler");
                            isActive = true;
                            server.StatusTrnProcess = false;
                            isReady = false;
                            autoStarted = true;
                            pingTimer.Start();
                            pollTimer.Start();
                        }
                    }
                }
                else
                {
                    // Pinging is running: look for a stop time. The weekday lookup repeats the
                    // start branch, so a day whose flag is false or missing has no scheduled stop
                    // either.
                    bool schedulerStopStatus = false;
                    if (server.StatusPingProcess)
                    {
                        if (System.DateTime.Today.DayOfWeek == DayOfWeek.Sunday)
                        {
                            row = serviceSettings.Tables[0].Rows.Find("statusSunday");
                            if (row != null)
                            {
                                schedulerStopStatus = Convert.ToBoolean(row["Value"]);
                            }
                        }
                        if (System.DateTime.Today.DayOfWeek == DayOfWeek.Monday)
                        {
                            row = serviceSettings.Tables[0].Rows.Find("statusMonday");
                            if (row != null)
                            {
                                schedulerStopStatus = Convert.ToBoolean(row["Value"]);
                            }
                        }
                        if (System.DateTime.Today.DayOfWeek == DayOfWeek.Tuesday)
                        {
                            row = serviceSettings.Tables[0].Rows.Find("statusTuesday");
                            if (row != null)
                            {
                                schedulerStopStatus = Convert.ToBoolean(row["Value"]);
                            }
                        }
                        if (System.DateTime.Today.DayOfWeek == DayOfWeek.Wednesday)
                        {
                            row = serviceSettings.Tables[0].Rows.Find("statusWednesday");
                            if (row != null)
                            {
                                schedulerStopStatus = Convert.ToBoolean(row["Value"]);
                            }
                        }
                        if (System.DateTime.Today.DayOfWeek == DayOfWeek.Thursday)
                        {
                            row = serviceSettings.Tables[0].Rows.Find("statusThursday");
                            if (row != null)
                            {
                                schedulerStopStatus = Convert.ToBoolean(row["Value"]);
                            }
                        }
                        if (System.DateTime.Today.DayOfWeek == DayOfWeek.Friday)
                        {
                            row = serviceSettings.Tables[0].Rows.Find("statusFriday");
                            if (row != null)
                            {
                                schedulerStopStatus = Convert.ToBoolean(row["Value"]);
                            }
                        }
                        if (System.DateTime.Today.DayOfWeek == DayOfWeek.Saturday)
                        {
                            row = serviceSettings.Tables[0].Rows.Find("statusSaturday");
                            if (row != null)
                            {
                                schedulerStopStatus = Convert.ToBoolean(row["Value"]);
                            }
                        }
                        // In this branch each stop comparison sits inside its own row check, so a
                        // missing "rangeN_2" row never triggers a stop.
                        if (schedulerStopStatus)
                        {
                            bool stopIsNeed = false;

                            // Unlike the start branch, this fallback Now is never compared,
                            // because range1_2 is only compared after its row is found.
                            DateTime rangeStart = System.DateTime.Now;
                            row = serviceSettings.Tables[0].Rows.Find("range1_2");
                            if (row != null)
                            {
                                rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                row = null;
                                if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                {
                                    stopIsNeed = true;
                                }
                            }
                            // A missing "useRangeN" row is treated as false, as in the start
                            // branch.
                            row = serviceSettings.Tables[0].Rows.Find("useRange2");
                            if (row != null && Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range2_2");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                    if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                    {
                                        stopIsNeed = true;
                                    }
                                }
                            }
                            row = serviceSettings.Tables[0].Rows.Find("useRange3");
                            if (row != null && Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range3_2");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                    if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                    {
                                        stopIsNeed = true;
                                    }
                                }
                            }
                            row = serviceSettings.Tables[0].Rows.Find("useRange4");
                            if (row != null && Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range4_2");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                    if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                    {
                                        stopIsNeed = true;
                                    }
                                }
                            }
                            row = serviceSettings.Tables[0].Rows.Find("useRange5");
                            if (row != null && Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range5_2");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                    if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                    {
                                        stopIsNeed = true;
                                    }
                                }
                            }
                            row = serviceSettings.Tables[0].Rows.Find("useRange6");
                            if (row != null && Convert.ToBoolean(row["Value"]) == true)
                            {
                                row = serviceSettings.Tables[0].Rows.Find("range6_2");
                                if (row != null)
                                {
                                    rangeStart = new DateTime(Convert.ToInt64(row["Value"].ToString()));
                                    row = null;
                                    if (Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds) == Convert.ToInt32(rangeStart.TimeOfDay.TotalSeconds))
                                    {
                                        stopIsNeed = true;
                                    }
                                }
                            }

                            // Stop action order: pingTimer stops first, the flags and message
                            // follow, then results are rebuilt, saved, and pollTimer stops last.
                            if (stopIsNeed)
                            {
                                pingTimer.Stop();
                                server.StatusPingProcess = false;
                                server.SendMessage("Command.StopPingProcess", "Ping Assist Scheduler");
                                isActive = false;
                                // The result table is emptied so it can be rebuilt below with one
                                // reset row per host.
                                lock (resultTable)
                                {
                                    resultTable.Clear();
                                }
                                // Locks nest with hosts outermost, and resultTable and groups
                                // taken inside it.
                                lock (hosts)
                                {
                                    foreach (var aHostC in hosts)
                                    {
                                        aHostC.PingItNow();
                                        aHostC.AlarmDateTime = System.DateTime.Now;
                                        aHostC.PrevDur = System.DateTime.Now - aHostC.AlarmDateTime;
                                        aHostC.AverageSum = 0;
                                        aHostC.AverageCount = 0;
                                        aHostC.LostPackets = 0;
                                        aHostC.LostPacketsCount = 0;

                                        // Besides the fields cleared at start, a stop also clears
                                        // lost-packet counts, the sent-notification flag and the
                                        // alarm flag.
                                        aHostC.IsAlarmOnNotificationsSended = false;

                                        aHostC.ForResultTable.ResetToDefault();
                                        aHostC.ForResultTable.Duration = TimeSpan.Zero.ToString();
                                        if (aHostC.AlarmFlag)
                                        {
                                            aHostC.AlarmFlag = false;
                                        }
                                        // The try counters are reloaded from each host's own
                                        // thresholds, so counting toward an alarm on or off begins
                                        // again from full.
                                        aHostC.numtriesalarmon = aHostC.PingAttemptsBeforeAlarmOn;
                                        aHostC.numtriesalarmoff = aHostC.PingAttemptsBeforeAlarmOff;

                                        // The row copies the host's ForResultTable values after
                                        // ResetToDefault, so it holds default figures with a
                                        // "00:00:00" duration rather than the last measurements.
                                        lock (resultTable)
                                        {
                                            DataRow new_row = resultTable.NewRow();
                                            new_row["Id"] = aHostC.ID;
                                            new_row["Type"] = "Host";

                                            new_row["LastPingResponse"] = aHostC.ForResultTable.LastPingResponse;
                                            new_row["LastPingStatus"] = aHostC.ForResultTable.LastPingStatus;

                                            new_row["MinimalPingResponse"] = aHostC.ForResultTable.MinPingResponse;
                                            new_row["AveragePingResponse"] = aHostC.ForResultTable.AveragePingResponse;
                                            new_row["MaximalPingResponse"] = aHostC.ForResultTable.MaxPingResponse;

                                            new_row["LostPackets"] = aHostC.ForResultTable.LostPackets;
                                            new_row["Duration"] = aHostC.ForResultTable.Duration;
                                            new_row["AlarmStatus"] = aHostC.ForResultTable.AlarmStatus;
                                            new_row["GroupTopId"] = aHostC.GroupTopId;
                                            new_row["SchedulerStatus"] = aHostC.SchedulerStatus;


                                            resultTable.Rows.Add(new_row);
                                        }

                                        // This group reset runs inside the host loop, so every
                                        // group's AlarmStatus and AlarmFlag are reassigned once
                                        // for each host.
                                        lock (groups)
                                        {
                                            foreach (var aTrn in groups)
                                            {
                                                // Every group is set to On_SnOff_TrOff whether or
                                                // not it generates alarm events.
                                                aTrn.AlarmStatus = AlarmStatusEnum.On_SnOff_TrOff;
                                                aTrn.AlarmFlag = false;
                                                if (aTrn.GenerateAlarmEvents)
                                                {
                                                    if (aTrn.ID == aHostC.GroupTopId)
                                                    {
                                                        // Only groups that generate alarm events and whose
                                                        // ID equals the host's GroupTopId are updated;
                                                        // AlarmFlag was cleared above, so the value passed
                                                        // here is false.
                                                        aTrn.IncreaseForOneHost(aHostC.AlarmFlag);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The rebuilt table is saved while holding its lock so no other
                                // writer changes it during the save.
                                lock (resultTable)
                                {
                                    server.Save_DT_Results(resultTable);
                                }
                                pollTimer.Stop();
                            }
                        }

                    }
                }
            }
            // Reached after every branch that does not throw, so the scheduler timer is started
            // again after each tick; an exception above skips this call.
            schedulerTimer.Start();
        }

        /// <summary>
        /// Counts watchdog ticks and starts pinging once the count passes startPingingDelay + 40
        /// while StatusPingProcess is false; before that it only keeps delayTimer running. Once
        /// StatusPingProcess is true a tick just increments retryCount.
        /// </summary>
        private void OnWatchdogTick(object objSender, System.Timers.ElapsedEventArgs stEvent)
        {
            // Nothing in this method resets retryCount, so once the threshold is passed each later
            // tick that finds StatusPingProcess false runs the start path again.
            retryCount++;

            if (!server.StatusPingProcess)
            {
                // Strictly greater: with startPingingDelay = 20, the threshold is 60 and the start
                // runs on the tick where retryCount becomes 61.
                if (retryCount > startPingingDelay + 40)
                {
                    delayTimer.Stop();
                    // Every row of the fourth settings table names a task to launch, in row order,
                    // before pinging starts.
                    foreach (DataRow row in serviceSettings.Tables[3].Rows)
                    {
                        try
                        {
                            // Process.Start is given the row's "Task" text as is; the process is
                            // launched and not waited for.
                            System.Diagnostics.Process.Start(row["Task"].ToString());
                        }
                        catch (Exception Exc)
                        {
                            // A failed launch is reported to the server and the loop goes on with
                            // the next task, so one bad entry does not block the rest or the
                            // start.
                            server.SendMessage("Command.SmsEror", Exc.ToString());
                        }
                    }
                    // The timers are started before StatusPingProcess is set, so their first ticks
                    // may run while the flag is still false.
                    pollTimer.Start();
                    pingTimer.Start();

                    // Setting the flag stops further starts from this method and puts the
                    // scheduler into its stop branch.
                    server.StatusPingProcess = true;
                    server.SendMessage("Command.StartPingProcess", "Ping Assist service");
                }
                else
                {
                    // Below the threshold only delayTimer is started; the count keeps rising on
                    // later ticks until the start path runs.
                    delayTimer.Start();
                }
            }
        }
        #endregion
    }
}

/*
 * Runs the service's periodic work on each timer tick and applies host delete and edit commands to
 * the in-memory host list. A tick stops its timer and saves pending ping log rows through the
 * server. On a change of hour or day it may send a status report, and it zeroes every host's
 * statistics. It then writes a statistics snapshot, sends queued alarms by email, network message
 * or SMS, and reloads hosts and groups from the server when its main data set number differs from
 * lastRequestId, before restarting the timer. DeleteHosts and EditHosts set lastRequestId to the
 * number they are given, so the next tick's comparison starts from that value. The hosts and
 * groups lists and the shared tables are read and changed inside lock statements on those same
 * objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;
using System.Timers;

using RSA_Lib;
using ServerClient;
using PingFunctional;

namespace PingAssist
{
    public partial class PingAssist : ServiceBase
    {
        /// <summary>
        /// Timer handler for one polling cycle. The stages run in a fixed order: log save, hourly
        /// or daily rollover, statistics snapshot, the two alarm queues, then host and group
        /// resync. Each stage sits in its own try block with an empty catch, so an exception ends
        /// only that stage and the next one still runs. The timer is stopped on entry and started
        /// again as the last statement, outside every try block. As a result a slow cycle never
        /// overlaps the next Elapsed event, and the interval is counted from the end of a cycle.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The handler casts sender directly, so it must only be attached to a
            // System.Timers.Timer. Any other sender throws InvalidCastException here, before any
            // try block, and the timer is never restarted.
            System.Timers.Timer MainSender = (System.Timers.Timer)(sender);
            // Stopping here means no further Elapsed events fire while this cycle runs. The
            // matching Start call at the end of the method is what keeps polling alive.
            MainSender.Stop();
            pendingCycles = 0;
            #region
            // Local holders for settings rows looked up by key in serviceSettings.Tables[0].
            // rowEmailAlarm2 is reused in turn for the email, network and SMS alarm keys in the
            // alarm stages below.
            DataRow rowEmailAlarm2;
            DataRow rowEmailStatus2;
            DataRow rowNetworkStatus2;
            DataRow rowSmsStatus2;

            #endregion

            // A failure while saving the log is swallowed, and the rest of the tick continues
            // normally.
            try
            {
                // The lock on pingLogTable is held for the whole save. Any code that locks the
                // same table to add rows waits until SaveLogTable returns.
                lock (pingLogTable)
                {
                    /*Сохранить Логи*/
                    if (pingLogTable.Rows.Count != 0)
                    {
                        // The table is passed by ref, so SaveLogTable may replace the pingLogTable
                        // reference itself. An empty table is skipped, so no save call is made
                        // when there is nothing to write.
                        this.server.SaveLogTable(ref pingLogTable);
                    }

                }
            }
            catch
            { }

            try
            {
                // A value of -1 means not yet set. The first tick seeds it with the current hour
                // so that this tick does not count as an hour change. Example: the service starts
                // at 14:20, so lastAlarmState becomes 14, and the first report and reset happen on
                // the first tick at or after 15:00.
                if (this.lastAlarmState == -1)
                {
                    this.lastAlarmState = DateTime.Now.Hour;
                }
                // Same seeding for the day of month. The first tick after start never triggers the
                // daily cleanup.
                if (this.lastStatisticsDay == -1)
                {
                    this.lastStatisticsDay = DateTime.Now.Day;
                }

                // Only the hour of day and the day of month are compared, not full timestamps.
                // Example: going from 23:58 on the 5th to 00:01 on the 6th changes both values.
                // That single tick runs the daily cleanup, the report check and the reset once.
                if (this.lastAlarmState != DateTime.Now.Hour || this.lastStatisticsDay != DateTime.Now.Day)
                {
                    // The daily branch runs at most once per day change, because lastStatisticsDay
                    // is updated right after the cleanup. ClearOldInStat is called with 30 each
                    // time.
                    if (this.lastStatisticsDay != DateTime.Now.Day)
                    {
                        this.server.ClearOldInStat(30);
                        this.lastStatisticsDay = DateTime.Now.Day;
                    }
                    // Rows.Find looks up by primary key and returns null for a missing key.
                    // Reading ["Value"] on null then throws, and the catch ends this stage. In
                    // that case lastAlarmState is not updated and the per-host counters are not
                    // reset, so the next tick tries the report and reset again.
                    rowEmailStatus2 = serviceSettings.Tables[0].Rows.Find("EmailStatusNotification");
                    rowNetworkStatus2 = serviceSettings.Tables[0].Rows.Find("NetworkStatusNotification");
                    rowSmsStatus2 = serviceSettings.Tables[0].Rows.Find("SmsStatusNotification");

                    // A report needs at least one channel enabled on the server and at least one
                    // of the three settings set to true. The two do not have to match: a server
                    // email flag combined with only the SMS setting still triggers it. bool.Parse
                    // accepts only "true" or "false", in any letter case. Any other text throws,
                    // and the catch skips this stage.
                    if ((this.server.StatusEmailNotification || this.server.StatusNetworkNotification || this.server.StatusSmsNotification) && (bool.Parse(rowEmailStatus2["Value"].ToString()) == true || bool.Parse(rowNetworkStatus2["Value"].ToString()) == true || bool.Parse(rowSmsStatus2["Value"].ToString()) == true))
                    {
                        // Called before the per-host counters below are zeroed, so it runs while
                        // the counters still hold the values from the period that just ended.
                        SendStatusReport();
                    }
                    //Стирка статистики
                    this.lastAlarmState = DateTime.Now.Hour;
                    // Each host's statistics object and four counters are reset under the hosts
                    // lock. Every period after an hour or day change therefore starts from zero.
                    lock (hosts)
                    {
                        foreach (HostClass HostTemp in hosts)
                        {
                            HostTemp.ForStatistics.ResetToDefault();
                            HostTemp.LostPacketsStat = 0;
                            HostTemp.LostPacketsStatCount = 0;
                            HostTemp.AverageCountStat = 0;
                            HostTemp.AverageSumStat = 0;
                        }
                    }
                }
            }
            catch
            { }

            #region Стастистика
            // The snapshot stage rebuilds localHostStatusTable from the live host list and hands
            // it to the server.
            try
            {
                // Locks are taken in this order: localHostStatusTable, then hosts. Any other code
                // that takes both locks should keep the same order.
                lock (localHostStatusTable)
                {
                    // Clearing first means the table holds only this tick's rows. Hosts that were
                    // disabled, or that turned off PingStatistics since the last tick, disappear
                    // from it.
                    localHostStatusTable.Clear();

                    lock (hosts)
                    {
                        foreach (HostClass HostTemp in hosts)
                        {
                            // Only hosts with both PingStatistics and Enabled set to true get a
                            // row. A disabled host keeps its counters but is not reported.
                            if (HostTemp.PingStatistics == true && HostTemp.Enabled == true)
                            {
                                // NewRow uses the table's own schema. Each column name below must
                                // exist in it, or the assignment throws and the catch skips the
                                // save for this tick.
                                DataRow Row = localHostStatusTable.NewRow();

                                Row["Id"] = HostTemp.ID;
                                Row["LastPingResponse"] = HostTemp.ForStatistics.LastPingResponse;
                                Row["LastPingStatus"] = HostTemp.ForStatistics.LastPingStatus;
                                Row["MinimalPingResponse"] = HostTemp.ForStatistics.MinPingResponse;
                                Row["AveragePingResponse"] = HostTemp.ForStatistics.AveragePingResponse;
                                Row["MaximalPingResponse"] = HostTemp.ForStatistics.MaxPingResponse;
                                Row["LostPackets"] = HostTemp.ForStatistics.LostPackets;
                                Row["Duration"] = HostTemp.ForStatistics.Duration;
                                Row["AlarmStatus"] = HostTemp.ForStatistics.AlarmStatus;

                                localHostStatusTable.Rows.Add(Row);
                            }
                        }
                    }

                    this.server.SavePingStatistics(localHostStatusTable); //Здесь блокировка стоит.
                }
            }
            catch
            { }

            #endregion

            /*============================================================*/
            #region Emails for alarms

            try
            {
                // The lock on alarmEvents covers all three sends and the final Clear. Any code
                // that locks the same table to add events waits, so an event added during sending
                // cannot be cleared without having been sent.
                lock (alarmEvents)
                {
                    // The same null-row and bool.Parse rules as in the report check apply to each
                    // of the three keys looked up in this block.
                    rowEmailAlarm2 = serviceSettings.Tables[0].Rows.Find("EmailAlarmNotification");
                    // Each channel fires only when three things are true: the server flag for that
                    // channel is on, its setting row is true, and the queue holds at least one
                    // row. The channels are checked independently, so one, two or all three may
                    // send from the same queue.
                    if (this.server.StatusEmailNotification == true && bool.Parse(rowEmailAlarm2["Value"].ToString()) == true && alarmEvents.Rows.Count > 0)
                    {
                        SendAlarmNotifications();
                    }


                    rowEmailAlarm2 = serviceSettings.Tables[0].Rows.Find("NetworkAlarmNotification");
                    if (this.server.StatusNetworkNotification == true && bool.Parse(rowEmailAlarm2["Value"].ToString()) == true && alarmEvents.Rows.Count > 0)
                    {
                        // The network sender is called with an empty argument. It is called at
                        // most once per tick, however many rows the queue holds.
                        SendNetworkMessages("");
                    }

                    rowEmailAlarm2 = serviceSettings.Tables[0].Rows.Find("SmsAlarmNotification");
                    if (this.server.StatusSmsNotification == true && bool.Parse(rowEmailAlarm2["Value"].ToString()) == true && alarmEvents.Rows.Count > 0)
                    {
                        SendSmsMessages("");
                    }

                    // The queue is cleared even when every channel is off, so those events are
                    // dropped without being sent. If a send throws, control jumps to the catch
                    // before this Clear, and the rows stay queued for the next tick.
                    alarmEvents.Rows.Clear();
                    // AcceptChanges commits the cleared state, so the table carries no pending row
                    // changes into the next tick.
                    alarmEvents.AcceptChanges();
                }
            }
            catch
            { }
            /*========================*/
            try
            {
                // The second alarm queue follows the same pattern as alarmEvents, with the same
                // three gates per channel. It uses its own sender methods and its own lock.
                lock (alarmLogTable)
                {
                    // The same three settings keys as for alarmEvents are looked up again. A key
                    // that is missing or holds unparsable text ends this block before the Clear
                    // below.
                    rowEmailAlarm2 = serviceSettings.Tables[0].Rows.Find("EmailAlarmNotification");
                    if (this.server.StatusEmailNotification == true && bool.Parse(rowEmailAlarm2["Value"].ToString()) == true && alarmLogTable.Rows.Count > 0)
                    {
                        // The email sender for this queue runs only when alarmLogTable has rows,
                        // independent of whether alarmEvents had any.
                        SendLocalAlarmNotifications();
                    }


                    rowEmailAlarm2 = serviceSettings.Tables[0].Rows.Find("NetworkAlarmNotification");
                    if (this.server.StatusNetworkNotification == true && bool.Parse(rowEmailAlarm2["Value"].ToString()) == true && alarmLogTable.Rows.Count > 0)
                    {
                        // The network sender for this queue is SendEventNotifications, which takes
                        // no argument.
                        SendEventNotifications();
                    }

                    rowEmailAlarm2 = serviceSettings.Tables[0].Rows.Find("SmsAlarmNotification");
                    if (this.server.StatusSmsNotification == true && bool.Parse(rowEmailAlarm2["Value"].ToString()) == true && alarmLogTable.Rows.Count > 0)
                    {
                        // The SMS sender for this queue is SendLocalSms.
                        SendLocalSms();
                    }

                    // The same clearing rule as above applies: rows are dropped when no channel is
                    // enabled, and kept for the next tick when a send throws.
                    alarmLogTable.Rows.Clear();
                    alarmLogTable.AcceptChanges();
                }
            }
            catch
            { }

            /*============================================================*/

            #endregion

            #region Обновление данных о хостах и их группах

            try
            {
                // GetDS_MainNumber acts as the change marker for the server's host and group data.
                // Example: lastRequestId is 7 and the server reports 8, so the data is reloaded.
                // If both are 8, this stage does nothing. A value set by DeleteHosts or EditHosts
                // that equals the server's number also skips the reload.
                if (this.lastRequestId != this.server.GetDS_MainNumber())
                {
                    lock (mainDataSet)
                    {
                        // The whole main data set is fetched again. Tables[0] is treated as hosts
                        // and Tables[1] as groups, and both field references are replaced before
                        // the lists are reconciled.
                        mainDataSet = this.server.Get_DS_Main(true);
                        hostTable = mainDataSet.Tables[0];
                        groupTable = mainDataSet.Tables[1];

                        /*Запись всех данных в массивы*/
                        #region
                        lock (hosts)
                        {
                            /*Удаления болшие ненадобных*/
                            for (int i = 0; i < hosts.Count; i++)
                            {
                                // Yes becomes true when this host's ID is found in the fresh host
                                // table. In that case the host's fields are overwritten in place
                                // rather than the object being replaced.
                                bool Yes = false;
                                for (int k = 0; k < hostTable.Rows.Count; k++)
                                {
                                    // The Id is compared as text parsed to int. A non-numeric Id
                                    // throws and ends the whole resync, and lastRequestId stays
                                    // unchanged, so the next tick reloads and tries again. Hosts
                                    // already updated before the failure keep their new values.
                                    if (hosts[i].ID == int.Parse(hostTable.Rows[k]["Id"].ToString()))
                                    {
                                        // The resync copies every setting, the scheduler, the
                                        // recipient lists and the SMS flags too, as EditHosts
                                        // does.
                                        hosts[i].GroupTopId = Convert.ToInt32(hostTable.Rows[k]["GroupTopId"]);
                                        // Only configuration fields are copied in this path.
                                        // Runtime state such as Pinging, AlarmDateTime and the
                                        // statistics is left as it is on the existing object.
                                        hosts[i].Enabled = Convert.ToBoolean(hostTable.Rows[k]["Enabled"]);
                                        hosts[i].Name = hostTable.Rows[k]["Name"].ToString();
                                        hosts[i].Description = hostTable.Rows[k]["Description"].ToString();
                                        hosts[i].IpAddress = hostTable.Rows[k]["IpAddress"].ToString();
                                        hosts[i].AlarmOnExecute = hostTable.Rows[k]["AlarmOnExecute"].ToString();
                                        hosts[i].AlarmOnExecuteParameters = hostTable.Rows[k]["AlarmOnExecuteParameters"].ToString();
                                        hosts[i].AlarmOffExecute = hostTable.Rows[k]["AlarmOffExecute"].ToString();
                                        hosts[i].AlarmOffExecuteParameters = hostTable.Rows[k]["AlarmOffExecuteParameters"].ToString();
                                        hosts[i].AlarmOnNotification.Email = Convert.ToBoolean(hostTable.Rows[k]["AlarmOnEmailNotification"]);
                                        hosts[i].AlarmOffNotification.Email = Convert.ToBoolean(hostTable.Rows[k]["AlarmOffEmailNotification"]);
                                        hosts[i].AlarmOnNotification.Sound = Convert.ToBoolean(hostTable.Rows[k]["AlarmOnSoundNotification"]);
                                        hosts[i].AlarmOffNotification.Sound = Convert.ToBoolean(hostTable.Rows[k]["AlarmOffSoundNotification"]);
                                        hosts[i].AlarmOnNotification.Tray = Convert.ToBoolean(hostTable.Rows[k]["AlarmOnTrayNotification"]);
                                        hosts[i].AlarmOffNotification.Tray = Convert.ToBoolean(hostTable.Rows[k]["AlarmOffTrayNotification"]);
                                        hosts[i].AlarmOnNotification.Network = Convert.ToBoolean(hostTable.Rows[k]["AlarmOnNetworkNotification"]);
                                        hosts[i].AlarmOffNotification.Network = Convert.ToBoolean(hostTable.Rows[k]["AlarmOffNetworkNotification"]);
                                        hosts[i].PingSize = Convert.ToInt32(hostTable.Rows[k]["PingSize"]);
                                        hosts[i].PingTTL = Convert.ToInt32(hostTable.Rows[k]["PingTTL"]);
                                        hosts[i].PingTimeout = Convert.ToInt32(hostTable.Rows[k]["PingTimeout"]);
                                        hosts[i].PingInterval = Convert.ToInt32(hostTable.Rows[k]["PingInterval"]);
                                        hosts[i].PingAttemptsBeforeAlarmOn = Convert.ToInt32(hostTable.Rows[k]["PingAttemptsBeforeAlarmOn"]);
                                        hosts[i].PingAttemptsBeforeAlarmOff = Convert.ToInt32(hostTable.Rows[k]["PingAttemptsBeforeAlarmOff"]);
                                        hosts[i].AlarmLog = Convert.ToBoolean(hostTable.Rows[k]["AlarmLog"]);
                                        hosts[i].AlarmStatistics = Convert.ToBoolean(hostTable.Rows[k]["AlarmStatistics"]);
                                        hosts[i].PingLog = Convert.ToBoolean(hostTable.Rows[k]["PingLog"]);
                                        hosts[i].PingStatistics = Convert.ToBoolean(hostTable.Rows[k]["PingStatistics"]);
                                        hosts[i].AlarmOnNotificationsDelay = Convert.ToInt32(hostTable.Rows[k]["AlarmOnNotificationsDelay"]);
                                        hosts[i].PingDonotFragment = Convert.ToBoolean(hostTable.Rows[k]["PingDonotFragment"]);
                                        hosts[i].AlarmOnPingResponseMore = Convert.ToBoolean(hostTable.Rows[k]["AlarmOnPingResponseMore"]);
                                        hosts[i].AlarmOnPingResponseValue = Convert.ToInt32(hostTable.Rows[k]["AlarmOnPingResponseValue"]);
                                        hosts[i].ListTypeOfEmailRecepients = Convert.ToByte(hostTable.Rows[k]["ListTypeOfEmailRecepients"]);
                                        hosts[i].LocalListEmailRecepients = hostTable.Rows[k]["LocalListEmailRecepients"].ToString();
                                        hosts[i].ListTypeOfNetworkRecepients = Convert.ToByte(hostTable.Rows[k]["ListTypeOfNetworkRecepients"]);
                                        hosts[i].LocalListNetworkRecepients = hostTable.Rows[k]["LocalListNetworkRecepients"].ToString();
                                        hosts[i].ListTypeOfSmsRecepients = Convert.ToByte(hostTable.Rows[k]["ListTypeOfSmsRecepients"]);
                                        hosts[i].LocalListSmsRecepients = hostTable.Rows[k]["LocalListSmsRecepients"].ToString();
                                        hosts[i].AlarmOnNotification.Sms = Convert.ToBoolean(hostTable.Rows[k]["AlarmOnSmsNotification"]);
                                        hosts[i].AlarmOffNotification.Sms = Convert.ToBoolean(hostTable.Rows[k]["AlarmOffSmsNotification"]);
                                        hosts[i].UseScheduler = Convert.ToBoolean(hostTable.Rows[k]["UseScheduler"]);
                                        hosts[i].StatusSunday = Convert.ToBoolean(hostTable.Rows[k]["statusSunday"]);
                                        hosts[i].StatusMonday = Convert.ToBoolean(hostTable.Rows[k]["statusMonday"]);
                                        hosts[i].StatusTuesday = Convert.ToBoolean(hostTable.Rows[k]["statusTuesday"]);
                                        hosts[i].StatusWednesday = Convert.ToBoolean(hostTable.Rows[k]["statusWednesday"]);
                                        hosts[i].StatusThursday = Convert.ToBoolean(hostTable.Rows[k]["statusThursday"]);
                                        hosts[i].StatusFriday = Convert.ToBoolean(hostTable.Rows[k]["statusFriday"]);
                                        hosts[i].StatusSaturday = Convert.ToBoolean(hostTable.Rows[k]["statusSaturday"]);
                                        hosts[i].UseRange2 = Convert.ToBoolean(hostTable.Rows[k]["useRange2"]);
                                        hosts[i].UseRange3 = Convert.ToBoolean(hostTable.Rows[k]["useRange3"]);
                                        hosts[i].UseRange4 = Convert.ToBoolean(hostTable.Rows[k]["useRange4"]);
                                        hosts[i].UseRange5 = Convert.ToBoolean(hostTable.Rows[k]["useRange5"]);
                                        hosts[i].UseRange6 = Convert.ToBoolean(hostTable.Rows[k]["useRange6"]);
                                        // Each range boundary is stored in the table as a tick
                                        // count and rebuilt with new DateTime(long). A value
                                        // outside DateTime's tick range throws
                                        // ArgumentOutOfRangeException and ends the resync.
                                        hosts[i].Range1_1 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range1_1"]));
                                        hosts[i].Range1_2 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range1_2"]));
                                        hosts[i].Range2_1 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range2_1"]));
                                        hosts[i].Range2_2 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range2_2"]));
                                        hosts[i].Range3_1 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range3_1"]));
                                        hosts[i].Range3_2 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range3_2"]));
                                        hosts[i].Range4_1 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range4_1"]));
                                        hosts[i].Range4_2 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range4_2"]));
                                        hosts[i].Range5_1 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range5_1"]));
                                        hosts[i].Range5_2 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range5_2"]));
                                        hosts[i].Range6_1 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range6_1"]));
                                        hosts[i].Range6_2 = new DateTime(Convert.ToInt64(hostTable.Rows[k]["range6_2"]));

                                        Yes = true;

                                        break;
                                    }
                                }
                                // A host with no matching row is removed from the list. First the
                                // loop waits until the host's Pinging flag is false, and the hosts
                                // lock is held while it waits.
                                if (Yes == false)
                                {
                                    /*если удаленный объект и слинял!*/
                                    while (hosts[i].Pinging == true)
                                    {
                                    }
                                    // RemoveAt shifts the later hosts down one place. The i-- on
                                    // the next line makes the loop look at the shifted host
                                    // instead of skipping it. Example: for [A, B, C] with B gone,
                                    // at i = 1 the list becomes [A, C], i drops to 0, and the loop
                                    // increment brings it back to 1, which checks C.
                                    hosts.RemoveAt(i);
                                    i--;
                                }
                            }

                            /*Добавить новое*/
                            for (int i = 0; i < hostTable.Rows.Count; i++)
                            {
                                // The second pass adds table rows that have no host yet. Hosts
                                // added in this pass are not revisited by the update loop above,
                                // so each new host is filled once, directly from its row.
                                bool Yes = false;
                                for (int k = 0; k < hosts.Count; k++)
                                {
                                    // Matching again uses the parsed Id. Rows with duplicate Ids
                                    // are added only once, because the first one added is found on
                                    // the next comparison.
                                    if (hosts[k].ID == int.Parse(hostTable.Rows[i]["Id"].ToString()))
                                    {
                                        Yes = true;
                                        break;
                                    }
                                }
                                if (Yes == false)
                                {
                                    // A new host gets the same fields as the update path.
                                    HostClass TempHost = new HostClass();

                                    // ID is set only when a host is created. The update path above
                                    // never changes it, since the ID is the key used for matching.
                                    TempHost.ID = Convert.ToInt32(hostTable.Rows[i]["Id"]);
                                    TempHost.GroupTopId = Convert.ToInt32(hostTable.Rows[i]["GroupTopId"]);
                                    TempHost.Enabled = Convert.ToBoolean(hostTable.Rows[i]["Enabled"]);
                                    TempHost.Name = hostTable.Rows[i]["Name"].ToString();
                                    TempHost.Description = hostTable.Rows[i]["Description"].ToString();
                                    TempHost.IpAddress = hostTable.Rows[i]["IpAddress"].ToString();
                                    TempHost.AlarmOnExecute = hostTable.Rows[i]["AlarmOnExecute"].ToString();
                                    TempHost.AlarmOnExecuteParameters = hostTable.Rows[i]["AlarmOnExecuteParameters"].ToString();
                                    TempHost.AlarmOffExecute = hostTable.Rows[i]["AlarmOffExecute"].ToString();
                                    TempHost.AlarmOffExecuteParameters = hostTable.Rows[i]["AlarmOffExecuteParameters"].ToString();
                                    TempHost.AlarmOnNotification.Email = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnEmailNotification"]);
                                    TempHost.AlarmOffNotification.Email = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffEmailNotification"]);
                                    TempHost.AlarmOnNotification.Sound = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnSoundNotification"]);
                                    TempHost.AlarmOffNotification.Sound = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffSoundNotification"]);
                                    TempHost.AlarmOnNotification.Tray = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnTrayNotification"]);
                                    TempHost.AlarmOffNotification.Tray = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffTrayNotification"]);
                                    TempHost.AlarmOnNotification.Network = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnNetworkNotification"]);
                                    TempHost.AlarmOffNotification.Network = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffNetworkNotification"]);
                                    TempHost.PingSize = Convert.ToInt32(hostTable.Rows[i]["PingSize"]);
                                    TempHost.PingTTL = Convert.ToInt32(hostTable.Rows[i]["PingTTL"]);
                                    TempHost.PingTimeout = Convert.ToInt32(hostTable.Rows[i]["PingTimeout"]);
                                    TempHost.PingInterval = Convert.ToInt32(hostTable.Rows[i]["PingInterval"]);
                                    TempHost.PingAttemptsBeforeAlarmOn = Convert.ToInt32(hostTable.Rows[i]["PingAttemptsBeforeAlarmOn"]);
                                    TempHost.PingAttemptsBeforeAlarmOff = Convert.ToInt32(hostTable.Rows[i]["PingAttemptsBeforeAlarmOff"]);
                                    TempHost.AlarmLog = Convert.ToBoolean(hostTable.Rows[i]["AlarmLog"]);
                                    TempHost.AlarmStatistics = Convert.ToBoolean(hostTable.Rows[i]["AlarmStatistics"]);
                                    TempHost.PingLog = Convert.ToBoolean(hostTable.Rows[i]["PingLog"]);
                                    TempHost.PingStatistics = Convert.ToBoolean(hostTable.Rows[i]["PingStatistics"]);
                                    TempHost.AlarmOnNotificationsDelay = Convert.ToInt32(hostTable.Rows[i]["AlarmOnNotificationsDelay"]);
                                    TempHost.PingDonotFragment = Convert.ToBoolean(hostTable.Rows[i]["PingDonotFragment"]);
                                    TempHost.AlarmOnPingResponseMore = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnPingResponseMore"]);
                                    TempHost.AlarmOnPingResponseValue = Convert.ToInt32(hostTable.Rows[i]["AlarmOnPingResponseValue"]);
                                    TempHost.ListTypeOfEmailRecepients = Convert.ToByte(hostTable.Rows[i]["ListTypeOfEmailRecepients"]);
                                    TempHost.LocalListEmailRecepients = hostTable.Rows[i]["LocalListEmailRecepients"].ToString();
                                    TempHost.ListTypeOfNetworkRecepients = Convert.ToByte(hostTable.Rows[i]["ListTypeOfNetworkRecepients"]);
                                    TempHost.LocalListNetworkRecepients = hostTable.Rows[i]["LocalListNetworkRecepients"].ToString();
                                    TempHost.ListTypeOfSmsRecepients = Convert.ToByte(hostTable.Rows[i]["ListTypeOfSmsRecepients"]);
                                    TempHost.LocalListSmsRecepients = hostTable.Rows[i]["LocalListSmsRecepients"].ToString();
                                    TempHost.AlarmOnNotification.Sms = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnSmsNotification"]);
                                    TempHost.AlarmOffNotification.Sms = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffSmsNotification"]);
                                    TempHost.UseScheduler = Convert.ToBoolean(hostTable.Rows[i]["UseScheduler"]);
                                    TempHost.StatusSunday = Convert.ToBoolean(hostTable.Rows[i]["statusSunday"]);
                                    TempHost.StatusMonday = Convert.ToBoolean(hostTable.Rows[i]["statusMonday"]);
                                    TempHost.StatusTuesday = Convert.ToBoolean(hostTable.Rows[i]["statusTuesday"]);
                                    TempHost.StatusWednesday = Convert.ToBoolean(hostTable.Rows[i]["statusWednesday"]);
                                    TempHost.StatusThursday = Convert.ToBoolean(hostTable.Rows[i]["statusThursday"]);
                                    TempHost.StatusFriday = Convert.ToBoolean(hostTable.Rows[i]["statusFriday"]);
                                    TempHost.StatusSaturday = Convert.ToBoolean(hostTable.Rows[i]["statusSaturday"]);
                                    TempHost.UseRange2 = Convert.ToBoolean(hostTable.Rows[i]["useRange2"]);
                                    TempHost.UseRange3 = Convert.ToBoolean(hostTable.Rows[i]["useRange3"]);
                                    TempHost.UseRange4 = Convert.ToBoolean(hostTable.Rows[i]["useRange4"]);
                                    TempHost.UseRange5 = Convert.ToBoolean(hostTable.Rows[i]["useRange5"]);
                                    TempHost.UseRange6 = Convert.ToBoolean(hostTable.Rows[i]["useRange6"]);
                                    TempHost.Range1_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range1_1"]));
                                    TempHost.Range1_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range1_2"]));
                                    TempHost.Range2_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range2_1"]));
                                    TempHost.Range2_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range2_2"]));
                                    TempHost.Range3_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range3_1"]));
                                    TempHost.Range3_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range3_2"]));
                                    TempHost.Range4_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range4_1"]));
                                    TempHost.Range4_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range4_2"]));
                                    TempHost.Range5_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range5_1"]));
                                    TempHost.Range5_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range5_2"]));
                                    TempHost.Range6_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range6_1"]));
                                    TempHost.Range6_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range6_2"]));

                                    // New hosts go at the end of the list. Any field not assigned
                                    // above keeps whatever value the HostClass constructor gives
                                    // it.
                                    hosts.Add(TempHost);
                                }
                            }
                        }

                        // Groups are reconciled in the same two passes as hosts, under their own
                        // lock, which is taken after the hosts lock has been released.
                        lock (groups)
                        {
                            /*Удаления болшие ненадобных*/
                            for (int i = 0; i < groups.Count; i++)
                            {
                                // The update copies the group's hierarchy, ordering, alarm-event
                                // settings and notification flags. Groups carry no SMS, scheduler
                                // or ping fields in this code.
                                bool Yes = false;
                                for (int k = 0; k < groupTable.Rows.Count; k++)
                                {
                                    // The same int.Parse rule as for hosts applies. A bad Id ends
                                    // the resync with lastRequestId unchanged.
                                    if (groups[i].ID == int.Parse(groupTable.Rows[k]["Id"].ToString()))
                                    {
                                        groups[i].TopId = Convert.ToInt32(groupTable.Rows[k]["TopId"]);
                                        groups[i].Enabled = Convert.ToBoolean(groupTable.Rows[k]["Enabled"]);
                                        groups[i].SortIndex = Convert.ToInt32(groupTable.Rows[k]["SortIndex"]);
                                        groups[i].GenerateAlarmEvents = Convert.ToBoolean(groupTable.Rows[k]["GenerateAlarmEvents"]);
                                        groups[i].GenerateAlarmEventValue = Convert.ToInt32(groupTable.Rows[k]["GenerateAlarmEventValue"]);
                                        groups[i].Name = groupTable.Rows[k]["Name"].ToString();
                                        groups[i].Description = groupTable.Rows[k]["Description"].ToString();
                                        groups[i].AlarmOnExecute = groupTable.Rows[k]["AlarmOnExecute"].ToString();
                                        groups[i].AlarmOnExecuteParameters = groupTable.Rows[k]["AlarmOnExecuteParameters"].ToString();
                                        groups[i].AlarmOffExecute = groupTable.Rows[k]["AlarmOffExecute"].ToString();
                                        groups[i].AlarmOffExecuteParameters = groupTable.Rows[k]["AlarmOffExecuteParameters"].ToString();
                                        groups[i].AlarmOnNotification.Email = Convert.ToBoolean(groupTable.Rows[k]["AlarmOnEmailNotification"]);
                                        groups[i].AlarmOffNotification.Email = Convert.ToBoolean(groupTable.Rows[k]["AlarmOffEmailNotification"]);
                                        groups[i].AlarmOnNotification.Sound = Convert.ToBoolean(groupTable.Rows[k]["AlarmOnSoundNotification"]);
                                        groups[i].AlarmOffNotification.Sound = Convert.ToBoolean(groupTable.Rows[k]["AlarmOffSoundNotification"]);
                                        groups[i].AlarmOnNotification.Tray = Convert.ToBoolean(groupTable.Rows[k]["AlarmOnTrayNotification"]);
                                        groups[i].AlarmOffNotification.Tray = Convert.ToBoolean(groupTable.Rows[k]["AlarmOffTrayNotification"]);
                                        groups[i].AlarmOnNotification.Network = Convert.ToBoolean(groupTable.Rows[k]["AlarmOnNetworkNotification"]);
                                        groups[i].AlarmOffNotification.Network = Convert.ToBoolean(groupTable.Rows[k]["AlarmOffNetworkNotification"]);

                                        Yes = true;

                                        break;
                                    }
                                }
                                // Unlike hosts, a missing group is removed without any wait.
                                if (Yes == false)
                                {
                                    /*если удаленный объект и слинял!*/
                                    groups.RemoveAt(i);
                                    // Steps back after RemoveAt, for the same reason and with the
                                    // same index walk as the host removal.
                                    i--;
                                }
                            }

                            /*Добавить новое*/
                            for (int i = 0; i < groupTable.Rows.Count; i++)
                            {
                                bool Yes = false;
                                for (int k = 0; k < groups.Count; k++)
                                {
                                    if (groups[k].ID == int.Parse(groupTable.Rows[i]["Id"].ToString()))
                                    {
                                        Yes = true;
                                        break;
                                    }
                                }
                                if (Yes == false)
                                {
                                    // A new group gets every field the update path sets, plus its
                                    // ID.
                                    GroupClass TempGroup = new GroupClass();

                                    TempGroup.ID = Convert.ToInt32(groupTable.Rows[i]["Id"]);
                                    TempGroup.TopId = Convert.ToInt32(groupTable.Rows[i]["TopId"]);
                                    TempGroup.Enabled = Convert.ToBoolean(groupTable.Rows[i]["Enabled"]);
                                    TempGroup.SortIndex = Convert.ToInt32(groupTable.Rows[i]["SortIndex"]);
                                    TempGroup.GenerateAlarmEvents = Convert.ToBoolean(groupTable.Rows[i]["GenerateAlarmEvents"]);
                                    TempGroup.GenerateAlarmEventValue = Convert.ToInt32(groupTable.Rows[i]["GenerateAlarmEventValue"]);
                                    TempGroup.Name = groupTable.Rows[i]["Name"].ToString();
                                    TempGroup.Description = groupTable.Rows[i]["Description"].ToString();
                                    TempGroup.AlarmOnExecute = groupTable.Rows[i]["AlarmOnExecute"].ToString();
                                    TempGroup.AlarmOnExecuteParameters = groupTable.Rows[i]["AlarmOnExecuteParameters"].ToString();
                                    TempGroup.AlarmOffExecute = groupTable.Rows[i]["AlarmOffExecute"].ToString();
                                    TempGroup.AlarmOffExecuteParameters = groupTable.Rows[i]["AlarmOffExecuteParameters"].ToString();
                                    TempGroup.AlarmOnNotification.Email = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnEmailNotification"]);
                                    TempGroup.AlarmOffNotification.Email = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffEmailNotification"]);
                                    TempGroup.AlarmOnNotification.Sound = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnSoundNotification"]);
                                    TempGroup.AlarmOffNotification.Sound = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffSoundNotification"]);
                                    TempGroup.AlarmOnNotification.Tray = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnTrayNotification"]);
                                    TempGroup.AlarmOffNotification.Tray = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffTrayNotification"]);
                                    TempGroup.AlarmOnNotification.Network = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnNetworkNotification"]);
                                    TempGroup.AlarmOffNotification.Network = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffNetworkNotification"]);

                                    groups.Add(TempGroup);
                                }
                            }
                        }
                        #endregion
                    }
                    // Only reached when the reload and both reconciliations finished without an
                    // exception. The number is read again here rather than reusing the value
                    // compared above, so the stored value is whatever the server reports after the
                    // reload.
                    this.lastRequestId = this.server.GetDS_MainNumber();
                }
            }
            catch
            { }


            #endregion

            /*=====================*/
            /*Настройка таймера обновления данных и его запуск*/
            (sender as System.Timers.Timer).Start();
        }

        private void HandleTextCommand(string command, string argument)
        {
        }

        private void HandleSingleCommand(string command)
        {
        }

        /// <summary>
        /// Applies a host delete command. sender is expected to be a List&lt;int&gt; of host IDs.
        /// Any IDs still pending from an earlier delete are merged into that list, and the list
        /// becomes the new hostIds. The command is then forwarded to the server, and lastRequestId
        /// is set so the next tick's change check compares against pw_Main_Hosts.
        /// </summary>
        private void DeleteHosts(object sender, string mes, int pw_Main_Hosts)
        {
            // When sender is not a List<int>, hostIds becomes null. Ids still queued by an earlier
            // delete that no ping cycle has applied yet (pinging stopped) stay in the queue.
            if (this.hostIds != null && sender is List<int>)
            {
                ((List<int>)sender).AddRange(this.hostIds);
            }
            // hostIds now refers to the caller's list object, not a copy, and that list already
            // includes any IDs merged above. Example: pending [3] and a new list [5] leave hostIds
            // referring to that same list, now holding [5, 3].
            this.hostIds = sender as List<int>;
            // The message text is forwarded unchanged, tagged "Command.DeleteHost".
            this.server.SendMessage("Command.DeleteHost", mes);
            // Setting lastRequestId here means a tick whose server number equals pw_Main_Hosts
            // skips the full reload.
            this.lastRequestId = pw_Main_Hosts;
        }

        /// <summary>
        /// Applies a host edit command. It reloads the main data set and selects the rows whose Id
        /// is in sender's list. It copies those rows onto the matching live hosts and calls
        /// PingItNow on each one. Finally it forwards the message to the server. Groups and the
        /// groups table are not touched here.
        /// </summary>
        private void EditHosts(object sender, string message, int pw_Main_Hosts)
        {
            // The filter list is built as quoted IDs, each followed by a comma and a space.
            // Example: IDs 4 and 9 give "'4', '9', ".
            string TempIdStr = "";
            DataRow[] rowAlarm;
            // Only hostTable is refreshed from the new data set. groupTable keeps its earlier
            // reference until the next resync on a tick.
            lock (mainDataSet)
            {
                mainDataSet = this.server.Get_DS_Main(true);
                hostTable = mainDataSet.Tables[0];
            }

            // The cast to List<int> uses as, so a sender of any other type gives null. foreach
            // then throws NullReferenceException, and since this method has no try block, the
            // exception reaches the caller.
            foreach (int TempId in sender as List<int>)
            {
                TempIdStr = TempIdStr + "'" + TempId.ToString() + "', ";
            }

            /*Добавление*/
            rowAlarm = hostTable.Select("Id IN (" + TempIdStr + ")");
            // When no rows match, no host is changed, but the message is still forwarded and
            // lastRequestId is still set below.
            if (rowAlarm.Length > 0)
            {
                foreach (DataRow DataRowTemp in rowAlarm)
                {

                    // The hosts lock is taken again for each selected row, and the whole host list
                    // is scanned to find the matching ID.
                    lock (hosts)
                    {
                        foreach (HostClass HostTemp in this.hosts)
                        {
                            // Rows are matched to hosts by ID. A selected row with no live host is
                            // ignored, because this method only updates hosts and never adds them.
                            if (int.Parse(DataRowTemp["Id"].ToString()) == HostTemp.ID)
                            {
                                HostTemp.GroupTopId = Convert.ToInt32(DataRowTemp["GroupTopId"]);
                                HostTemp.Enabled = Convert.ToBoolean(DataRowTemp["Enabled"]);
                                HostTemp.Name = DataRowTemp["Name"].ToString();
                                HostTemp.Description = DataRowTemp["Description"].ToString();
                                // A change of address resets the alarm timing. AlarmDateTime
                                // becomes the current time, and PrevDur is the difference between
                                // two consecutive DateTime.Now reads, which is zero or only a few
                                // ticks. Assignments with an unchanged address leave both fields
                                // as they were.
                                if (HostTemp.IpAddress != DataRowTemp["IpAddress"].ToString())
                                {
                                    HostTemp.IpAddress = DataRowTemp["IpAddress"].ToString();
                                    HostTemp.AlarmDateTime = DateTime.Now;
                                    HostTemp.PrevDur = DateTime.Now - HostTemp.AlarmDateTime;
                                }
                                // The remaining assignments copy the same configuration columns as
                                // the resync path on a tick, in a different order.
                                HostTemp.AlarmOnExecute = DataRowTemp["AlarmOnExecute"].ToString();
                                HostTemp.AlarmOnExecuteParameters = DataRowTemp["AlarmOnExecuteParameters"].ToString();
                                HostTemp.AlarmOffExecute = DataRowTemp["AlarmOffExecute"].ToString();
                                HostTemp.AlarmOffExecuteParameters = DataRowTemp["AlarmOffExecuteParameters"].ToString();
                                HostTemp.ListTypeOfEmailRecepients = Convert.ToByte(DataRowTemp["ListTypeOfEmailRecepients"]);
                                HostTemp.LocalListEmailRecepients = DataRowTemp["LocalListEmailRecepients"].ToString();
                                HostTemp.ListTypeOfNetworkRecepients = Convert.ToByte(DataRowTemp["ListTypeOfNetworkRecepients"]);
                                HostTemp.LocalListNetworkRecepients = DataRowTemp["LocalListNetworkRecepients"].ToString();
                                HostTemp.ListTypeOfSmsRecepients = Convert.ToByte(DataRowTemp["ListTypeOfSmsRecepients"]);
                                HostTemp.LocalListSmsRecepients = DataRowTemp["LocalListSmsRecepients"].ToString();
                                HostTemp.AlarmOnNotification.Email = Convert.ToBoolean(DataRowTemp["AlarmOnEmailNotification"]);
                                HostTemp.AlarmOffNotification.Email = Convert.ToBoolean(DataRowTemp["AlarmOffEmailNotification"]);
                                HostTemp.AlarmOnNotification.Sound = Convert.ToBoolean(DataRowTemp["AlarmOnSoundNotification"]);
                                HostTemp.AlarmOffNotification.Sound = Convert.ToBoolean(DataRowTemp["AlarmOffSoundNotification"]);
                                HostTemp.AlarmOnNotification.Tray = Convert.ToBoolean(DataRowTemp["AlarmOnTrayNotification"]);
                                HostTemp.AlarmOffNotification.Tray = Convert.ToBoolean(DataRowTemp["AlarmOffTrayNotification"]);
                                HostTemp.AlarmOnNotification.Network = Convert.ToBoolean(DataRowTemp["AlarmOnNetworkNotification"]);
                                HostTemp.AlarmOffNotification.Network = Convert.ToBoolean(DataRowTemp["AlarmOffNetworkNotification"]);
                                HostTemp.AlarmOnNotification.Sms = Convert.ToBoolean(DataRowTemp["AlarmOnSmsNotification"]);
                                HostTemp.AlarmOffNotification.Sms = Convert.ToBoolean(DataRowTemp["AlarmOffSmsNotification"]);
                                HostTemp.PingSize = Convert.ToInt32(DataRowTemp["PingSize"]);
                                HostTemp.PingTTL = Convert.ToInt32(DataRowTemp["PingTTL"]);
                                HostTemp.PingTimeout = Convert.ToInt32(DataRowTemp["PingTimeout"]);
                                HostTemp.PingInterval = Convert.ToInt32(DataRowTemp["PingInterval"]);
                                HostTemp.PingAttemptsBeforeAlarmOn = Convert.ToInt32(DataRowTemp["PingAttemptsBeforeAlarmOn"]);
                                HostTemp.PingAttemptsBeforeAlarmOff = Convert.ToInt32(DataRowTemp["PingAttemptsBeforeAlarmOff"]);
                                HostTemp.AlarmLog = Convert.ToBoolean(DataRowTemp["AlarmLog"]);
                                HostTemp.AlarmStatistics = Convert.ToBoolean(DataRowTemp["AlarmStatistics"]);
                                HostTemp.PingLog = Convert.ToBoolean(DataRowTemp["PingLog"]);
                                HostTemp.PingStatistics = Convert.ToBoolean(DataRowTemp["PingStatistics"]);
                                HostTemp.AlarmOnNotificationsDelay = Convert.ToInt32(DataRowTemp["AlarmOnNotificationsDelay"]);
                                HostTemp.PingDonotFragment = Convert.ToBoolean(DataRowTemp["PingDonotFragment"]);
                                HostTemp.AlarmOnPingResponseMore = Convert.ToBoolean(DataRowTemp["AlarmOnPingResponseMore"]);
                                HostTemp.AlarmOnPingResponseValue = Convert.ToInt32(DataRowTemp["AlarmOnPingResponseValue"]);
                                HostTemp.UseScheduler = Convert.ToBoolean(DataRowTemp["UseScheduler"]);
                                HostTemp.StatusSunday = Convert.ToBoolean(DataRowTemp["statusSunday"]);
                                HostTemp.StatusMonday = Convert.ToBoolean(DataRowTemp["statusMonday"]);
                                HostTemp.StatusTuesday = Convert.ToBoolean(DataRowTemp["statusTuesday"]);
                                HostTemp.StatusWednesday = Convert.ToBoolean(DataRowTemp["statusWednesday"]);
                                HostTemp.StatusThursday = Convert.ToBoolean(DataRowTemp["statusThursday"]);
                                HostTemp.StatusFriday = Convert.ToBoolean(DataRowTemp["statusFriday"]);
                                HostTemp.StatusSaturday = Convert.ToBoolean(DataRowTemp["statusSaturday"]);
                                HostTemp.UseRange2 = Convert.ToBoolean(DataRowTemp["useRange2"]);
                                HostTemp.UseRange3 = Convert.ToBoolean(DataRowTemp["useRange3"]);
                                HostTemp.UseRange4 = Convert.ToBoolean(DataRowTemp["useRange4"]);
                                HostTemp.UseRange5 = Convert.ToBoolean(DataRowTemp["useRange5"]);
                                HostTemp.UseRange6 = Convert.ToBoolean(DataRowTemp["useRange6"]);
                                HostTemp.Range1_1 = new DateTime(Convert.ToInt64(DataRowTemp["range1_1"]));
                                HostTemp.Range1_2 = new DateTime(Convert.ToInt64(DataRowTemp["range1_2"]));
                                HostTemp.Range2_1 = new DateTime(Convert.ToInt64(DataRowTemp["range2_1"]));
                                HostTemp.Range2_2 = new DateTime(Convert.ToInt64(DataRowTemp["range2_2"]));
                                HostTemp.Range3_1 = new DateTime(Convert.ToInt64(DataRowTemp["range3_1"]));
                                HostTemp.Range3_2 = new DateTime(Convert.ToInt64(DataRowTemp["range3_2"]));
                                HostTemp.Range4_1 = new DateTime(Convert.ToInt64(DataRowTemp["range4_1"]));
                                HostTemp.Range4_2 = new DateTime(Convert.ToInt64(DataRowTemp["range4_2"]));
                                HostTemp.Range5_1 = new DateTime(Convert.ToInt64(DataRowTemp["range5_1"]));
                                HostTemp.Range5_2 = new DateTime(Convert.ToInt64(DataRowTemp["range5_2"]));
                                HostTemp.Range6_1 = new DateTime(Convert.ToInt64(DataRowTemp["range6_1"]));
                                HostTemp.Range6_2 = new DateTime(Convert.ToInt64(DataRowTemp["range6_2"]));

                                // PingItNow is called for every host updated here, while the hosts
                                // lock is still held.
                                HostTemp.PingItNow();

                            }
                        }
                    }
                }
            }
            // The server is notified only after the local hosts have been updated, tagged
            // "Command.EditHost".
            this.server.SendMessage("Command.EditHost", message);
            // As in DeleteHosts, a tick whose server number equals pw_Main_Hosts will not reload
            // the data just applied.
            this.lastRequestId = pw_Main_Hosts;
        }
    }
}

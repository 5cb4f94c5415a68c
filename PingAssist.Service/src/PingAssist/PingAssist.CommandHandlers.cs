using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Timers;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Data;

using Microsoft.Win32;

using ServerClient;
using PingFunctional;
using RSA_Lib;

using System.Security.Cryptography;


//IPv6 support
using System.Net.Sockets;
using System.Net;


//AlarmLog

namespace PingAssist
{
//------------------------------------------------------------------------
// THE START
//------------------------------------------------------------------------
    public partial class PingAssist : ServiceBase
    {
        //§§§§§§§§§§§§ MAIN SERVICE Page §§§§§§§§§§§§§§§§§

        #region MAIN SERVICE Methods

        /// <summary>
        /// Move hosts to another group
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts to process.</param>
        void MoveHosts(Object entry, String _str, int i)
        {

            string idList = "";
            //wait for main data refreshing
            lock (mainDataSet)
            {
                // The data set is reloaded before the filter so that rows the client has just
                // saved are visible; the lock is held on the old instance, and the field is then
                // pointed at the new one.
                mainDataSet = server.Get_DS_Main(true);
                hostTable = mainDataSet.Tables[0]; 
            }

            // Each id is written quoted with a trailing comma, so two ids 3 and 7 give "'3', '7',
            // ", which is placed inside the IN list of the filter below.
            foreach (int id in (List<int>)entry)
            { idList += "'" + id.ToString() + "', "; }

            // Only hosts found in the freshly loaded table are handled; ids missing from it are
            // skipped without any notice to the client.
            DataRow[] dre = hostTable.Select("Id IN (" + idList + ")");

            if (dre.Length > 0)
            {

                foreach (DataRow dr in dre)
                {

                    //edit group id
                    lock (hosts)
                    {
                        foreach (HostClass item in hosts)
                        {
                            if (Int32.Parse(dr["Id"].ToString()) == item.ID)
                            {
                                // Only the group link of the host already in memory changes; its
                                // ping counters and alarm state stay as they were.
                                item.GroupTopId = Convert.ToInt32(dr["GroupTopId"]);
                            }
                        }
                    }
                }
            }

            //send back the information that data is successfully ADDED
            server.SendMessage("Command.MoveHost", _str);

            // The request number is stored only after the reply has been sent, so a command that
            // throws before this point leaves the previous number in place.
            lastRequestId = i;
        }

        /// <summary>
        /// Add new hosts to the Global host list
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts to process.</param>
        void AddHosts(Object entry, String _str, int i)
        {

            string idList = "";
            //wait for main data refreshing
            lock (mainDataSet)
            {
                mainDataSet = server.Get_DS_Main(true);
                hostTable = mainDataSet.Tables[0];
            }

            // The list of ids is built the same way as in MoveHosts; an id that is already held in
            // memory is not checked here, so it is added a second time.
            foreach (int id in (List<int>)entry)
            { idList += "'" + id.ToString() + "', "; }

            DataRow[] dre = hostTable.Select("Id IN (" + idList + ")");


            if (dre.Length > 0)
            {
                lock (hosts)
                {
                foreach (DataRow dr in dre)
                {

                    // Every setting is read from the row, so a missing column or a DBNull value
                    // throws and stops the whole batch partway through, leaving the earlier hosts
                    // already added.
                    HostClass host = new HostClass();

                    host.ID = Convert.ToInt32(dr["Id"]);
                    host.GroupTopId = Convert.ToInt32(dr["GroupTopId"]);
                    host.Enabled = Convert.ToBoolean(dr["Enabled"]);
                    host.Name = dr["Name"].ToString();
                    host.Description = dr["Description"].ToString();
                    host.IpAddress = dr["IpAddress"].ToString();
                    host.AlarmOnExecute = dr["AlarmOnExecute"].ToString();
                    host.AlarmOnExecuteParameters = dr["AlarmOnExecuteParameters"].ToString();
                    host.AlarmOffExecute = dr["AlarmOffExecute"].ToString();
                    host.AlarmOffExecuteParameters = dr["AlarmOffExecuteParameters"].ToString();
                    host.ListTypeOfEmailRecepients = Convert.ToByte(dr["ListTypeOfEmailRecepients"]);
                    host.LocalListEmailRecepients = dr["LocalListEmailRecepients"].ToString();
                    host.ListTypeOfNetworkRecepients = Convert.ToByte(dr["ListTypeOfNetworkRecepients"]);
                    host.LocalListNetworkRecepients = dr["LocalListNetworkRecepients"].ToString();
                    host.ListTypeOfSmsRecepients = Convert.ToByte(dr["ListTypeOfSmsRecepients"]);
                    host.LocalListSmsRecepients = dr["LocalListSmsRecepients"].ToString();
                    host.AlarmOnNotification.Email = Convert.ToBoolean(dr["AlarmOnEmailNotification"]);
                    host.AlarmOffNotification.Email = Convert.ToBoolean(dr["AlarmOffEmailNotification"]);
                    host.AlarmOnNotification.Sound = Convert.ToBoolean(dr["AlarmOnSoundNotification"]);
                    host.AlarmOffNotification.Sound = Convert.ToBoolean(dr["AlarmOffSoundNotification"]);
                    host.AlarmOnNotification.Tray = Convert.ToBoolean(dr["AlarmOnTrayNotification"]);
                    host.AlarmOffNotification.Tray = Convert.ToBoolean(dr["AlarmOffTrayNotification"]);
                    host.AlarmOnNotification.Network = Convert.ToBoolean(dr["AlarmOnNetworkNotification"]);
                    host.AlarmOffNotification.Network = Convert.ToBoolean(dr["AlarmOffNetworkNotification"]);
                    host.AlarmOnNotification.Sms = Convert.ToBoolean(dr["AlarmOnSmsNotification"]);
                    host.AlarmOffNotification.Sms = Convert.ToBoolean(dr["AlarmOffSmsNotification"]);
                    host.PingSize = Convert.ToInt32(dr["PingSize"]);
                    host.PingTTL = Convert.ToInt32(dr["PingTTL"]);
                    host.PingTimeout = Convert.ToInt32(dr["PingTimeout"]);
                    host.PingInterval = Convert.ToInt32(dr["PingInterval"]);
                    host.PingAttemptsBeforeAlarmOn = Convert.ToInt32(dr["PingAttemptsBeforeAlarmOn"]);
                    host.PingAttemptsBeforeAlarmOff = Convert.ToInt32(dr["PingAttemptsBeforeAlarmOff"]);
                    host.AlarmLog = Convert.ToBoolean(dr["AlarmLog"]);
                    host.AlarmStatistics = Convert.ToBoolean(dr["AlarmStatistics"]);
                    host.PingLog = Convert.ToBoolean(dr["PingLog"]);
                    host.PingStatistics = Convert.ToBoolean(dr["PingStatistics"]);
                    host.AlarmOnNotificationsDelay = Convert.ToInt32(dr["AlarmOnNotificationsDelay"]);
                    host.PingDonotFragment = Convert.ToBoolean(dr["PingDonotFragment"]);
                    host.AlarmOnPingResponseMore = Convert.ToBoolean(dr["AlarmOnPingResponseMore"]);
                    host.AlarmOnPingResponseValue = Convert.ToInt32(dr["AlarmOnPingResponseValue"]);
                    host.UseScheduler = Convert.ToBoolean(dr["UseScheduler"]);
                    host.StatusSunday = Convert.ToBoolean(dr["statusSunday"]);
                    host.StatusMonday = Convert.ToBoolean(dr["statusMonday"]);
                    host.StatusTuesday = Convert.ToBoolean(dr["statusTuesday"]);
                    host.StatusWednesday = Convert.ToBoolean(dr["statusWednesday"]);
                    host.StatusThursday = Convert.ToBoolean(dr["statusThursday"]);
                    host.StatusFriday = Convert.ToBoolean(dr["statusFriday"]);
                    host.StatusSaturday = Convert.ToBoolean(dr["statusSaturday"]);
                    host.UseRange2 = Convert.ToBoolean(dr["useRange2"]);
                    host.UseRange3 = Convert.ToBoolean(dr["useRange3"]);
                    host.UseRange4 = Convert.ToBoolean(dr["useRange4"]);
                    host.UseRange5 = Convert.ToBoolean(dr["useRange5"]);
                    host.UseRange6 = Convert.ToBoolean(dr["useRange6"]);
                    // The range columns store ticks, which are rebuilt here as DateTime values; a
                    // value of 0 gives DateTime.MinValue.
                    host.Range1_1 = new DateTime(Convert.ToInt64(dr["range1_1"]));
                    host.Range1_2 = new DateTime(Convert.ToInt64(dr["range1_2"]));
                    host.Range2_1 = new DateTime(Convert.ToInt64(dr["range2_1"]));
                    host.Range2_2 = new DateTime(Convert.ToInt64(dr["range2_2"]));
                    host.Range3_1 = new DateTime(Convert.ToInt64(dr["range3_1"]));
                    host.Range3_2 = new DateTime(Convert.ToInt64(dr["range3_2"]));
                    host.Range4_1 = new DateTime(Convert.ToInt64(dr["range4_1"]));
                    host.Range4_2 = new DateTime(Convert.ToInt64(dr["range4_2"]));
                    host.Range5_1 = new DateTime(Convert.ToInt64(dr["range5_1"]));
                    host.Range5_2 = new DateTime(Convert.ToInt64(dr["range5_2"]));
                    host.Range6_1 = new DateTime(Convert.ToInt64(dr["range6_1"]));
                    host.Range6_2 = new DateTime(Convert.ToInt64(dr["range6_2"]));

                    // The new host is primed for an immediate ping before it joins the list that
                    // the ping timer walks.
                    host.PingItNow();

                    //add new host to list
                    hosts.Add(host);
                }
                }
            }

           

            //send back the information that data is successfully ADDED
            server.SendMessage("Command.AddHost", _str);

            lastRequestId = i;
        }

        /// <summary>
        /// Check selected hosts, reset their ping and alarm state
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts to process.</param>
        void CheckHosts(Object entry, String _str, int i)
        {

            string idList = "";
            //wait for main data refreshing
            lock (mainDataSet)
            {
                mainDataSet = server.Get_DS_Main(true);
                hostTable = mainDataSet.Tables[0];
            }

            foreach (int id in (List<int>)entry)
            { idList += "'" + id.ToString() + "', "; }

            DataRow[] dre = null;
            // An empty id list returns at once, before any reply is sent and before the request
            // number changes, so the client gets no answer for an empty check.
            if (idList != "") { dre = hostTable.Select("Id IN (" + idList + ")"); } else { return; }

            if (dre.Length > 0)
            {

                foreach (DataRow dr in dre)
                {

                    lock (hosts)
                    {
                        foreach (HostClass item in hosts)
                        {
                            if (Int32.Parse(dr["Id"].ToString()) == item.ID)
                            {
                                item.Enabled = Convert.ToBoolean(dr["Enabled"]);

                                     item.PingItNow();

                                          // PrevDur is computed from an AlarmDateTime that was set
                                          // just before it, so it comes out at or near zero and
                                          // the alarm duration starts over.
                                          item.AlarmDateTime = DateTime.Now;
                                          item.PrevDur = DateTime.Now - item.AlarmDateTime;

                                          item.AverageSum = 0;
                                item.AverageCount = 0;

                                item.LostPackets = 0;
                                item.LostPacketsCount = 0;

                                          item.IsAlarmOnNotificationsSended = false;

                                // ResetToDefault runs first and Duration is set after it, so the
                                // reset cannot overwrite the zero duration.
                                item.ForResultTable.ResetToDefault();

                                        item.ForResultTable.Duration = "00:00:00";

                                    // The alarm countdowns are reloaded only for enabled hosts; a
                                    // disabled host keeps its old counters and its old alarm flag.
                                    if (item.Enabled) {
                                        if (item.AlarmFlag) { item.AlarmFlag = false; }
                                        item.numtriesalarmon = item.PingAttemptsBeforeAlarmOn;
                                        item.numtriesalarmoff = item.PingAttemptsBeforeAlarmOff;
                                    }//start alarmstatus

                            }
                        }
                      }
                }
            }

            //send back the information that data is successfully ADDED
            server.SendMessage("Command.CheckHost", _str);

            lastRequestId = i;
        }

        /// <summary>
        /// Check selected hosts and reset the alarm state of their group
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts to process.</param>
        void CheckGroups(Object entry, String _str, int i)
        {

            string idList = "";
            //wait for main data refreshing
            lock (mainDataSet)
            {
                mainDataSet = server.Get_DS_Main(true);
                hostTable = mainDataSet.Tables[0];
            }

            foreach (int id in (List<int>)entry)
            { idList += "'" + id.ToString() + "', "; }

            DataRow[] dre = null;
            if (idList != "") { dre = hostTable.Select("Id IN (" + idList + ")"); } else { return; }

            if (dre.Length > 0)
            {
                // groupId holds the group of the last matched host only; if the selected hosts span
                // several groups, just that one group is cleared below.
                int groupId = 0;

                foreach (DataRow dr in dre)
                {
                    lock (hosts)
                    {
                        foreach (HostClass item in hosts)
                        {
                            if (Int32.Parse(dr["Id"].ToString()) == item.ID)
                            {
                                item.Enabled = Convert.ToBoolean(dr["Enabled"]);

                                        item.PingItNow();

                                        item.AlarmDateTime = DateTime.Now;
                                        item.PrevDur = DateTime.Now - item.AlarmDateTime;

                                        item.AverageSum = 0;
                                item.AverageCount = 0;

                                item.LostPackets = 0;
                                item.LostPacketsCount = 0;

                                        item.IsAlarmOnNotificationsSended = false;

                                item.ForResultTable.ResetToDefault();
                                        item.ForResultTable.Duration = "00:00:00";
                                        if (item.Enabled)
                                        {
                                            if (item.AlarmFlag) { item.AlarmFlag = false; }

                                            item.numtriesalarmon = item.PingAttemptsBeforeAlarmOn;
                                            item.numtriesalarmoff = item.PingAttemptsBeforeAlarmOff;
                                        }

                                            // This is read after the host's state has been reset,
                                            // so it takes the group link that is already in
                                            // memory, not the one in the reloaded row.
                                            groupId = item.GroupTopId;
                                }
                            }
                           }
                 }

                    //clear group
                    lock (groups)
                    {
                        //only first match
                        foreach (GroupClass item in groups)
                        {
                            // If no host matched, groupId stays 0 and the loop clears whichever group,
                            // if any, has id 0.
                            if (item.ID == groupId)
                            {
                                item.AlarmStatus = AlarmStatusEnum.On_SnOff_TrOff;
                                item.AlarmFlag = false;
                                break;
                              }
                            }
                        }
            }

            //send back the information that data is successfully ADDED
            server.SendMessage("Command.CheckGroup", _str);

            lastRequestId = i;
        }

        /// <summary>
        /// Start host ping process, start Timer
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts to process.</param>
        void StartPinging(Object entry, String _str, int i)
        {
            // The scheduler timer starts before the hosts are reset, and the ping and poll timers
            // start only at the very end, after all state and tables have been cleared.
            schedulerTimer.Start();

            lock (hosts)
            {
                //loop for all
                foreach (HostClass host in hosts)
                {
                    //initialize structure
                    host.PingItNow();

                    host.AlarmDateTime = DateTime.Now;
                    host.PrevDur = DateTime.Now - host.AlarmDateTime;

                    host.AverageSum = 0;
                    host.AverageCount = 0;

                    // the fast way is do not initialize LostPackets - just set packet = 0
                    host.ForResultTable.ResetToDefault();
                    host.ForResultTable.Duration = "00:00:00";
                }
            }

            //start ping process //service has started
            server.StatusPingProcess = true;
            
            //send back the information that data is successfully ADDED
            server.SendMessage("Command.StartPingProcess", _str);


            // variable for idntify service started
            isActive = true;

            //it must be OFF
            server.StatusTrnProcess = false;

            // isReady is cleared here and set to true only by StopTrialPinging.
            isReady = false; //reset bool variable

            //for identify service has just STARTED and reload data
            autoStarted = true;
            
            
            //for clear when process is started
            alarmEvents.Rows.Clear();
            // AcceptChanges after Clear stops the removed rows from being left as pending
            // deletions in the tables.
            alarmEvents.AcceptChanges();
            
            alarmLogTable.Rows.Clear();
            alarmLogTable.AcceptChanges();            

            //start read and write thread
            pingTimer.Start();
            // pollTimer is started last, so it first runs against tables that have just been
            // emptied.
            pollTimer.Start();
        }

        /// <summary>
        /// Stop host ping process, stop Timer
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts to process.</param>
        void StopPinging(Object entry, String _str, int i)
        {
            //start/endstop ping process //service has stopped
            pingTimer.Stop();
            // pingTimer is stopped before the status flag is cleared and before the state reset,
            // so no tick can ping while the hosts are being reset.
            server.StatusPingProcess = false;


            //send back the information that data is successfully ADDED
            server.SendMessage("Command.StopPingProcess", _str);

            // variable for idntify service started
            isActive = false;
 
            
            // -----------------------------------------------------------
            // CLEAR GARBAGE

            //clear and create new for next start
            lock (resultTable) { resultTable.Clear(); }
            
                
            //clear
            lock (hosts)
            {
                foreach (HostClass host in hosts)
                {
                    host.PingItNow();

                    host.AlarmDateTime = DateTime.Now;
                    host.PrevDur = DateTime.Now - host.AlarmDateTime;

                    host.AverageSum = 0;
                    host.AverageCount = 0;

                    host.LostPackets = 0;
                    host.LostPacketsCount = 0;

                    //ADVANCED HOST PROPERTY
                    host.IsAlarmOnNotificationsSended = false;



                    //clear 
                    host.ForResultTable.ResetToDefault();
                    host.ForResultTable.Duration = "00:00:00";

                    if (host.AlarmFlag) { host.AlarmFlag = false; }

                    //alarm status type
                    host.numtriesalarmon = host.PingAttemptsBeforeAlarmOn;
                    host.numtriesalarmoff = host.PingAttemptsBeforeAlarmOff;

                    // One result row is written per host, carrying its freshly reset values, so
                    // the saved table holds the idle state and not the last measurement.
                    lock (resultTable)
                    {
                        //save data
                        DataRow myRow;
                        
                        //using this method may fix Conversion from string "Idle" to type 'Double'
                        myRow = resultTable.NewRow();

                        myRow["Id"] = host.ID;
                        myRow["Type"] = "Host";
                        myRow["LastPingResponse"] = host.ForResultTable.LastPingResponse;
                        myRow["LastPingStatus"] = host.ForResultTable.LastPingStatus;
                        myRow["MinimalPingResponse"] = host.ForResultTable.MinPingResponse;
                        myRow["AveragePingResponse"] = host.ForResultTable.AveragePingResponse;
                        myRow["MaximalPingResponse"] = host.ForResultTable.MaxPingResponse;
                        myRow["LostPackets"] = host.ForResultTable.LostPackets;
                        //internal variable //not displaed
                        myRow["Duration"] = host.ForResultTable.Duration;
                        myRow["AlarmStatus"] = host.ForResultTable.AlarmStatus;
                        myRow["GroupTopId"] = host.GroupTopId;
                        myRow["SchedulerStatus"] = host.SchedulerStatus;

                        resultTable.Rows.Add(myRow);
                    }

                    lock (groups)
                    {
                        foreach (GroupClass group in groups)
                        {
                            // Every group is reset once for each host in this loop; the only
                            // effect that adds up is IncreaseForOneHost on the host's own group,
                            // and only when it generates alarm events.
                            group.AlarmStatus = AlarmStatusEnum.On_SnOff_TrOff;
                            group.AlarmFlag = false;

                            if (group.GenerateAlarmEvents)
                            {
                                if (group.ID == host.GroupTopId)
                            {
                                //increse
                                    group.IncreaseForOneHost(host.AlarmFlag);
                            }
                            }
                        }
                    }
                }
            }

            //SAVE RESULTS

                    lock (resultTable) { server.Save_DT_Results(resultTable); }



            //stop write/copy statistic information into dataset
            pollTimer.Stop();

        }

        /// <summary>
        /// Reload service settings from the server
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts to process.</param>
        void ReloadServiceSettings(Object entry, String _str, int i)
        {
            //get info
            serviceSettings = (server.Get_DS_ServiceSettings()).Copy();
          
            //send back the information that data is successfully ADDED
            server.SendMessage("Command.ServiceSettings", _str);
        }

        /// <summary>
        /// Reset network notification
        /// </summary>
        /// <param name="entry"></param>
        void ToggleNetworkNotification(Object entry, String _str, int i)
        {
            // Each toggle flips the server flag and then reloads the settings, so the copy held
            // here shows the new state.
            server.StatusNetworkNotification = !server.StatusNetworkNotification;

            //get info
            serviceSettings = (server.Get_DS_ServiceSettings()).Copy();
         
            //send back the information that data is successfully ADDED
            server.SendMessage("Command.NetworkNotification", _str);
        }

        /// <summary>
        /// Reset sms notification
        /// </summary>
        /// <param name="entry"></param>
        void ToggleSmsNotification(Object entry, String _str, int i)
        {
            server.StatusSmsNotification = !server.StatusSmsNotification;

            //get info
            serviceSettings = (server.Get_DS_ServiceSettings()).Copy();
            
            //send back the information that data is successfully ADDED
            server.SendMessage("Command.SmsNotification", _str);
        }

        /// <summary>
        /// Reset email notification
        /// </summary>
        /// <param name="entry"></param>
        void ToggleEmailNotification(Object entry, String _str, int i)
        {
            server.StatusEmailNotification = !server.StatusEmailNotification;

            //get info
            serviceSettings = (server.Get_DS_ServiceSettings()).Copy();
         
            //send back the information that data is successfully ADDED
            server.SendMessage("Command.EmailNotification", _str);
        }

        /// <summary>
        /// Edit selected groups
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the groups to process.</param>
        void EditGroup(Object entry, String _str, int i)
        {

            string idList = "";
            //wait for main data refreshing
            lock (mainDataSet)
            {
                mainDataSet = server.Get_DS_Main(true);
            }

            foreach (int id in (List<int>)entry)
            { idList += "'" + id.ToString() + "', "; }

            // Tables[1] holds the groups, while Tables[0], used by the host commands, holds the
            // hosts.
            DataRow[] dre = mainDataSet.Tables[1].Select("Id IN (" + idList + ")");


            if (dre.Length > 0)
            {
                foreach (DataRow dr in dre)
                {

                    lock (groups)
                    {
                        foreach (GroupClass item in groups)
                        {
                            if (Int32.Parse(dr["Id"].ToString()) == item.ID)
                            {
                                // Only the settings are copied; the group's alarm status and
                                // counters are left as they were.
                                item.TopId = Convert.ToInt32(dr["TopId"]);
                                item.Enabled = Convert.ToBoolean(dr["Enabled"]);
                                item.SortIndex = Convert.ToInt32(dr["SortIndex"]);
                                item.GenerateAlarmEvents = Convert.ToBoolean(dr["GenerateAlarmEvents"]);
                                item.GenerateAlarmEventValue = Convert.ToInt32(dr["GenerateAlarmEventValue"]);
                                item.Name = dr["Name"].ToString();
                                item.Description = dr["Description"].ToString();
                                item.AlarmOnExecute = dr["AlarmOnExecute"].ToString();
                                item.AlarmOnExecuteParameters = dr["AlarmOnExecuteParameters"].ToString();
                                item.AlarmOffExecute = dr["AlarmOffExecute"].ToString();
                                item.AlarmOffExecuteParameters = dr["AlarmOffExecuteParameters"].ToString();
                                item.ListTypeOfEmailRecepients = Convert.ToByte(dr["ListTypeOfEmailRecepients"]);
                                item.LocalListEmailRecepients = dr["LocalListEmailRecepients"].ToString();
                                item.ListTypeOfNetworkRecepients = Convert.ToByte(dr["ListTypeOfNetworkRecepients"]);
                                item.LocalListNetworkRecepients = dr["LocalListNetworkRecepients"].ToString();
                                item.ListTypeOfSmsRecepients = Convert.ToByte(dr["ListTypeOfSmsRecepients"]);
                                item.LocalListSmsRecepients = dr["LocalListSmsRecepients"].ToString();
                                item.AlarmOnNotification.Email = Convert.ToBoolean(dr["AlarmOnEmailNotification"]);
                                item.AlarmOffNotification.Email = Convert.ToBoolean(dr["AlarmOffEmailNotification"]);
                                item.AlarmOnNotification.Sound = Convert.ToBoolean(dr["AlarmOnSoundNotification"]);
                                item.AlarmOffNotification.Sound = Convert.ToBoolean(dr["AlarmOffSoundNotification"]);
                                item.AlarmOnNotification.Tray = Convert.ToBoolean(dr["AlarmOnTrayNotification"]);
                                item.AlarmOffNotification.Tray = Convert.ToBoolean(dr["AlarmOffTrayNotification"]);
                                item.AlarmOnNotification.Network = Convert.ToBoolean(dr["AlarmOnNetworkNotification"]);
                                item.AlarmOffNotification.Network = Convert.ToBoolean(dr["AlarmOffNetworkNotification"]);
                                item.AlarmOnNotification.Sms = Convert.ToBoolean(dr["AlarmOnSmsNotification"]);
                                item.AlarmOffNotification.Sms = Convert.ToBoolean(dr["AlarmOffSmsNotification"]);
                            }
                        }
                    }

                }
            }

            //send back the information that data is successfully ADDED
            server.SendMessage("Command.EditGroup", _str);

            lastRequestId = i;
        }

        /// <summary>
        /// Remove selected group and host notify
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the hosts&groups to process.</param>
        void DeleteGroup(Object entry, String _str, int i)
        {
            object[] voids = new object[2];
            // entry must be an object[] holding the group ids at index 0 and the host ids at index
            // 1; the ids are only stored here for other code to act on, together with any that an
            // earlier delete queued and no ping cycle has applied yet.
            voids = entry as object[];
            if (this.groupIds != null && voids[0] is List<int>)
            {
                ((List<int>)voids[0]).AddRange(this.groupIds);
            }
            if (this.hostIds != null && voids[1] is List<int>)
            {
                ((List<int>)voids[1]).AddRange(this.hostIds);
            }

            this.groupIds = voids[0] as List<int>;
            this.hostIds = voids[1] as List<int>;

            //send back the information that data is successfully ADDED
            server.SendMessage("Command.DeleteGroup", _str);

            lastRequestId = i;
        }

        /// <summary>
        /// Clear Ping Log
        /// </summary>
        /// <param name="entry"></param>
        void ClearPingLog(Object entry, String _str, int i)
        {
  
            //send back the information that data is successfully ADDED
            server.SendMessage("Command.ClearPingLog", _str);
        }

        /// <summary>
        /// Clear Alarm Log
        /// </summary>
        /// <param name="entry"></param>
        void ClearAlarmLog(Object entry, String _str, int i)
        {
            //send back the information that data is successfully ADDED
            server.SendMessage("Command.ClearAlarmLog", _str);
  
        }

        /// <summary>
        /// Clear Ping Statistics
        /// </summary>
        /// <param name="entry"></param>
        void ClearPingStatistics(Object entry, String _str, int i)
        {
            //send back the information that data is successfully ADDED
           server.SendMessage("Command.ClearPingStatistics", _str);
        }

        /// <summary>
        /// Add new group host notify
        /// </summary>
        /// <param name="entry">Parameter used to identify the Ids of the groups to process.</param>
        void AddGroup(Object entry, String _str, int i)
        {
            
            string idList = "";
            //wait for main data refreshing
            lock (mainDataSet)
            {
                mainDataSet = server.Get_DS_Main(true);
            }

            foreach (int id in (List<int>)entry)
            { idList += "'" + id.ToString() + "', "; }

            DataRow[] dre = mainDataSet.Tables[1].Select("Id IN (" + idList + ")");


            if (dre.Length > 0)
            {
                foreach (DataRow dr in dre)
                {
                    
                    // A new group is added even if one with the same id is already in memory;
                    // as in AddHosts, the groups list is locked while it is added to.
                    GroupClass group = new GroupClass();

                    group.ID = Convert.ToInt32(dr["Id"]);
                    group.TopId = Convert.ToInt32(dr["TopId"]);
                    group.Enabled = Convert.ToBoolean(dr["Enabled"]);
                    group.SortIndex = Convert.ToInt32(dr["SortIndex"]);
                    group.GenerateAlarmEvents = Convert.ToBoolean(dr["GenerateAlarmEvents"]);
                    group.GenerateAlarmEventValue = Convert.ToInt32(dr["GenerateAlarmEventValue"]);
                    group.Name = dr["Name"].ToString();
                    group.Description = dr["Description"].ToString();
                    group.AlarmOnExecute = dr["AlarmOnExecute"].ToString();
                    group.AlarmOnExecuteParameters = dr["AlarmOnExecuteParameters"].ToString();
                    group.AlarmOffExecute = dr["AlarmOffExecute"].ToString();
                    group.AlarmOffExecuteParameters = dr["AlarmOffExecuteParameters"].ToString();
                    group.ListTypeOfEmailRecepients = Convert.ToByte(dr["ListTypeOfEmailRecepients"]);
                    group.LocalListEmailRecepients = dr["LocalListEmailRecepients"].ToString();
                    group.ListTypeOfNetworkRecepients = Convert.ToByte(dr["ListTypeOfNetworkRecepients"]);
                    group.LocalListNetworkRecepients = dr["LocalListNetworkRecepients"].ToString();
                    group.ListTypeOfSmsRecepients = Convert.ToByte(dr["ListTypeOfSmsRecepients"]);
                    group.LocalListSmsRecepients = dr["LocalListSmsRecepients"].ToString();
                    group.AlarmOnNotification.Email = Convert.ToBoolean(dr["AlarmOnEmailNotification"]);
                    group.AlarmOffNotification.Email = Convert.ToBoolean(dr["AlarmOffEmailNotification"]);
                    group.AlarmOnNotification.Sound = Convert.ToBoolean(dr["AlarmOnSoundNotification"]);
                    group.AlarmOffNotification.Sound = Convert.ToBoolean(dr["AlarmOffSoundNotification"]);
                    group.AlarmOnNotification.Tray = Convert.ToBoolean(dr["AlarmOnTrayNotification"]);
                    group.AlarmOffNotification.Tray = Convert.ToBoolean(dr["AlarmOffTrayNotification"]);
                    group.AlarmOnNotification.Network = Convert.ToBoolean(dr["AlarmOnNetworkNotification"]);
                    group.AlarmOffNotification.Network = Convert.ToBoolean(dr["AlarmOffNetworkNotification"]);
                    group.AlarmOnNotification.Sms = Convert.ToBoolean(dr["AlarmOnSmsNotification"]);
                    group.AlarmOffNotification.Sms = Convert.ToBoolean(dr["AlarmOffSmsNotification"]);

                    //add new group to list
                    lock (groups) { groups.Add(group); }

                }
            }


            //send back the information that data is successfully ADDED
            server.SendMessage("Command.AddGroup", _str);

            lastRequestId = i;
        }

       /// <summary>
        /// Send mail notification for selected group or host
       /// </summary>
        /// <param name="entry">Mail settings, message and recipients.</param>
       void SendErrorMail(Object entry, string _str, int i)
       {
           //get data
           List<string> opStr = (List<string>)entry;
             //check empty
             if (opStr.Count < 10) { server.SendMessage("Command.ErrorMailSend", "Enter recipient's email address!"); return; }

             string email = opStr[0].ToString();
             string mes = opStr[1].ToString(); //message (content)
             string host = opStr[2].ToString(); //smtp server
             // The positions are fixed: 0 subject, 1 body, 2 SMTP host, 3 port, 4 sender, 5 use
             // credentials, 6 login, 7 password, 8 security, 9 and after recipients. A non-numeric
             // port or a non-boolean flag throws before anything is sent.
             int port = int.Parse(opStr[3].ToString()); //port number
             string dispayname = opStr[4].ToString();
             bool ntwcred = bool.Parse(opStr[5].ToString());
             string login = opStr[6].ToString();
             string pass = opStr[7].ToString();
             string sec = opStr[8].ToString();

             //
             string subj = null; //recipient

             //Ssl

             System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(host, port);
             //use network smtp cred
             if (ntwcred)
             {
                 smtp.Credentials = new System.Net.NetworkCredential(login, pass);
             }
             //support Ssl
             if (sec == "Ssl")
             {
                 smtp.EnableSsl = true;
             }

             subj = opStr[9].ToString();

             // Argument order is from, to, subject, body, so opStr[0] becomes the subject and
             // opStr[9] the first recipient.
             System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage(dispayname, subj, email, mes); // (from, to, subject, body)
             //check for multi SEND
             if (opStr.Count > 10)
             {
                 // Recipients from index 10 onward are added; a malformed address throws
                 // FormatException, which the catch below does not handle.
                 for (int j = 10; j < opStr.Count; j++)
                 {
                     System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(opStr[j].ToString());
                     message.To.Add(address);
                 }
             }
             //ist try
             try
             {
                 smtp.Send(message);

             }
             catch (System.Net.Mail.SmtpException smtpEx)
             {
                 string err = null;
                 //let's see if we can dig deeper into the exception (ACCESS DENIED, MailboxFull, etc).
                 if (smtpEx.InnerException != null)
                 {
                     // The inner exception is preferred because it often holds the server's
                     // specific reason; the error is thrown again as a plain Exception, so the
                     // original type and stack trace are lost.
                     err = smtpEx.InnerException.Message.ToString();
                 }
                 else if (smtpEx.Message != null)
                 {
                     err = smtpEx.Message;
                 }
                 else
                 {
                     err = "Unknown problem while sending E-mail";
                 }

                 throw new Exception(err);
             }

       }

       /// <summary>
       /// Command handler without any action
       /// </summary>
       void DoNothing(Object entry, string _str, int i)
       {
       }

        /// <summary>
       /// RefreshClient for Alarm Window on Client Side
        /// </summary>
       void Refresh(Object entry, String _str, int i)
       {
         server.SendMessage("Command.Refresh", _str);
       }

    #endregion

        #region TRIAL PROCESS

        /// <summary>
    /// TRIAL - Stop Services
        /// </summary>
    void StopTrialPinging(Object entry, String _str, int i)
{

    // variable for idntify service started
    isReady = true;
       // isReady is set to true only on the trial stop, which separates this stop from a normal
       // one.
       isActive = false;

            // Setting Enabled to false and then calling Stop has the same effect twice, so both
            // timers are already halted before any reset begins.
            pingTimer.Enabled = false;
            pollTimer.Enabled = false;

                //start/endstop ping process //service has stopped
                pingTimer.Stop();
                pollTimer.Stop();

            // -----------------------------------------------------------
            // CLEAR GARBAGE

            //clear and create new for next start
            lock (resultTable) { resultTable.Clear(); }


            //clear
            lock (hosts)
            {
                // This matches StopPinging, except that LostPackets and the notification-sent flag
                // are not cleared here.
                foreach (HostClass host in hosts)
                {
                    host.PingItNow();

                    host.AlarmDateTime = DateTime.Now;
                    host.PrevDur = DateTime.Now - host.AlarmDateTime;

                    host.AverageSum = 0;
                    host.AverageCount = 0;

                    //clear
                    host.ForResultTable.ResetToDefault();
                    host.ForResultTable.Duration = "00:00:00";

                    if (host.AlarmFlag) { host.AlarmFlag = false; }

                    //alarm status type
                    host.numtriesalarmon = host.PingAttemptsBeforeAlarmOn;
                    host.numtriesalarmoff = host.PingAttemptsBeforeAlarmOff;

                    lock (resultTable)
                    {

                        DataRow myRow;


                        //using this method may fix Conversion from string "Idle" to type 'Double'
                        myRow = resultTable.NewRow();

                        myRow["Id"] = host.ID;
                        myRow["Type"] = "Host";
                        myRow["LastPingResponse"] = host.ForResultTable.LastPingResponse;
                        myRow["LastPingStatus"] = host.ForResultTable.LastPingStatus;
                        myRow["MinimalPingResponse"] = host.ForResultTable.MinPingResponse;
                        myRow["AveragePingResponse"] = host.ForResultTable.AveragePingResponse;
                        myRow["MaximalPingResponse"] = host.ForResultTable.MaxPingResponse;
                        myRow["LostPackets"] = host.ForResultTable.LostPackets;
                        //internal variable //not displaed
                        myRow["Duration"] = host.ForResultTable.Duration;
                        myRow["AlarmStatus"] = host.ForResultTable.AlarmStatus;
                        myRow["GroupTopId"] = host.GroupTopId;
                        myRow["SchedulerStatus"] = host.SchedulerStatus;

                        resultTable.Rows.Add(myRow);
                    }

                lock (groups)
                {
                    foreach (GroupClass group in groups)
                    {
                        group.AlarmStatus = AlarmStatusEnum.On_SnOff_TrOff;
                        group.AlarmFlag = false;

                        if (group.GenerateAlarmEvents)
                        {
                            if (group.ID == host.GroupTopId)
                            {
                                //increse
                                group.IncreaseForOneHost(host.AlarmFlag);
                            }
                        }
                }
            }
                }
            }

                //SAVE RESULTS

            lock (resultTable) { server.Save_DT_Results(resultTable); }

            // The status flag is cleared only after the results are saved, whereas StopPinging
            // clears it right after stopping the timer.
            server.StatusPingProcess = false;


            //send back the information that data is successfully ADDED //not started
            server.SendMessage("Command.StopTrialPingProcess", _str);


}

    #endregion


        //§§§§§§§§§§§§ MAIN SERVICE Page END §§§§§§§§§§§§

    }
}

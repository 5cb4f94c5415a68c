/*
 * Handles the service's alarm life cycle: reloading hosts and groups from the server, raising and
 * clearing alarms for single hosts and for groups, and sending network messages. Every raise or
 * clear method first checks server.StatusPingProcess. When it is true they log, notify and launch
 * any configured program; when it is false they reset counters or return a fixed status instead.
 * Alarm-log rows go to pingLogTable, and notification requests go to alarmEvents or alarmLogTable,
 * each under its own lock. Localized event text is read from reportData, using the table named by
 * the "Language" row of serviceSettings.
 */
using PingFunctional;
using RSA_Lib;
using ServerClient;
using System;
using System.Configuration.Install;
using System.Data;
using System.Diagnostics;
using System.ServiceProcess;
using System.Timers;

namespace PingAssist { public partial class PingAssist : ServiceBase { 
  /// <summary>
  /// Pauses pinging, swaps in fresh settings and host/group data from the server, then resumes. The
  /// message argument is passed back to the server unchanged in Command.ReloadDbPath once
  /// everything is running again.
  /// </summary>
  private void ReloadConfiguration(object sender, string message, int len)
		{
			// isActive is cleared and both timers are stopped before the shared collections are
			// emptied. They are restarted only at the end, after LoadHosts and LoadGroups have
			// refilled them.
			isActive=false;
			pingTimer.Stop();
			pollTimer.Stop();
		
			server.RefreshDS_LogContent=true;

      // pingLogTable is cleared under the same lock that RaiseHostAlarm and ClearHostAlarm take
      // when they append log rows.
      lock(hosts){ this.hosts.Clear(); }
      lock(groups){ this.groups.Clear(); }
      lock(resultTable){ this.resultTable.Clear(); }
      lock(pingLogTable){ this.pingLogTable.Clear(); }
      
      // DataSet.Copy gives this service its own copy of the settings, with structure and data. The
      // language lookups in the alarm methods read from this copy.
      serviceSettings=server.Get_DS_ServiceSettings().Copy();
      lock(mainDataSet){
        // Tables are taken by position, so the main data set must keep hosts at index 0 and groups
        // at index 1.
        mainDataSet=server.Get_DS_Main(true);
        hostTable=mainDataSet.Tables[0];
        groupTable=mainDataSet.Tables[1];
      }

			// While this is false, the four raise/clear methods take their reset branch instead of
			// logging and notifying. Nothing here sets it back to true.
			server.StatusPingProcess=false;

      LoadHosts();
      LoadGroups();

      // isActive is restored before SetupTimers, so the restarted timers see the service as
      // active.
      isActive=true;
      SetupTimers();

			server.SendMessage("Command.ReloadDbPath",message);
		}
  /// <summary>
  /// sender must be a string holding the destination name. The cast sits outside the try, so any
  /// other type throws InvalidCastException to the caller.
  /// </summary>
  private void SendNetMessage(object sender, string buf, int len) { string sermsg=(string)sender; 
      try{
      // The length counts two bytes per character plus two for a terminating null, so "Hi" gives
      // 2*2+2 = 6. A null first argument to NetMessageBufferSend means the local computer sends.
      NetMessageBufferSend(null,sermsg,null,buf,((buf.Length*2)+2));
      }
      catch(System.Exception es)
      {
        // A failure is reported to the server as Command.ServerException with the full exception
        // text and is not rethrown.
        server.SendMessage("Command.ServerException", es.ToString());  
      }
  }
  /// <summary>
  /// Maps the two alarm-on flags to one of four values. Sound false and Tray true, for example,
  /// falls to the default branch and returns On_SnOff_TrOn.
  /// </summary>
  PingFunctional.AlarmStatusEnum GetHostAlarmOnStatus(HostClass host) { switch (host.AlarmOnNotification.Sound){ case true: switch (host.AlarmOnNotification.Tray){ case true: return AlarmStatusEnum.On_SnOn_TrOn; default: return AlarmStatusEnum.On_SnOn_TrOff; } default: switch (host.AlarmOnNotification.Tray){ case true: return AlarmStatusEnum.On_SnOff_TrOn; default: return AlarmStatusEnum.On_SnOff_TrOff; } } }
  /// <summary>
  /// Same mapping as GetHostAlarmOnStatus, but it reads AlarmOffNotification and returns the Off_
  /// values. Sound true and Tray false gives Off_SnOn_TrOff.
  /// </summary>
  PingFunctional.AlarmStatusEnum GetHostAlarmOffStatus(HostClass host) {  switch(host.AlarmOffNotification.Sound){ case true: switch(host.AlarmOffNotification.Tray){ case true: return AlarmStatusEnum.Off_SnOn_TrOn; default: return AlarmStatusEnum.Off_SnOn_TrOff; }  default: switch(host.AlarmOffNotification.Tray){  case true:  return AlarmStatusEnum.Off_SnOff_TrOn; default: return AlarmStatusEnum.Off_SnOff_TrOff; } } }
  /// <summary>
  /// When pinging is running, marks the host alarmed, optionally logs it, tells the server and runs
  /// the alarm-on program. Otherwise it pings the host at once and resets its statistics and retry
  /// counters. PrevDur is taken from two separate reads of Now, so it ends up as the few ticks
  /// between them, close to zero.
  /// </summary>
  void RaiseHostAlarm(HostClass host,string sErrorCode)  {   if(server.StatusPingProcess){    host.AlarmFlag=true;     host.AlarmDateTime=System.DateTime.Now;   host.PrevDur= System.DateTime.Now - host.AlarmDateTime;
    if(host.AlarmLog){
// Builds a date key from a four-digit year and two-digit month and day with no separators, so keys
// sort in date order as plain strings.
string export=System.DateTime.Now.Year.ToString("D4") + System.DateTime.Now.Month.ToString("D2") + System.DateTime.Now.Day.ToString("D2");
// ToBinary packs the ticks and the DateTimeKind into one long; DateTime.FromBinary turns it back.
long minint=System.DateTime.Now.ToBinary();
string v="On";

          // AcceptChanges right after the add leaves the new row in the Unchanged state.
          lock(pingLogTable){     DataRow row1 = pingLogTable.NewRow();     row1["LogType"]="AlarmLog"; row1["HostID"]=host.ID; row1["DateTimeString"]=export;    row1["DateTime"]=minint;    row1["AlarmType"]=v;     row1["AlarmDescription"]=sErrorCode;     pingLogTable.Rows.Add(row1);    pingLogTable.AcceptChanges();     }
    }
      // Rows.Find needs a primary key on settings table 0 and a "Language" row whose Value names a
      // table in reportData. Only error code "1231" is translated, from that table's first row;
      // any other code is shown as is.
      DataRow row;     string sLanguage;     string sErrorCodeDescription;     row=serviceSettings.Tables[0].Rows.Find("Language");      sLanguage=row["Value"].ToString();    sErrorCodeDescription="";    if(sErrorCode=="1231"){     sErrorCodeDescription=reportData.Tables[sLanguage].Rows[0]["Errorcode1231"].ToString();      }
      else{       sErrorCodeDescription=sErrorCode;      }
      // With no name the message is "<ip> [<description>]"; otherwise it is "<name> (<ip>)
      // [<description>]".
      if((host.Name==null) || (host.Name=="")) {server.SendMessage("Command.HostAlarmOn",host.IpAddress.ToString()+ " [" + sErrorCodeDescription + "]"); }
      else{       server.SendMessage("Command.HostAlarmOn",host.Name + " (" + host.IpAddress.ToString() + ") [" + sErrorCodeDescription + "]");      }
       // A program is launched only when AlarmOnExecute is not the empty string. If no parameter
       // template is set, paramS stays null and the program starts with no arguments.
       if(host.AlarmOnExecute!=""){     string paramS=null;  if(host.AlarmOnExecuteParameters!=null){
  // Each placeholder is replaced with the current moment in its own format. For example, "%Current
  // Time (24 hours)%" at 14:05:09 becomes "14:05:09", and with "hh:mm:ss tt" the same moment gives
  // "02:05:09 PM".
  paramS=host.AlarmOnExecuteParameters;       paramS=paramS.Replace("%Host Name%",host.Name);     paramS=paramS.Replace("%IP-address or DNS-name%",host.IpAddress);       paramS=paramS.Replace("%Current Date (mm/dd/yy)%",System.DateTime.Now.ToString("MM/dd/yy"));      paramS=paramS.Replace("%Current Date (dd/mm/yy)%",System.DateTime.Now.ToString("dd/MM/yy"));       paramS=paramS.Replace("%Current Date (mm-dd-yy)%",System.DateTime.Now.ToString("MM-dd-yy"));       paramS=paramS.Replace("%Current Date (dd-mm-yy)%",System.DateTime.Now.ToString("dd-MM-yy"));       paramS=paramS.Replace("%Current Time (12 hours)%",System.DateTime.Now.ToString("hh:mm:ss tt"));     paramS=paramS.Replace("%Current Time (24 hours)%",System.DateTime.Now.ToString("HH:mm:ss"));       }     try{       System.Diagnostics.Process.Start(host.AlarmOnExecute,paramS);        }
      catch(System.Exception es)
      {
        // A failed launch is only reported, so the rest of the alarm handling still counts as
        // done.
        server.SendMessage("Command.ServerException", es.ToString());  
        
      }
      
    }         }      else                  {    host.PingItNow();
    // Reset branch: after the immediate ping, the timing values restart from now, and the
    // averages, lost-packet counts and the notifications-sent flag are zeroed.
    host.AlarmDateTime=System.DateTime.Now;     host.PrevDur=System.DateTime.Now - host.AlarmDateTime;
  host.AverageSum=0;       host.AverageCount=0;        host.LostPackets=0;    host.LostPacketsCount=0;       host.IsAlarmOnNotificationsSended=false;       host.ForResultTable.ResetToDefault();    host.ForResultTable.Duration="00:00:00";  if(host.AlarmFlag){      host.AlarmFlag=false;  }
  // The retry counters are reloaded from the configured attempt counts, so the host must again
  // fail or succeed that many times before its state changes.
  host.numtriesalarmon= host.PingAttemptsBeforeAlarmOn;   host.numtriesalarmoff= host.PingAttemptsBeforeAlarmOff;
   } }
  /// <summary>
  /// Mirror of RaiseHostAlarm for recovery. When pinging is running it logs an "Off" row and queues
  /// off-notifications. It then tells the server and runs the alarm-off program. Otherwise it
  /// performs the same reset as RaiseHostAlarm.
  /// </summary>
  void ClearHostAlarm(HostClass host,string sErrorCode) { if(server.StatusPingProcess){   host.AlarmFlag=false; host.AlarmDateTime=System.DateTime.Now;      host.PrevDur= System.DateTime.Now - host.AlarmDateTime;    
    if(host.AlarmLog){
string export=System.DateTime.Now.Year.ToString("D4") + System.DateTime.Now.Month.ToString("D2") + System.DateTime.Now.Day.ToString("D2");
long minint=System.DateTime.Now.ToBinary(); string v="Off";

      // Unlike the "On" row, the off log row leaves AlarmDescription unset.
      lock(pingLogTable){     DataRow logRow = pingLogTable.NewRow();     logRow["LogType"]="AlarmLog"; logRow["HostID"]=host.ID; logRow["DateTimeString"]=export;    logRow["DateTime"]=minint;    logRow["AlarmType"]=v; pingLogTable.Rows.Add(logRow);    pingLogTable.AcceptChanges();     }
    }
      // Off-notifications are queued only if IsAlarmOnNotificationsSended is true; that flag is
      // set elsewhere. List type 1 selects the local list, 2 selects both and 3 selects the global
      // list, and any other value selects neither. Email with type 2 and Sms with type 3, for
      // example, set the email local and global flags and the Sms global flag.
      Boolean sendEmailToLocalList=false;      Boolean sendNetworkToLocalList=false;        Boolean sendSmsToLocalList=false ;       Boolean sendEmailToGlobalList=false;      Boolean sendNetworkToGlobalList=false;       Boolean sendSmsToGlobalList=false;       if(host.IsAlarmOnNotificationsSended){   if(host.AlarmOffNotification.Email==true  ||  host.AlarmOffNotification.Network==true   ||     host.AlarmOffNotification.Sms==true) { DataRow languageRow=serviceSettings.Tables[0].Rows.Find("Language"); string sLanguage=languageRow["Value"].ToString(); DataRow row; DataRow row1; if(host.AlarmOffNotification.Email){  if(host.ListTypeOfEmailRecepients==1 || host.ListTypeOfEmailRecepients==2) {  sendEmailToLocalList=true; }    }         if(host.AlarmOffNotification.Network){   if(host.ListTypeOfNetworkRecepients==1 ||host.ListTypeOfNetworkRecepients==2){       sendNetworkToLocalList=true;}      }         if(host.AlarmOffNotification.Sms){   if(host.ListTypeOfSmsRecepients==1 ||host.ListTypeOfSmsRecepients==2){       sendSmsToLocalList=true;}         }     if(host.AlarmOffNotification.Email){    if(host.ListTypeOfEmailRecepients==2 ||host.ListTypeOfEmailRecepients==3){sendEmailToGlobalList=true; } }
 // Local requests go to alarmEvents; global requests go to alarmLogTable, which also carries the
 // host's own recipient lists. After this the sent flag is cleared, so a later clear without a new
 // sent alarm-on queues nothing. The server message follows the same format as the alarm-on
 // message, without the description.
 if(host.AlarmOffNotification.Network){ if(host.ListTypeOfNetworkRecepients==2 ||host.ListTypeOfNetworkRecepients==3){sendNetworkToGlobalList=true;}   }        if(host.AlarmOffNotification.Sms){    if(host.ListTypeOfSmsRecepients==2 || host.ListTypeOfSmsRecepients==3){sendSmsToGlobalList=true;} }    if(sendEmailToLocalList || sendNetworkToLocalList || sendSmsToLocalList) {      lock(alarmEvents){      row=alarmEvents.NewRow();      row["Date"]=System.DateTime.Now.ToShortDateString(); row["Time"]=System.DateTime.Now.ToLongTimeString(); row["HostName"]=host.Name; row["GroupName"]=""; row["IP"]=host.IpAddress;     row["Event"]=reportData.Tables[sLanguage].Rows[0]["EventAlarmOff"].ToString();      row["Event_Type"]="AlarmOff"; row["Description"]=sErrorCode;  row["SendEmail"]=sendEmailToLocalList;      row["SendNetwork"]=sendNetworkToLocalList;       row["SendSms"]=sendSmsToLocalList;     alarmEvents.Rows.Add(row);    alarmEvents.AcceptChanges();    }    }     if(sendEmailToGlobalList || sendNetworkToGlobalList || sendSmsToGlobalList) {      lock(alarmLogTable){       row1=alarmLogTable.NewRow();     row1["Date"]=System.DateTime.Now.ToShortDateString(); row1["Time"]=System.DateTime.Now.ToLongTimeString();  row1["HostName"]=host.Name; row1["GroupName"]=""; row1["IP"]=host.IpAddress;     row1["Event"]=reportData.Tables[sLanguage].Rows[0]["EventAlarmOff"].ToString();    row1["Event_Type"]="AlarmOff";      row1["Description"]=sErrorCode;       row1["SendEmail"]=sendEmailToGlobalList;      row1["SendNetwork"]=sendNetworkToGlobalList;     row1["SendSms"]=sendSmsToGlobalList;     row1["LocalEmailList"]=host.LocalListEmailRecepients;     row1["LocalNetworkList"]=host.LocalListNetworkRecepients;     row1["LocalSmsList"]=host.LocalListSmsRecepients;      alarmLogTable.Rows.Add(row1);    alarmLogTable.AcceptChanges();    }    }      }   }   host.IsAlarmOnNotificationsSended=false;         if(server.StatusPingProcess) {     if((host.Name==null) || (host.Name=="")) {server.SendMessage("Command.HostAlarmOff",host.IpAddress.ToString()); }     else{       server.SendMessage("Command.HostAlarmOff",host.Name + " (" + host.IpAddress.ToString() + ")");      }      }   if(host.AlarmOffExecute!="") { string paramS=null;    if(host.AlarmOffExecuteParameters!=null){
  // Same placeholder substitution as the alarm-on program, applied to the alarm-off template.
  paramS=host.AlarmOffExecuteParameters;      paramS=paramS.Replace("%Host Name%",host.Name); paramS=paramS.Replace("%IP-address or DNS-name%",host.IpAddress);         paramS=paramS.Replace("%Current Date (mm/dd/yy)%",System.DateTime.Now.ToString("MM/dd/yy"));       paramS=paramS.Replace("%Current Date (dd/mm/yy)%",System.DateTime.Now.ToString("dd/MM/yy"));        paramS=paramS.Replace("%Current Date (mm-dd-yy)%",System.DateTime.Now.ToString("MM-dd-yy"));        paramS=paramS.Replace("%Current Date (dd-mm-yy)%",System.DateTime.Now.ToString("dd-MM-yy"));       paramS=paramS.Replace("%Current Time (12 hours)%",System.DateTime.Now.ToString("hh:mm:ss tt"));      paramS=paramS.Replace("%Current Time (24 hours)%",System.DateTime.Now.ToString("HH:mm:ss"));       }      try{    System.Diagnostics.Process.Start(host.AlarmOffExecute,paramS);      }
      catch(System.Exception es)
      {
        // As with the alarm-on program, a failed launch is only reported.
        server.SendMessage("Command.ServerException", es.ToString());  
        
      }
  } }       else                  {   host.PingItNow();      host.AlarmDateTime=System.DateTime.Now;       host.PrevDur=System.DateTime.Now - host.AlarmDateTime;       host.AverageSum=0;      host.AverageCount=0;        host.LostPackets=0;      host.LostPacketsCount=0;       host.IsAlarmOnNotificationsSended=false;
    // Same reset as the RaiseHostAlarm reset branch, including clearing AlarmFlag.
    host.ForResultTable.ResetToDefault();      host.ForResultTable.Duration="00:00:00";   if(host.AlarmFlag) {     host.AlarmFlag=false; }
 // Retry counters go back to their configured starting values.
 host.numtriesalarmon=host.PingAttemptsBeforeAlarmOn;  host.numtriesalarmoff=host.PingAttemptsBeforeAlarmOff; } }
  /// <summary>
  /// Raises a group alarm and returns the status that matches the group's alarm-on Sound and Tray
  /// flags. Unlike the host version, it runs the program before queueing notifications, and the
  /// notifications are not gated on a sent flag. When pinging is not running it stores and returns
  /// On_SnOff_TrOff and clears AlarmFlag.
  /// </summary>
  PingFunctional.AlarmStatusEnum RaiseGroupAlarm(GroupClass group)  { if(server.StatusPingProcess){  group.AlarmFlag=true;  server.SendMessage("Command.GroupAlarmOn",group.Name.ToString());
   if (group.AlarmOnExecute!="") {   string paramS=null;  if(group.AlarmOnExecuteParameters!=null){
          // Group templates support %Group Name% and the date/time tokens; there is no address
          // token, because a group has no single address.
          paramS=group.AlarmOnExecuteParameters;  paramS=paramS.Replace("%Group Name%",group.Name);      paramS=paramS.Replace("%Current Date (mm/dd/yy)%",System.DateTime.Now.ToString("MM/dd/yy")); paramS=paramS.Replace("%Current Date (dd/mm/yy)%",System.DateTime.Now.ToString("dd/MM/yy")); paramS=paramS.Replace("%Current Date (mm-dd-yy)%",System.DateTime.Now.ToString("MM-dd-yy"));      paramS=paramS.Replace("%Current Date (dd-mm-yy)%",System.DateTime.Now.ToString("dd-MM-yy"));    paramS=paramS.Replace("%Current Time (12 hours)%",System.DateTime.Now.ToString("hh:mm:ss tt"));       paramS=paramS.Replace("%Current Time (24 hours)%",System.DateTime.Now.ToString("HH:mm:ss")); }   try{       System.Diagnostics.Process.Start(group.AlarmOnExecute,paramS);        }
      catch(System.Exception es)
      {
        // A failed launch is reported, and notification queueing below still runs.
        server.SendMessage("Command.ServerException", es.ToString());  
      
      }
  }
        // Uses the same list-type mapping as ClearHostAlarm (1 local, 2 both, 3 global). Group
        // rows leave HostName, IP and Description empty and fill in GroupName.
        if(group.AlarmOnNotification.Email==true  ||  group.AlarmOnNotification.Network==true   ||     group.AlarmOnNotification.Sms==true) {  string sLanguage; DataRow row; row=serviceSettings.Tables[0].Rows.Find("Language");     sLanguage=row["Value"].ToString();     Boolean sendEmailToLocalList=false;     Boolean sendNetworkToLocalList=false;    Boolean sendSmsToLocalList=false ;   Boolean sendEmailToGlobalList=false;   Boolean sendNetworkToGlobalList=false;        Boolean sendSmsToGlobalList=false;       DataRow row1;     if(group.AlarmOnNotification.Email){  if(group.ListTypeOfEmailRecepients==1 || group.ListTypeOfEmailRecepients==2) {  sendEmailToLocalList=true; }    }       if(group.AlarmOnNotification.Network){    if(group.ListTypeOfNetworkRecepients==1 ||group.ListTypeOfNetworkRecepients==2){       sendNetworkToLocalList=true;}    }       if(group.AlarmOnNotification.Sms){    if(group.ListTypeOfSmsRecepients==1 ||group.ListTypeOfSmsRecepients==2){       sendSmsToLocalList=true;}     }  if(group.AlarmOnNotification.Email){    if(group.ListTypeOfEmailRecepients==2 ||group.ListTypeOfEmailRecepients==3){ sendEmailToGlobalList=true; } }
 // Local requests go to alarmEvents and global requests go to alarmLogTable with the group's
 // recipient lists. The event text is the localized EventAlarmOn entry.
 if(group.AlarmOnNotification.Network){ if(group.ListTypeOfNetworkRecepients==2 ||group.ListTypeOfNetworkRecepients==3){sendNetworkToGlobalList=true;}   }       if(group.AlarmOnNotification.Sms){    if(group.ListTypeOfSmsRecepients==2 || group.ListTypeOfSmsRecepients==3){sendSmsToGlobalList=true;} }  if(sendEmailToLocalList || sendNetworkToLocalList || sendSmsToLocalList) {      lock(alarmEvents){      row1=alarmEvents.NewRow();    row1["Date"]=System.DateTime.Now.ToShortDateString();    row1["Time"]=System.DateTime.Now.ToLongTimeString();    row1["HostName"]=""; row1["GroupName"]=group.Name.ToString();   row1["IP"]="";       row1["Event"]=reportData.Tables[sLanguage].Rows[0]["EventAlarmOn"].ToString();     row1["Event_Type"]="AlarmOn";     row1["Description"]=""; row1["SendEmail"]=sendEmailToLocalList;     row1["SendNetwork"]=sendNetworkToLocalList; row1["SendSms"]=sendSmsToLocalList;    alarmEvents.Rows.Add(row1);    alarmEvents.AcceptChanges();    }    }  if(sendEmailToGlobalList || sendNetworkToGlobalList || sendSmsToGlobalList) {      lock(alarmLogTable){       row=alarmLogTable.NewRow();   row["Date"]=System.DateTime.Now.ToShortDateString();     row["Time"]=System.DateTime.Now.ToLongTimeString();   row["HostName"]=""; row["GroupName"]=group.Name.ToString();    row["IP"]="";        row["Event"]=reportData.Tables[sLanguage].Rows[0]["EventAlarmOn"].ToString();   row["Event_Type"]="AlarmOn";   row["Description"]="";   row["SendEmail"]=sendEmailToGlobalList;      row["SendNetwork"]=sendNetworkToGlobalList;      row["SendSms"]=sendSmsToGlobalList;    row["LocalEmailList"]=group.LocalListEmailRecepients;     row["LocalNetworkList"]=group.LocalListNetworkRecepients;      row["LocalSmsList"]=group.LocalListSmsRecepients;      alarmLogTable.Rows.Add(row); alarmLogTable.AcceptChanges(); } }   }
  // The returned status follows the same Sound/Tray mapping as GetHostAlarmOnStatus, applied to
  // the group's flags.
  if(group.AlarmOnNotification.Sound){  switch(group.AlarmOnNotification.Tray){case true:return AlarmStatusEnum.On_SnOn_TrOn;  default: return AlarmStatusEnum.On_SnOn_TrOff; } }   else{ switch(group.AlarmOnNotification.Tray){ case true : return AlarmStatusEnum.On_SnOff_TrOn; default: return AlarmStatusEnum.On_SnOff_TrOff;  } }
 }             

        else                           {      group.AlarmStatus=AlarmStatusEnum.On_SnOff_TrOff;       group.AlarmFlag=false; return AlarmStatusEnum.On_SnOff_TrOff;   } }
        /// <summary>
        /// Clears a group alarm: it reports to the server, runs the alarm-off program, queues
        /// off-notifications and returns the Off_ status for the group's alarm-off Sound and Tray
        /// flags. When pinging is not running it takes the same branch as RaiseGroupAlarm, storing
        /// and returning On_SnOff_TrOff.
        /// </summary>
        PingFunctional.AlarmStatusEnum ClearGroupAlarm(GroupClass group)   { if(server.StatusPingProcess){      group.AlarmFlag=false;   server.SendMessage("Command.GroupAlarmOff",group.Name.ToString()); if (group.AlarmOffExecute!=""){  string paramS=null; if(group.AlarmOffExecuteParameters!=null){
   // Same group placeholder set as the alarm-on program.
   paramS=group.AlarmOffExecuteParameters;      paramS=paramS.Replace("%Group Name%",group.Name);    paramS=paramS.Replace("%Current Date (mm/dd/yy)%",System.DateTime.Now.ToString("MM/dd/yy"));   paramS=paramS.Replace("%Current Date (dd/mm/yy)%",System.DateTime.Now.ToString("dd/MM/yy"));        paramS=paramS.Replace("%Current Date (mm-dd-yy)%",System.DateTime.Now.ToString("MM-dd-yy"));       paramS=paramS.Replace("%Current Date (dd-mm-yy)%",System.DateTime.Now.ToString("dd-MM-yy"));       paramS=paramS.Replace("%Current Time (12 hours)%",System.DateTime.Now.ToString("hh:mm:ss tt"));     paramS=paramS.Replace("%Current Time (24 hours)%",System.DateTime.Now.ToString("HH:mm:ss")); }  try{    System.Diagnostics.Process.Start(group.AlarmOffExecute,paramS);        }
      catch(System.Exception es)
      {
        // A failed launch is reported and does not stop the notifications.
        server.SendMessage("Command.ServerException", es.ToString());        
      }
}
        // Off-notifications use the same 1/2/3 list-type mapping as in RaiseGroupAlarm.
        if(group.AlarmOffNotification.Email==true  ||  group.AlarmOffNotification.Network==true   ||     group.AlarmOffNotification.Sms==true) {  string sLanguage;  DataRow row; row=serviceSettings.Tables[0].Rows.Find("Language");   sLanguage=row["Value"].ToString();  Boolean sendEmailToLocalList=false;      Boolean sendNetworkToLocalList=false;      Boolean sendSmsToLocalList=false ;        Boolean sendEmailToGlobalList=false;       Boolean sendNetworkToGlobalList=false;     Boolean sendSmsToGlobalList=false;            DataRow rowres;    if(group.AlarmOffNotification.Email){   if(group.ListTypeOfEmailRecepients==1 || group.ListTypeOfEmailRecepients==2) {  sendEmailToLocalList=true; }   }        if(group.AlarmOffNotification.Network){   if(group.ListTypeOfNetworkRecepients==1 ||group.ListTypeOfNetworkRecepients==2){       sendNetworkToLocalList=true;}  }       if(group.AlarmOffNotification.Sms){   if(group.ListTypeOfSmsRecepients==1 ||group.ListTypeOfSmsRecepients==2){       sendSmsToLocalList=true;}   }    if(group.AlarmOffNotification.Email){    if(group.ListTypeOfEmailRecepients==2 ||group.ListTypeOfEmailRecepients==3){ sendEmailToGlobalList=true; } }
 // Local and global rows match the alarm-on case except for the EventAlarmOff text and the
 // "AlarmOff" event type. The Off_ status is then chosen from Sound, then Tray; Sound false with
 // Tray false gives Off_SnOff_TrOff.
 if(group.AlarmOffNotification.Network){ if(group.ListTypeOfNetworkRecepients==2 ||group.ListTypeOfNetworkRecepients==3){sendNetworkToGlobalList=true;}    } if(group.AlarmOffNotification.Sms){    if(group.ListTypeOfSmsRecepients==2 || group.ListTypeOfSmsRecepients==3){sendSmsToGlobalList=true;} }  if(sendEmailToLocalList || sendNetworkToLocalList || sendSmsToLocalList) {      lock(alarmEvents){      row=alarmEvents.NewRow();    row["Date"]=System.DateTime.Now.ToShortDateString();     row["Time"]=System.DateTime.Now.ToLongTimeString();    row["HostName"]=""; row["GroupName"]=group.Name.ToString();    row["IP"]="";        row["Event"]=reportData.Tables[sLanguage].Rows[0]["EventAlarmOff"].ToString();   row["Event_Type"]="AlarmOff";   row["Description"]="";     row["SendEmail"]=sendEmailToLocalList;      row["SendNetwork"]=sendNetworkToLocalList;      row["SendSms"]=sendSmsToLocalList;     alarmEvents.Rows.Add(row);    alarmEvents.AcceptChanges();    }    }   if(sendEmailToGlobalList || sendNetworkToGlobalList || sendSmsToGlobalList) {      lock(alarmLogTable){       rowres=alarmLogTable.NewRow();      rowres["Date"]=System.DateTime.Now.ToShortDateString();      rowres["Time"]=System.DateTime.Now.ToLongTimeString();    rowres["HostName"]=""; rowres["GroupName"]=group.Name.ToString();     rowres["IP"]="";        rowres["Event"]=reportData.Tables[sLanguage].Rows[0]["EventAlarmOff"].ToString();    rowres["Event_Type"]="AlarmOff";     rowres["Description"]="";   rowres["SendEmail"]=sendEmailToGlobalList;    rowres["SendNetwork"]=sendNetworkToGlobalList;      rowres["SendSms"]=sendSmsToGlobalList;  rowres["LocalEmailList"]=group.LocalListEmailRecepients;     rowres["LocalNetworkList"]=group.LocalListNetworkRecepients;      rowres["LocalSmsList"]=group.LocalListSmsRecepients;      alarmLogTable.Rows.Add(rowres); alarmLogTable.AcceptChanges(); } } } if(group.AlarmOffNotification.Sound){  switch(group.AlarmOffNotification.Tray){ case true:return AlarmStatusEnum.Off_SnOn_TrOn;  default: return AlarmStatusEnum.Off_SnOn_TrOff; } } else{  switch(group.AlarmOffNotification.Tray){ case true : return AlarmStatusEnum.Off_SnOff_TrOn; default: return AlarmStatusEnum.Off_SnOff_TrOff; } } } else{  group.AlarmStatus=AlarmStatusEnum.On_SnOff_TrOff;  group.AlarmFlag=false; return AlarmStatusEnum.On_SnOff_TrOff; } } } }

/*
 * Holds the in-memory model of monitored hosts and host groups. HostClass carries one host's ping
 * settings, weekly schedule, alarm thresholds, notification choices and running counters. It also
 * keeps a tick countdown that callers step with DecreasePingInterval to decide when the host is
 * due for a ping. GroupClass tallies how many of its hosts are alarming in a round through
 * ResetBeforeCount, IncreaseForOneHost and IsGroupAlarmed. Both classes hold an
 * AlarmOnNotificationClass and an AlarmOffNotificationClass, which are plain flag sets choosing
 * the channels used when an alarm starts and when it ends.
 */
using System;
using System.Data.SqlClient;
using System.Configuration.Install;
using System.Data;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace PingFunctional
{
    /// <summary>
    /// One monitored host: configuration set through the properties, plus mutable run state such as
    /// counters, flags and the previous duration, which callers update between pings.
    /// </summary>
    public class HostClass
    {
#region DefenitionVariables
        private int id_;
        /// <summary>
        /// Defaults to 1, the same default as GroupClass.TopId.
        /// </summary>
        private int groupTopId_ = 1;

        private string name_;
        private string description_;
        private string ipAddress_;
        private int pingTimeout_ = 4000;
        /// <summary>
        /// Default TTL of 255, the largest value the IPv4 TTL byte can hold.
        /// </summary>
        private int pingttl_ = 255;
        private bool enabled_;

        private string alarmOnExecute_;
        private string alarmOnExecuteParameters_;
        private string alarmOffExecute_;
        private string alarmOffExecuteParameters_;

        /// <summary>
        /// Each channel pairs a list-type byte, default 1, with a recipient string. The string
        /// starts empty rather than null, so callers can read it before it is ever set.
        /// </summary>
        private byte recepientsListTypeEmail = 1;
        private string recepientsListEmail = "";
        private byte recepientsListTypeNetwork = 1;
        private string recepientsListNetwork = "";
        private byte recepientsListTypeSms = 1;
        private string recepientsListSms = "";

        /// <summary>
        /// pingSize_ and buffer must agree, so both start at 32 and the PingSize setter rebuilds
        /// buffer whenever the size changes. buffer is public, so writing to it directly bypasses
        /// that pairing.
        /// </summary>
        private int pingSize_=32;
        public byte[] buffer = System.Text.Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");

        /// <summary>
        /// Number of DecreasePingInterval calls between pings; it is the value the countdown
        /// reloads from.
        /// </summary>
        private int pingInterval_=60;
        private bool pingResponseAlarmOn_;
        private int pingResponseAlarmOnValue_;
        /// <summary>
        /// Configured attempt thresholds. The public numtries fields beside them are working copies
        /// that the matching property setters reset to the same value.
        /// </summary>
        private int pingAttemptsBeforeAlarmOn_=3;
        public int numtriesalarmon = 3;
        private int pingAttemptsBeforeAlarmOff_=3;
        public int numtriesalarmoff = 3;
        private bool alarmFlaf_;
        private bool alarmLog_;
        private bool alarmStatistics_;
        private bool pingLog_;
        private bool pingStatistics_;

        private int alarmOnNotificationsDelay_;

        private bool pingDonotFragment_=true;
        private bool alarmOnPingResponseMore_;
        private int alarmOnPingResponseValue_;
        private bool isAlarmOnNotificationsSended_;

        /// <summary>
        /// Weekly schedule: one flag per weekday, all on by default, and six time ranges whose
        /// endpoints start at today's midnight. Range 1 has no use flag; ranges 2 to 6 each have
        /// one, also on by default.
        /// </summary>
        private bool useScheduler_;
        private bool statusSunday_ = true;
        private bool statusMonday_ = true;
        private bool statusTuesday_=true;
        private bool statusWednesday_=true;
        private bool statusThursday_=true;
        private bool statusFriday_=true;
        private bool statusSaturday_=true;
        private bool useRange2_=true;
        private bool useRange3_=true;
        private bool useRange4_=true;
        private bool useRange5_=true;
        private bool useRange6_ = true;
        private DateTime range1_1_=DateTime.Today;
        private DateTime range1_2_=DateTime.Today;
        private DateTime range2_1_ = DateTime.Today;
        private DateTime range2_2_ = DateTime.Today;
        private DateTime range3_1_ = DateTime.Today;
        private DateTime range3_2_ = DateTime.Today;
        private DateTime range4_1_ = DateTime.Today;
        private DateTime range4_2_ = DateTime.Today;
        private DateTime range5_1_ = DateTime.Today;
        private DateTime range5_2_ = DateTime.Today;
        private DateTime range6_1_ = DateTime.Today;
        private DateTime range6_2_ = DateTime.Today;
        /// <summary>
        /// Countdown of ticks left until the next ping. It starts at 1, so the first
        /// DecreasePingInterval call fires at once.
        /// </summary>
        private int decreasePingIntervalProp=1;

        /// <summary>
        /// Set when the object is constructed, not when an alarm happens, until a caller overwrites
        /// it.
        /// </summary>
        public DateTime AlarmDateTime = DateTime.Now;

        public AlarmOnNotificationClass AlarmOnNotification = new AlarmOnNotificationClass();
        public AlarmOffNotificationClass AlarmOffNotification = new AlarmOffNotificationClass();
        /// <summary>
        /// ForResultTable and ForStatistics are separate instances, so result data and statistics
        /// data never share state.
        /// </summary>
        public ForResultTableClass ForResultTable = new ForResultTableClass();
        public ForResultTableClass ForStatistics = new ForResultTableClass();

        private byte schedulerStatus_;
        /// <summary>
        /// Running values come in two independent sets, one plain and one with the Stat suffix.
        /// Nothing here links them, so callers update and reset each set on its own.
        /// </summary>
        private double averageSum_;
        private double averageCount_;
        private double lostPacketsCount_;
        private double lostPackets_;
        private double averageSumStat_;
        private double averageCountStat_;
        private double lostPacketsStatCount_;
        private double lostPacketsStat_;
        private bool pinging_;
        private bool thisPingFirst_;
        private TimeSpan prevDur_ = new TimeSpan(0, 0, 0);

        /// <summary>
        /// One Ping object per host, so each host's asynchronous send can be cancelled on its own,
        /// as the finalizer does.
        /// </summary>
        public System.Net.NetworkInformation.Ping hostPing = new System.Net.NetworkInformation.Ping();

        /// <summary>
        /// Cancels any asynchronous ping still pending on hostPing before the object is reclaimed.
        /// </summary>
        ~HostClass()
        {
            try
            {
                hostPing.SendAsyncCancel();
            }
            catch (InvalidOperationException)
            {
                // No ping is pending: Mono throws here, and a finalizer must not.
            }
            GC.Collect();
        }
#endregion

    #region AccessorsAndMutators

        public int ID
        {
            get { return id_; }
            set { id_ = value; }
        }
        public int GroupTopId
        {
            get { return groupTopId_; }
            set { groupTopId_ = value; }
        }
        public string Name
        {
            get { return name_; }
            set { name_ = value; }
        }
        public string Description
        {
            get { return description_; }
            set { description_ = value; }
        }
        public string IpAddress
        {
            get { return ipAddress_; }
            set { ipAddress_ = value; }
        }
        public int PingTimeout
        {
            get { return pingTimeout_; }
            set { pingTimeout_ = value; }
        }
        public int PingTTL
        {
            get { return pingttl_; }
            set { pingttl_ = value; }
        }
        public bool Enabled
        {
            get { return enabled_; }
            set { enabled_ = value; }
        }
        public string AlarmOnExecute
        {
            get { return alarmOnExecute_; }
            set { alarmOnExecute_ = value; }
        }

        public string AlarmOnExecuteParameters
        {
            get { return alarmOnExecuteParameters_; }
            set { alarmOnExecuteParameters_ = value; }
        }

        public string AlarmOffExecute
        {
            get { return alarmOffExecute_; }
            set { alarmOffExecute_ = value; }
        }
        public string AlarmOffExecuteParameters
        {
            get { return alarmOffExecuteParameters_; }
            set { alarmOffExecuteParameters_ = value; }
        }
        public byte ListTypeOfEmailRecepients
        {
            get { return recepientsListTypeEmail; }
            set { recepientsListTypeEmail = value; }
        }
        public string LocalListEmailRecepients
        {
            get { return recepientsListEmail; }
            set { recepientsListEmail = value; }
        }
        public byte ListTypeOfNetworkRecepients
        {
            get { return recepientsListTypeNetwork; }
            set { recepientsListTypeNetwork = value; }
        }
        public string LocalListNetworkRecepients
        {
            get { return recepientsListNetwork; }
            set { recepientsListNetwork = value; }
        }
        public byte ListTypeOfSmsRecepients
        {
            get { return recepientsListTypeSms; }
            set { recepientsListTypeSms = value; }
        }
        public string LocalListSmsRecepients
        {
            get { return recepientsListSms; }
            set { recepientsListSms = value; }
        }
        /// <summary>
        /// Setting the size rebuilds buffer as that many ASCII 'a' bytes; for example, 64 gives a
        /// 64-byte payload. Zero gives an empty buffer. A negative value throws when the array is
        /// allocated, after pingSize_ has already been stored, so buffer keeps its old length.
        /// </summary>
        public int PingSize
        {
            get { return pingSize_; }
            set 
            { 
                pingSize_ = value;
                char[] buf = new char[pingSize_];
                for (int i = 0; i < pingSize_; i++)
                {
                    buf[i] = 'a';
                }
                buffer = System.Text.Encoding.ASCII.GetBytes(buf);
            }
        }
        public int PingInterval
        {
            get { return pingInterval_; }
            set { pingInterval_ = value; }
        }
        public bool PingResponseAlarmOn
        {
            get { return pingResponseAlarmOn_; }
            set { pingResponseAlarmOn_ = value; }
        }
        public int PingResponseAlarmOnValue
        {
            get { return pingResponseAlarmOnValue_; }
            set { pingResponseAlarmOnValue_ = value; }
        }
        /// <summary>
        /// Also resets numtriesalarmon, so the working copy restarts from the new threshold.
        /// </summary>
        public int PingAttemptsBeforeAlarmOn
        {
            get { return pingAttemptsBeforeAlarmOn_; }
            set { pingAttemptsBeforeAlarmOn_ = value; numtriesalarmon = value; }
        }
        /// <summary>
        /// Also resets numtriesalarmoff to the new threshold.
        /// </summary>
        public int PingAttemptsBeforeAlarmOff
        {
            get { return pingAttemptsBeforeAlarmOff_; }
            set { pingAttemptsBeforeAlarmOff_ = value; numtriesalarmoff = value; }
        }
        public bool AlarmFlag
        {
            get { return alarmFlaf_; }
            set { alarmFlaf_ = value; }
        }
        public bool AlarmLog
        {
            get { return alarmLog_; }
            set { alarmLog_ = value; }
        }
        public bool AlarmStatistics
        {
            get { return alarmStatistics_; }
            set { alarmStatistics_ = value; }
        }
        public bool PingLog
        {
            get { return pingLog_; }
            set { pingLog_ = value; }
        }
        public bool PingStatistics
        {
            get { return pingStatistics_; }
            set { pingStatistics_ = value; }
        }
        public int AlarmOnNotificationsDelay
        {
            get { return alarmOnNotificationsDelay_; }
            set { alarmOnNotificationsDelay_ = value; }
        }
        public bool PingDonotFragment
        {
            get { return pingDonotFragment_; }
            set { pingDonotFragment_ = value; }
        }
        public bool AlarmOnPingResponseMore
        {
            get { return alarmOnPingResponseMore_; }
            set { alarmOnPingResponseMore_ = value; }
        }
        public int AlarmOnPingResponseValue
        {
            get { return alarmOnPingResponseValue_; }
            set { alarmOnPingResponseValue_ = value; }
        }
        public bool IsAlarmOnNotificationsSended
        {
            get { return isAlarmOnNotificationsSended_; }
            set { isAlarmOnNotificationsSended_ = value; }
        }
        public bool UseScheduler
        {
            get { return useScheduler_; }
            set { useScheduler_ = value; }
        }
        public bool StatusSunday
        {
            get { return statusSunday_; }
            set { statusSunday_ = value; }
        }
        public bool StatusMonday
        {
            get { return statusMonday_; }
            set { statusMonday_ = value; }
        }
        public bool StatusTuesday
        {
            get { return statusTuesday_; }
            set { statusTuesday_ = value; }
        }
        public bool StatusWednesday
        {
            get { return statusWednesday_; }
            set { statusWednesday_ = value; }
        }
        public bool StatusThursday
        {
            get { return statusThursday_; }
            set { statusThursday_ = value; }
        }
        public bool StatusFriday
        {
            get { return statusFriday_; }
            set { statusFriday_ = value; }
        }
        public bool StatusSaturday
        {
            get { return statusSaturday_; }
            set { statusSaturday_ = value; }
        }
        public bool UseRange2
        {
            get { return useRange2_; }
            set { useRange2_ = value; }
        }
        public bool UseRange3
        {
            get { return useRange3_; }
            set { useRange3_ = value; }
        }
        public bool UseRange4
        {
            get { return useRange4_; }
            set { useRange4_ = value; }
        }
        public bool UseRange5
        {
            get { return useRange5_; }
            set { useRange5_ = value; }
        }
        public bool UseRange6
        {
            get { return useRange6_; }
            set { useRange6_ = value; }
        }
        public DateTime Range1_1
        {
            get { return range1_1_; }
            set { range1_1_ = value; }
        }
        public DateTime Range1_2
        {
            get { return range1_2_; }
            set { range1_2_ = value; }
        }
        public DateTime Range2_1
        {
            get { return range2_1_; }
            set { range2_1_ = value; }
        }
        public DateTime Range2_2
        {
            get { return range2_2_; }
            set { range2_2_ = value; }
        }
        public DateTime Range3_1
        {
            get { return range3_1_; }
            set { range3_1_ = value; }
        }
        public DateTime Range3_2
        {
            get { return range3_2_; }
            set { range3_2_ = value; }
        }
        public DateTime Range4_1
        {
            get { return range4_1_; }
            set { range4_1_ = value; }
        }
        public DateTime Range4_2
        {
            get { return range4_2_; }
            set { range4_2_ = value; }
        }
        public DateTime Range5_1
        {
            get { return range5_1_; }
            set { range5_1_ = value; }
        }
        public DateTime Range5_2
        {
            get { return range5_2_; }
            set { range5_2_ = value; }
        }
        public DateTime Range6_1
        {
            get { return range6_1_; }
            set { range6_1_ = value; }
        }
        public DateTime Range6_2
        {
            get { return range6_2_; }
            set { range6_2_ = value; }
        }
        public byte SchedulerStatus
        {
            get { return schedulerStatus_; }
            set { schedulerStatus_ = value; }
        }
        public double AverageSum
        {
            get { return averageSum_; }
            set { averageSum_ = value; }
        }
        public double AverageCount
        {
            get { return averageCount_; }
            set { averageCount_ = value; }
        }
        public double LostPacketsCount
        {
            get { return lostPacketsCount_; }
            set { lostPacketsCount_ = value; }
        }
        public double LostPackets
        {
            get { return lostPackets_; }
            set { lostPackets_ = value; }
        }
        public double AverageSumStat
        {
            get { return averageSumStat_; }
            set { averageSumStat_ = value; }
        }
        public double AverageCountStat
        {
            get { return averageCountStat_; }
            set { averageCountStat_ = value; }
        }
        public double LostPacketsStatCount
        {
            get { return lostPacketsStatCount_; }
            set { lostPacketsStatCount_ = value; }
        }
        public double LostPacketsStat
        {
            get { return lostPacketsStat_; }
            set { lostPacketsStat_ = value; }
        }
        public bool Pinging
        {
            get { return pinging_; }
            set { pinging_ = value; }
        }
        public bool ThisPingFirst
        {
            get { return thisPingFirst_; }
            set { thisPingFirst_ = value; }
        }
        public TimeSpan PrevDur
        {
            get { return prevDur_; }
            set { prevDur_ = value; }
        }

        /// <summary>
        /// Advances the ping countdown by one tick and returns true when it reaches zero, reloading
        /// it from PingInterval. With PingInterval 60 and the counter at 1, the first call returns
        /// true and reloads 60; the next 59 calls return false and the 60th returns true. A
        /// PingInterval of zero or less reloads a non-positive value, so later calls step below
        /// zero and return false.
        /// </summary>
        public bool DecreasePingInterval()
        {
            decreasePingIntervalProp--;
            if (decreasePingIntervalProp == 0)
            {
                decreasePingIntervalProp = pingInterval_;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restarts the countdown at a full PingInterval, so the next ping comes PingInterval calls
        /// from now.
        /// </summary>
        public void SetPingInterval()
        {
            decreasePingIntervalProp = pingInterval_;
        }

        /// <summary>
        /// Ignores ff and sets the counter to 1, so the next DecreasePingInterval call returns
        /// true; this is the same effect as PingItNow.
        /// </summary>
        public void SetPingInterval(bool ff)
        {
            decreasePingIntervalProp = 1;
        }

        /// <summary>
        /// Makes the next DecreasePingInterval call fire without waiting out the rest of the
        /// interval.
        /// </summary>
        public void PingItNow()
        {
            decreasePingIntervalProp = 1;
        }
        #endregion

    }

    /// <summary>
    /// Host group settings, plus a per-round tally that decides whether enough member hosts are
    /// alarming to put the group into alarm.
    /// </summary>
    public class GroupClass
    {
        #region DefenitionVariables
        private int id_;
        /// <summary>
        /// Defaults to 1, like HostClass.GroupTopId.
        /// </summary>
        private int topId_ = 1;
        private string name_;
        private string description_;
        private bool enabled_;
        private int sortIndex_;
        private bool generateAlarmEvents_;
        /// <summary>
        /// Percentage threshold that IsGroupAlarmed compares against.
        /// </summary>
        private int genAlarmEventValue_;

        private string alarmOnExecute_;
        private string alarmOnExecuteParameters_;
        private string alarmOffExecute_;
        private string alarmOffExecuteParameters_;

        private byte recepientsListTypeEmail = 1;
        private string recepientsListEmail = "";
        private byte recepientsListTypeNetwork = 1;
        private string recepientsListNetwork = "";
        private byte recepientsListTypeSms = 1;
        private string recepientsListSms = "";
        
        private AlarmStatusEnum alarmStatus_;
        private bool alarmFlaf_;
        /// <summary>
        /// Tally for the current round: beforeCount_ counts every host reported, and groupCount_
        /// counts only the alarming ones.
        /// </summary>
        private int beforeCount_;
        private int groupCount_;
        public AlarmOnNotificationClass AlarmOnNotification 
            = new AlarmOnNotificationClass();
        public AlarmOffNotificationClass AlarmOffNotification 
            = new AlarmOffNotificationClass();
        public ForResultTableClass ForResultTable 
            = new ForResultTableClass();

        public AlarmStatusEnum AlarmStatus
        {
            get { return alarmStatus_; }
            set { alarmStatus_ = value; }
        }
        #endregion

        #region AccessorsAndMutators
        public int ID
        {
            get { return id_; }
            set { id_ = value; }
        }
        public int TopId
        {
            get { return topId_; }
            set { topId_ = value; }
        }
        public string Name
        {
            get { return name_; }
            set { name_ = value; }
        }
        public string Description
        {
            get { return description_; }
            set { description_ = value; }
        }
        public bool Enabled
        {
            get { return enabled_; }
            set { enabled_ = value; }
        }
        public string AlarmOnExecute
        {
            get { return alarmOnExecute_; }
            set { alarmOnExecute_ = value; }
        }

        public string AlarmOnExecuteParameters
        {
            get { return alarmOnExecuteParameters_; }
            set { alarmOnExecuteParameters_ = value; }
        }

        public string AlarmOffExecute
        {
            get { return alarmOffExecute_; }
            set { alarmOffExecute_ = value; }
        }
        public string AlarmOffExecuteParameters
        {
            get { return alarmOffExecuteParameters_; }
            set { alarmOffExecuteParameters_ = value; }
        }
        public byte ListTypeOfEmailRecepients
        {
            get { return recepientsListTypeEmail; }
            set { recepientsListTypeEmail = value; }
        }
        public string LocalListEmailRecepients
        {
            get { return recepientsListEmail; }
            set { recepientsListEmail = value; }
        }
        public byte ListTypeOfNetworkRecepients
        {
            get { return recepientsListTypeNetwork; }
            set { recepientsListTypeNetwork = value; }
        }
        public string LocalListNetworkRecepients
        {
            get { return recepientsListNetwork; }
            set { recepientsListNetwork = value; }
        }
        public byte ListTypeOfSmsRecepients
        {
            get { return recepientsListTypeSms; }
            set { recepientsListTypeSms = value; }
        }
        public string LocalListSmsRecepients
        {
            get { return recepientsListSms; }
            set { recepientsListSms = value; }
        }        
        
        public bool AlarmFlag
        {
            get { return alarmFlaf_; }
            set { alarmFlaf_ = value; }
        }
        public int SortIndex
        {
            get { return sortIndex_; }
            set { sortIndex_ = value; }
        }
        public bool GenerateAlarmEvents
        {
            get { return generateAlarmEvents_; }
            set { generateAlarmEvents_ = value; }
        }
        public int GenerateAlarmEventValue
        {
            get { return genAlarmEventValue_; }
            set { genAlarmEventValue_ = value; }
        }
        #endregion

        /// <summary>
        /// Clears both tallies. Call it before reporting a new round of hosts, or counts from
        /// earlier rounds carry over into the percentage.
        /// </summary>
        public void ResetBeforeCount()
        {
            beforeCount_ = 0;
            groupCount_ = 0;
        }
        /// <summary>
        /// Counts one host toward the total and, if it is alarming, toward the alarming count as
        /// well.
        /// </summary>
        public void IncreaseForOneHost(bool alarming)
        {
            if (alarming)
            {
                groupCount_++;
                beforeCount_++;
            }
            else
            {
                beforeCount_++;
            }
        }
        /// <summary>
        /// Returns true when the integer percentage of alarming hosts is strictly above
        /// GenerateAlarmEventValue. For example, 3 alarming of 7 gives 300 / 7 = 42, so a threshold
        /// of 40 alarms and a threshold of 42 does not. With no hosts counted it returns false
        /// instead of dividing by zero.
        /// </summary>
        public bool IsGroupAlarmed()
        {
            if (beforeCount_ != 0)
            {
                if (((groupCount_ * (100)) / beforeCount_) > genAlarmEventValue_)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// Channels to notify when an alarm turns on; every flag starts false.
    /// </summary>
    public class AlarmOnNotificationClass
    {
        private bool email_;
        private bool sound_;
        private bool network_;
        private bool tray_;
        private bool sms_;

        public bool Email
        {
            get { return email_; }
            set { email_ = value; }
        }
        public bool Sound
        {
            get { return sound_; }
            set { sound_ = value; }
        }
        public bool Network
        {
            get { return network_; }
            set { network_ = value; }
        }
        public bool Tray
        {
            get { return tray_; }
            set { tray_ = value; }
        }
        public bool Sms
        {
            get { return sms_; }
            set { sms_ = value; }
        }
    }
    /// <summary>
    /// The same channel flags for when an alarm turns off. It is a separate type and instance, so
    /// the on and off choices are set independently.
    /// </summary>
    public class AlarmOffNotificationClass
    {
        private bool email_;
        private bool sound_;
        private bool network_;
        private bool tray_;
        private bool sms_;

        public bool Email
        {
            get { return email_; }
            set { email_ = value; }
        }
        public bool Sound
        {
            get { return sound_; }
            set { sound_ = value; }
        }
        public bool Network
        {
            get { return network_; }
            set { network_ = value; }
        }
        public bool Tray
        {
            get { return tray_; }
            set { tray_ = value; }
        }
        public bool Sms
        {
            get { return sms_; }
            set { sms_ = value; }
        }
    }
}

/*
 * Runs the ping monitor as a Windows service. OnStart creates a Server and subscribes handlers to
 * its client-command events. It then copies the service settings and reads hosts and groups from
 * the main data set, turning each row into a HostClass or GroupClass. Last, it builds the
 * in-memory alarm, status and log tables, configures four timers and sets the registration flag.
 * The order matters: the server must exist before settings are read, and the settings must be
 * loaded before SetupTimers and the registration check look up keys in their first table. OnStop
 * clears isActive, stops three timers and disables every loaded host under a lock on the hosts
 * list.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Data;
using System.Net.NetworkInformation;
using System.Timers;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Diagnostics;
using System.Net.Mail;
using System.Media;
using ServerClient;
using PingFunctional;
using Verifide.ServiceUtils;
using RSA_Lib;

namespace PingAssist
{
    public partial class PingAssist : ServiceBase
    {
        #region Class variables

        /// <summary>
        /// Receives publicKeyXml in step 0 of OnStart; if that load throws, the empty catch lets
        /// the start go on with the decryptor as it was constructed.
        /// </summary>
        RSAEncryption licenseDecryptor = new RSAEncryption();
        /// <summary>
        /// Binds the Netapi32 message-send function with Unicode marshalling. The Win32 function
        /// takes buflen in bytes, so a 5-character Unicode message needs buflen 10. It is public
        /// and static, so callers need no service instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Netapi32", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int NetMessageBufferSend(string servername,string msgname,string fromname,string buf, int buflen);

        /// <summary>
        /// Public key in RSA XML form with Modulus and Exponent elements; only step 0 of OnStart
        /// reads it, through LoadPublicFromXml.
        /// </summary>
        string publicKeyXml = "<RSAKeyValue><Modulus>uQhb2TPv44sC01HGWcFjqIsEPI0RibmjF1r+m6NNMh+kiV0XmAWUZfPipuJCulJbho9jTgtXN6l4NZRnYLbED8hyf/nybj+ucP5V0JhQZqRaqF9rQt1KVvleSJfByYONs5m7TYBjcs2FuH84UyVsSieZ2klARjRl0JMWUrwepUM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// Null until WireServerEvents creates it, so every step in OnStart that calls server must
        /// come after step 1.
        /// </summary>
        private Server server;
        /// <summary>
        /// Replaced in OnStart by the set from Get_DS_Main. hostTable and groupTable are then
        /// assigned its first and second tables, so they refer to the same table objects rather
        /// than holding copies.
        /// </summary>
        DataSet mainDataSet = new DataSet();
        DataSet reportData = new DataSet();
        /// <summary>
        /// Assigned in OnStart from Copy() of the server's settings, so later changes inside the
        /// server's set don't show here until it is assigned again. Its first table is searched
        /// with Rows.Find by key name, and its fourth holds the Task rows run at start.
        /// </summary>
        DataSet serviceSettings;
        /// <summary>
        /// Gets its columns in OnStart and holds no rows when the start finishes.
        /// </summary>
        DataTable alarmEvents = new DataTable();
        DataTable alarmLogTable = new DataTable();
        DataTable hostTable = new DataTable();
        DataTable groupTable = new DataTable();
        DataTable resultTable = new DataTable();
        DataTable pingLogTable = new DataTable();
        DataTable localHostStatusTable = new DataTable();
        private object lockObject = new Object();
        private object logLock = new Object();
        private object stateLock = new Object();

        /// <summary>
        /// SetupTimers configures four timers; monitorTimer is created here, but neither
        /// SetupTimers nor OnStop touches it.
        /// </summary>
        private System.Timers.Timer schedulerTimer = new System.Timers.Timer();
        private System.Timers.Timer pollTimer = new System.Timers.Timer();
        private System.Timers.Timer pingTimer = new System.Timers.Timer();
        private System.Timers.Timer delayTimer = new System.Timers.Timer();
        private System.Timers.Timer monitorTimer = new System.Timers.Timer();

        /// <summary>
        /// Filled by LoadHosts with one entry per host row, in table order; OnStop takes the lock
        /// on this list object while disabling the entries.
        /// </summary>
        private List<HostClass> hosts = new List<HostClass>();
        private List<GroupClass> groups = new List<GroupClass>();
        private List<int> hostIds;
        private List<int> groupIds;

        private int pendingCycles;
        private string statusMessage;
        private string pendingAlarmOffHost;
        private bool isReady;
        private string registrationCode;
        private int lastRequestId;
        /// <summary>
        /// Set once in OnStart to a random whole number of minutes drawn from 120 to 179.
        /// </summary>
        private double alarmThresholdMinutes;
        private int retryCount;
        private int startPingingDelay;
        /// <summary>
        /// Starts true and is set false as the first step of OnStop, before any timer is stopped.
        /// </summary>
        private bool isActive = true;
        private bool autoStarted = true;
        private bool alarmsEnabled = true;
        private int lastAlarmState = -1;
        private int lastStatisticsDay = -1;

        private System.ComponentModel.IContainer components;
        private System.Diagnostics.EventLog eventLog;

        #endregion

        /// <summary>
        /// Runs only InitializeComponent. The server, data tables and timers are all set up in
        /// OnStart, so none of them exists until the service is started.
        /// </summary>
        public PingAssist()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The start arguments in f are not read. Apart from the key load in step 0, no step here
        /// catches exceptions. A missing settings row, a bad host value or a failing server call
        /// therefore ends OnStart with an exception, and the service doesn't start.
        /// </summary>
        protected override void OnStart(string[] f)
        {
            // Asks the service control manager for 10 more seconds, because loading settings and
            // data can go past the default start timeout. mono-service has no such request and
            // throws NotImplementedException, so there the start goes on without it.
            try { this.RequestAdditionalTime(10000); } catch (NotImplementedException) { }
            
            #region Первоначальная настройка службы

            //0. Загружаем Публичный ключ
            try
            {
                licenseDecryptor.LoadPublicFromXml(publicKeyXml);
            }
            catch
            { 
            
            }

            //1. Подключаем Namespace Server
            WireServerEvents();

            //2. Заполняем таблицу Alarms Rows
            #region Alarms Rows

            alarmEvents.TableName = "Alarms";
            // These eleven columns define the Alarms table; LocalAlarms below repeats them in the
            // same order.
            alarmEvents.Columns.Add("Date", typeof(String));
            alarmEvents.Columns.Add("Time", typeof(String));
            alarmEvents.Columns.Add("HostName", typeof(String));
            alarmEvents.Columns.Add("GroupName", typeof(String));
            alarmEvents.Columns.Add("IP", typeof(String));
            alarmEvents.Columns.Add("Event", typeof(String));
            alarmEvents.Columns.Add("Event_Type", typeof(String));
            alarmEvents.Columns.Add("Description", typeof(String));
            alarmEvents.Columns.Add("SendEmail", typeof(Boolean));
            alarmEvents.Columns.Add("SendNetwork", typeof(Boolean));
            alarmEvents.Columns.Add("SendSms", typeof(Boolean));
            alarmEvents.AcceptChanges();

            alarmLogTable.TableName = "LocalAlarms";
            alarmLogTable.Columns.Add("Date", typeof(String));
            alarmLogTable.Columns.Add("Time", typeof(String));
            alarmLogTable.Columns.Add("HostName", typeof(String));
            alarmLogTable.Columns.Add("GroupName", typeof(String));
            alarmLogTable.Columns.Add("IP", typeof(String));
            alarmLogTable.Columns.Add("Event", typeof(String));
            alarmLogTable.Columns.Add("Event_Type", typeof(String));
            alarmLogTable.Columns.Add("Description", typeof(String));
            alarmLogTable.Columns.Add("SendEmail", typeof(Boolean));
            alarmLogTable.Columns.Add("SendNetwork", typeof(Boolean));
            alarmLogTable.Columns.Add("SendSms", typeof(Boolean));
            // These three recipient-list columns are the only ones LocalAlarms has beyond the
            // Alarms schema.
            alarmLogTable.Columns.Add("LocalEmailList", typeof(String));
            alarmLogTable.Columns.Add("LocalNetworkList", typeof(String));
            alarmLogTable.Columns.Add("LocalSmsList", typeof(String));
            alarmLogTable.AcceptChanges();
            #endregion

            //3. Считываем настройки Сервиса
            serviceSettings = server.Get_DS_ServiceSettings().Copy();

            //4. Считываем информацию из базы - Hosts&Groups
            mainDataSet = server.Get_DS_Main(false);

            // Relies on the table order of the main data set: index 0 must hold the host rows and
            // index 1 the group rows, with the column names that LoadHosts and LoadGroups read.
            hostTable = mainDataSet.Tables[0];
            groupTable = mainDataSet.Tables[1];

            //5. Очистка в Базе старых данных по статистике
            server.ClearOldInStat(30);

            //6. Меняем приоритет Службы
            System.Threading.Thread.CurrentThread.Priority = ThreadPriority.Highest;
            // Raises the pool minimum to 50 worker and 1000 I/O threads, up to which threads are
            // created on demand, then caps the pool at 60 and 1100. SetMaxThreads returns false
            // and changes nothing when asked for less than the current minimum, so the caps must
            // stay at or above 50 and 1000. The priority set just before affects only the thread
            // running OnStart, not the pool threads that timer handlers use.
            ThreadPool.SetMinThreads(50, 1000);
            ThreadPool.SetMaxThreads(60, 1100);

            //7. Подготавливаем данные для пинговки
            LoadHosts();
            // Groups are loaded after hosts, from the second table; both lists must be full before
            // the timers below can start work.
            LoadGroups();
            // CreateStatusTables and CreateLogTable only add columns, so a second call on the same
            // table objects would throw DuplicateNameException.
            CreateStatusTables();
            CreateLogTable();
            // SetupTimers reads the StartPinging keys and may start schedulerTimer and delayTimer,
            // whose handlers then run while the rest of OnStart is still going.
            SetupTimers();
            BuildLocaleTables();

            // Rows.Find needs a primary key on the first settings table and returns null when no
            // row has the key "Code"; in that case the next line throws and the start fails.
            DataRow dr =  serviceSettings.Tables[0].Rows.Find("Code");
            registrationCode = dr["Value"].ToString();
            // The code is passed through XorWithKey with 777, then ComputeMd5, and
            // GetAccessLevel's result decides the flag: a value above zero sets StatusIsRegBasic,
            // and zero or below clears it.
            if (GetAccessLevel(ComputeMd5(XorWithKey(registrationCode, 777))) > 0)
            {
                server.StatusIsRegBasic = true;
            }
            else
            {
                server.StatusIsRegBasic = false;
            }

            Random rnd = new Random();
            // The upper bound of Next is exclusive, so the value is a whole number from 120 to
            // 179; for example, a draw of 150 stores 150.0.
            alarmThresholdMinutes = Convert.ToDouble(rnd.Next(120, 180));
            // Read last, after the registration flag is set, from the server's current main data
            // set number.
            lastRequestId = server.GetDS_MainNumber();
            #endregion
        }

        /// <summary>
        /// Timer.Stop does not interrupt a callback already running on a pool thread, so a handler
        /// may still finish after this method returns. isActive is cleared first, so such a handler
        /// can see that the service is stopping.
        /// </summary>
        protected override void OnStop()
        {
            isActive = false;
            pingTimer.Stop();
            pollTimer.Stop();
            delayTimer.Stop();

            // Disables each host in place rather than removing it, so the list keeps its entries.
            // The lock only keeps out other code that locks this same list object.
            lock (hosts)
            {
                foreach (HostClass host in hosts)
                {
                    host.Enabled = false;
                }
            }
        }
        //-------------------------------------------------------------

        #region Initialization Methods

        private void WireServerEvents()
        { 
            // Creates the Server and subscribes one handler per event. Most events share the
            // delegate type delCommandObj, so this list alone decides which handler each one
            // reaches; for example, OnChangeDbPath goes to ReloadConfiguration and OnEmailTest to
            // SendErrorMail.
            server = new Server();
            server.OnNewUser += new delOnNewUser(HandleSingleCommand);
            server.OnClientToServer += new delServerTalkToServer(HandleTextCommand);
            server.OnAddHost += new delCommandObj(AddHosts);
            server.OnEditHost += new delCommandObj(EditHosts);
            server.OnMoveHost += new delCommandObj(MoveHosts);
            server.OnDelHost += new delCommandObj(DeleteHosts);
            server.OnCheckHost += new delCommandObj(CheckHosts);
            server.OnCheckGroup += new delCommandObj(CheckGroups);
            server.OnAddGroup += new delCommandObj(AddGroup);
            server.OnClearAlarmLog += new delCommandObj(ClearAlarmLog);
            server.OnClearPingLog += new delCommandObj(ClearPingLog);
            server.OnClearPingStatistics += new delCommandObj(ClearPingStatistics);
            server.OnDeleteGroup += new delCommandObj(DeleteGroup);
            server.OnEditGroup += new delCommandObj(EditGroup);
            server.OnEmailNotifChanged += new delCommandObj(ToggleEmailNotification);
            server.OnNetworkNotifChanged += new delCommandObj(ToggleNetworkNotification);
            server.OnSmsNotifChanged += new delCommandObj(ToggleSmsNotification);
            server.OnServiceSettingsChanged += new delCommandObj(ReloadServiceSettings);
            server.OnStartPingProcess += new delCommandObj(StartPinging);
            server.OnStopPingProcess += new delCommandObj(StopPinging);
            server.OnRefresh += new delCommandObj(Refresh);
            server.OnChangeLanguage += new delCommandObj(DoNothing);
            server.OnEmailTest += new delCommandObj(SendErrorMail);
            server.OnStopTrialPingProcess += new delCommandObj(StopTrialPinging);
            server.OnChangeDbPath += new delCommandObj(ReloadConfiguration);
            server.OnNetSend += new delCommandObj(SendNetMessage);
        }

        /// <summary>
        /// Reads the StartPinging keys from the first settings table, so serviceSettings must be
        /// assigned before this runs.
        /// </summary>
        private void SetupTimers()
        {
            // Setting Enabled to true starts a timer, and the Stop call below stops it again. The
            // poll timer therefore leaves this method stopped, repeating every 30,000 ms (30 s)
            // once something starts it.
            pollTimer.Enabled = true;
            pollTimer.AutoReset = true;
            pollTimer.Interval = 30 * 1000;
            // Timer events run on pool threads, so the handlers can overlap with each other and
            // with client commands. Each handler is taken off before it is added, so a reload that
            // runs this again keeps one handler per timer.
            pollTimer.Elapsed -= new System.Timers.ElapsedEventHandler(OnTimerElapsed);
            pollTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
            pollTimer.Stop();

            pingTimer.Enabled = true;
            // With AutoReset false the ping timer fires once, 1,000 ms after each Start, and not
            // again until it is started again.
            pingTimer.AutoReset = false;
            pingTimer.Interval = 1000;
            pingTimer.Elapsed -= new System.Timers.ElapsedEventHandler(OnPingTimerElapsed);
            pingTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnPingTimerElapsed);
            pingTimer.Stop();

            // The only timer started unconditionally here. It fires once, 100 ms later, on a pool
            // thread, possibly before OnStart has finished the registration check and the
            // threshold draw.
            schedulerTimer.Enabled = true;
            schedulerTimer.AutoReset = false;
            schedulerTimer.Interval = 100;
            schedulerTimer.Elapsed -= new System.Timers.ElapsedEventHandler(OnSchedulerTick);
            schedulerTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnSchedulerTick);
            schedulerTimer.Start();

            // A one-shot, 1-second timer that is started only in the branch below where
            // StartPinging is true.
            delayTimer.Enabled = true;
            delayTimer.AutoReset = false;
            delayTimer.Interval = 1000;
            delayTimer.Elapsed -= new System.Timers.ElapsedEventHandler(OnWatchdogTick);
            delayTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnWatchdogTick);
            delayTimer.Stop();
           
            DataRow dr = serviceSettings.Tables[0].Rows.Find("StartPinging");
            // Boolean.Parse accepts "True" or "False" in any letter case, with surrounding
            // whitespace, and throws FormatException for anything else, which ends the start.
            if (Boolean.Parse(dr["Value"].ToString()) == true)
            {
                dr = serviceSettings.Tables[0].Rows.Find("StartPingingDelay");
                // Int32.Parse turns "30" into 30 and throws FormatException on text that isn't a
                // whole number; the value is stored before delayTimer starts.
                startPingingDelay = Int32.Parse(dr["Value"].ToString());
                delayTimer.Start();
            }
            else
            {
                // When StartPinging is false, the Task value of each row in the fourth settings
                // table goes to Process.Start. A task that throws is reported through
                // server.SendMessage with the exception text, and the loop goes on with the next
                // row.
                foreach (DataRow drStart in serviceSettings.Tables[3].Rows)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(drStart["Task"].ToString());
                    }
                    catch (System.Exception exc)
                    {
                        server.SendMessage("Command.SmsEror", exc.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Appends one HostClass per row without clearing hosts first, so a second call adds every
        /// host again. Convert.ToInt32, ToBoolean and ToByte throw on DBNull, and ToByte also
        /// throws OverflowException above 255, so one bad row stops the load part way. String
        /// columns become an empty string from DBNull through ToString.
        /// </summary>
        private void LoadHosts()
        {
            for (int i = 0; i < hostTable.Rows.Count; i++)
            {
                HostClass host = new HostClass();
                host.ID = Convert.ToInt32(hostTable.Rows[i]["Id"]);
                host.GroupTopId = Convert.ToInt32(hostTable.Rows[i]["GroupTopId"]);
                host.Enabled = Convert.ToBoolean(hostTable.Rows[i]["Enabled"]);

                host.Name = hostTable.Rows[i]["Name"].ToString();
                host.Description = hostTable.Rows[i]["Description"].ToString();
                host.IpAddress = hostTable.Rows[i]["IpAddress"].ToString();

                host.AlarmOnExecute = hostTable.Rows[i]["AlarmOnExecute"].ToString();
                host.AlarmOnExecuteParameters = hostTable.Rows[i]["AlarmOnExecuteParameters"].ToString();
                host.AlarmOffExecute = hostTable.Rows[i]["AlarmOffExecute"].ToString();
                host.AlarmOffExecuteParameters = hostTable.Rows[i]["AlarmOffExecuteParameters"].ToString();

                host.ListTypeOfEmailRecepients = Convert.ToByte(hostTable.Rows[i]["ListTypeOfEmailRecepients"]);
                host.LocalListEmailRecepients = hostTable.Rows[i]["LocalListEmailRecepients"].ToString();
                host.ListTypeOfNetworkRecepients = Convert.ToByte(hostTable.Rows[i]["ListTypeOfNetworkRecepients"]);
                host.LocalListNetworkRecepients = hostTable.Rows[i]["LocalListNetworkRecepients"].ToString();
                host.ListTypeOfSmsRecepients = Convert.ToByte(hostTable.Rows[i]["ListTypeOfSmsRecepients"]);
                host.LocalListSmsRecepients = hostTable.Rows[i]["LocalListSmsRecepients"].ToString();

                // Each notification kind has one flag for the alarm going on and one for it going
                // off, read from matching column pairs.
                host.AlarmOnNotification.Email = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnEmailNotification"]);
                host.AlarmOffNotification.Email = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffEmailNotification"]);
                host.AlarmOnNotification.Sound = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnSoundNotification"]);
                host.AlarmOffNotification.Sound = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffSoundNotification"]);
                host.AlarmOnNotification.Tray = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnTrayNotification"]);
                host.AlarmOffNotification.Tray = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffTrayNotification"]);
                host.AlarmOnNotification.Network = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnNetworkNotification"]);
                host.AlarmOffNotification.Network = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffNetworkNotification"]);
                host.AlarmOnNotification.Sms = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnSmsNotification"]);
                host.AlarmOffNotification.Sms = Convert.ToBoolean(hostTable.Rows[i]["AlarmOffSmsNotification"]);

                host.PingSize = Convert.ToInt32(hostTable.Rows[i]["PingSize"]);
                host.PingTTL = Convert.ToInt32(hostTable.Rows[i]["PingTTL"]);
                host.PingTimeout = Convert.ToInt32(hostTable.Rows[i]["PingTimeout"]);
                host.PingInterval = Convert.ToInt32(hostTable.Rows[i]["PingInterval"]);
                host.PingAttemptsBeforeAlarmOn = Convert.ToInt32(hostTable.Rows[i]["PingAttemptsBeforeAlarmOn"]);
                host.PingAttemptsBeforeAlarmOff = Convert.ToInt32(hostTable.Rows[i]["PingAttemptsBeforeAlarmOff"]);
                host.AlarmLog = Convert.ToBoolean(hostTable.Rows[i]["AlarmLog"]);
                host.AlarmStatistics = Convert.ToBoolean(hostTable.Rows[i]["AlarmStatistics"]);
                host.PingLog = Convert.ToBoolean(hostTable.Rows[i]["PingLog"]);
                host.PingStatistics = Convert.ToBoolean(hostTable.Rows[i]["PingStatistics"]);
                host.AlarmOnNotificationsDelay = Convert.ToInt32(hostTable.Rows[i]["AlarmOnNotificationsDelay"]);
                host.PingDonotFragment = Convert.ToBoolean(hostTable.Rows[i]["PingDonotFragment"]);

                host.AlarmOnPingResponseMore = Convert.ToBoolean(hostTable.Rows[i]["AlarmOnPingResponseMore"]);
                host.AlarmOnPingResponseValue = Convert.ToInt32(hostTable.Rows[i]["AlarmOnPingResponseValue"]);

                //SCHEDULER---------------------------------------------------
                host.UseScheduler = Convert.ToBoolean(hostTable.Rows[i]["UseScheduler"]);
                // These scheduler columns are looked up with lower-case names. The DataTable
                // column indexer falls back to a case-insensitive match when no exact name exists,
                // so a column stored as "StatusSunday" is still found.
                host.StatusSunday = Convert.ToBoolean(hostTable.Rows[i]["statusSunday"]); ;
                host.StatusMonday = Convert.ToBoolean(hostTable.Rows[i]["statusMonday"]); ;
                host.StatusTuesday = Convert.ToBoolean(hostTable.Rows[i]["statusTuesday"]); ;
                host.StatusWednesday = Convert.ToBoolean(hostTable.Rows[i]["statusWednesday"]); ;
                host.StatusThursday = Convert.ToBoolean(hostTable.Rows[i]["statusThursday"]); ;
                host.StatusFriday = Convert.ToBoolean(hostTable.Rows[i]["statusFriday"]); ;
                host.StatusSaturday = Convert.ToBoolean(hostTable.Rows[i]["statusSaturday"]); ;

                host.UseRange2 = Convert.ToBoolean(hostTable.Rows[i]["useRange2"]);
                host.UseRange3 = Convert.ToBoolean(hostTable.Rows[i]["useRange3"]);
                host.UseRange4 = Convert.ToBoolean(hostTable.Rows[i]["useRange4"]);
                host.UseRange5 = Convert.ToBoolean(hostTable.Rows[i]["useRange5"]);
                host.UseRange6 = Convert.ToBoolean(hostTable.Rows[i]["useRange6"]);

                // Each range column holds a DateTime tick count at 10,000,000 ticks per second, so
                // a stored 36,000,000,000 becomes a value one hour past midnight.
                host.Range1_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range1_1"]));
                host.Range1_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range1_2"]));
                host.Range2_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range2_1"]));
                host.Range2_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range2_2"]));
                host.Range3_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range3_1"]));
                host.Range3_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range3_2"]));
                host.Range4_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range4_1"]));
                host.Range4_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range4_2"]));
                host.Range5_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range5_1"]));
                host.Range5_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range5_2"]));
                host.Range6_1 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range6_1"]));
                host.Range6_2 = new DateTime(Convert.ToInt64(hostTable.Rows[i]["range6_2"]));
                //------------------------------------------------------------

                hosts.Add(host);
            }
        }

        /// <summary>
        /// Follows the same rules as LoadHosts: rows are appended without clearing groups, and a
        /// DBNull or out-of-range numeric value throws and stops the load.
        /// </summary>
        private void LoadGroups()
        {
            for (int i = 0; i < groupTable.Rows.Count; i++)
            {
                GroupClass group = new GroupClass();
                group.ID = Convert.ToInt32(groupTable.Rows[i]["Id"]);
                group.TopId = Convert.ToInt32(groupTable.Rows[i]["TopId"]);
                group.Enabled = Convert.ToBoolean(groupTable.Rows[i]["Enabled"]);
                group.SortIndex = Convert.ToInt32(groupTable.Rows[i]["SortIndex"]);
                group.GenerateAlarmEvents = Convert.ToBoolean(groupTable.Rows[i]["GenerateAlarmEvents"]);
                group.GenerateAlarmEventValue = Convert.ToInt32(groupTable.Rows[i]["GenerateAlarmEventValue"]);

                group.Name = groupTable.Rows[i]["Name"].ToString();
                group.Description = groupTable.Rows[i]["Description"].ToString();

                group.AlarmOnExecute = groupTable.Rows[i]["AlarmOnExecute"].ToString();
                group.AlarmOnExecuteParameters = groupTable.Rows[i]["AlarmOnExecuteParameters"].ToString();
                group.AlarmOffExecute = groupTable.Rows[i]["AlarmOffExecute"].ToString();
                group.AlarmOffExecuteParameters = groupTable.Rows[i]["AlarmOffExecuteParameters"].ToString();

                group.ListTypeOfEmailRecepients = Convert.ToByte(groupTable.Rows[i]["ListTypeOfEmailRecepients"]);
                group.LocalListEmailRecepients = groupTable.Rows[i]["LocalListEmailRecepients"].ToString();
                group.ListTypeOfNetworkRecepients = Convert.ToByte(groupTable.Rows[i]["ListTypeOfNetworkRecepients"]);
                group.LocalListNetworkRecepients = groupTable.Rows[i]["LocalListNetworkRecepients"].ToString();
                group.ListTypeOfSmsRecepients = Convert.ToByte(groupTable.Rows[i]["ListTypeOfSmsRecepients"]);
                group.LocalListSmsRecepients = groupTable.Rows[i]["LocalListSmsRecepients"].ToString();

                group.AlarmOnNotification.Email = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnEmailNotification"]);
                group.AlarmOffNotification.Email = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffEmailNotification"]);
                group.AlarmOnNotification.Sound = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnSoundNotification"]);
                group.AlarmOffNotification.Sound = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffSoundNotification"]);
                group.AlarmOnNotification.Tray = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnTrayNotification"]);
                group.AlarmOffNotification.Tray = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffTrayNotification"]);
                group.AlarmOnNotification.Network = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnNetworkNotification"]);
                group.AlarmOffNotification.Network = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffNetworkNotification"]);
                group.AlarmOnNotification.Sms = Convert.ToBoolean(groupTable.Rows[i]["AlarmOnSmsNotification"]);
                group.AlarmOffNotification.Sms = Convert.ToBoolean(groupTable.Rows[i]["AlarmOffSmsNotification"]);

                groups.Add(group);
            }
        }

        /// <summary>
        /// Defines columns only, with no rows and no primary key. Id is the one column that refuses
        /// DBNull. resultTable has Type, GroupTopId and SchedulerStatus beyond the nine columns it
        /// shares with localHostStatusTable.
        /// </summary>
        private void CreateStatusTables()
        {
            DataColumn dataColumn;
            dataColumn = resultTable.Columns.Add("Id", typeof(Int32));
            dataColumn.AllowDBNull = false;
            resultTable.Columns.Add("Type", typeof(String));
            resultTable.Columns.Add("LastPingResponse", typeof(Int32));
            resultTable.Columns.Add("LastPingStatus", typeof(String));
            resultTable.Columns.Add("MinimalPingResponse", typeof(Int32));
            resultTable.Columns.Add("AveragePingResponse", typeof(Int32));
            resultTable.Columns.Add("MaximalPingResponse", typeof(Int32));
            resultTable.Columns.Add("LostPackets", typeof(Int32));
            resultTable.Columns.Add("Duration", typeof(String));
            resultTable.Columns.Add("AlarmStatus", typeof(Int32));
            resultTable.Columns.Add("GroupTopId", typeof(Int32));
            resultTable.Columns.Add("SchedulerStatus", typeof(Int32));

            dataColumn = localHostStatusTable.Columns.Add("Id", typeof(Int32));
            dataColumn.AllowDBNull = false;
            localHostStatusTable.Columns.Add("LastPingResponse", typeof(Int32));
            localHostStatusTable.Columns.Add("LastPingStatus", typeof(String));
            localHostStatusTable.Columns.Add("MinimalPingResponse", typeof(Int32));
            localHostStatusTable.Columns.Add("AveragePingResponse", typeof(Int32));
            localHostStatusTable.Columns.Add("MaximalPingResponse", typeof(Int32));
            localHostStatusTable.Columns.Add("LostPackets", typeof(Int32));
            localHostStatusTable.Columns.Add("Duration", typeof(String));
            localHostStatusTable.Columns.Add("AlarmStatus", typeof(Int32));
        }

        /// <summary>
        /// Each log row keeps its time twice: as text in DateTimeString and as a 64-bit number in
        /// DateTime.
        /// </summary>
        private void CreateLogTable()
        {
            pingLogTable.Columns.Add("LogType", typeof(String));
            pingLogTable.Columns.Add("HostID", typeof(Int32));
            pingLogTable.Columns.Add("DateTimeString", typeof(String));
            pingLogTable.Columns.Add("DateTime", typeof(Int64));
            pingLogTable.Columns.Add("PingResponse", typeof(String));
            pingLogTable.Columns.Add("PingSuccess", typeof(String));
            pingLogTable.Columns.Add("AlarmType", typeof(String));
            pingLogTable.Columns.Add("AlarmDescription", typeof(String));
        }
        #endregion
    }
}

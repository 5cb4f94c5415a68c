/*
 * Publishes ServerTalk as a .NET Remoting service over TCP and turns the calls that reach
 * ServerTalk's static delegates into events that the rest of the program subscribes to.
 * Constructing a Server wires ServerTalk.NewUser, ServerTalk.ServerTalkToServer and
 * ServerTalk.OrderToServer to private handlers. It then starts a one-second timer that calls
 * ServerTalk.RefreshMonitors, and registers the channel and the service. Incoming commands pass
 * through ServerTalk_OrderToServer, which picks one event per Command value and forwards the
 * parameter, identifier and DS_Main number unchanged. Outgoing messages, datasets, saves and
 * status flags go the other way, straight to static members of ServerTalk, so every Server
 * instance reads and writes the same state.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Data;
using System.Collections;

namespace ServerClient
{
    /// <summary>
    /// The explicit numbers are what a remoted call carries, so clients and server must agree on
    /// them; renumbering a member changes which event a client's command reaches. ErrorMailSend,
    /// HostAlarmOn/Off, GroupAlarmOn/Off and ServerException have no case in
    /// ServerTalk_OrderToServer and are ignored there.
    /// </summary>
    public enum Command : int
    {   
        AddHost                  = 2781,
        EditHost                 =  237,
        MoveHost                 =    9,
        DeleteHost               =  222,
        CheckHost                =  206,
        
        CheckGroup               = 3297,
        
        StartPingProcess         = 2765,
        StopPingProcess          = 2766,

        EmailNotification        =  225,
        NetworkNotification      =  241,
        SmsNotification          =  239,
        ServiceSettings          = 3265,

        AddGroup                 = 44497,
        EditGroup                = 3793,
        DeleteGroup              = 3553,

        ClearAlarmLog            =  202,
        ClearPingLog             =  193,
        ClearPingStatistics      =   17,

        /// <summary>
        /// Error E-Mail Notification
        /// </summary>
        ErrorMailSend            = 3820,

        EmailTest                =    5,

        Refresh                  =    6,

        ChangeLanguage           =    7,

        HostAlarmOn              =    1,
        HostAlarmOff             =    2,

        GroupAlarmOn             =    3,
        GroupAlarmOff            =    4,
        
        StopTrialPingProcess    =     8,

        ReloadDbPath            =     16,

        ServerException = 18,

        NetSend = 19
    }
    public delegate void delOnServerToClient(string Message, DataSet Data, string Identifier);

    public delegate void delOnNewUser(string UserID);

    public delegate void delUserInfo(string UserID);

    public delegate void delServerTalkToServer(string UserID, string Message);

    public delegate void delCommsInfo(CommsInfo info);
    public delegate void delCommsInfoId(CommsInfo info, string Identifier);


    /// <summary>
    /// Signature of ServerTalk.OrderToServer. Every incoming command arrives through it together
    /// with its parameter, caller identifier and DS_Main number.
    /// </summary>
    public delegate void delCommand(Command cmd, object parameter, string Identifier, int DS_Main_number);

    public delegate void delCommsData(CommsInfo info, DataSet Data);

    /// <summary>
    /// Same as delCommand without the Command, because each Server event already stands for one
    /// command.
    /// </summary>
    public delegate void delCommandObj(object param, string identifier, int DS_Main_number);


    public class Server
    {
        //Server Client vars

        //Events that uses other parts of the program
        public event delOnNewUser OnNewUser;
        public event delServerTalkToServer OnClientToServer;

        //Callables
        public event delCommandObj OnAddHost;
        public event delCommandObj OnEditHost;
        public event delCommandObj OnMoveHost;
        public event delCommandObj OnDelHost;

        public event delCommandObj OnCheckHost;

        public event delCommandObj OnCheckGroup;

        public event delCommandObj OnStartPingProcess;
        public event delCommandObj OnStopPingProcess;

        public event delCommandObj OnEmailNotifChanged;
        public event delCommandObj OnNetworkNotifChanged;
        public event delCommandObj OnSmsNotifChanged;
        public event delCommandObj OnServiceSettingsChanged;

        public event delCommandObj OnAddGroup;
        public event delCommandObj OnEditGroup;
        public event delCommandObj OnDeleteGroup;

        public event delCommandObj OnClearAlarmLog;
        public event delCommandObj OnClearPingLog;
        public event delCommandObj OnClearPingStatistics;

        public event delCommandObj OnChangeLanguage;

        public event delCommandObj OnRefresh;

        public event delCommandObj OnEmailTest;

        public event delCommandObj OnStopTrialPingProcess;

        public event delCommandObj OnChangeDbPath;

        public event delCommandObj OnNetSend;

        String channelName = "ServerChannel";
        int channelPort = 9000;
        String serviceUri = "TalkIsGood";

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. RefreshMonitors may
        /// therefore run at the same time as remoting calls into ServerTalk.
        /// </summary>
        public System.Timers.Timer removeTimer = new System.Timers.Timer(1000);

        /// <summary>
        /// Handlers are assigned before InitServerClient, so a client call arriving right after
        /// registration already finds them. These are plain assignments to static delegates, so the
        /// most recently constructed Server receives all ServerTalk callbacks.
        /// </summary>
        public Server()
        {
            ServerTalk.NewUser = new delUserInfo(Server_NewUser);

            ServerTalk.ServerTalkToServer =
                new delServerTalkToServer(ServerTalk_ServerTalkToServer);

            ServerTalk.OrderToServer = new delCommand(ServerTalk_OrderToServer);

            removeTimer.Enabled = true;
            removeTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.onRemove);

            InitServerClient();
        }

        /// <summary>
        /// Overrides the three channel settings before InitServerClient reads them. Identifier
        /// becomes the service URI here, not the per-command identifier passed to the events.
        /// </summary>
        public Server(string Name, int Port, string Identifier)
        {
            channelName = Name;
            channelPort = Port;
            serviceUri = Identifier;

            ServerTalk.NewUser = new delUserInfo(Server_NewUser);

            ServerTalk.ServerTalkToServer =
                new delServerTalkToServer(ServerTalk_ServerTalkToServer);

            ServerTalk.OrderToServer = new delCommand(ServerTalk_OrderToServer);

            removeTimer.Enabled = true;
            removeTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.onRemove);

            InitServerClient();
        }

        /// <summary>
        /// Runs on every timer tick, once per second, and only asks ServerTalk to refresh its
        /// monitors.
        /// </summary>
        private void onRemove(object sender, System.Timers.ElapsedEventArgs e)
        {
            ServerTalk.RefreshMonitors();
        }

        #region initialization
        private void InitServerClient()
        {
            //Create the channel for communicating with the server
            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            // Full lets the binary formatter deserialize the whole range of serializable types.
            // Remoted calls need this to carry DataSets and the untyped object parameter of
            // commands.
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            Hashtable A_Hash_Server = new Hashtable();
            A_Hash_Server["name"] = channelName;
            // TcpChannel reads its settings from this dictionary by the keys "name" and "port", so
            // the port is stored as text.
            A_Hash_Server["port"] = channelPort.ToString();

            // A null client sink provider leaves client-side formatting at its default, while the
            // custom provider applies to incoming calls.
            TcpChannel chan = new TcpChannel(A_Hash_Server, null, provider);
            // The second argument, false, registers the channel without requesting channel
            // security.
            ChannelServices.RegisterChannel(chan, false);

            //Register as an available service under the configured identifier
            WellKnownObjectMode mode = WellKnownObjectMode.Singleton;

            // Singleton mode means one ServerTalk object serves every client, so any state it
            // keeps is shared by all connections.
            WellKnownServiceTypeEntry
            wkste = new WellKnownServiceTypeEntry(typeof(ServerTalk), serviceUri, mode);

            RemotingConfiguration.RegisterWellKnownServiceType(wkste);
        }

        #endregion

        #region ServerTalk

        /// <summary>
        /// Relays ServerTalk's new-user notice. With no subscriber the notice is dropped.
        /// </summary>
        private void Server_NewUser(string UserID)
        {
            if (OnNewUser != null) OnNewUser(UserID);
        }

        /// <summary>
        /// Passes a client's text message and sender ID on to OnClientToServer, or drops it when
        /// nobody subscribes.
        /// </summary>
        private void ServerTalk_ServerTalkToServer(string UserID, string Message)
        {
            if (OnClientToServer != null) OnClientToServer(UserID, Message);
        }

        /// <summary>
        /// Maps each Command to its event and passes the three values through untouched. For
        /// example, AddHost (2781) with a host parameter raises OnAddHost(parameter, identifier,
        /// DS_Main_number). A command whose event has no subscriber, or which has no case, does
        /// nothing and raises no error back to the client.
        /// </summary>
        private void ServerTalk_OrderToServer(Command cmd, object parameter, string identifier, int DS_Main_number)
        {
            switch (cmd)
            {
                case Command.AddHost:

                    if (OnAddHost != null)
                        OnAddHost(parameter, identifier, DS_Main_number);
                    break;

                case Command.EditHost:

                    if (OnEditHost != null) 
                        OnEditHost(parameter, identifier, DS_Main_number);
                    break;

                case Command.MoveHost:

                    if (OnMoveHost != null)
                        OnMoveHost(parameter, identifier, DS_Main_number);
                    break;

                case Command.DeleteHost:

                    if (OnDelHost != null)
                        OnDelHost(parameter, identifier, DS_Main_number);
                    break;

                case Command.CheckHost:

                    if (OnCheckHost != null)
                        OnCheckHost(parameter, identifier, DS_Main_number);
                    break;

                case Command.CheckGroup:

                    if (OnCheckGroup != null)
                        OnCheckGroup(parameter, identifier, DS_Main_number);
                    break;

                case Command.StartPingProcess:

                    if (OnStartPingProcess != null)
                        OnStartPingProcess(parameter, identifier, DS_Main_number);
                    break;

                case Command.StopPingProcess:

                    if (OnStopPingProcess != null)
                        OnStopPingProcess(parameter, identifier, DS_Main_number);
                    break;

                case Command.EmailNotification:

                    if (OnEmailNotifChanged != null)
                        OnEmailNotifChanged(parameter, identifier, DS_Main_number);
                    break;

                case Command.NetworkNotification:

                    if (OnNetworkNotifChanged != null)
                        OnNetworkNotifChanged(parameter, identifier, DS_Main_number);
                    break;

                case Command.SmsNotification:

                    if (OnSmsNotifChanged != null)
                        OnSmsNotifChanged(parameter, identifier, DS_Main_number);
                    break;

                case Command.ServiceSettings:

                    if (OnServiceSettingsChanged != null)
                        OnServiceSettingsChanged(parameter, identifier, DS_Main_number);
                    break;

                case Command.AddGroup:

                    if (OnAddGroup != null) 
                        OnAddGroup(parameter, identifier, DS_Main_number);
                    break;

                case Command.EditGroup:

                    if (OnEditGroup != null) 
                        OnEditGroup(parameter, identifier, DS_Main_number);
                    break;

                case Command.DeleteGroup:

                    if (OnDeleteGroup != null)
                        OnDeleteGroup(parameter, identifier, DS_Main_number);
                    break;

                case Command.ClearAlarmLog:

                    if (OnClearAlarmLog != null)
                        OnClearAlarmLog(parameter, identifier, DS_Main_number);
                    break;

                case Command.ClearPingLog:

                    if (OnClearPingLog != null) 
                        OnClearPingLog(parameter, identifier, DS_Main_number);
                    break;

                case Command.ClearPingStatistics:

                    if (OnClearPingStatistics != null)
                        OnClearPingStatistics(parameter, identifier, DS_Main_number);
                    break;

                case Command.EmailTest:

                    if (OnEmailTest != null)
                        OnEmailTest(parameter, identifier, DS_Main_number);
                    break;

                case Command.Refresh:

                    if (OnRefresh != null)
                        OnRefresh(parameter, identifier, DS_Main_number);
                    break;

                case Command.ChangeLanguage:

                    if (OnChangeLanguage != null)
                        OnChangeLanguage(parameter, identifier, DS_Main_number);
                    break;

                case Command.StopTrialPingProcess:

                    if (OnStopTrialPingProcess != null)
                        OnStopTrialPingProcess(parameter, identifier, DS_Main_number);
                    break;

                // ReloadDbPath is delivered through the event named OnChangeDbPath.
                case Command.ReloadDbPath:

                    if (OnChangeDbPath != null)
                        OnChangeDbPath(parameter, identifier, DS_Main_number);
                    break;

                case Command.NetSend:

                    if (OnNetSend != null)
                        OnNetSend(parameter, identifier, DS_Main_number);
                    break;

                // Values without a case, including any number a client sends outside the enum, end
                // here silently.
                default:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Sends a text message with "*" as the user ID and the given identifier, with no DataSet.
        /// </summary>
        public void SendMessage(string Message, string identifier)
        {
            ServerTalk.RaiseHostToClient("*", Message, null, identifier);
        }

        /// <summary>
        /// The opposite shape of the same call: a DataSet for one user ID, with no message and no
        /// identifier.
        /// </summary>
        public void SendDataSet(string UserID, DataSet Data)
        {
            ServerTalk.RaiseHostToClient(UserID, null, Data, null);
        }


        /// <summary>
        /// Returns whatever ServerTalk supplies for the server side; the DataSet is not stored
        /// here.
        /// </summary>
        public DataSet Get_DS_ServiceSettings()
        {
            return ServerTalk.Get_DS_ServiceSettings_ForServer();
        }

        /// <summary>
        /// reloadDataset is handed to ServerTalk unchanged, and ServerTalk decides whether to
        /// rebuild or reuse its main DataSet.
        /// </summary>
        public DataSet Get_DS_Main(bool reloadDataset)
        {
            return ServerTalk.Get_DS_Main_ForServer(reloadDataset);
        }


        public void Save_DT_Results(DataTable _DT_Results)
        {
            ServerTalk.Save_DT_Results(_DT_Results);
        }

        /// <summary>
        /// The table is passed by ref, so if ServerTalk assigns a different table, the caller's
        /// variable points to it afterwards.
        /// </summary>
        public void SaveLogTable(ref DataTable statTable)
        {
            ServerTalk.UpdateLogTable(ref statTable);
        }

        public void SavePingStatistics(DataTable dr)
        {
            ServerTalk.UpdatePingStatistic(dr);
        }

        /// <summary>
        /// numOfDays goes to ServerTalk unchecked; zero or negative values are not filtered here.
        /// </summary>
        public void ClearOldInStat(int numOfDays)
        {
            ServerTalk.ClearOldInStat(numOfDays);
        }


        /// <summary>
        /// This and the following status properties hold no value of their own. Each get and set
        /// goes to a static ServerTalk member, so every Server instance, and anything that reads
        /// those members directly, sees the same flag.
        /// </summary>
        public bool StatusPingProcess
        {
            get { return ServerTalk.StatusPingProcess; }

            set { ServerTalk.StatusPingProcess = value; } 

        }

        public bool StatusTrnProcess
        {
            get { return ServerTalk.StatusTrnProcess; }

            set { ServerTalk.StatusTrnProcess = value; }

        }

        public bool StatusNetworkNotification
        {
            get { return ServerTalk.StatusNetworkNotification; }

            set { ServerTalk.StatusNetworkNotification = value; }

        }

        public bool StatusSmsNotification
        {
            get { return ServerTalk.StatusSmsNotification; }

            set { ServerTalk.StatusSmsNotification = value; }

        }

        public bool StatusEmailNotification
        {
            get { return ServerTalk.StatusEmailNotification; }

            set { ServerTalk.StatusEmailNotification = value; }

        }

        /// <summary>
        /// Same pass-through pattern as the status flags, stored on ServerTalk.
        /// </summary>
        public bool RefreshDS_LogContent
        {
            get { return ServerTalk.RefreshDS_LogContent; }
            set { ServerTalk.RefreshDS_LogContent = value; }
        }

        public bool StatusIsRegBasic
        {
            get { return ServerTalk.StatusIsRegBasic; }

            set { ServerTalk.StatusIsRegBasic = value; }
        }

        /// <summary>
        /// Reads the current number from ServerTalk on every call; nothing is cached in Server.
        /// </summary>
        public int GetDS_MainNumber()
        {
            return ServerTalk.Get_DS_Main_Number();
        }
    }
}

/*
 * Defines the server side of the remoting link: shared static status flags, settings and data sets
 * that server code reads and replaces under named lock objects, plus the objects that carry
 * messages back to clients. The notification flags write their new value into the service-settings
 * data set and save it to an XML file, while the ping, transaction and registration flags live
 * only in memory. Clients subscribe through a CallbackSink, whose one-way HandleToClient passes a
 * serializable CommsInfo holding either a text or a DataSet to each attached handler.
 * Save_DT_Results stamps each stored results table with a wrapping sequence number.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;
using System.Data;
using RSA_Lib;
using System.Data.SQLite;
using System.Security.Cryptography;

#endregion

namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {
        #region ALL SERVER-TO-CLIENTS THINGS
        //================================================================================================

        
        public void SendCommand(Command cmd, object param, string Identifier, int DS_main_number)
        {
            // Passes all four arguments unchanged to _CommandHandler and returns nothing of its
            // own.
            _CommandHandler(cmd, param, Identifier, DS_main_number);
        }
        /// <summary>
        /// Static, so one list is shared by every ServerTalk instance.
        /// </summary>
        private static List<LinkedTarget> linkedTargets = new List<LinkedTarget>();
        /// <summary>
        /// Pairs a user id with the delegate used to reach that client, plus a countdown that
        /// RefreshRequest refills and ReduceRequest drains.
        /// </summary>
        private class LinkedTarget
        {
            private delCommsInfoId hostToClient;
            private int requestsLeft;
            private string userId = "";
            public LinkedTarget(string UserID, delCommsInfoId HostToClient)
            {
                userId = UserID;
                hostToClient = HostToClient; 
                // A new target starts with the same allowance that RefreshRequest restores.
                requestsLeft = 10;
            }
            public string UserIDz
            {
                get
                {
                    return userId;
                }
            }
            public delCommsInfoId HostToClient
            {
                get
                {
                    return hostToClient;
                }
            }
            public void RefreshRequest()
            {
                requestsLeft = 10;
            }
            // return "true" if connection is live
            public bool ReduceRequest()
            {
                // Worked trace from a fresh or refreshed target: calls one to nine leave 9 down to
                // 1 and return true, and the tenth leaves 0 and returns false. The counter keeps
                // going negative on later calls, which still return false, until RefreshRequest
                // resets it.
                requestsLeft--;
                if (requestsLeft < 1) return false;
                else return true;
            }
        }

        #region SERVER FUNCTIONS FOR SERVICE & SERVER CONTROL
        /// <summary>
        /// Unlike the notification flags below, this setter changes only the static field and saves
        /// nothing.
        /// </summary>
        public static bool StatusPingProcess
        {
            get
            {
                return statusPingProcess;
            }
            set
            {
                statusPingProcess = value;
            }
        }
        public static bool StatusTrnProcess
        {
            get
            {
                return statusTrnProcess;
            }
            set
            {
                statusTrnProcess = value;
            }
        }
        /// <summary>
        /// The static field changes first, so the in-memory value holds even if saving fails.
        /// Rows.Find looks up the row by primary key, so table 0 needs a key column holding this
        /// name. If no row matches, nothing is written, and any exception, such as a missing
        /// primary key or a file write error, is swallowed silently.
        /// </summary>
        public static bool StatusNetworkNotification
        {
            get
            {
                return statusNetworkNotification;
            }
            set
            {
                statusNetworkNotification = value;
                try
                {
                    DataRow Drow = ServerTalk.DS_ServiceSettings.Tables[0].Rows.Find("GlobalStatusNetworkNotification");
                    if (Drow != null)
                    {
                        Drow["Value"] = statusNetworkNotification;
                        // Commits the edited row in the data set before the whole set is written
                        // out to ssetup.xml.
                        ServerTalk.DS_ServiceSettings.AcceptChanges();
                        ServerTalk.DS_ServiceSettings.WriteXml(serviceSettingsPath);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Same store-then-save pattern as StatusNetworkNotification, keyed by its own row name.
        /// </summary>
        public static bool StatusSmsNotification
        {
            get
            {
                return statusSmsNotification;
            }
            set
            {
                statusSmsNotification = value;
                try
                {
                    DataRow Drow = ServerTalk.DS_ServiceSettings.Tables[0].Rows.Find("GlobalStatusSmsNotification");
                    if (Drow != null)
                    {
                        Drow["Value"] = statusSmsNotification;
                        ServerTalk.DS_ServiceSettings.AcceptChanges();
                        ServerTalk.DS_ServiceSettings.WriteXml(serviceSettingsPath);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Same store-then-save pattern, keyed by the email row name.
        /// </summary>
        public static bool StatusEmailNotification
        {
            get
            {
                return statusEmailNotification;
            }
            set
            {
                statusEmailNotification = value;
                try
                {
                    DataRow Drow = ServerTalk.DS_ServiceSettings.Tables[0].Rows.Find("GlobalStatusEmailNotification");
                    if (Drow != null)
                    {
                        Drow["Value"] = statusEmailNotification;
                        ServerTalk.DS_ServiceSettings.AcceptChanges();
                        ServerTalk.DS_ServiceSettings.WriteXml(serviceSettingsPath);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Memory only: the value is lost when the process ends.
        /// </summary>
        public static bool StatusIsRegBasic
        {
            get
            {
                return statusIsRegBasic;
            }
            set
            {
                statusIsRegBasic = value;
            }
        }



        /// <summary>
        /// All flags start false until a setter runs; the three notification setters also save to
        /// serviceSettingsPath.
        /// </summary>
        private static bool statusPingProcess = false;
        private static bool statusTrnProcess = false;
        private static bool statusEmailNotification = false;
        private static bool statusNetworkNotification = false;
        private static bool statusSmsNotification = false;
        private static bool refreshLogContent = false;
        private static bool statusIsRegBasic = false;
        /// <summary>
        /// Both paths sit in the common application data folder, which is not tied to one user
        /// account.
        /// </summary>
        private static string serviceSettingsPath = Application.CommonAppDataPath + "\\ssetup.xml";
        private static string statSettingsPath = Application.CommonAppDataPath + "\\statsetup.xml";
        private RSAEncryption rsaEncryption = new RSAEncryption();
        private string rsaKeyXml = "<RSAKeyValue><Modulus>uQhb2TPv44sC01HGWcFjqIsEPI0RibmjF1r+m6NNMh+kiV0XmAWUZfPipuJCulJbho9jTgtXN6l4NZRnYLbED8hyf/nybj+ucP5V0JhQZqRaqF9rQt1KVvleSJfByYONs5m7TYBjcs2FuH84UyVsSieZ2klARjRl0JMWUrwepUM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        private CspParameters cspParameters = new CspParameters(1);
        private string cspKeyXml = "<RSAKeyValue><Modulus>mwArbaqWsVGmnrGRxpgtxV5XQwQZSfBktJaige5CXwMPzGQM+zQgt73R8S3a7lW3k7eUABKmPtHaoGEbgjuTbVe66sl07G3bYZBKApTNdav9fYWtEBUHnFUxfM0fxktm2oGCzP34t0czaBihQjo4gg+m74+7sjR4tkPd7DoBio8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        private RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
        private static string usersPath = Application.CommonAppDataPath + "\\users.dat";
        /// <summary>
        /// Public so that other server code can lock the same objects when it touches the settings
        /// or the users data.
        /// </summary>
        public static object locker_ServiceSettings = new object();
        public static object locker_Users = new object();
        private static object internalLocker = new object();

        public static DataSet Get_DS_ServiceSettings_ForServer()
        {
            DataSet dataSet;
            // The lock covers only fetching the reference; the caller works with the returned set
            // outside the lock.
            lock (locker_ServiceSettings)
                dataSet = _Get_ServiceSettings;
            return dataSet;
        }
        //------------------------------------------------------------------------------------------
        #endregion


        #region SERVER FUNCTIONS FOR PERIODIC DATA
        //================================================================================================
        private static string workText = "";
        public static object locker_DS_Main = new object();
        public static object locker_DT_Results = new object();
        public static object locker_DT_Stat = new object();

        public static DataSet Get_DS_Main_ForServer(bool reloadDataset)
        {
            DataSet dataSet;
            // reloadDataset is passed straight to InitializeDataSetAndDataAdapter, and that call
            // runs while locker_DS_Main is held.
            lock (locker_DS_Main)
                dataSet = InitializeDataSetAndDataAdapter(reloadDataset);
            return dataSet;
        }
        public static void Save_DT_Results(DataTable _DT_Results)
        {
            // Takes locker_DT_Results so that the table swap and the counter update happen
            // together for concurrent callers.
            lock (locker_DT_Results)
            {
                try
                {
                    ServerTalk.DT_Results = _DT_Results;
                    // Trace: the counter starts at 1, so the first save stamps 2. A save at
                    // 1000000 goes to 1000001, which is over the limit, so it resets to 1. Stamps
                    // therefore stay in the range 1 to 1000000.
                    ServerTalk.DT_Results_Number++;
                    if (ServerTalk.DT_Results_Number > 1000000)
                        ServerTalk.DT_Results_Number = 1;
                    // The sequence number goes into the table's own DisplayExpression, so the
                    // table carries its number with it. If a null table was passed, this line
                    // throws after the swap and the increment, and the catch hides it.
                    ServerTalk.DT_Results.DisplayExpression = ServerTalk.DT_Results_Number.ToString();
                }
                catch
                {
                }
            }
        }
        

        private static List<string> queuedStrings = new List<string>();
        private static List<string> handledStrings = new List<string>();
        public static DataTable DT_RegisteredMonitors = new DataTable();
        public static DataSet DS_stat_temp = new DataSet();
        /// <summary>
        /// Static commands shared by all instances, so their users must keep them from being used
        /// at the same time.
        /// </summary>
        private static SQLiteCommand sqliteCommandMain = new SQLiteCommand();
        private static SQLiteCommand sqliteCommandAux = new SQLiteCommand();
        public static DataSet DS_LogContent = new DataSet();
        /// <summary>
        /// Wraps the refreshLogContent field declared with the other status flags.
        /// </summary>
        public static bool RefreshDS_LogContent
        {
            get
            {
                return refreshLogContent;
            }
            set
            {
                refreshLogContent = value;
            }
        }
        public static DataTable DT_Results = new DataTable();
        /// <summary>
        /// Both counters start at 1; DT_Results_Number changes only in Save_DT_Results here.
        /// </summary>
        public static int DT_Results_Number = 1;
        public static int DS_Main_Number = 1;
        #endregion
        //================================================================================================
        #endregion
    }
    /// <summary>
    /// A client-side object that the server calls through remoting; the handlers attached to
    /// OnHostToClient are kept in one private delegate.
    /// </summary>
    public class CallbackSink : MarshalByRefObject //Вызывается клиентом
    {
        private delCommsInfoId hostToClientHandlers;
        public event delCommsInfoId OnHostToClient 
        {
            add 
            {
                hostToClientHandlers += value; 
            }
            remove
            {
                hostToClientHandlers -= value; 
            }
        }
        // Set Lifetime of the instance to infinite
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease times can be set only while the lease is still in its initial state; a zero
            // initial time means the lease never expires.
            if (lease.CurrentState == LeaseState.Initial)
                lease.InitialLeaseTime = TimeSpan.Zero;
            return lease;
        }
        // This is initiated to client form (on the server side)
        [System.Runtime.Remoting.Messaging.OneWay]
        public void HandleToClient(CommsInfo info, string Identifier)
        {
            // With no subscribers the message is simply dropped.
            if (hostToClientHandlers != null)
                hostToClientHandlers(info, Identifier);
        }
    }

    /// <summary>
    /// Serializable, so it is sent by value across the remoting boundary. Each constructor fills
    /// one payload and sets the other to null.
    /// </summary>
    [Serializable]
    public class CommsInfo
    {
        public CommsInfo(string Message)
        {
            this.message = Message;
            this.dataMessage = null;
        }
        public CommsInfo(DataSet DataMessage)
        {
            this.message = null;
            this.dataMessage = DataMessage;
        }
        private string message = "";
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        private DataSet dataMessage = null;
        public DataSet DataMessage
        {
            get { return dataMessage; }
            set { dataMessage = value; }
        }
    }
}

/*
 * Holds the shared static state of the server object that clients reach through remoting, and the
 * calls that do local work on a client's behalf: resolving a host name, sending one ping with a
 * given TTL for route tracing, browsing the server's drives, folders and files, and making sure a
 * Statistics folder exists. The class derives from MarshalByRefObject, so a remote client works on
 * the server-side instance and receives results back across that channel. The static fields keep
 * the DataSets, SQLite connections, adapters and command builders that the other parts of this
 * partial class fill and reuse. RefreshMonitors prunes the list of linked targets under a lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using RSA_Lib;
using System.Threading;

namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {
        private const string _RSA_CONTAINER_NAME = "RSAContainer";
        private static delUserInfo _UserInfoHandler;
        private static delServerTalkToServer _ServerTalkToServerHandler;
        private static delCommand _CommandHandler;
        public static DataSet DS_ServiceSettings;
        public static DataSet DS_Users;
        private static SQLiteConnection _ServiceSettingsConnection;
        private static SQLiteConnection _UsersConnection;
        private static SQLiteDataAdapter _ServiceSettingsAdapter;
        private static SQLiteDataAdapter _UsersAdapter;
        public static DataSet DS_Main;
        private static SQLiteCommandBuilder _ServiceSettingsCommandBuilder;
        private static SQLiteCommandBuilder _UsersCommandBuilder;
        private static SQLiteConnection _HostsConnection;
        private static SQLiteConnection _StatisticsConnection;
        private static SQLiteDataAdapter _HostsAdapter;
        private static SQLiteDataAdapter _GroupsAdapter;
        private static SQLiteCommandBuilder _HostsCommandBuilder;
        private static SQLiteCommandBuilder _GroupsCommandBuilder;
        /// <summary>
        /// The database folder is the all-users application data path that WinForms builds for this
        /// application, plus \Db.
        /// </summary>
        private static string _dbPath = Application.CommonAppDataPath + @"\Db";

        #region Ping
        /// <summary>
        /// Resolves args through DNS and returns a pair: on success, the first listed address and
        /// an empty string; on failure, an empty string and the exception message, including when
        /// the address list is empty and the index throws.
        /// </summary>
        public string[] PingGetIpAddress(string args)
        {
            string[] result = new string[2];
            try
            {
                IPHostEntry host = System.Net.Dns.GetHostEntry(args);
                result[0] = host.AddressList[0].ToString();
                result[1] = "";
            }
            catch (Exception ex)
            {
                result[0] = "";
                result[1] = ex.Message;
            }

            return result;
        }
        /// <summary>
        /// Sends one echo request and reports the hop that answered, for tracing a route. args
        /// holds the destination, timeout in milliseconds, payload size and TTL, in that order;
        /// they are parsed before the try, so a non-numeric value throws to the caller. The result
        /// holds elapsed milliseconds, the answering address, the reply status and a host name.
        /// </summary>
        public string[] PingForTrace(string[] args)
        {
            string[] result = new string[4];
            Stopwatch _stopWatch = new Stopwatch();
            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingOptions opt = new System.Net.NetworkInformation.PingOptions();
            opt.DontFragment = true;

            string dest = args[0];
            string receivedString = "";
            // Builds a payload of that many 'a' characters; a size of 32 gives 32 ASCII bytes, and
            // a size of 0 or less gives an empty payload.
            for (int count = Convert.ToInt32(args[2]), i = 1; i <= count; i++)
            {
                receivedString = receivedString + "a";
            }
            byte[] data = Encoding.ASCII.GetBytes(receivedString);
            int timeout = Convert.ToInt32(args[1]);
            opt.Ttl = Convert.ToInt32(args[3]);

            try
            {
                _stopWatch.Reset();
                _stopWatch.Start();
                System.Net.NetworkInformation.PingReply reply = ping.Send(dest, timeout, data, opt);
                _stopWatch.Stop();
                // TtlExpired counts as an answer too: with a small TTL an intermediate router
                // replies, and its address is the hop being traced.
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success || reply.Status == System.Net.NetworkInformation.IPStatus.TtlExpired)
                {
                    // Time is taken by the Stopwatch around Send, so it includes the call's own
                    // overhead as well as the round trip.
                    result[0] = _stopWatch.ElapsedMilliseconds.ToString();
                    try
                    {
                        IPAddress ipaddress = IPAddress.Parse(reply.Address.ToString());
                        // Does a reverse lookup of the replying address; the name is kept only
                        // when it is non-empty and differs from the address text, otherwise an
                        // empty string is used.
                        IPHostEntry hostEntry = Dns.GetHostByAddress(ipaddress);
                        result[1] = reply.Address.ToString();
                        if (hostEntry.HostName.Length > 0 && hostEntry.HostName != reply.Address.ToString())
                        {
                            result[3] = hostEntry.HostName;
                        }
                        else
                        {
                            result[3] = "";
                        }
                    }
                    catch
                    {
                        // When the reverse lookup throws, the address is still reported but
                        // result[3] is left null rather than empty.
                        result[1] = reply.Address.ToString();
                    }
                    result[2] = reply.Status.ToString();
                }
                else
                {
                    result[0] = "";
                    result[1] = "";
                    result[2] = reply.Status.ToString();
                    result[3] = "";
                }
            }
            catch (Exception ex)
            {
                result[0] = "";
                result[1] = "";
                // Ping.Send reports network failures through an exception whose inner exception
                // carries the cause; without one, a fixed message is used.
                if (ex.InnerException != null)
                {
                    result[2] = ex.InnerException.Message.ToString();
                }
                else
                {
                    result[2] = "Unknown problem";
                }
                result[3] = "";
            }

            return result;
        }
        #endregion
        #region Monitors
            private const Int32 _MONITOR_SEND_TIMEOUT = 1;
            /// <summary>
            /// Under internalLocker, asks each linked target to ReduceRequest and drops the first
            /// one that returns false. The loop stops after that removal because changing a list
            /// while a foreach walks it makes the next step throw, so at most one target is removed
            /// per call and any others wait for later calls.
            /// </summary>
            public static void RefreshMonitors()
            {
                lock (internalLocker)
                {
                    if (linkedTargets.Count > 0)
                    {
                        foreach (LinkedTarget _Monitor in linkedTargets)
                        {
                            if (_Monitor.ReduceRequest() == false) { linkedTargets.Remove(_Monitor); break; }
                        }
                    }
                }
            }

        #endregion
        #region ServerTalk Functions

        #region File Dialog Form
        /// <summary>
        /// Returns only the names of ready drives, such as C:\, which the later calls accept back
        /// as their argument; any exception yields null instead of a partial list.
        /// </summary>
        public List<Object> FileDialogForm_GetDrives()
        {
            List<Object> results = new List<Object>();
            DriveInfo[] drives;
            try
            {
                drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    // a drive goes by its name: DriveInfo does not serialize under Mono, the client rebuilds it
                    if (drive.IsReady == true) results.Add(drive.Name);
                }
                return results;
            }
            catch
            {
                return null;
            }
        }
        public string FileDialogForm_GetDriveName(Object currentObject)
        {
            // Reading VolumeLabel of a drive that is not ready throws, and nothing here catches
            // it, so the error goes back to the caller. A drive labelled Data named D:\ gives Data
            // (D:\).
            DriveInfo drive = new DriveInfo((string)currentObject);
            string result = drive.VolumeLabel + " (" + drive.Name + ")";
            return result;
        }
        public List<Object> FileDialogForm_GetDirectories(Object currentObject)
        {
            DirectoryInfo currentDirectory;

            List<Object> results = new List<Object>();
            try
            {
                // Accepts either a drive name string from FileDialogForm_GetDrives, mapped to that
                // drive's root, or a DirectoryInfo returned by an earlier call; any other type
                // fails the cast and, like access errors, makes the method return null.
                if (currentObject is string)
                {
                    DriveInfo drive = new DriveInfo((string)currentObject);
                    currentDirectory = drive.RootDirectory;
                }
                else
                {
                    currentDirectory = (DirectoryInfo)currentObject;
                }

                foreach (DirectoryInfo Dir in currentDirectory.GetDirectories())
                {
                    // The DirectoryInfo objects themselves are returned, so each can be passed
                    // back in to list its own subfolders.
                    results.Add(Dir);
                }

                return results;
            }
            catch
            {
                return null;
            }
        }
        public List<Object> FileDialogForm_GetFiles(Object currentObject)
        {
            DirectoryInfo currentDirectory;

            List<Object> results = new List<Object>();
            try
            {
                // Follows the same argument rules as FileDialogForm_GetDirectories; returns
                // FileInfo objects for the folder's direct files only, or null on any failure.
                if (currentObject is string)
                {
                    DriveInfo drive = new DriveInfo((string)currentObject);
                    currentDirectory = drive.RootDirectory;
                }
                else
                {
                    currentDirectory = (DirectoryInfo)currentObject;
                }

                foreach (FileInfo File in currentDirectory.GetFiles())
                {
                    results.Add(File);
                }

                return results;
            }
            catch
            {
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Makes sure _DbPath\Statistics exists; C:\Data\Db gives C:\Data\Db\Statistics. Creation
        /// is tried up to ten times with a one-second pause after each failure, so a folder that
        /// can never be created costs about ten seconds. All errors are swallowed; the answer is
        /// whether the folder exists afterwards.
        /// </summary>
        public bool CheckStatisticsDirectory(string _DbPath)
        {
            DirectoryInfo TimeLogging = new DirectoryInfo(_DbPath + @"\Statistics");
            try
            {
                if (!TimeLogging.Exists)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        try
                        {
                            TimeLogging.Create();
                            break;
                        }
                        catch
                        {
                        }
                        Thread.Sleep(1000);
                    }
                }
            }
            catch
            {
            }
            // DirectoryInfo caches Exists from when it was first read, so it must be refreshed to
            // see a folder created above.
            TimeLogging.Refresh();
            return TimeLogging.Exists;
        }
        #endregion
    }
}

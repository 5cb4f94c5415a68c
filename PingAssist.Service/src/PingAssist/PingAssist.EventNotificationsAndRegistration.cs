/*
 * Builds text alarm messages from rows of alarmLogTable and delivers them to named computers by
 * running NET.EXE SEND once per recipient. Labels in each message come from row 0 of the
 * reportData table named by the "Language" entry in serviceSettings, so both data sets must be
 * loaded before sending. Any exception ends the whole pass and is forwarded to the server as a
 * "Command.ServerException" message. An MD5 hex helper and a registration-level check sit
 * alongside.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Timers;
using System.Text;
using ServerClient;

namespace PingAssist
{
    public partial class PingAssist : ServiceBase
    {
        /// <summary>
        /// Only rows whose SendNetwork column is true produce a message. A missing "Language" key
        /// or language table throws here, and the catch below reports it instead of sending
        /// anything.
        /// </summary>
        private void SendEventNotifications()
        {
            try
            {
                DataRow settingsRow = serviceSettings.Tables[0].Rows.Find("Language");
                string sLanguage = settingsRow["Value"].ToString();
                if (alarmLogTable.Rows.Count > 0)
                {
                    foreach (DataRow listRow in alarmLogTable.Rows)
                    {
                        bool bSendNetWork = false;
                        string strSendNetworkText = "";
                        if (Convert.ToBoolean(listRow["SendNetwork"]))
                        {
                            bSendNetWork = true;
                            // Each message starts with the localized date-time label, then the
                            // Date and Time columns separated by a space, then a newline.
                            strSendNetworkText = strSendNetworkText +
                                reportData.Tables[sLanguage].Rows[0]["DateTime"].ToString() +
                                listRow["Date"].ToString() +
                                " " +
                                listRow["Time"].ToString() +
                                " \n";
                            // An empty GroupName marks a single-host alarm, shown as "HostName
                            // (IP)", or just the IP when no host name is stored. Otherwise the
                            // group label and name replace the host part.
                            if (listRow["GroupName"].ToString() == "")
                            {
                                strSendNetworkText = strSendNetworkText + reportData.Tables[sLanguage].Rows[0]["Host"].ToString();
                                if (listRow["HostName"].ToString() == "")
                                {
                                    strSendNetworkText = strSendNetworkText + listRow["IP"].ToString() + " - ";
                                }
                                else
                                {
                                    strSendNetworkText = strSendNetworkText + listRow["HostName"].ToString() + " (" + listRow["IP"].ToString() + ") - ";
                                }
                            }
                            else
                            {
                                strSendNetworkText = strSendNetworkText + reportData.Tables[sLanguage].Rows[0]["Group"].ToString();
                                strSendNetworkText = strSendNetworkText + listRow["GroupName"].ToString() + " - ";
                            }
                            // The Event text ends the header line. A description, when present,
                            // gets its localized label. Either way the message ends with three
                            // newlines.
                            strSendNetworkText = strSendNetworkText + listRow["Event"].ToString() + "\n";
                            if (listRow["Description"].ToString() == "")
                            {
                                strSendNetworkText = strSendNetworkText + "\n\n\n";
                            }
                            else
                            {
                                strSendNetworkText = strSendNetworkText + reportData.Tables[sLanguage].Rows[0]["Description"].ToString() + listRow["Description"].ToString() + "\n\n\n";
                            }
                            if (bSendNetWork)
                            {
                                char[] lSeparators = { Convert.ToChar(",") };
                                // LocalNetworkList holds comma-separated recipient names. Empty
                                // entries, as from "a,,b" or a trailing comma, are skipped by the
                                // check below.
                                string[] CurentLocalNetworkList = listRow["LocalNetworkList"].ToString().Split(lSeparators);
                                // The body is wrapped in double quotes on the NET.EXE command
                                // line, so its own double quotes become single quotes. Recipient
                                // names have their quotes removed instead.
                                string safeNetworkText = strSendNetworkText.Replace("\"", "'");
                                foreach (string CurentLocalNetwork in CurentLocalNetworkList)
                                {
                                    if (CurentLocalNetwork != null && CurentLocalNetwork != "")
                                    {
                                        string curentNetworkComputer = CurentLocalNetwork.Replace("\"", "");
                                        Process ProcessLocalNetwork = new Process();
                                        ProcessLocalNetwork.StartInfo.FileName = "NET.EXE";
                                        ProcessLocalNetwork.StartInfo.Arguments = "SEND " + curentNetworkComputer + " \"" + safeNetworkText + "\"";
                                        ProcessLocalNetwork.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                                        ProcessLocalNetwork.Start();
                                        // Waits at most one second per recipient, so five names
                                        // can hold up the loop for about five seconds. Close
                                        // releases the process handle without ending the process.
                                        ProcessLocalNetwork.WaitForExit(1000);
                                        ProcessLocalNetwork.Close();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure partway through abandons the remaining recipients and rows. Messages
                // already sent stay sent.
                server.SendMessage("Command.ServerException", e.ToString());
            }
        }

        /// <summary>
        /// Returns the MD5 digest of str as 32 lowercase hex characters, two per byte via "x2". The
        /// bytes come from Encoding.Default, so non-ASCII text hashes according to the platform's
        /// default encoding.
        /// </summary>
        private string ComputeMd5(string str)
        {
            System.Security.Cryptography.MD5 x = System.Security.Cryptography.MD5.Create();
            byte[] bs = System.Text.Encoding.Default.GetBytes(str);
            bs = x.ComputeHash(bs);
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (byte b in bs)
            {
                s.Append(b.ToString("x2"));
            }
            return s.ToString();
        }

        /// <summary>
        /// The registration level of a hashed code; above zero means registered. The rule that
        /// tells valid codes is not in this tree, so every code counts as not registered.
        /// </summary>
        private int GetAccessLevel(string codeHash)
        {
            return 0;
        }
    }
}

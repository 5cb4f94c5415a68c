/*
 * Builds and sends the ping service's periodic status report and its alarm notices over three
 * channels: an HTML email, a network message sent by running NET.EXE SEND for each address, and
 * SMS posted as a form to an HTTP gateway. SendStatusReport reads this hour's flags from the
 * settings table and counts hosts under the hosts lock. It then builds one plain-text summary that
 * it passes to SendNetworkMessages and SendSmsMessages, and renders per-group HTML tables under
 * the hosts and groups locks for the email. Both send methods send a ready message as it is; given
 * an empty string, they instead compose text from the rows of alarmEvents. SendLocalSms composes
 * from alarmLogTable and sends to the numbers listed in each row. Labels throughout come from the
 * reportData table named by the Language setting.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Data;
using System.Diagnostics;
using System.ServiceProcess;
using System.ComponentModel;
using Verifide.ServiceUtils;
using PingFunctional;

using ServerClient;

namespace PingAssist
{
    public partial class PingAssist : ServiceBase
    {
        #region EmailReport
        //Email Report
        private void SendStatusReport()
        {
            // Three settings rows are looked up by key for the current hour, one per channel, and
            // any one being true starts the report. Find returns null for a missing key, so
            // reading Value from a missing hourly row throws here before anything is sent.
            DataRow rowPeriod, rowNetwork, rowSms;
            // The key ends in the local hour as two digits, so at 09:40 it is
            // EmailStatusNotification_09 and at 14:05 EmailStatusNotification_14; this lets each
            // channel be switched on or off separately for each hour.
            string tmpPeriod = "EmailStatusNotification_" + DateTime.Now.Hour.ToString("D2");
            rowPeriod = this.serviceSettings.Tables[0].Rows.Find(tmpPeriod);

            string tmpNetwork = "NetworkStatusNotification_" + DateTime.Now.Hour.ToString("D2");
            rowNetwork = this.serviceSettings.Tables[0].Rows.Find(tmpNetwork);

            string tmpSms = "SmsStatusNotification_" + DateTime.Now.Hour.ToString("D2");
            rowSms = this.serviceSettings.Tables[0].Rows.Find(tmpSms);

            // Boolean.Parse accepts only true or false text, in any case and with surrounding
            // whitespace. Any other stored value throws a FormatException out of this method,
            // because no try block covers this test.
            if ((Boolean.Parse(rowPeriod["Value"].ToString())) || (Boolean.Parse(rowNetwork["Value"].ToString())) || (Boolean.Parse(rowSms["Value"].ToString())))
            {
                // The counters are filled under the hosts lock so the total and the alarm count
                // come from one pass over a stable list. NumHosts counts every host, enabled or
                // not, and sumAlarming counts each host with AlarmFlag set, whatever its Enabled
                // value.
                int NumHosts = 0;
                int sumAlarming = 0;
                int Enabled = 0;
                lock (hosts)
                {
                    foreach (HostClass host in hosts)
                    {
                        if (host.AlarmFlag)
                        {
                            sumAlarming++;
                        }
                        if (host.Enabled)
                        {
                            Enabled++;
                        }
                    }
                    NumHosts = hosts.Count;
                }

                // The summary box is a fixed-width HTML table; the rows added below each hold a
                // localized label followed by its value.
                string tabelStatus = "<table width=\"531\" border=\"0\" bordercolor=\"#FFFFFF\">\n";

                #region languege
                DataRow configrow;
                // The Language setting names a table in reportData, and row 0 of that table holds
                // every label text. A missing language table or label column throws here, outside
                // any try block.
                configrow = serviceSettings.Tables[0].Rows.Find("Language");
                string currenLang = configrow["Value"].ToString();

                // Each label is joined straight onto its value, so any separator has to be part of
                // the label text: with a TotalHosts label of 'Total hosts: ' and 12 hosts, the
                // cell reads 'Total hosts: 12'.
                tabelStatus = tabelStatus + "<tr><td width=\"525\" bgcolor=\"#CCCC99\"><strong>" +
                reportData.Tables[currenLang].Rows[0]["DateTime"].ToString() + DateTime.Now.ToString() + "</strong></td></tr>\n" +
                   "<tr><td width=\"525\" bgcolor=\"#CCCC99\"><strong>" +
                reportData.Tables[currenLang].Rows[0]["TotalHosts"].ToString() + NumHosts.ToString() + "</strong></td></tr>\n" +
                   "<tr><td width=\"525\" bgcolor=\"#CCCC99\"><strong>" +
                reportData.Tables[currenLang].Rows[0]["Alarmed"].ToString() + sumAlarming.ToString() + "</strong></td></tr>\n";

                tabelStatus = tabelStatus + "</table><p>&nbsp;</p>";
                #endregion
                // The same figures, as plain lines headed by the CurrentState label, make up the
                // text passed to the network and SMS senders. It is built whenever any channel is
                // on, even when only email will be used.
                string smsStatistic = reportData.Tables[currenLang].Rows[0]["CurrentState"].ToString() + "\n" +
                                  reportData.Tables[currenLang].Rows[0]["DateTime"].ToString() + DateTime.Now.ToString() + "\n" +
                                  reportData.Tables[currenLang].Rows[0]["TotalHosts"].ToString() + NumHosts.ToString() + "\n" +
                                  reportData.Tables[currenLang].Rows[0]["Alarmed"].ToString() + sumAlarming.ToString();

                #region NetworkReport
                // The hourly flag only opens the gate; the overall NetworkStatusNotification
                // setting must also be true, so clearing that one row silences network reports at
                // every hour. rowNetwork is reused for this second lookup.
                if (Boolean.Parse(rowNetwork["Value"].ToString()))
                {
                    rowNetwork = serviceSettings.Tables[0].Rows.Find("NetworkStatusNotification");
                    if (Boolean.Parse(rowNetwork["Value"].ToString()))
                    {
                        // Because the message is not empty, SendNetworkMessages sends this text as
                        // it is instead of composing one from alarmEvents.
                        SendNetworkMessages(smsStatistic);
                    }
                }
                #endregion
                #region SmsReport
                // SMS uses the same two-step gate: the hourly flag first, then the overall
                // SmsStatusNotification flag.
                if (Boolean.Parse(rowSms["Value"].ToString()))
                {
                    rowSms = serviceSettings.Tables[0].Rows.Find("SmsStatusNotification");
                    if (Boolean.Parse(rowSms["Value"].ToString()))
                    {
                        // Network and SMS go out before the email is built, so a failure while
                        // rendering the email cannot stop them; each of those senders catches and
                        // reports its own exceptions.
                        SendSmsMessages(smsStatistic);
                    }
                }
                #endregion
                #region EmailReport
                // The email branch runs last inside a try whose catch is empty. Any exception
                // while rendering or sending leaves no trace here, and the method returns
                // normally.
                if (Boolean.Parse(rowPeriod["Value"].ToString()))
                {
                    try
                    {
                        String htmlSpecial = "";
                        // The page head declares UTF-8 and a title carrying the current local
                        // time, and is followed by the two text classes used in host cells.
                        htmlSpecial = "<head> " +
                                      "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /> " +
                                      "<title>Ping Assist Report (" + DateTime.Now.ToString() +
                                      ")</title> " +
                                      "</head> " +
                                      "<body>\n";
                        // Class style3 (#FF0000) marks the cells of alarmed hosts and style8
                        // (#009900) marks those of the other hosts in the rows below.
                        htmlSpecial = htmlSpecial + "<style type=\"text/css\"><!--\n";
                        htmlSpecial = htmlSpecial + ".style3 {color: #FF0000}\n";
                        htmlSpecial = htmlSpecial + ".style8 {color: #009900}\n";
                        htmlSpecial = htmlSpecial + "</style>\n";

                        // The summary table built earlier is placed first, above the per-group
                        // tables.
                        htmlSpecial = htmlSpecial + "<p>" + tabelStatus + "</p>\n";
                        htmlSpecial = htmlSpecial + "<p>&nbsp;</p>\n";


                        // Hosts and groups are both held for the whole rendering, so neither list
                        // can change between a group's header and its rows. The nesting is hosts
                        // then groups; code that takes both locks in the opposite order could
                        // deadlock with this block.
                        lock (hosts)
                        {
                            lock (groups)
                            {
                                foreach (GroupClass group in groups)
                                {
                                    // Only enabled groups get a table. A host whose GroupTopId
                                    // matches no enabled group does not appear in the email,
                                    // though it still counts in the summary.
                                    if (group.Enabled)
                                    {
                                        htmlSpecial = htmlSpecial + "<table width=\"100%\" border=\"1\">\n";
                                        htmlSpecial = htmlSpecial + "<tr bgcolor=\"#0099FF\">\n";
                                        // The banner cell spans the seven columns that follow:
                                        // name, ping response, minimum, average and maximum
                                        // response, lost packets and duration, each captioned from
                                        // the language table.
                                        htmlSpecial = htmlSpecial + "<td colspan=\"7\"><div align=\"center\"><strong>" + group.Name.ToString() + "</strong></div></td></tr>\n";

                                        htmlSpecial = htmlSpecial + "<td width=\"22%\"><div align=\"left\">" + reportData.Tables[currenLang].Rows[0]["Name"].ToString() + "</div></td>\n";
                                        htmlSpecial = htmlSpecial + "<td width=\"13%\"><div align=\"center\">" + reportData.Tables[currenLang].Rows[0]["PingResponse"].ToString() + "</div></td>\n";
                                        htmlSpecial = htmlSpecial + "<td width=\"16%\"><div align=\"center\">" + reportData.Tables[currenLang].Rows[0]["MinResponseTime"].ToString() + "</div></td>\n";
                                        htmlSpecial = htmlSpecial + "<td width=\"15%\"><div align=\"center\">" + reportData.Tables[currenLang].Rows[0]["AvgResponseTime"].ToString() + " </div></td>\n";
                                        htmlSpecial = htmlSpecial + "<td width=\"15%\"><div align=\"center\">" + reportData.Tables[currenLang].Rows[0]["MaxResponseTime"].ToString() + "</div></td>\n";
                                        htmlSpecial = htmlSpecial + "<td width=\"10%\"><div align=\"center\">" + reportData.Tables[currenLang].Rows[0]["LostPackets"].ToString() + "</div></td>\n";
                                        htmlSpecial = htmlSpecial + "<td width=\"9%\"><div align=\"center\">" + reportData.Tables[currenLang].Rows[0]["Duration"].ToString() +
                                           "</td>\n";
                                        htmlSpecial = htmlSpecial + "</tr>\n";


                                        // The full host list is scanned again for every group, so
                                        // rendering takes groups times hosts iterations. A host is
                                        // listed only when it is enabled and its GroupTopId equals
                                        // the group's ID.
                                        foreach (HostClass host in hosts)
                                        {
                                            if (host.GroupTopId == group.ID && host.Enabled)
                                            {
                                                htmlSpecial = htmlSpecial + "<tr>\n";
                                                // Alarmed and normal hosts fill the same seven
                                                // columns. They differ in color class and in the
                                                // second cell: alarmed rows show LastPingStatus, and
                                                // normal rows show LastPingResponse.
                                                if (host.AlarmFlag)
                                                {
                                                    // An empty Name falls back to the IP address, so
                                                    // every listed row has a label.
                                                    if (host.Name != "")
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><span class=\"style3\">" + host.Name + "</td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><span class=\"style3\">" + host.IpAddress + "</td>\n";
                                                    }
                                                    // The status cell has no -1 check, so it shows
                                                    // whatever LastPingStatus holds.
                                                    htmlSpecial = htmlSpecial + "<td><div align=\"center\"><span class=\"style3\">" + host.ForResultTable.LastPingStatus + "</div></td>\n";
                                                    // A value of -1 in ForStatistics replaces the cell
                                                    // with dashes. Otherwise the number shown is read
                                                    // from ForResultTable, so the test and the displayed
                                                    // figure come from two different objects.
                                                    if (host.ForStatistics.MinPingResponse == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.MinPingResponse + "</div></td>\n";
                                                    }

                                                    if (host.ForStatistics.AveragePingResponse == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.AveragePingResponse + "</div></td>\n";
                                                    }

                                                    if (host.ForStatistics.MaxPingResponse == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.MaxPingResponse + "</div></td>\n";
                                                    }
                                                    // Lost packets follow the same rule: dashes when
                                                    // ForStatistics holds -1, otherwise the
                                                    // ForResultTable figure.
                                                    if (host.ForStatistics.LostPackets == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.LostPackets + "</div></td>\n";
                                                    }
                                                    // Duration is always printed, with no -1 check, in
                                                    // the alarm color class.
                                                    htmlSpecial = htmlSpecial + "<td><div align=\"center\"><span class=\"style3\">" + host.ForResultTable.Duration + "</div></td>\n";
                                                }
                                                else
                                                {
                                                    if (host.Name != "")
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><span class=\"style8\">" + host.Name + "</td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><span class=\"style8\">" + host.IpAddress + "</td>\n";
                                                    }
                                                    // Unlike the alarm branch, this branch tests the
                                                    // last response for -1 on ForResultTable itself, and
                                                    // shows the value in the normal color when one is
                                                    // present.
                                                    if (host.ForResultTable.LastPingResponse == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\"><span class=\"style8\">" + host.ForResultTable.LastPingResponse + "</div></td>\n";
                                                    }
                                                    // Minimum, average, maximum and lost packets repeat
                                                    // the alarm branch's rule: dashes when ForStatistics
                                                    // holds -1, otherwise the ForResultTable figure,
                                                    // with no color class.
                                                    if (host.ForStatistics.MinPingResponse == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.MinPingResponse + "</div></td>\n";
                                                    }
                                                    if (host.ForStatistics.AveragePingResponse == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.AveragePingResponse + "</div></td>\n";
                                                    }

                                                    if (host.ForStatistics.MaxPingResponse == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.MaxPingResponse + "</div></td>\n";
                                                    }

                                                    if (host.ForStatistics.LostPackets == -1)
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">------</div></td>\n";
                                                    }
                                                    else
                                                    {
                                                        htmlSpecial = htmlSpecial + "<td><div align=\"center\">" + host.ForResultTable.LostPackets + "</div></td>\n";
                                                    }
                                                    // Duration again prints without a check, here in the
                                                    // normal color class.
                                                    htmlSpecial = htmlSpecial + "<td><div align=\"center\"><span class=\"style8\">" + host.ForResultTable.Duration + "</div></td>\n";
                                                }

                                                // Each listed host closes its own row; disabled
                                                // hosts and hosts of other groups add nothing.
                                                htmlSpecial = htmlSpecial + "</tr>\n";
                                            }
                                        }

                                        htmlSpecial = htmlSpecial + "</table><p>&nbsp;</p>\n";
                                    }
                                }
                                // The closing body and html tags are written once, after all
                                // groups, while both locks are still held.
                                htmlSpecial = htmlSpecial + "<p>&nbsp;</p><p>&nbsp;</p></body></html>\n";
                            }
                        }

                        // The overall EmailStatusNotification flag is checked only after the whole
                        // HTML has been built, so when it is false the rendered page is dropped
                        // unsent.
                        rowPeriod = serviceSettings.Tables[0].Rows.Find("EmailStatusNotification");
                        if (Boolean.Parse(rowPeriod["Value"].ToString()))
                        {
                            // The subject comes from the EmailSubjectStatusNotification setting,
                            // and body and subject are handed to SendStatusNotification together.
                            rowPeriod = serviceSettings.Tables[0].Rows.Find("EmailSubjectStatusNotification");
                            SendStatusNotification(htmlSpecial, rowPeriod["Value"].ToString());
                        }
                    }
                    catch
                    {
                    }
                }
                #endregion
            }
        }
        #endregion
        /// <summary>
        /// Sends a NetworkReport
        /// </summary>
        /// <param name="eventMsg">event</param>
        private void SendNetworkMessages(string eventMsg)
        {
            // Both modes share one try. A non-empty eventMsg is sent word for word to every
            // address, while an empty one composes a message from alarmEvents. Any exception from
            // either is reported through server.SendMessage under Command.ServerException and ends
            // the method.
            try
            {
                //Local Network 
                string comMsg = "";

                // An empty string is the signal to compose from alarmEvents; SendStatusReport
                // always passes its non-empty status text, so it always takes this branch.
                if (eventMsg != "")
                {
                    comMsg = eventMsg;
                    // Each row of settings table 2 that holds an Address gets its own NET.EXE SEND
                    // process, started one after another.
                    foreach (DataRow r in serviceSettings.Tables[2].Rows)
                    {
                        // A DBNull value gives an empty string from ToString, so the empty test
                        // also skips rows that have no address.
                        if ((r["Address"].ToString() != null) && (r["Address"].ToString() != ""))
                        {
                            string com = r["Address"].ToString();
                            Process process = new Process();
                            process.StartInfo.FileName = "NET.EXE";
                            // Quotes and spaces are stripped from the address, and double quotes
                            // in the message become single ones, so neither can break the quoted
                            // argument. For address 'PC 01' and text 'say "hi"' the arguments
                            // become SEND PC01 "say 'hi'".
                            process.StartInfo.Arguments = "SEND " + com.Replace("\"", "").Replace(" ", "") + " \"" + comMsg.Replace("\"", "'") + "\"";
                            process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                            process.Start();
                            // WaitForExit(1000) waits at most one second, and Close only releases
                            // the handle. A slow send therefore keeps running in the background
                            // while the loop moves on to the next address.
                            process.WaitForExit(1000);
                            process.Close();
                        }
                    }
                }
                else
                {
                    // In composing mode the labels come from the reportData table named by the
                    // Language setting, as in the report.
                    DataRow configrow;
                    configrow = serviceSettings.Tables[0].Rows.Find("Language");
                    string currenLang = configrow["Value"].ToString();

                    if (alarmEvents.Rows.Count > 0)
                    {
                        // send records whether at least one alarm row has SendNetwork set; without
                        // such a row nothing is sent, even when alarm rows exist.
                        bool send = false;
                        foreach (DataRow dr in alarmEvents.Rows)
                        {
                            // Convert.ToBoolean throws for DBNull, so every alarm row needs a
                            // SendNetwork value. The exception would reach the outer catch and end
                            // the whole send.
                            if (Convert.ToBoolean(dr["SendNetwork"]) == true)
                            {
                                send = true;
                                // All flagged alarms go into one message, each as a block: a date
                                // and time line, then the host or group, then the event, then the
                                // optional description, closed by three newlines as a separator.
                                comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["DateTime"].ToString() + dr["Date"].ToString() + " " + dr["Time"].ToString() + " " + "\n";
                                // An empty GroupName marks a host alarm, shown after the Host
                                // label as 'HostName (IP) - ' or as just the IP when the name is
                                // empty; otherwise the Group label and the group name are shown
                                // instead.
                                if (dr["GroupName"].ToString() == "")
                                {
                                    comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Host"].ToString();
                                    if (dr["HostName"].ToString() == "")
                                    {
                                        comMsg = comMsg + dr["IP"].ToString() + " - ";
                                    }
                                    else
                                    {
                                        comMsg = comMsg + dr["HostName"].ToString() + " (" + dr["IP"].ToString() + ") - ";
                                    }
                                }
                                else
                                {
                                    comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Group"].ToString();
                                    comMsg = comMsg + (dr["GroupName"]).ToString() + " - ";
                                }
                                comMsg = comMsg + dr["Event"] + "\n";

                                if (dr["Description"].ToString() == "")
                                {
                                    comMsg = comMsg + "\n\n\n";
                                }
                                else
                                {
                                    comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Description"].ToString() + dr["Description"] + "\n\n\n";
                                }
                            }
                        }
                        // The whole composed message goes once to each address in settings table
                        // 2, with the same quoting and one-second wait as the other mode.
                        if (send && serviceSettings.Tables[2].Rows.Count != 0)
                        {
                            foreach (DataRow r in serviceSettings.Tables[2].Rows)
                            {
                                if ((r["Address"].ToString() != null) && (r["Address"].ToString() != ""))
                                {
                                    string com = r["Address"].ToString();
                                    Process process = new Process();
                                    process.StartInfo.FileName = "NET.EXE";
                                    process.StartInfo.Arguments = "SEND " + com.Replace("\"", "").Replace(" ", "") + " \"" + comMsg.Replace("\"", "'") + "\"";
                                    process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                                    process.Start();
                                    process.WaitForExit(1000);
                                    process.Close();
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception te)
            {
                // Failures are sent over the server link as full exception text and are not
                // rethrown, so the caller carries on.
                server.SendMessage("Command.ServerException", te.ToString());
            }
        }

        /// <summary>
        /// Sends a sms
        /// </summary>
        /// <param name="eventMsg">event</param>
        private void SendSmsMessages(string eventMsg)
        {
            // The outer try catches failed settings lookups and composition errors and reports
            // them as Command.SmsEror; each gateway call also has its own inner try.
            try
            {
                // Without an API key no SMS goes out at all: a DBNull or empty value reads as an
                // empty string and the method returns before any message is built.
                DataRow configrow = serviceSettings.Tables[0].Rows.Find("SmsApiKey");
                if (configrow["Value"] == null || configrow["Value"].ToString() == "")
                {
                    return;
                }
                string apiKey = configrow["Value"].ToString();

                configrow = serviceSettings.Tables[0].Rows.Find("SmsSender");
                // The sender name defaults to Ping Assist and is replaced only by a non-empty
                // SmsSender value.
                string sender = "Ping Assist";
                if (configrow["Value"] != null && configrow["Value"].ToString().Length > 0)
                {
                    sender = configrow["Value"].ToString();
                }

                // Global SMS 
                string comMsg = "";

                // As in the network sender, an empty eventMsg selects composing from alarmEvents;
                // otherwise the given text goes to every number.
                if (eventMsg != "")
                {
                    comMsg = eventMsg;
                    // Each Address row of settings table 4 is one phone number. Numbers are tried
                    // in row order until an error ends the loop.
                    foreach (DataRow r in serviceSettings.Tables[4].Rows)
                    {
                        if ((r["Address"].ToString() != null) && (r["Address"].ToString() != ""))
                        {
                            string mobNumber = r["Address"].ToString();

                            try
                            {
                                // Every form value is escaped with Uri.EscapeDataString. Key,
                                // phone and sender are trimmed but the text is not, so a phone of
                                // ' +100 ' is sent as phone=%2B100, and newlines in the text
                                // become %0A.
                                string parameters = "format=json&api_key=" + Uri.EscapeDataString(apiKey.Trim()) + "&phone=" + Uri.EscapeDataString(mobNumber.Trim()) + "&sender=" + Uri.EscapeDataString(sender.Trim()) + "&text=" + Uri.EscapeDataString(comMsg);

                                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                                // The escaped body is pure ASCII, so its UTF-8 byte count equals
                                // its length, and ContentLength matches what is written.
                                byte[] byteData = encoding.GetBytes(parameters);
                                // The gateway base is read from SmsGatewayUrl for every message
                                // and sendSms is appended with no separator, so the stored base
                                // must end with a slash for the result to form the intended path.
                                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serviceSettings.Tables[0].Rows.Find("SmsGatewayUrl")["Value"] + "sendSms");
                                request.Method = "POST";
                                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                                request.ContentLength = byteData.Length;
                                // GetRequestStream opens the connection; the body has to be fully
                                // written and the stream closed before GetResponse is called.
                                System.IO.Stream wrStream = request.GetRequestStream();
                                wrStream.Write(byteData, 0, byteData.Length);
                                wrStream.Close();
                                wrStream.Dispose();

                                // GetResponse throws a WebException for HTTP error statuses. That
                                // lands in the inner catch, which reports it and stops the
                                // remaining numbers.
                                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                                StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                                String responseString = sr.ReadToEnd().ToString();
                                // Closing the reply hands its connection back; unclosed replies use up the gateway's connections.
                                response.Close();
                                // Errors are recognized by substring search in the raw reply: a
                                // reply containing 'error' is then classified by the more specific
                                // codes, checked in order.
                                if (responseString.Contains("error"))
                                {
                                    // A bad API key, a bad sender, not_enough_money and any
                                    // unrecognized error end the loop over numbers. dest_invalid
                                    // reports the rejected number and moves on to the next one.
                                    if (responseString.Contains("invalid_api_key"))
                                    {
                                        server.SendMessage("Command.SmsEror", "sms_invalid_api_key");
                                        break;
                                    }
                                    if (responseString.Contains("src_invalid"))
                                    {
                                        server.SendMessage("Command.SmsEror", "sms_src_invalid");
                                        break;
                                    }
                                    if (responseString.Contains("dest_invalid"))
                                    {
                                        server.SendMessage("Command.SmsEror", "sms_dest_invalid" + mobNumber.Trim());
                                    }
                                    else if (responseString.Contains("not_enough_money"))
                                    {
                                        server.SendMessage("Command.SmsEror", "not_enough_money");
                                        break;
                                    }
                                    else
                                    {
                                        server.SendMessage("Command.SmsEror", "sms_error" + responseString);
                                        break;
                                    }
                                }
                            }
                            catch (Exception te)
                            {
                                // An exception for one number is reported and also stops the
                                // remaining numbers.
                                server.SendMessage("Command.SmsEror", "sms error: " + te.ToString());
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Composing mode sends each recipient one SMS per alarm row that has SendSms
                    // set. Recipients are the outer loop and alarms the inner, so three flagged
                    // alarms and two numbers make up to six requests.
                    DataRow configrow1;
                    configrow1 = serviceSettings.Tables[0].Rows.Find("Language");
                    string currenLang = configrow1["Value"].ToString();

                    if (alarmEvents.Rows.Count > 0)
                    {
                        if (serviceSettings.Tables[4].Rows.Count != 0)
                        {
                            foreach (DataRow r1 in serviceSettings.Tables[4].Rows)
                            {
                                if ((r1["Address"].ToString() != null) && (r1["Address"].ToString() != ""))
                                {
                                    string mobNumber = r1["Address"].ToString();
                                    // send marks a stop for all recipients, not a successful
                                    // delivery; every error except dest_invalid sets it.
                                    bool send = false;
                                    foreach (DataRow dr in alarmEvents.Rows)
                                    {
                                        if (Convert.ToBoolean(dr["SendSms"]) == true)
                                        {
                                            // comMsg is reset for each alarm, so each SMS carries
                                            // exactly one alarm block, laid out like the network
                                            // message.
                                            comMsg = "";
                                            comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["DateTime"].ToString() + dr["Date"].ToString() + " " + dr["Time"].ToString() + " " + "\n";
                                            if (dr["GroupName"].ToString() == "")
                                            {
                                                comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Host"].ToString();
                                                if (dr["HostName"].ToString() == "")
                                                {
                                                    comMsg = comMsg + dr["IP"].ToString() + " - ";
                                                }
                                                else
                                                {
                                                    comMsg = comMsg + dr["HostName"].ToString() + " (" + dr["IP"].ToString() + ") - ";
                                                }
                                            }
                                            else
                                            {
                                                comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Group"].ToString();
                                                comMsg = comMsg + (dr["GroupName"]).ToString() + " - ";
                                            }
                                            comMsg = comMsg + dr["Event"] + "\n";

                                            if (dr["Description"].ToString() == "")
                                            {
                                                comMsg = comMsg + "\n\n\n";
                                            }
                                            else
                                            {
                                                comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Description"].ToString() + dr["Description"] + "\n\n\n";
                                            }

                                            // Global SMS 
                                            try
                                            {
                                                string parameters = "format=json&api_key=" + Uri.EscapeDataString(apiKey.Trim()) + "&phone=" + Uri.EscapeDataString(mobNumber.Trim()) + "&sender=" + Uri.EscapeDataString(sender.Trim()) + "&text=" + Uri.EscapeDataString(comMsg);

                                                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                                                byte[] byteData = encoding.GetBytes(parameters);
                                                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serviceSettings.Tables[0].Rows.Find("SmsGatewayUrl")["Value"] + "sendSms");
                                                request.Method = "POST";
                                                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                                                request.ContentLength = byteData.Length;
                                                System.IO.Stream SendStream = request.GetRequestStream();
                                                SendStream.Write(byteData, 0, byteData.Length);
                                                SendStream.Close();
                                                SendStream.Dispose();

                                                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                                                StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                                                String responseString = sr.ReadToEnd().ToString();
                                                response.Close();
                                                if (responseString.Contains("error"))
                                                {
                                                    if (responseString.Contains("invalid_api_key"))
                                                    {
                                                        server.SendMessage("Command.SmsEror", "sms_invalid_api_key");
                                                        send = true;
                                                        break;
                                                    }
                                                    if (responseString.Contains("src_invalid"))
                                                    {
                                                        server.SendMessage("Command.SmsEror", "sms_src_invalid");
                                                        send = true;
                                                        break;
                                                    }
                                                    // dest_invalid ends the alarms for this number
                                                    // without setting send, so the loop continues with
                                                    // the next number.
                                                    if (responseString.Contains("dest_invalid"))
                                                    {
                                                        server.SendMessage("Command.SmsEror", "sms_dest_invalid" + mobNumber.Trim());
                                                        break;
                                                    }
                                                    if (responseString.Contains("not_enough_money"))
                                                    {
                                                        server.SendMessage("Command.SmsEror", "sms_not_enough_money");
                                                        send = true;
                                                        break;
                                                    }

                                                    server.SendMessage("Command.SmsEror", "sms_error" + responseString);
                                                    send = true;
                                                    break;
                                                }
                                            }
                                            catch (Exception te)
                                            {
                                                server.SendMessage("Command.SmsEror", "sms error: " + te.ToString());
                                                send = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Any other error or exception has set send, which also ends
                                    // the loop over recipients, so no further SMS goes out in this
                                    // call.
                                    if (send)
                                    {
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception te)
            {
                // Outer failures, such as a missing settings row or an unknown language table, are
                // reported the same way.
                server.SendMessage("Command.SmsEror", "sms error: " + te.ToString());
            }
        }

        /// <summary>
        /// Sends the logged alarms by SMS to each row's local number list.
        /// </summary>
        private void SendLocalSms()
        {
            // The API key and sender checks match SendSmsMessages; then each row of alarmLogTable
            // is sent to the numbers in its own LocalSmsList column.
            try
            {
                DataRow configrow = serviceSettings.Tables[0].Rows.Find("SmsApiKey");
                if (configrow["Value"] == null || configrow["Value"].ToString() == "")
                {
                    return;
                }
                string apiKey = configrow["Value"].ToString();

                configrow = serviceSettings.Tables[0].Rows.Find("SmsSender");
                string sender = "Ping Assist";
                if (configrow["Value"] != null && configrow["Value"].ToString().Length > 0)
                {
                    sender = configrow["Value"].ToString();
                }

                // comMsg is rebuilt for every number, so each SMS holds only the current row's
                // alarm.
                string comMsg = "";
                DataRow configrow1 = serviceSettings.Tables[0].Rows.Find("Language");
                string currenLang = configrow1["Value"].ToString();

                // Rows are processed in table order, and all numbers of a row are tried before the
                // next row starts.
                if (alarmLogTable.Rows.Count > 0)
                {
                    foreach (DataRow dr2 in alarmLogTable.Rows)
                    {
                        // Local SMS
                        string localList = dr2["LocalSmsList"].ToString();
                        // The list is split on commas without trimming, so '111,,222' yields
                        // '111', '' and '222'. Spaces around a number survive until the phone
                        // field is trimmed for the request.
                        char smsListtoks = Convert.ToChar(",");
                        string[] localNumberList = localList.Split(smsListtoks);
                        bool send = false;
                        foreach (string tempNumber in localNumberList)
                        {

                            // Empty entries from doubled or trailing commas are skipped.
                            if (tempNumber != null && tempNumber != "")
                            {
                                string localnumber = tempNumber;
                                comMsg = "";
                                // SendSms is checked once per number, so a row without it is
                                // skipped for all its numbers. Convert.ToBoolean throws on DBNull,
                                // which the outer catch reports and which ends the whole method.
                                if (Convert.ToBoolean(dr2["SendSms"]) == true)
                                {
                                    comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["DateTime"].ToString() + dr2["Date"].ToString() + " " + dr2["Time"].ToString() + " " + "\n";
                                    if (dr2["GroupName"].ToString() == "")
                                    {
                                        comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Host"].ToString();
                                        if (dr2["HostName"].ToString() == "")
                                        {
                                            comMsg = comMsg + dr2["IP"].ToString() + " - ";
                                        }
                                        else
                                        {
                                            comMsg = comMsg + dr2["HostName"].ToString() + " (" + dr2["IP"].ToString() + ") - ";
                                        }
                                    }
                                    else
                                    {
                                        comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Group"].ToString();
                                        comMsg = comMsg + (dr2["GroupName"]).ToString() + " - ";
                                    }
                                    comMsg = comMsg + dr2["Event"] + "\n";

                                    if (dr2["Description"].ToString() == "")
                                    {
                                        comMsg = comMsg + "\n\n\n";
                                    }
                                    else
                                    {
                                        comMsg = comMsg + reportData.Tables[currenLang].Rows[0]["Description"].ToString() + dr2["Description"] + "\n\n\n";
                                    }
                                    try
                                    {
                                        // The request is built as in the other SMS paths: escaped
                                        // form fields posted to SmsGatewayUrl with sendSms
                                        // appended.
                                        string parameters = "format=json&api_key=" + Uri.EscapeDataString(apiKey.Trim()) + "&phone=" + Uri.EscapeDataString(localnumber.Trim()) + "&sender=" + Uri.EscapeDataString(sender.Trim()) + "&text=" + Uri.EscapeDataString(comMsg);

                                        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                                        byte[] byteData = encoding.GetBytes(parameters);
                                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serviceSettings.Tables[0].Rows.Find("SmsGatewayUrl")["Value"] + "sendSms");
                                        request.Method = "POST";
                                        request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                                        request.ContentLength = byteData.Length;
                                        System.IO.Stream SendStream = request.GetRequestStream();
                                        SendStream.Write(byteData, 0, byteData.Length);
                                        SendStream.Close();
                                        SendStream.Dispose();

                                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                                        StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                                        String responseString = sr.ReadToEnd().ToString();
                                        response.Close();
                                        if (responseString.Contains("error"))
                                        {
                                            // invalid_api_key, not_enough_money, unrecognized
                                            // errors and exceptions set send and stop all rows.
                                            // src_invalid and dest_invalid only stop this row's
                                            // numbers, so the next alarm row is still tried.
                                            if (responseString.Contains("invalid_api_key"))
                                            {
                                                server.SendMessage("Command.SmsEror", "sms_invalid_api_key");
                                                send = true;
                                                break;
                                            }
                                            if (responseString.Contains("src_invalid"))
                                            {
                                                server.SendMessage("Command.SmsEror", "sms_src_invalid");
                                                break;
                                            }
                                            if (responseString.Contains("dest_invalid"))
                                            {
                                                server.SendMessage("Command.SmsEror", "sms_dest_invalid" + localnumber.Trim());
                                                break;
                                            }
                                            if (responseString.Contains("not_enough_money"))
                                            {
                                                server.SendMessage("Command.SmsEror", "sms_not_enough_money");
                                                send = true;
                                                break;
                                            }
                                            server.SendMessage("Command.SmsEror", "sms_error" + responseString);
                                            send = true;
                                            break;
                                        }
                                    }
                                    catch (Exception te)
                                    {
                                        server.SendMessage("Command.SmsEror", "sms error: " + te.ToString());
                                        send = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // send ends the loop over alarm rows, so after a stopping error no later
                        // row is sent.
                        if (send == true)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception te)
            {
                // Setup and lookup failures are reported under Command.SmsEror with the full
                // exception text.
                server.SendMessage("Command.SmsEror", "sms error: " + te.ToString());
            }
        }
    }
}

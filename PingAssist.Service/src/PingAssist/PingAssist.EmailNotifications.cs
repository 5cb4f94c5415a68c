using System;
using System.ServiceProcess;
using System.Configuration.Install;
using System.IO;
using System.Threading;
using System.Data;
using System.Text;
using System.Net.Mail;
using System.Net;
using Verifide.ServiceUtils;
using ServerClient;
using System.Net.NetworkInformation;




namespace PingAssist
{
    public partial class PingAssist : ServiceBase
    {

        #region emailevents

        /// <summary>
        /// Reads the SMTP settings and the shared recipient list, then mails the alarmEvents rows
        /// whose SendEmail is true. When MethodEmailAlarmNotification is anything other than
        /// "Body", each flagged row becomes its own plain message. When it is "Body", all flagged
        /// rows go into one HTML table that is sent once. The method does not change the SendEmail
        /// flag of any row.
        /// </summary>
        private void SendAlarmNotifications()
        {
            // The try spans the whole method. Any exception that is not an SmtpException therefore
            // abandons every remaining event at once, whether it comes from a missing setting key,
            // an unparsable port or flag, or a malformed address.
            try
            {
                //kollar så att mottagarlistan inte är tom annars skickas inget mail
                if (serviceSettings.Tables[1].Rows.Count == 0)
                {
                    // An empty shared list ends the call before any setting is read. While the
                    // list is empty, a broken SMTP setting causes no error at all.
                    return;
                }

                DataRow row;

                // Rows.Find searches the primary key of the settings table and returns null for an
                // unknown key. Reading row["Value"] on that null row throws
                // NullReferenceException, so each key read in this method must exist.
                row = serviceSettings.Tables[0].Rows.Find("Language");
                // Language is only used in the "Body" branch. There it names the reportData table
                // that supplies the localized header captions and the alarm-on event text.
                string language = row["Value"].ToString();

                // The comparison is ordinal and case-sensitive. Any value other than exactly
                // "Body", including an empty one or "body", selects the per-event plain mode.
                row = serviceSettings.Tables[0].Rows.Find("MethodEmailAlarmNotification");
                if (row["Value"].ToString() != "Body")
                {
                    // Four subject templates are loaded. Templates 1 and 1_1 are for single hosts
                    // (alarm and OK); templates 2 and 2_1 are for groups (alarm and OK). Which one
                    // a row uses depends on its Event_Type and on whether its GroupName is empty.
                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1");
                    string subjectBeginAlarm = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1_1");
                    string subjectBeginOk = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2");
                    string subjectBeginAlarm2 = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2_1");
                    string subjectBeginOk2 = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("SmtpServer");
                    string SmtpServer = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("SmtpPort");
                    // Int32.Parse throws FormatException on an empty or non-numeric port. That
                    // exception lands in the outer catch before any message is built.
                    int SmtpPort = Int32.Parse(row["Value"].ToString());

                    // One client is created per call and reused for every Send in the loop below,
                    // so the credentials and SSL flag set here apply to all messages of this call.
                    System.Net.Mail.SmtpClient SmtpServer1 = new System.Net.Mail.SmtpClient(SmtpServer, SmtpPort);

                    row = serviceSettings.Tables[0].Rows.Find("SmtpAuthentication");
                    // Boolean.Parse accepts "True" or "False" in any case and ignores surrounding
                    // whitespace. Any other text throws and aborts the whole call.
                    if (Boolean.Parse(row["Value"].ToString()))
                    {
                        row = serviceSettings.Tables[0].Rows.Find("SmtpUser");
                        string SmtpUser = row["Value"].ToString();

                        row = serviceSettings.Tables[0].Rows.Find("SmtpPassword");
                        string SmtpPassword = row["Value"].ToString();
                        // The stored password is passed through XorWithKey with key 235 before
                        // use. All three send methods apply the same step, so a change to how the
                        // password is stored affects each of them.
                        SmtpPassword = XorWithKey(SmtpPassword, 235);

                        SmtpServer1.Credentials = new NetworkCredential(SmtpUser, SmtpPassword);
                    }


                    row = serviceSettings.Tables[0].Rows.Find("SecureConnection");
                    // Only the exact string "Ssl" turns on TLS. Any other value leaves EnableSsl
                    // at its default of false.
                    if (row["Value"].ToString() == "Ssl")
                    {
                        SmtpServer1.EnableSsl = true;
                    }

                    row = serviceSettings.Tables[0].Rows.Find("SmtpEmail");
                    string SmtpEmail = row["Value"].ToString();

                    // The sender setting becomes message.From. If it is blank, the method returns
                    // without sending anything, even when events are flagged.
                    if (SmtpEmail == null || SmtpEmail == "")
                    {
                        return;
                    }



                    // SendEmail is assigned inside the loop before every read and gates the Send
                    // call further down.
                    bool SendEmail;

                    // Each flagged row gets its own message and its own Send, in table order. Rows
                    // with SendEmail false are passed over.
                    foreach (DataRow i in alarmEvents.Rows)
                    {

                        // Convert.ToBoolean throws on DBNull or on text that is not a boolean.
                        // That exception also reaches the outer catch and stops every later row.
                        if (Convert.ToBoolean(i["SendEmail"]) == true)
                        {

                            SendEmail = true;

                            string address = null;

                            if (serviceSettings.Tables[1].Rows.Count < 1)
                            {
                                return;
                            }

                            // counter holds the number of non-empty addresses added so far. While
                            // it is 0, the next address is the first one and also fills From,
                            // Subject and Body.
                            int counter = 0;
                            // A fresh MailMessage is made for each flagged row, so recipients and
                            // subjects do not carry over from one event to the next.
                            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
                            // If every Address cell is blank, counter stays 0 and the message gets
                            // no sender and no recipient. Send then throws
                            // InvalidOperationException, which the SmtpException handler below
                            // does not catch, so the outer handler ends the loop.
                            foreach (DataRow r in serviceSettings.Tables[1].Rows)
                            {
                                // A DBNull cell converts to "", so both blank cells and null cells
                                // are skipped by the empty-string test.
                                if (r["Address"].ToString() != null && r["Address"].ToString() != "")
                                {
                                    if (counter == 0)
                                    {
                                        address = r["Address"].ToString();
                                        // new MailAddress throws FormatException for malformed
                                        // text. That exception is not an SmtpException, so it
                                        // escapes to the outer catch, and one bad address stops
                                        // mail for this event and every later one.
                                        message.From = new System.Net.Mail.MailAddress(SmtpEmail);
                                        message.To.Add(new System.Net.Mail.MailAddress(address));
                                        // Only an Event_Type of exactly "AlarmOn" selects the
                                        // alarm templates. Every other value, including an empty
                                        // one, selects the OK templates.
                                        if (i["Event_Type"].ToString() == "AlarmOn")
                                        {
                                            // A non-empty GroupName selects the group template.
                                            // Only %Date%, %Time%, %Name% (the group name) and
                                            // %Event% are filled in it, so host-only placeholders
                                            // written into a group template stay as literal text.
                                            if (i["GroupName"].ToString() != "")
                                            {
                                                message.Subject = subjectBeginAlarm2;
                                                // Replace substitutes every occurrence and leaves
                                                // the text unchanged when a placeholder is absent.
                                                // For example, the template "%Name%: %Event%" with
                                                // GroupName "Core" and Event "Down" becomes "Core:
                                                // Down".
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                message.Subject = message.Subject.Replace("%Name%", i["GroupName"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                // The body is a copy of the finished subject, so the
                                                // plain message carries the same single line in both
                                                // places.
                                                message.Body = message.Subject;
                                            }
                                            else
                                            {
                                                message.Subject = subjectBeginAlarm;
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                // For a single host, %Name% takes HostName and
                                                // %IP-address or DNS-name% takes the IP column. An
                                                // empty HostName just leaves that spot blank in the
                                                // subject.
                                                message.Subject = message.Subject.Replace("%Name%", i["HostName"].ToString());
                                                message.Subject = message.Subject.Replace("%IP-address or DNS-name%", i["IP"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                // In the host alarm template, the Description column
                                                // fills %Alarm Description%.
                                                message.Subject = message.Subject.Replace("%Alarm Description%", i["Description"].ToString());
                                                message.Body = message.Subject;
                                            }
                                        }
                                        else
                                        {
                                            if (i["GroupName"].ToString() != "")
                                            {
                                                message.Subject = subjectBeginOk2;
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                message.Subject = message.Subject.Replace("%Name%", i["GroupName"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                message.Body = message.Subject;
                                            }
                                            else
                                            {
                                                message.Subject = subjectBeginOk;
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                message.Subject = message.Subject.Replace("%Name%", i["HostName"].ToString());
                                                message.Subject = message.Subject.Replace("%IP-address or DNS-name%", i["IP"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                // In the host OK template, the same Description
                                                // column fills %Current Response Time% instead, and
                                                // %Alarm Description% is left as written.
                                                message.Subject = message.Subject.Replace("%Current Response Time%", i["Description"].ToString());
                                                message.Body = message.Subject;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // Later addresses only join To. They share the subject and
                                        // body set with the first address, so every recipient gets
                                        // one identical message.
                                        message.To.Add(new System.Net.Mail.MailAddress(r["Address"].ToString()));
                                    }
                                    counter++;
                                }
                            }



                            try
                            {
                                // A 100 ms pause comes before each flagged event's send attempt.
                                // Consecutive sends are therefore spaced by at least that much,
                                // and the pause also happens when the send is skipped.
                                Thread.Sleep(100);
                                if (SendEmail == true)
                                {
                                    // Send is synchronous and blocks this thread until the server
                                    // accepts or refuses the message.
                                    SmtpServer1.Send(message);
                                }

                            }
                            catch (System.Net.Mail.SmtpException e)
                            {
                                // The inner exception's message is reported when there is one.
                                // Otherwise the SmtpException's own message is used, and a fixed
                                // text is the last fallback.
                                string error = null;
                                if (e.InnerException != null)
                                {
                                    error = e.InnerException.Message.ToString();
                                }
                                else if (e.Message != null)
                                {
                                    error = e.Message;
                                }
                                else
                                {
                                    error = "Unknown problem while sending E-mail";
                                }
                                // The error goes through server.SendMessage under
                                // Command.ErrorMailSend. The loop then carries on with the next
                                // flagged event, so one refused message does not block the rest.
                                server.SendMessage(@"Command.ErrorMailSend", error);
                            }
                        }

                    }
                }
                else
                {
                    // In "Body" mode one fixed subject is used. The per-event templates and their
                    // placeholders do not apply.
                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification");
                    string subjectAlarmNotification = row["Value"].ToString();

                    string message = "";

                    // The page title carries DateTime.Now in the current culture's format, which
                    // is the local time at which the report is built, not the time of any event.
                    message = "<head> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /> <title>Ping Assist Report (" + System.DateTime.Now.ToString() + ")</title> </head> <body>\n";
                    message += "<style type=\"text/css\"><!--\n";
                    // style3 (red) marks alarm rows and style8 (green) marks all other rows in the
                    // table below.
                    message += ".style3 {color: #FF0000}\n";
                    message += ".style8 {color: #009900}\n";
                    message += "</style>\n";
                    message += "<p>&nbsp;</p>\n";
                    message += "<table width=\"100%\" border=\"1\">\n";
                    message += "<tr bgcolor=\"#0099FF\">\n";
                    // The header captions come from the first row of the reportData table whose
                    // name matches the Language setting. If no table has that name,
                    // Tables[language] is null, and the resulting NullReferenceException ends the
                    // call in the outer catch.
                    message += "<td width=\"22%\"><div align=\"left\">" + reportData.Tables[language].Rows[0]["DateTime"].ToString() + "</div></td>\n";
                    message += "<td width=\"22%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["Name"].ToString() + "</div></td>\n";
                    message += "<td width=\"26%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["IP"].ToString() + "</div></td>\n";
                    message += "<td width=\"15%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["Event"].ToString() + " </div></td>\n";
                    message += "<td width=\"15%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["Description"].ToString() + "</div></td>\n";
                    message += "</tr>\n";

                    //lägger alla larm jag vill skicka med i text 
                    bool SendEmail = false;

                    // SendEmail starts false and becomes true at the first flagged row. If no row
                    // is flagged, the header-only table is still built but never sent.
                    foreach (DataRow i in alarmEvents.Rows)
                    {
                        if (Convert.ToBoolean(i["SendEmail"]) == true)
                        {

                            SendEmail = true;

                            //skriver ut alla platser med Alarm 
                            if (i["Event"].ToString() == reportData.Tables[language].Rows[0]["EventAlarmOn"].ToString())
                            {
                                // A row is drawn as an alarm when its Event text equals the
                                // localized EventAlarmOn caption, not when Event_Type is "AlarmOn"
                                // as in the plain mode. A row whose Event text is in another
                                // language is therefore shown in green.
                                message += "<tr>\n";
                                // Date and Time are joined by one space in the first cell.
                                message += "<td><span class=\"style3\">" + i["Date"].ToString() + " " + i["Time"].ToString() + "</td>\n";
                                // A group row puts the group name in the name column and "----"
                                // under IP. A host row shows HostName, or "----" when it is empty,
                                // followed by the IP.
                                if (i["GroupName"].ToString() == "")
                                {
                                    if (i["HostName"].ToString() == "")
                                    {
                                        message += "<td><span class=\"style3\">----</td>\n";
                                    }
                                    else
                                    {
                                        message += "<td><span class=\"style3\">" + i["HostName"].ToString() + "</td>\n";
                                    }
                                    message += "<td><span class=\"style3\">" + i["IP"].ToString() + "</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style3\">" + i["GroupName"].ToString() + "</td>\n";
                                    message += "<td><span class=\"style3\">----</td>\n";
                                }
                                message += "<td><span class=\"style3\">" + i["Event"].ToString() + "</td>\n";
                                // An empty Description is shown as "----", so the last column
                                // never renders as a blank cell.
                                if (i["Description"].ToString() == "")
                                {
                                    message += "<td><span class=\"style3\">----</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style3\">" + i["Description"].ToString() + "</td>\n";
                                }

                            }
                            //skriver ut platser som inte har larm
                            else
                            {
                                // Uses the same cell layout as the alarm branch, with the green
                                // style8 class.
                                message += "<tr>\n";
                                message += "<td><span class=\"style8\">" + i["Date"].ToString() + " " + i["Time"].ToString() + "</td>\n";
                                if (i["GroupName"].ToString() == "")
                                {
                                    if (i["HostName"].ToString() == "")
                                    {
                                        message += "<td><span class=\"style8\">----</td>\n";
                                    }
                                    else
                                    {
                                        message += "<td><span class=\"style8\">" + i["HostName"].ToString() + "</td>\n";
                                    }
                                    message += "<td><span class=\"style8\">" + i["IP"].ToString() + "</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style8\">" + i["GroupName"].ToString() + "</td>\n";
                                    message += "<td><span class=\"style8\">----</td>\n";
                                }
                                message += "<td><span class=\"style8\">" + i["Event"].ToString() + "</td>\n";
                                if (i["Description"].ToString() == "")
                                {
                                    message += "<td><span class=\"style8\">----</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style8\">" + i["Description"].ToString() + "</td>\n";
                                }

                            }
                            // Each flagged row's table row is closed here, whichever branch built
                            // it.
                            message += "</tr>\n";

                        }

                    }

                    // The table and the document are closed only after every flagged row has been
                    // added.
                    message += "</table><p>&nbsp;</p>\n";
                    message += "<p>&nbsp;</p><p>&nbsp;</p></body></html>\n";


                    //kontrollerar "Subject" informationen som måste finnas i mailet
                    if (subjectAlarmNotification == null || subjectAlarmNotification == "")
                    {
                        // A blank subject setting falls back to a fixed default subject.
                        subjectAlarmNotification = "PingAssist Alarm Notification";
                    }


                    //kontrollerar "Text" informationen som måste finnas i mailet
                    if (message == null || message == "")
                    {
                        message = " ";
                    }


                    // The client is set up the same way as in the plain branch. These settings are
                    // read only after the body has been built, so a bad value still aborts the
                    // call at this point.
                    row = serviceSettings.Tables[0].Rows.Find("SmtpServer");
                    string SmtpServer = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("SmtpPort");
                    int SmtpPort = Int32.Parse(row["Value"].ToString());

                    // A new client is created for the single report; it is not shared with the
                    // plain branch.
                    System.Net.Mail.SmtpClient SmtpServer1 = new System.Net.Mail.SmtpClient(SmtpServer, SmtpPort);

                    row = serviceSettings.Tables[0].Rows.Find("SmtpAuthentication");
                    if (Boolean.Parse(row["Value"].ToString()))
                    {
                        row = serviceSettings.Tables[0].Rows.Find("SmtpUser");
                        string SmtpUser = row["Value"].ToString();

                        row = serviceSettings.Tables[0].Rows.Find("SmtpPassword");
                        string SmtpPassword = row["Value"].ToString();
                        SmtpPassword = XorWithKey(SmtpPassword, 235);

                        SmtpServer1.Credentials = new NetworkCredential(SmtpUser, SmtpPassword);
                    }


                    row = serviceSettings.Tables[0].Rows.Find("SecureConnection");
                    if (row["Value"].ToString() == "Ssl")
                    {
                        SmtpServer1.EnableSsl = true;
                    }

                    row = serviceSettings.Tables[0].Rows.Find("SmtpEmail");
                    string SmtpEmail = row["Value"].ToString();

                    // As in the plain branch, a blank sender address ends the call, and the built
                    // report is dropped.
                    if (SmtpEmail == null || SmtpEmail == "")
                    {
                        return;
                    }

                    string address = null;

                    //kolla om någon email finns i email listan
                    if (serviceSettings.Tables[1].Rows.Count < 1)
                    {
                        return;
                    }

                    int counter = 0;

                    //skapa meddelande
                    System.Net.Mail.MailMessage message1 = new System.Net.Mail.MailMessage();
                    // Every non-empty address in the shared list receives the one report. The
                    // first address also sets From, the subject, the HTML flag, the UTF-8 encoding
                    // and the body.
                    foreach (DataRow r in serviceSettings.Tables[1].Rows)
                    {

                        if (r["Address"].ToString() != null && r["Address"].ToString() != "")
                        {
                            if (counter == 0)
                            {
                                address = r["Address"].ToString();
                                message1.From = new System.Net.Mail.MailAddress(SmtpEmail);
                                message1.To.Add(new System.Net.Mail.MailAddress(address));
                                message1.Subject = subjectAlarmNotification;
                                message1.IsBodyHtml = true;
                                // UTF-8 matches the charset declared in the meta tag at the top of
                                // the page.
                                message1.BodyEncoding = System.Text.Encoding.UTF8;
                                message1.Body = message;
                            }
                            else
                            {
                                message1.To.Add(new System.Net.Mail.MailAddress(r["Address"].ToString()));
                            }
                            counter++;
                        }
                    }



                    try
                    {
                        // The report is sent only if at least one row was flagged. No 100 ms pause
                        // is taken here because there is just one send.
                        if (SendEmail == true)
                        {
                            SmtpServer1.Send(message1);
                        }
                    }
                    catch (System.Net.Mail.SmtpException e)
                    {
                        // The error text is chosen as in the plain branch and reported under the
                        // same command name.
                        string error = null;
                        if (e.InnerException != null)
                        {
                            error = e.InnerException.Message.ToString();
                        }
                        else if (e.Message != null)
                        {
                            error = e.Message;
                        }
                        else
                        {
                            error = "Unknown problem while sending E-mail";
                        }
                        server.SendMessage(@"Command.ErrorMailSend", error);
                    }

                }
            }
            catch (Exception e)
            {
                // Any non-SMTP failure is written to a fixed local file, which is overwritten on
                // each failure. If that folder is missing, the write is skipped.
                try
                {
                    StreamWriter writer = new System.IO.StreamWriter(@"c:\1\ttttt.txt");
                    writer.WriteLine(e.Message);
                    writer.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Works like SendAlarmNotifications but reads alarmLogTable, and it addresses each flagged
        /// row to that row's comma-separated LocalEmailList instead of the shared list. In "Body"
        /// mode each flagged row gets its own one-row HTML report rather than one combined table.
        /// </summary>
        private void SendLocalAlarmNotifications()
        {
            try
            {
                //kollar så att mottagarlistan inte är tom annars skickas inget mail
                if (serviceSettings.Tables[1].Rows.Count == 0)
                {
                    // The shared list is not used for addressing here, yet an empty shared list
                    // still stops every local notification.
                    return;
                }

                DataRow row;

                row = serviceSettings.Tables[0].Rows.Find("Language");
                string language = row["Value"].ToString();

                row = serviceSettings.Tables[0].Rows.Find("MethodEmailAlarmNotification");
                // Mode selection is the same as in SendAlarmNotifications: anything except exactly
                // "Body" sends plain per-row messages.
                if (row["Value"].ToString() != "Body")
                {
                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1");
                    string subjectBeginAlarm = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1_1");
                    string subjectBeginOk = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2");
                    string subjectBeginAlarm2 = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2_1");
                    string subjectBeginOk2 = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("SmtpServer");
                    string SmtpServer = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("SmtpPort");
                    int SmtpPort = Int32.Parse(row["Value"].ToString());

                    System.Net.Mail.SmtpClient SmtpServer1 = new System.Net.Mail.SmtpClient(SmtpServer, SmtpPort);

                    row = serviceSettings.Tables[0].Rows.Find("SmtpAuthentication");
                    if (Boolean.Parse(row["Value"].ToString()))
                    {
                        row = serviceSettings.Tables[0].Rows.Find("SmtpUser");
                        string SmtpUser = row["Value"].ToString();

                        row = serviceSettings.Tables[0].Rows.Find("SmtpPassword");
                        string SmtpPassword = row["Value"].ToString();
                        SmtpPassword = XorWithKey(SmtpPassword, 235);

                        SmtpServer1.Credentials = new NetworkCredential(SmtpUser, SmtpPassword);
                    }


                    row = serviceSettings.Tables[0].Rows.Find("SecureConnection");
                    if (row["Value"].ToString() == "Ssl")
                    {
                        SmtpServer1.EnableSsl = true;
                    }

                    row = serviceSettings.Tables[0].Rows.Find("SmtpEmail");
                    string SmtpEmail = row["Value"].ToString();

                    // A blank sender address returns before any log row is read.
                    if (SmtpEmail == null || SmtpEmail == "")
                    {
                        return;
                    }



                    bool SendEmail;

                    // Each flagged log row is handled on its own: its own recipients, its own
                    // message and its own send attempt.
                    foreach (DataRow i in alarmLogTable.Rows)
                    {

                        if (Convert.ToBoolean(i["SendEmail"]) == true)
                        {

                            SendEmail = true;

                            string address = null;
                            // Convert.ToChar(",") gives the comma that is the only separator. For
                            // example, "x,,y" splits into "x", "", "y", and the empty middle entry
                            // is skipped below. Spaces next to a comma stay part of the entry.
                            char[] delimiterChars = { Convert.ToChar(",") };
                            string[] localEmailList = i["LocalEmailList"].ToString().Split(delimiterChars);

                            // Split always returns at least one element. A blank LocalEmailList
                            // gives one empty entry, the loop adds nobody, and the counter test
                            // before Send skips the row.
                            if (localEmailList.Length == 0)
                            {
                                return;
                            }

                            int counter = 0;
                            // A fresh message per row keeps one row's recipients away from the
                            // next row's message.
                            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();

                            foreach (string s in localEmailList)
                            {
                                // Empty entries from doubled or trailing commas are skipped, so
                                // "x," yields a single recipient.
                                if (s != null && s != "")
                                {
                                    if (counter == 0)
                                    {
                                        address = s;
                                        // A malformed entry makes new MailAddress throw
                                        // FormatException. It reaches the outer catch and stops
                                        // all remaining log rows.
                                        message.From = new System.Net.Mail.MailAddress(SmtpEmail);
                                        message.To.Add(new System.Net.Mail.MailAddress(address));
                                        // Template choice and placeholder filling match
                                        // SendAlarmNotifications. Event_Type "AlarmOn" picks an
                                        // alarm template, and a non-empty GroupName picks a group
                                        // template.
                                        if (i["Event_Type"].ToString() == "AlarmOn")
                                        {
                                            if (i["GroupName"].ToString() != "")
                                            {
                                                message.Subject = subjectBeginAlarm2;
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                message.Subject = message.Subject.Replace("%Name%", i["GroupName"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                message.Body = message.Subject;
                                            }
                                            else
                                            {
                                                message.Subject = subjectBeginAlarm;
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                message.Subject = message.Subject.Replace("%Name%", i["HostName"].ToString());
                                                message.Subject = message.Subject.Replace("%IP-address or DNS-name%", i["IP"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                message.Subject = message.Subject.Replace("%Alarm Description%", i["Description"].ToString());
                                                message.Body = message.Subject;
                                            }
                                        }
                                        else
                                        {
                                            if (i["GroupName"].ToString() != "")
                                            {
                                                message.Subject = subjectBeginOk2;
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                message.Subject = message.Subject.Replace("%Name%", i["GroupName"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                message.Body = message.Subject;
                                            }
                                            else
                                            {
                                                message.Subject = subjectBeginOk;
                                                message.Subject = message.Subject.Replace("%Date%", i["Date"].ToString());
                                                message.Subject = message.Subject.Replace("%Time%", i["Time"].ToString());
                                                message.Subject = message.Subject.Replace("%Name%", i["HostName"].ToString());
                                                message.Subject = message.Subject.Replace("%IP-address or DNS-name%", i["IP"].ToString());
                                                message.Subject = message.Subject.Replace("%Event%", i["Event"].ToString());
                                                message.Subject = message.Subject.Replace("%Current Response Time%", i["Description"].ToString());
                                                message.Body = message.Subject;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Further entries are added to To and receive the same
                                        // message.
                                        message.To.Add(new System.Net.Mail.MailAddress(s));
                                    }
                                    counter++;
                                }
                            }

                            try
                            {
                                Thread.Sleep(100);
                                // counter > 0 means at least one non-empty address was added,
                                // which also means From is set. A row with only blank entries is
                                // skipped without error.
                                if (SendEmail == true && counter > 0)
                                {
                                    SmtpServer1.Send(message);
                                }
                            }
                            catch (System.Net.Mail.SmtpException e)
                            {
                                string error = null;
                                if (e.InnerException != null)
                                {
                                    error = e.InnerException.Message.ToString();
                                }
                                else if (e.Message != null)
                                {
                                    error = e.Message;
                                }
                                else
                                {
                                    error = "Unknown problem while sending E-mail";
                                }
                                // SMTP failures are reported row by row, and the loop moves on to
                                // the next log row.
                                server.SendMessage(@"Command.ErrorMailSend", error);
                            }
                        }
                    }
                }
                else
                {
                    // "Body" mode here reuses the single subject setting for every row's report.
                    row = serviceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification");
                    string subjectAlarmNotification = row["Value"].ToString();


                    row = serviceSettings.Tables[0].Rows.Find("SmtpServer");
                    string SmtpServer = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("SmtpPort");
                    int SmtpPort = Int32.Parse(row["Value"].ToString());

                    System.Net.Mail.SmtpClient SmtpServer1 = new System.Net.Mail.SmtpClient(SmtpServer, SmtpPort);

                    row = serviceSettings.Tables[0].Rows.Find("SmtpAuthentication");
                    if (Boolean.Parse(row["Value"].ToString()))
                    {
                        row = serviceSettings.Tables[0].Rows.Find("SmtpUser");
                        string SmtpUser = row["Value"].ToString();

                        row = serviceSettings.Tables[0].Rows.Find("SmtpPassword");
                        string SmtpPassword = row["Value"].ToString();
                        SmtpPassword = XorWithKey(SmtpPassword, 235);

                        SmtpServer1.Credentials = new NetworkCredential(SmtpUser, SmtpPassword);
                    }


                    row = serviceSettings.Tables[0].Rows.Find("SecureConnection");
                    if (row["Value"].ToString() == "Ssl")
                    {
                        SmtpServer1.EnableSsl = true;
                    }

                    row = serviceSettings.Tables[0].Rows.Find("SmtpEmail");
                    string SmtpEmail = row["Value"].ToString();

                    // A blank sender address ends the call before any row is formatted.
                    if (SmtpEmail == null || SmtpEmail == "")
                    {
                        return;
                    }

                    //lägger alla larm jag vill skicka med i text 

                    foreach (DataRow i in alarmLogTable.Rows)
                    {

                        // These are declared inside the loop, so each row starts with SendEmail
                        // false and no address.
                        bool SendEmail = false;
                        string address = null;

                        if (Convert.ToBoolean(i["SendEmail"]) == true)
                        {

                            SendEmail = true;

                            string message = "";

                            // A full HTML document, header row included, is rebuilt for every
                            // flagged row, so each mail holds exactly one data row.
                            message = "<head> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /> <title>Ping Assist Report (" + System.DateTime.Now.ToString() + ")</title> </head> <body>\n";
                            message += "<style type=\"text/css\"><!--\n";
                            message += ".style3 {color: #FF0000}\n";
                            message += ".style8 {color: #009900}\n";
                            message += "</style>\n";
                            message += "<p>&nbsp;</p>\n";
                            message += "<table width=\"100%\" border=\"1\">\n";
                            message += "<tr bgcolor=\"#0099FF\">\n";
                            // The captions come from the table named by Language, as in
                            // SendAlarmNotifications. A missing table name throws into the outer
                            // catch and stops all later rows.
                            message += "<td width=\"22%\"><div align=\"left\">" + reportData.Tables[language].Rows[0]["DateTime"].ToString() + "</div></td>\n";
                            message += "<td width=\"22%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["Name"].ToString() + "</div></td>\n";
                            message += "<td width=\"26%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["IP"].ToString() + "</div></td>\n";
                            message += "<td width=\"15%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["Event"].ToString() + " </div></td>\n";
                            message += "<td width=\"15%\"><div align=\"center\">" + reportData.Tables[language].Rows[0]["Description"].ToString() + "</div></td>\n";
                            message += "</tr>\n";

                            //skriver ut alla platser med Alarm 
                            if (i["Event"].ToString() == reportData.Tables[language].Rows[0]["EventAlarmOn"].ToString())
                            {
                                // Colouring follows the localized EventAlarmOn text, as in the
                                // combined report.
                                message += "<tr>\n";
                                message += "<td><span class=\"style3\">" + i["Date"].ToString() + " " + i["Time"].ToString() + "</td>\n";
                                // The name and IP cells follow the same group and host rules as
                                // the combined report.
                                if (i["GroupName"].ToString() == "")
                                {
                                    if (i["HostName"].ToString() == "")
                                    {
                                        message += "<td><span class=\"style3\">----</td>\n";
                                    }
                                    else
                                    {
                                        message += "<td><span class=\"style3\">" + i["HostName"].ToString() + "</td>\n";
                                    }
                                    message += "<td><span class=\"style3\">" + i["IP"].ToString() + "</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style3\">" + i["GroupName"].ToString() + "</td>\n";
                                    message += "<td><span class=\"style3\">----</td>\n";
                                }
                                message += "<td><span class=\"style3\">" + i["Event"].ToString() + "</td>\n";
                                if (i["Description"].ToString() == "")
                                {
                                    message += "<td><span class=\"style3\">----</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style3\">" + i["Description"].ToString() + "</td>\n";
                                }

                            }
                            //skriver ut platser som inte har larm
                            else
                            {
                                message += "<tr>\n";
                                message += "<td><span class=\"style8\">" + i["Date"].ToString() + " " + i["Time"].ToString() + "</td>\n";
                                if (i["GroupName"].ToString() == "")
                                {
                                    if (i["HostName"].ToString() == "")
                                    {
                                        message += "<td><span class=\"style8\">----</td>\n";
                                    }
                                    else
                                    {
                                        message += "<td><span class=\"style8\">" + i["HostName"].ToString() + "</td>\n";
                                    }
                                    message += "<td><span class=\"style8\">" + i["IP"].ToString() + "</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style8\">" + i["GroupName"].ToString() + "</td>\n";
                                    message += "<td><span class=\"style8\">----</td>\n";
                                }
                                message += "<td><span class=\"style8\">" + i["Event"].ToString() + "</td>\n";
                                if (i["Description"].ToString() == "")
                                {
                                    message += "<td><span class=\"style8\">----</td>\n";
                                }
                                else
                                {
                                    message += "<td><span class=\"style8\">" + i["Description"].ToString() + "</td>\n";
                                }

                            }
                            message += "</tr>\n";

                            // Closing tags follow at once because this table holds only the one
                            // data row.
                            message += "</table><p>&nbsp;</p>\n";
                            message += "<p>&nbsp;</p><p>&nbsp;</p></body></html>\n";

                            //kontrollerar "Subject" informationen som måste finnas i mailet
                            if (subjectAlarmNotification == null || subjectAlarmNotification == "")
                            {
                                // The default is written back into subjectAlarmNotification, so it
                                // also stands for all later rows.
                                subjectAlarmNotification = "PingAssist Alarm Notification";
                            }


                            //kontrollerar "Text" informationen som måste finnas i mailet
                            if (message == null || message == "")
                            {
                                message = " ";
                            }

                            char[] delimiterChars = { Convert.ToChar(",") };
                            // Recipients come from this row's own LocalEmailList and are split in
                            // the same way as in the plain branch.
                            string[] localEmailList = i["LocalEmailList"].ToString().Split(delimiterChars);

                            // As above, Split never gives an empty array. A row whose list is
                            // blank builds a message with no recipients, and it is not sent.
                            if (localEmailList.Length == 0)
                            {
                                return;
                            }

                            int counter = 0;
                            //skapa meddelande
                            System.Net.Mail.MailMessage message1 = new System.Net.Mail.MailMessage();

                            foreach (string s in localEmailList)
                            {
                                // Blank entries are skipped. The first real address also sets the
                                // sender, the subject, the HTML flag, the encoding and the body.
                                if (s != null && s != "")
                                {
                                    if (counter == 0)
                                    {
                                        address = s;
                                        message1.From = new System.Net.Mail.MailAddress(SmtpEmail);
                                        message1.To.Add(new System.Net.Mail.MailAddress(address));
                                        // Every row's report gets the same subject, so recipients
                                        // tell rows apart only by the table contents.
                                        message1.Subject = subjectAlarmNotification;
                                        message1.IsBodyHtml = true;
                                        message1.BodyEncoding = System.Text.Encoding.UTF8;
                                        message1.Body = message;
                                    }
                                    else
                                    {
                                        message1.To.Add(new System.Net.Mail.MailAddress(s));
                                    }
                                    counter++;
                                }
                            }

                            try
                            {
                                // Each row's send attempt is preceded by a 100 ms pause, as in the
                                // plain branch.
                                Thread.Sleep(100);
                                // SendEmail is true here for every flagged row, so the effective
                                // condition is that at least one address was added.
                                if (SendEmail == true && counter > 0)
                                {
                                    SmtpServer1.Send(message1);
                                }
                            }
                            catch (System.Net.Mail.SmtpException e)
                            {
                                string error = null;
                                if (e.InnerException != null)
                                {
                                    error = e.InnerException.Message.ToString();
                                }
                                else if (e.Message != null)
                                {
                                    error = e.Message;
                                }
                                else
                                {
                                    error = "Unknown problem while sending E-mail";
                                }
                                // The error is reported under Command.ErrorMailSend, and
                                // processing continues with the next log row.
                                server.SendMessage(@"Command.ErrorMailSend", error);
                            }
                        }



                    }
                }
            }
            catch (Exception e)
            {
                try
                {
                    // Non-SMTP failures go to the same local file as in SendAlarmNotifications.
                    StreamWriter writer = new System.IO.StreamWriter(@"c:\1\ttttt.txt");
                    writer.WriteLine(e.Message);
                    writer.Close();
                }
                catch { }
            }

        }

        /// <summary>
        /// Sends the caller's text as one HTML message to every non-empty address in the shared
        /// list, using the same SMTP settings as the alarm methods. There is no outer try. A
        /// missing setting key, a bad port or flag, or a malformed address throws to the caller,
        /// and only SmtpException is caught and forwarded.
        /// </summary>
        private void SendStatusNotification(string message, string sub)
        {

            // A blank subject is replaced by a fixed default, and a blank body by a single space.
            if (sub == null || sub == "")
            {
                sub = "PingAssist Status Notification";
            }

            //kontrollerar "Text" informationen som måste finnas i mailet
            if (message == null || message == "")
            {
                message = " ";
            }


            //kollar så att mottagarlistan inte är tom annars skickas inget mail
            if (serviceSettings.Tables[1].Rows.Count != 0)
            {
                // Settings are read only when the shared list has rows; an empty list makes the
                // call return silently.
                DataRow row = serviceSettings.Tables[0].Rows.Find("SmtpServer");
                string SmtpServer = row["Value"].ToString();

                row = serviceSettings.Tables[0].Rows.Find("SmtpPort");
                // Int32.Parse and Boolean.Parse below throw straight to the caller on bad values,
                // since nothing here catches them.
                int SmtpPort = Int32.Parse(row["Value"].ToString());

                System.Net.Mail.SmtpClient SmtpServer1 = new System.Net.Mail.SmtpClient(SmtpServer, SmtpPort);

                row = serviceSettings.Tables[0].Rows.Find("SmtpAuthentication");
                if (Boolean.Parse(row["Value"].ToString()) == true)
                {
                    row = serviceSettings.Tables[0].Rows.Find("SmtpUser");
                    string SmtpUser = row["Value"].ToString();

                    row = serviceSettings.Tables[0].Rows.Find("SmtpPassword");
                    string SmtpPassword = row["Value"].ToString();
                    // The password goes through the same XorWithKey step with key 235 as in the
                    // alarm methods.
                    SmtpPassword = XorWithKey(SmtpPassword, 235);


                    SmtpServer1.Credentials = new NetworkCredential(SmtpUser, SmtpPassword);
                }


                row = serviceSettings.Tables[0].Rows.Find("SecureConnection");
                if (row["Value"].ToString() == "Ssl")
                {
                    // Only "Ssl" enables TLS, exactly as in the other two methods.
                    SmtpServer1.EnableSsl = true;
                }

                row = serviceSettings.Tables[0].Rows.Find("SmtpEmail");
                string SmtpEmail = row["Value"].ToString();


                if (SmtpEmail == null || SmtpEmail == "")
                {
                    // A blank sender address skips the send without any report.
                    return;
                }

                string address = null;

                //kolla om någon email finns i email listan
                if (serviceSettings.Tables[1].Rows.Count < 1)
                {
                    return;
                }

                int counter = 0;

                //skapa meddelande
                System.Net.Mail.MailMessage message1 = new System.Net.Mail.MailMessage();
                // The first non-empty address sets From, the subject and the body, and marks the
                // body as HTML with UTF-8; later addresses just join To. Because IsBodyHtml is
                // true, plain text passed in is rendered as HTML, so its line breaks collapse.
                foreach (DataRow r in serviceSettings.Tables[1].Rows)
                {

                    if (r["Address"].ToString() != null && r["Address"].ToString() != "")
                    {
                        if (counter == 0)
                        {
                            address = r["Address"].ToString();
                            message1.From = new System.Net.Mail.MailAddress(SmtpEmail);
                            message1.To.Add(new System.Net.Mail.MailAddress(address));
                            message1.Subject = sub;
                            message1.IsBodyHtml = true;
                            message1.Body = message;
                            message1.BodyEncoding = System.Text.Encoding.UTF8;
                        }
                        else
                        {
                            message1.To.Add(new System.Net.Mail.MailAddress(r["Address"].ToString()));
                        }
                        counter++;
                    }
                }



                try
                {
                    // There is no SendEmail flag and no pause here; the message is sent whenever
                    // this point is reached. If every Address is blank, the message has no
                    // recipient, and Send throws InvalidOperationException, which passes this
                    // catch and reaches the caller.
                    SmtpServer1.Send(message1);
                }
                catch (System.Net.Mail.SmtpException e)
                {
                    // Error text is chosen as in the other methods: the inner exception's message
                    // first, then the exception's own message, then a fixed text.
                    string error = null;
                    if (e.InnerException != null)
                    {
                        error = e.InnerException.Message.ToString();
                    }
                    else if (e.Message != null)
                    {
                        error = e.Message;
                    }
                    else
                    {
                        error = "Unknown problem while sending E-mail";
                    }
                    server.SendMessage(@"Command.ErrorMailSend", error);
                }


            }
        }



        #endregion



    }
}

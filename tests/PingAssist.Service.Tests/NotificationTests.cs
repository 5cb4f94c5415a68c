/*
 * Runs the notification paths of the PingAssist service against real loopback processes. The
 * OutsideServers fixture starts an aiosmtpd SMTP server and a Python SMS gateway script, and puts
 * a NET.EXE script first on PATH. NotifyingService builds a service object with OnStart's tables
 * but no remoting server. It reaches the service's private fields and methods by reflection, so
 * each test can change settings, queue events with ClearHostAlarm and then call the sender methods
 * itself. Results are read back from the SMTP server's printed output, the NETSEND_LOG file and
 * the gateway's store file. xUnit shares one OutsideServers across the class, so each test
 * constructor empties the net-send log, and Mails clears the captured SMTP text as it returns it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using PingFunctional;
using ServerClient;
using Xunit;

namespace PingAssist.Service.Tests
{
    /// <summary>
    /// The outside servers of the notification jobs on loopback: Debian's aiosmtpd (mail), the SMS gateway
    /// stand-in and the NET.EXE messenger stand-in found on PATH.
    /// </summary>
    public class OutsideServers : IDisposable
    {
        /// <summary>
        /// Each port is found by binding a listener to port 0 on loopback, reading the port the
        /// system gave it, and releasing it for the server that will take it.
        /// </summary>
        public readonly int SmtpPort = FreePort(), SmsPort = FreePort();
        /// <summary>
        /// GetTempFileName creates both files, so the net-send log exists and is empty from the
        /// start.
        /// </summary>
        public readonly string NetSendLog = Path.GetTempFileName(), SmsStore = Path.GetTempFileName();
        /// <summary>
        /// Lines are appended to this from the process output event and read on the test thread, so
        /// every access locks it.
        /// </summary>
        readonly StringBuilder smtpOutput = new StringBuilder();
        readonly Process smtp, sms;

        public OutsideServers()
        {
            // Walks up from the test binaries until a folder holds stubs/NET.EXE. TrimEnd('/')
            // makes GetDirectoryName return the parent folder instead of only dropping a trailing
            // slash.
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(stubs, "stubs", "NET.EXE"))) stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            stubs = Path.Combine(stubs, "stubs");
            // Uses ':' as the separator, as in a Unix PATH. The variable is set in this process,
            // so processes started later inherit it and find the stub NET.EXE before any other.
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            // The NET.EXE script in the stubs folder reads this variable to find the file it
            // writes to.
            Environment.SetEnvironmentVariable("NETSEND_LOG", NetSendLog);
            // Removes the empty file that GetTempFileName made, so Read returns no lines until the
            // gateway has written to the store.
            File.Delete(SmsStore);
            // -u keeps python3's output unbuffered, so each message that aiosmtpd's default
            // handler prints reaches the redirected stdout at once.
            smtp = Start("-u -m aiosmtpd -n -l 127.0.0.1:" + SmtpPort, SmtpPort);
            // The handler is attached before reading begins, so no printed line is missed.
            smtp.OutputDataReceived += (s, e) => { lock (smtpOutput) smtpOutput.AppendLine(e.Data); };
            smtp.BeginOutputReadLine();
            // The gateway starts with a balance of 1 and a price of 0.25 per message, which the
            // balance test uses in its arithmetic.
            sms = Start(Path.Combine(stubs, "sms_gateway.py") + " " + SmsPort + " --store " + SmsStore + " --balance 1 --price 0.25", SmsPort);
        }

        /// <summary>The mails aiosmtpd printed once it has printed the given number (or 10 s went by).</summary>
        public string[] Mails(int count)
        {
            // Polls every 100 ms, at most 100 times, which caps the wait at about 10 s. With count
            // 0 the condition is false at once, so Mails(0) returns only what has been printed so
            // far.
            for (int i = 0; i < 100 && Split().Length < count; i++) Thread.Sleep(100);
            string[] mails = Split();
            // Clearing the buffer means the next call sees only mails printed after this one.
            lock (smtpOutput) smtpOutput.Clear();
            return mails;
        }

        string[] Split()
        {
            // Splitting on the header marker gives one piece per message, plus the text before the
            // first marker. Only pieces that reached END MESSAGE are kept, so a message still
            // being printed is not counted.
            lock (smtpOutput)
                return smtpOutput.ToString().Split(new[] { "---------- MESSAGE FOLLOWS ----------" }, StringSplitOptions.None)
                    .Where(m => m.Contains("END MESSAGE")).Select(Decode).ToArray();
        }

        /// <summary>
        /// Headers end at the first blank line. A base64 body has its end marker removed and is
        /// decoded as UTF-8; Convert.FromBase64String skips the newlines, including the leading
        /// "\n\n". A mail without base64 encoding is returned unchanged.
        /// </summary>
        static string Decode(string mail)
        {
            int body = mail.IndexOf("\n\n");
            if (!mail.Contains("Content-Transfer-Encoding: base64")) return mail;
            return mail.Substring(0, body) + "\n\n" + Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(body).Replace("------------ END MESSAGE ------------", "")));
        }

        public string[] Read(string path)
        {
            // A file that does not exist yet reads as no lines.
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        static Process Start(string arguments, int port)
        {
            // Runs python3 directly, without a shell, with its stdout redirected so the caller can
            // capture it.
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            Process process = Process.Start(info);
            // Tries to connect every 100 ms for up to about 10 s, so the server is listening
            // before any test sends to it. The process is returned even if no connection
            // succeeded.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
            }
            return process;
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kills both server processes.
            smtp.Kill();
            sms.Kill();
        }
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets a fresh NotifyingService while
    /// sharing the one OutsideServers.
    /// </summary>
    public class NotificationTests : IClassFixture<OutsideServers>, IDisposable
    {
        readonly OutsideServers outside;
        readonly NotifyingService service = new NotifyingService();

        public NotificationTests(OutsideServers outside)
        {
            this.outside = outside;
            File.WriteAllText(outside.NetSendLog, "");
            // Set takes key and value pairs. "Subject" as the email method sends one mail per
            // recipient list; the Body test switches it to "Body".
            service.Set("SmtpServer", "127.0.0.1", "SmtpPort", outside.SmtpPort, "SmtpEmail", "pingassist@example.invalid",
                "MethodEmailAlarmNotification", "Subject", "SmsApiKey", "key", "SmsGatewayUrl", "http://127.0.0.1:" + outside.SmsPort + "/en/api/");
            // Table 1 holds the shared email addresses, table 2 the network names and table 4 the
            // SMS numbers, as the assertions below read them back.
            service.Recipients(1, "admin@example.invalid", "ops@example.invalid");
            service.Recipients(2, "ADMIN-PC");
            service.Recipients(4, "+15550001");
            // This static is set for each test and reset in Dispose, so its value does not carry
            // into other test classes.
            ServerTalk.StatusPingProcess = true;
        }

        public void Dispose()
        {
            ServerTalk.StatusPingProcess = false;
            // SetupTimers may start the service's timers, so they are stopped after every test.
            service.StopTimers();
        }

        /// <summary>
        /// The list type is applied to all three channels at once. Per the tests, 1 queues only the
        /// shared list, 3 only the host's own list, and 2 (in the first test) reaches both.
        /// </summary>
        static HostClass Host(byte listType)
        {
            HostClass host = new HostClass { Name = "web", IpAddress = "127.0.0.1", AlarmOnExecute = "", AlarmOffExecute = "", IsAlarmOnNotificationsSended = true,
                ListTypeOfEmailRecepients = listType, ListTypeOfNetworkRecepients = listType, ListTypeOfSmsRecepients = listType,
                LocalListEmailRecepients = "owner@example.invalid", LocalListNetworkRecepients = "OWNER-PC", LocalListSmsRecepients = "+15550002" };
            host.AlarmOffNotification.Email = host.AlarmOffNotification.Network = host.AlarmOffNotification.Sms = true;
            return host;
        }

        [Fact]
        public void AlarmOffGoesByMailNetSendAndSmsToTheSharedAndTheHostsOwnRecipients()
        {
            // "12 ms" becomes the event's description, which appears in every subject, network
            // message and SMS below.
            service.Call("ClearHostAlarm", Host(2), "12 ms");
            foreach (string sender in new[] { "SendAlarmNotifications", "SendLocalAlarmNotifications", "SendEventNotifications", "SendLocalSms" })
                service.Call(sender);
            // The network and SMS senders take a string argument, and each is called with an empty
            // string.
            service.Call("SendNetworkMessages", "");
            service.Call("SendSmsMessages", "");

            string[] mails = outside.Mails(2);
            Assert.Equal(2, mails.Length);
            // The mail to the shared list comes first, then the mail to the host's own list.
            Assert.Contains("To: admin@example.invalid, ops@example.invalid", mails[0]);
            Assert.Contains("To: owner@example.invalid", mails[1]);
            Assert.All(mails, m => Assert.Matches(@"Subject: .* web 127\.0\.0\.1 Alarm OFF  12 ms", m));
            string[] messages = outside.Read(outside.NetSendLog);
            // Each log line is tab separated, and its second field is the target name. The host's
            // own name comes before the shared one.
            Assert.Equal(new[] { "OWNER-PC", "ADMIN-PC" }, messages.Select(l => l.Split('\t')[1]));
            Assert.All(messages, l => Assert.Matches(@"\tDate/Time: .*\\nHost: web \(127\.0\.0\.1\) - Alarm OFF \\nDescription: 12 ms\\n", l));
            // The store also keeps messages from other tests, such as the test SMS, so only lines
            // naming this host are kept.
            string[] sms = outside.Read(outside.SmsStore).Where(l => l.Contains("web (127.0.0.1)")).ToArray();
            Assert.Equal(2, sms.Length);
            // As with the network messages, the host's own number comes first.
            Assert.Contains("\"phone\": \"+15550002\", \"sender\": \"Ping Assist\", \"text\": \"Date/Time: ", sms[0]);
            Assert.Contains("\"phone\": \"+15550001\"", sms[1]);
            Assert.All(sms, l => Assert.Contains("\\nHost: web (127.0.0.1) - Alarm OFF \\nDescription: 12 ms\\n", l));
        }

        [Theory]
        [InlineData(1, 1, 0)]
        [InlineData(3, 0, 1)]
        public void ListTypeQueuesTheEventForTheSharedListTheHostsOwnListOrBoth(byte listType, int shared, int own)
        {
            // With list type 1 the event goes only to alarmEvents; with 3 it goes only to
            // alarmLogTable, together with the host's own lists.
            service.Call("ClearHostAlarm", Host(listType), "");

            Assert.Equal(shared, service.Table("alarmEvents").Rows.Count);
            Assert.Equal(own, service.Table("alarmLogTable").Rows.Count);
            // LocalEmailList is copied from the host onto its log row, and the value is null when
            // there is no row.
            Assert.Equal(own == 1 ? "owner@example.invalid" : null, service.Table("alarmLogTable").Rows.Cast<DataRow>().Select(r => r["LocalEmailList"]).SingleOrDefault());
        }

        [Fact]
        public void BodyMethodMailsOneHtmlDigestOfAllEvents()
        {
            // "Body" mode collects the queued events into one HTML mail instead of one mail per
            // list.
            service.Set("MethodEmailAlarmNotification", "Body");
            service.Call("ClearHostAlarm", Host(1), "12 ms");
            HostClass db = Host(1);
            db.Name = "db";
            service.Call("ClearHostAlarm", db, "30 ms");

            service.Call("SendAlarmNotifications");

            string mail = outside.Mails(1).Single();
            Assert.Contains("Subject: Alarm Notification!", mail);
            Assert.Contains("Content-Type: text/html; charset=utf-8", mail);
            Assert.Contains("<td><span class=\"style8\">web</td>", mail);
            Assert.Contains("<td><span class=\"style8\">db</td>", mail);
        }

        [Fact]
        public void StatusReportGoesOutOnlyInTheHoursSwitchedOn()
        {
            // Formatted as two digits to match the names of the per-hour settings; the next hour
            // wraps from 23 to 00.
            string hour = DateTime.Now.Hour.ToString("D2"), otherHour = ((DateTime.Now.Hour + 1) % 24).ToString("D2");
            // Email is switched on only for the next hour. Network is on overall but off for the
            // current hour, so the first report sends nothing.
            service.Set("EmailStatusNotification", true, "EmailStatusNotification_" + otherHour, true, "NetworkStatusNotification", true,
                "NetworkStatusNotification_" + hour, false);
            service.Call("SendStatusReport");
            // Mails(0) does not wait, so this checks only that nothing has been printed by this
            // point.
            Assert.Empty(outside.Mails(0));

            // Once email is on for the current hour, one mail goes to the shared list, while the
            // network log stays empty.
            service.Set("EmailStatusNotification_" + hour, true);
            service.Call("SendStatusReport");

            string mail = outside.Mails(1).Single();
            Assert.Contains("Subject: Status Notification!", mail);
            Assert.Contains("To: admin@example.invalid, ops@example.invalid", mail);
            Assert.Empty(outside.Read(outside.NetSendLog));
        }

        [Fact]
        public void EmailTestCommandMailsTheSettingsFormsValues()
        {
            // The values are positional and follow the settings form. The SMTP server, port and
            // sender come from the fixture, and the two addresses at the end form the To list.
            service.Call("SendErrorMail", new List<string> { "Test subject", "Test body", "127.0.0.1", outside.SmtpPort.ToString(), "pingassist@example.invalid",
                "False", "", "", "No", "admin@example.invalid", "ops@example.invalid" }, "", 0);

            string mail = outside.Mails(1).Single();
            Assert.Contains("From: pingassist@example.invalid", mail);
            Assert.Contains("To: admin@example.invalid, ops@example.invalid", mail);
            Assert.Contains("Subject: Test subject", mail);
        }

        [Fact]
        public void TestSmsAndBalanceAskTheGatewayTheSettingNames()
        {
            // The client's calls run in ServerTalk, which reads the gateway's address from the saved settings.
            DataSet saved = ServerTalk.Get_DS_ServiceSettings_ForServer().Copy();
            // Copies the gateway address from this test's settings into the saved settings, which
            // are then saved so ServerTalk reads it.
            saved.Tables[0].Rows.Find("SmsGatewayUrl")["Value"] = service.Settings.Tables[0].Rows.Find("SmsGatewayUrl")["Value"];
            ServerTalk talk = new ServerTalk();
            talk.Save_DS_ServiceSettings(saved);

            // The reply echoes the price of 0.25 that the gateway was started with.
            Assert.Matches("^{\"result\":{\"currency\":\"USD\",\"price\":\"0.25\",\"sms_id\":\"[0-9]+\"}}$", talk.SendTestSms("key", "PingAssist", "+15550003", "Test"));
            // Every stored line is counted as one charged message. With 3 lines, 1 − 0.25 × 3 =
            // 0.25, and "0.0#" formats that as "0.25"; with 4 lines the result is "0.0". The
            // invariant culture keeps the decimal point.
            int sent = outside.Read(outside.SmsStore).Length;
            Assert.Contains("\"balance\":" + (1 - 0.25 * sent).ToString("0.0#", CultureInfo.InvariantCulture) + ",", talk.GetSmsBalance("key"));
        }

        [Fact]
        public void AlarmCommandGetsItsPlaceholdersAndTasksRunAtStart()
        {
            // The task script appends "task" to the output file, and the alarm command appends the
            // host's name and address to the same file.
            string output = Path.GetTempFileName(), task = Path.GetTempFileName();
            File.WriteAllText(task, "#!/bin/sh\necho task >> " + output + "\n");
            // The script gets the execute bit so it can be run directly as a task.
            Process.Start("chmod", "+x " + task).WaitForExit();
            HostClass host = Host(1);
            // All notifications are switched off, so only the alarm command runs for this event.
            host.AlarmOffNotification.Email = host.AlarmOffNotification.Network = host.AlarmOffNotification.Sms = false;
            host.AlarmOffExecute = "/bin/sh";
            host.AlarmOffExecuteParameters = "-c \"echo %Host Name% %IP-address or DNS-name% >> " + output + "\"";
            service.Call("ClearHostAlarm", host, "");
            // Waits up to 5 s for the alarm command's line before adding the task, so the two
            // lines arrive in a known order.
            for (int i = 0; i < 50 && outside.Read(output).Length < 1; i++) Thread.Sleep(100);
            // SetupTimers runs with pinging switched off.
            service.Set("StartPinging", false);
            // Table 3 holds the tasks run at start. A null first column is left for the table to
            // fill.
            service.Settings.Tables[3].Rows.Add(null, task);
            service.Call("SetupTimers");
            for (int i = 0; i < 50 && outside.Read(output).Length < 2; i++) Thread.Sleep(100);

            Assert.Equal(new[] { "web 127.0.0.1", "task" }, outside.Read(output));
        }
    }

    /// <summary>
    /// The service with the state its OnStart lays (settings, report texts, alarm tables), but without
    /// the remoting Server, whose port 9000 another test holds; the Server's messages go to the clients
    /// through ServerTalk's statics all the same.
    /// </summary>
    public class NotifyingService : global::PingAssist.PingAssist
    {
        /// <summary>
        /// GetUninitializedObject creates a Server without running its constructor, so the field is
        /// not null and nothing is opened. The settings are a Copy, so the tests' changes stay off
        /// ServerTalk's DataSet.
        /// </summary>
        public NotifyingService()
        {
            Field("server").SetValue(this, FormatterServices.GetUninitializedObject(typeof(Server)));
            Field("serviceSettings").SetValue(this, ServerTalk.Get_DS_ServiceSettings_ForServer().Copy());
            // Tables 1 to 4 are emptied so that recipients and tasks come only from what the tests
            // add.
            for (int i = 1; i < 5; i++) Settings.Tables[i].Clear();
            Call("BuildLocaleTables");
            // Both alarm tables get the same eight text columns and three send flags. Only
            // alarmLogTable also gets the host's own recipient lists.
            foreach (string name in new[] { "alarmEvents", "alarmLogTable" })
            {
                foreach (string column in new[] { "Date", "Time", "HostName", "GroupName", "IP", "Event", "Event_Type", "Description" })
                    Table(name).Columns.Add(column, typeof(string));
                foreach (string column in new[] { "SendEmail", "SendNetwork", "SendSms" })
                    Table(name).Columns.Add(column, typeof(bool));
            }
            foreach (string column in new[] { "LocalEmailList", "LocalNetworkList", "LocalSmsList" })
                Table("alarmLogTable").Columns.Add(column, typeof(string));
        }

        public DataSet Settings { get { return (DataSet)Field("serviceSettings").GetValue(this); } }

        public DataTable Table(string name) { return (DataTable)Field(name).GetValue(this); }

        /// <summary>
        /// Keys and values alternate. Each key must be an existing row key in Tables[0], and each
        /// value is stored as its ToString, so true is stored as "True" and a port as its digits.
        /// </summary>
        public void Set(params object[] keysAndValues)
        {
            for (int i = 0; i < keysAndValues.Length; i += 2)
                Settings.Tables[0].Rows.Find(keysAndValues[i])["Value"] = keysAndValues[i + 1].ToString();
        }

        public void Recipients(int table, params string[] addresses)
        {
            // Each address becomes a new row with a null first column.
            foreach (string address in addresses) Settings.Tables[table].Rows.Add(null, address);
        }

        public object Call(string name, params object[] arguments)
        {
            // Looks up a non-public instance method by name on the base type. Invoke wraps any
            // exception the method throws in a TargetInvocationException.
            return typeof(global::PingAssist.PingAssist).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, arguments);
        }

        public void StopTimers()
        {
            foreach (string timer in new[] { "schedulerTimer", "pollTimer", "pingTimer", "delayTimer" })
                ((System.Timers.Timer)Field(timer).GetValue(this)).Stop();
        }

        static FieldInfo Field(string name)
        {
            // The base type is searched because GetField with NonPublic does not return private
            // fields declared on a base class when asked through the derived type.
            return typeof(global::PingAssist.PingAssist).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }
    }
}

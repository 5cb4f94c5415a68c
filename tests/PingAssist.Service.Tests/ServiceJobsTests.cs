/*
 * Drives the service's jobs in a separate AppDomain the way a remote client would. A test
 * collection orderer runs these tests before the other collections. All tests share one started
 * JobsService through a class fixture, and each test begins with Reset. JobsService derives from
 * the service class and calls OnStart itself. It changes hosts and settings by saving copied
 * DataSets through ServerTalk and then sending the matching command. It reads the service's
 * private hosts and groups lists by reflection and its results and logs through ServerTalk.
 * Messages the service sends to clients reach a CallbackSink. That sink is registered, and kept
 * registered, by each Get_DT_Results poll under the client name "jobs". Waits poll every 100 ms
 * until a deadline.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PingFunctional;
using ServerClient;
using Xunit;
using Xunit.Abstractions;

// The service's Server binds port 9000 for good in whatever domain starts it; this class's domain is unloaded
// when its tests end, so it runs before the other tests that start the service.
[assembly: TestCollectionOrderer("PingAssist.Service.Tests.ServiceJobsFirst", "PingAssist.Service.Tests")]

namespace PingAssist.Service.Tests
{
    public class ServiceJobsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy is stable: collections whose name contains ServiceJobsTests get key 0 and
            // come first, and the rest keep their order.
            return testCollections.OrderBy(c => c.DisplayName.Contains(nameof(ServiceJobsTests)) ? 0 : 1);
        }
    }

    /// <summary>
    /// The service's jobs driven the way a client drives them: rows saved through ServerTalk.Save_DS_Main and
    /// the commands sent through ServerTalk.SendCommand, which is where a remote Client's calls arrive.
    /// </summary>
    public class ServiceJobsTests : IClassFixture<ServiceJobsTests.ServiceDomain>
    {
        /// <summary>One started service, in a domain of its own (it takes port 9000 and the remoting URI).</summary>
        public class ServiceDomain : IDisposable
        {
            /// <summary>
            /// The domain reuses the current domain's setup, so it loads the same test and service
            /// assemblies.
            /// </summary>
            public readonly AppDomain Domain = AppDomain.CreateDomain("jobs", null, AppDomain.CurrentDomain.SetupInformation);
            public readonly JobsService Service;

            public ServiceDomain()
            {
                // The instance is created in the jobs domain, so the service it starts binds its
                // port and remoting URI there. These go away when the domain is unloaded.
                Service = (JobsService)Domain.CreateInstanceAndUnwrap(typeof(JobsService).Assembly.FullName, typeof(JobsService).FullName);
                Service.Start();
            }

            public void Dispose()
            {
                // OnStop runs before the domain is torn down, so the service's timers stop while
                // the domain still exists.
                Service.Finish();
                AppDomain.Unload(Domain);
            }
        }

        private readonly JobsService s;

        public ServiceJobsTests(ServiceDomain domain)
        {
            s = domain.Service;
            // Every test starts stopped, with a new hosts database, empty logs and no recorded
            // messages.
            s.Reset();
        }

        /// <summary>Waits polling the results like a monitor, which keeps the test's message sink registered.</summary>
        private bool Until(Func<bool> done, int seconds)
        {
            // Each pass calls Results, which also re-registers the message sink, then checks the
            // condition and sleeps 100 ms.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                s.Results();
                if (done()) return true;
            }
            // One last check after the deadline counts a condition that became true during the
            // final sleep.
            return done();
        }

        private static object[] Host(string name, string address, int group, params object[] more)
        {
            return new object[] { "Name", name, "IpAddress", address, "GroupTopId", group }.Concat(more).ToArray();
        }

        [Fact]
        public void HostsFromAClientJoinMoveAndLeaveThePingCycle()
        {
            // Table 1 is the groups table; TopId 0 places the group under the root group, whose id
            // is 0.
            int group = s.Add(Command.AddGroup, 1, "Name", "Lab", "TopId", 0);
            int a = s.Add(Command.AddHost, 0, Host("a", "127.0.0.1", group, "ListTypeOfEmailRecepients", 3, "LocalListEmailRecepients", "own@example.invalid", "AlarmOnSmsNotification", 1));
            // The AlarmSettings string gives the list type, the host's own list and the SMS
            // switch, which shows the settings came through the AddHost command.
            Assert.Equal("3 own@example.invalid True", s.AlarmSettings(a));
            int b = s.Add(Command.AddHost, 0, Host("b", "127.0.0.1", group));
            int c = s.Add(Command.AddHost, 0, Host("c", "127.0.0.1", group));
            // Group 0 is the root, so b moves out of Lab.
            s.Edit(Command.MoveHost, 0, b, "GroupTopId", 0);
            s.Edit(Command.EditHost, 0, a, "Name", "a2");
            // Enabled 0 through CheckHost shows up as the " off" suffix in Hosts().
            s.Edit(Command.CheckHost, 0, c, "Enabled", 0);
            Assert.Equal(new[] { a + " a2 in " + group, b + " b in 0", c + " c in " + group + " off" }, s.Hosts());

            // Deleted while pinging is stopped: the ping cycle drops both when it next runs.
            s.Delete(Command.DeleteHost, new int[0], a);
            s.Delete(Command.DeleteHost, new int[0], c);
            // Saved with no host command, as an import is: the ping cycle takes a new host and a
            // changed one up with all their settings.
            int d = s.Add(Command.Refresh, 0, Host("d", "127.0.0.1", 0, "ListTypeOfEmailRecepients", 3, "LocalListEmailRecepients", "d@example.invalid", "AlarmOnSmsNotification", 1));
            s.Edit(Command.Refresh, 0, b, "ListTypeOfEmailRecepients", 2, "LocalListEmailRecepients", "b@example.invalid");
            s.Send(Command.StartPingProcess);
            // The cycle should leave two hosts, with a and c dropped and d added; the check waits
            // up to 5 s.
            Assert.True(Until(() => s.Hosts().Length == 2, 5));
            Assert.Equal(new[] { b + " b in 0", d + " d in 0" }, s.Hosts());
            // b's SMS switch stays False because only its e-mail list was changed.
            Assert.Equal(new[] { "2 b@example.invalid False", "3 d@example.invalid True" }, new[] { s.AlarmSettings(b), s.AlarmSettings(d) });
        }

        [Fact]
        public void GroupAlarmsWhenTheShareOfAlarmedHostsPassesItsValue()
        {
            // The group alarms when more than 40 % of its hosts are alarmed.
            int group = s.Add(Command.AddGroup, 1, "Name", "Lab", "TopId", 0, "GenerateAlarmEvents", 1, "GenerateAlarmEventValue", 40);
            int ok = s.Add(Command.AddHost, 0, Host("ok", "127.0.0.1", group));
            // The .invalid top-level domain never resolves, so every ping to this host fails.
            int bad = s.Add(Command.AddHost, 0, Host("bad", "nohost.invalid", group));
            s.Send(Command.StartPingProcess);

            // One host of two alarmed is 50 %, above 40.
            Assert.True(s.WaitForMessage("Command.GroupAlarmOn [Lab]", 10));
            // The group's row in the results carries alarm status 100 once it is alarmed.
            Assert.True(Until(() => s.Results().Contains(group + " Group alarm 100"), 3));
            // 50 % is not above 50.
            s.Edit(Command.EditGroup, 1, group, "GenerateAlarmEventValue", 50);
            Assert.True(s.WaitForMessage("Command.GroupAlarmOff [Lab]", 5));
            // The share is counted since the last reset, which each ping cycle makes.
            GroupClass counted = new GroupClass();
            counted.GenerateAlarmEventValue = 40;
            // One alarmed host of two gives 50 %, above the 40 set just before.
            Count(counted, 1, 2);
            Assert.True(counted.IsGroupAlarmed());
            counted.ResetBeforeCount();
            // After the reset both counts are zero, so only hosts counted since the reset make up
            // the share.
            Assert.False(counted.IsGroupAlarmed());

            // The group and both its hosts are deleted in one save; DeleteGroup takes both id
            // lists.
            s.Delete(Command.DeleteGroup, new[] { group }, ok, bad);
            Assert.True(Until(() => s.Hosts().Length == 0, 5));
            // Only the root group is left: id 0, named Hosts, with TopId -1.
            Assert.Equal(new[] { "0 Hosts top -1" }, s.Groups());
        }

        [Fact]
        public void PingCycleFillsResultsAndRaisesAndClearsTheHostAlarm()
        {
            int ok = s.Add(Command.AddHost, 0, Host("ok", "127.0.0.1", 0));
            int bad = s.Add(Command.AddHost, 0, Host("bad", "nohost.invalid", 0));
            s.Send(Command.StartPingProcess);

            // Matched by prefix only; the identifier continues past the host's name and address.
            Assert.True(s.WaitForMessage("Command.HostAlarmOn [bad (nohost.invalid) [", 10));
            // The failing host shows alarm 100 and 100 lost packets; the check waits up to 3 s.
            Assert.True(Until(() => s.Results().Any(r => r.StartsWith(bad + " Host alarm 100 lost 100 ")), 3));
            Assert.Contains(ok + " Host alarm 0 lost 0 Success", s.Results());

            // Pointed at this machine, the host answers and its alarm goes off.
            s.Edit(Command.EditHost, 0, bad, "IpAddress", "127.0.0.1");
            Assert.True(s.WaitForMessage("Command.HostAlarmOff [bad (127.0.0.1)]", 10));

            s.Send(Command.StopPingProcess);
            // After the stop, both rows show lost -1 and an empty last status, with no alarm.
            Assert.Equal(new[] { ok + " Host alarm 0 lost -1 ", bad + " Host alarm 0 lost -1 " }, s.Results());
        }

        [Fact]
        public void PingLogAlarmLogAndStatisticsAreStoredReadBackAndCleared()
        {
            int ok = s.Add(Command.AddHost, 0, Host("ok", "127.0.0.1", 0));
            int bad = s.Add(Command.AddHost, 0, Host("bad", "nohost.invalid", 0));
            s.Send(Command.StartPingProcess);
            Assert.True(s.WaitForMessage("Command.HostAlarmOn", 10));
            // Dates counts the days a log holds for a host; both logs must have today's entry
            // before the reads below.
            Assert.True(Until(() => s.Dates("AlarmLog", bad) == 1 && s.Dates("PingStatistics", ok) == 1, 5));

            Assert.Equal("On", s.Stat("AlarmLog", bad).Rows[0]["AlarmType"]);
            Assert.Equal("true", s.Stat("PingLog", ok).Rows[0]["PingSuccess"]);
            Assert.Equal("false", s.Stat("PingLog", bad).Rows[0]["PingSuccess"]);
            // The statistics row's Type is the current hour.
            Assert.Equal(DateTime.Now.ToString("HH"), s.Stat("PingStatistics", ok).Rows[0]["Type"]);

            // AlarmLog is cleared for the bad host only and PingLog for every host ("*");
            // PingStatistics is untouched, which gives 0, 1, 0.
            s.Clear("AlarmLog", bad.ToString());
            s.Clear("PingLog", "*");
            Assert.Equal(new[] { 0, 1, 0 }, new[] { s.Dates("AlarmLog", bad), s.Dates("PingStatistics", ok), s.Dates("PingLog", ok) });
            // Stat gives null when the log has no table for that host and day.
            Assert.Null(s.Stat("PingLog", ok));
        }

        [Fact]
        public void OldStatisticsFilesArePurgedWhenTheServiceStarts()
        {
            // Start wrote an old day's file and today's before OnStart; only today's survives the
            // start.
            Assert.Equal(new[] { false, true }, s.StatisticsFiles("20000101.db", DateTime.Now.ToString("yyyyMMdd") + ".db"));
        }

        [Fact]
        public void SchedulerStartsAndStopsPingingAndHostRangesGateEachHost()
        {
            // Makes pairs status<Day>, 1 for all seven days, so a host's scheduler allows every
            // weekday.
            object[] days = new[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" }.SelectMany(d => new object[] { "status" + d, 1 }).ToArray();
            // This host's range covers today from 00:00:00 to 23:59:59, in ticks.
            int inside = s.Add(Command.AddHost, 0, Host("in", "127.0.0.1", 0, "UseScheduler", 1, "range1_1", DateTime.Today.Ticks, "range1_2", DateTime.Today.AddDays(1).AddSeconds(-1).Ticks).Concat(days).ToArray());
            // This host's range starts two hours from now, so the scheduler keeps it from pinging
            // for now.
            int outside = s.Add(Command.AddHost, 0, Host("out", "127.0.0.1", 0, "UseScheduler", 1, "range1_1", DateTime.Now.AddHours(2).Ticks, "range1_2", DateTime.Now.AddHours(3).Ticks).Concat(days).ToArray());

            // The service scheduler turns pinging on for a window from 2 to 5 s from now, with
            // today's weekday enabled.
            s.Settings("UseScheduler", "True", "status" + DateTime.Today.DayOfWeek, "True",
                "range1_1", DateTime.Now.AddSeconds(2).Ticks.ToString(), "range1_2", DateTime.Now.AddSeconds(5).Ticks.ToString());
            s.Send(Command.ServiceSettings);

            Assert.True(s.WaitForMessage("Command.StartPingProcess [Ping Assist Scheduler]", 4));
            // The inside host is pinged and succeeds, while the outside host keeps lost -1 and an
            // empty status.
            Assert.True(Until(() => s.Results().Contains(inside + " Host alarm 0 lost 0 Success scheduler 2"), 3));
            Assert.Contains(outside + " Host alarm 0 lost -1  scheduler 1", s.Results());
            Assert.True(s.WaitForMessage("Command.StopPingProcess [Ping Assist Scheduler]", 5));
            // The first element of Status() is StatusPingProcess, which is off once the window
            // closes.
            Assert.False(s.Status()[0]);
        }

        [Fact]
        public void ReloadDbPathLoadsHostsGroupsAndLogIndexFromTheChangedDatabasePath()
        {
            string other = Application.CommonAppDataPath + "\\Db2";
            // Settings returns the old value, so path holds the original database path.
            string path = s.Settings("DatabasePath", other);
            s.Reset();
            s.Settings("DatabasePath", path);
            // Resetting under each path in turn leaves both paths with a new hosts database and
            // empty logs, ending on the original path.
            s.Reset();
            int kept = s.Add(Command.AddHost, 0, Host("kept", "127.0.0.1", 0));
            s.Send(Command.StartPingProcess);
            Assert.True(Until(() => s.Dates("PingLog", kept) == 1, 5));

            s.Settings("DatabasePath", other);
            // ReloadDbPath drops the loaded hosts and groups and loads them from the other path.
            s.Send(Command.ReloadDbPath);
            // The identifier is the client name "jobs" given to SendCommand.
            Assert.True(s.WaitForMessage("Command.ReloadDbPath [jobs]", 1));
            Assert.Empty(s.Hosts());
            Assert.Equal(new[] { "0 Hosts top -1" }, s.Groups());
            // A host there with the same id gets its own log entry in that path's index.
            int fresh = s.Add(Command.AddHost, 0, Host("fresh", "127.0.0.1", 0));
            // The other path's database is new, so it hands out the same id again.
            Assert.Equal(kept, fresh);
            s.Send(Command.StartPingProcess);
            Assert.True(Until(() => s.Dates("PingLog", fresh) == 1, 5));

            s.Settings("DatabasePath", path);
            s.Send(Command.ReloadDbPath);
            // Switching back loads the original database, in which kept still exists.
            Assert.Equal(new[] { kept + " kept in 0" }, s.Hosts());
        }

        [Fact]
        public void UnregisteredServiceWithoutTrialStopsPingingAfterTheCheckDelay()
        {
            s.Add(Command.AddHost, 0, Host("ok", "127.0.0.1", 0));
            s.Send(Command.StartPingProcess);
            // The licence check runs once a host has been watched for the service's random 120 to 179 minutes.
            s.AgeHosts(TimeSpan.FromMinutes(180));

            Assert.True(s.WaitForMessage("Command.StopTrialPingProcess [Service]", 5));
            // The ping process is off, the trial process flag is on and the basic registration
            // flag is off.
            Assert.Equal(new[] { false, true, false }, s.Status());
        }

        [Fact]
        public void AHostWithNoPendingPingIsFinalizedQuietly()
        {
            // Finalize is invoked directly on a host that never pinged; any exception would arrive
            // wrapped by Invoke and fail the test.
            typeof(HostClass).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new HostClass(), null);
        }

        [Fact]
        public void HostIsDueOnItsFirstCycleThenEveryIntervalOrAtOnceWhenAsked()
        {
            HostClass host = new HostClass();
            host.PingInterval = 3;
            // With an interval of 3, the host is due on the first call and then every third call:
            // true, false, false, true, false.
            Assert.Equal(new[] { true, false, false, true, false }, Enumerable.Range(0, 5).Select(i => host.DecreasePingInterval()).ToArray());
            host.PingItNow();
            // PingItNow makes the very next call due, whatever the countdown.
            Assert.True(host.DecreasePingInterval());
        }

        private static void Count(GroupClass group, int alarmed, int hosts)
        {
            // The counts are reset first, then the first alarmed hosts of hosts are counted as
            // alarmed.
            group.ResetBeforeCount();
            for (int i = 0; i < hosts; i++)
            {
                group.IncreaseForOneHost(i < alarmed);
            }
        }
    }

    /// <summary>The service as it runs, with what a test needs to drive it from another domain.</summary>
    public class JobsService : global::PingAssist.PingAssist
    {
        /// <summary>
        /// Filled on the callback thread and read by the test, so every access locks it.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        private readonly ServerTalk talk = new ServerTalk();
        /// <summary>
        /// Set in Start and passed with each Get_DT_Results call, which is how this sink stays
        /// registered.
        /// </summary>
        private delCommsInfoId sink;

        public void Start()
        {
            // Path joins use backslashes, as the service's settings do.
            string statistics = ServerTalk.Get_DS_ServiceSettings_ForServer().Tables[0].Rows.Find("DatabasePath")["Value"] + "\\Statistics\\";
            // An old day's file and today's (an empty file is an empty database) before the start's purge.
            File.WriteAllText(statistics + "20000101.db", "");
            // Today's file is created only when missing, so existing statistics are kept.
            if (!File.Exists(statistics + DateTime.Now.ToString("yyyyMMdd") + ".db")) File.WriteAllText(statistics + DateTime.Now.ToString("yyyyMMdd") + ".db", "");
            // Clearing the cache makes OnStart load the hosts database from disk.
            ServerTalk.DS_Main = null;
            OnStart(new string[0]);
            CallbackSink callbacks = new CallbackSink();
            // Each message is recorded as "message [identifier]", which WaitForMessage matches by
            // prefix.
            callbacks.OnHostToClient += (info, identifier) => { lock (messages) messages.Add(info.Message + " [" + identifier + "]"); };
            sink = callbacks.HandleToClient;
        }

        public void Finish()
        {
            OnStop();
        }

        /// <summary>Stops pinging, starts a new hosts database, empties today's logs and reloads the service.</summary>
        public void Reset()
        {
            Send(Command.StopPingProcess);
            Settings("UseScheduler", "False");
            // A new hosts database holds only the root group.
            File.Delete(ServerTalk.Get_DS_ServiceSettings_ForServer().Tables[0].Rows.Find("DatabasePath")["Value"] + "\\Hosts.db");
            // The reload makes the service drop its hosts and take the new database, which holds
            // only the root group.
            Send(Command.ReloadDbPath);
            foreach (string log in new[] { "PingLog", "AlarmLog", "PingStatistics" })
            {
                Clear(log, "*");
            }
            lock (messages) messages.Clear();
            // Registers the sink under "jobs" again after the messages are cleared.
            talk.Get_DT_Results("jobs", "0", "", sink);
        }

        /// <summary>Saves a new row the way a client does and sends the command for it; returns its id.</summary>
        public int Add(Command command, int table, params object[] values)
        {
            // Changes a copy, as a remote client would, and never the service's own set.
            DataSet main = ServerTalk.Get_DS_Main_ForServer(false).Copy();
            DataRow row = main.Tables[table].NewRow();
            foreach (DataColumn column in main.Tables[table].Columns)
            {
                // Every column but Id gets "" or 0, so the row has no null values.
                if (column.ColumnName != "Id") row[column] = column.DataType == typeof(string) ? (object)"" : 0;
            }
            // Ping defaults are applied first and the caller's values after, so the caller's
            // values win; names the table lacks, such as these on a group row, are skipped.
            Set(row, "Enabled", 1, "PingSize", 32, "PingTTL", 64, "PingTimeout", 1000, "PingInterval", 1, "PingAttemptsBeforeAlarmOn", 2,
                "PingAttemptsBeforeAlarmOff", 1, "PingLog", 1, "AlarmLog", 1, "PingStatistics", 1);
            Set(row, values);
            main.Tables[table].Rows.Add(row);
            object[] saved = talk.Save_DS_Main(main);
            // The save assigns the id, so the new row is read back as the last row of the
            // service's static set.
            int id = Convert.ToInt32(ServerTalk.DS_Main.Tables[table].Rows[ServerTalk.DS_Main.Tables[table].Rows.Count - 1]["Id"]);
            // The third element of Save_DS_Main's result is passed on as SendCommand's last
            // argument, as in every save here.
            talk.SendCommand(command, new List<int> { id }, "jobs", (int)saved[2]);
            return id;
        }

        public void Edit(Command command, int table, int id, params object[] values)
        {
            DataSet main = ServerTalk.Get_DS_Main_ForServer(false).Copy();
            // Rows are found by their primary key, the id.
            Set(main.Tables[table].Rows.Find(id), values);
            object[] saved = talk.Save_DS_Main(main);
            talk.SendCommand(command, new List<int> { id }, "jobs", (int)saved[2]);
        }

        public void Delete(Command command, int[] groupIds, params int[] hostIds)
        {
            DataSet main = ServerTalk.Get_DS_Main_ForServer(false).Copy();
            // Delete marks the row as deleted, so the save sees it as a removal.
            foreach (int id in hostIds) main.Tables[0].Rows.Find(id).Delete();
            foreach (int id in groupIds) main.Tables[1].Rows.Find(id).Delete();
            object[] saved = talk.Save_DS_Main(main);
            // DeleteGroup takes a pair of lists, group ids then host ids; DeleteHost takes the
            // host id list alone.
            object ids = command == Command.DeleteGroup ? (object)new object[] { groupIds.ToList(), hostIds.ToList() } : hostIds.ToList();
            talk.SendCommand(command, ids, "jobs", (int)saved[2]);
        }

        public void Send(Command command)
        {
            // Sends with no ids under the client name "jobs".
            talk.SendCommand(command, null, "jobs", 0);
            // The poll that saves logs and statistics runs every second here instead of every 30.
            ((System.Timers.Timer)Field("pollTimer")).Interval = 1000;
        }

        /// <summary>Changes general settings as a client saves them; returns the first one's old value.</summary>
        public string Settings(params string[] values)
        {
            DataSet settings = talk.Get_ServiceSettings_ForClient().Copy();
            // Values are name/value pairs; for example, Settings("DatabasePath", other) returns
            // the path in use before the change.
            string old = settings.Tables[0].Rows.Find(values[0])["Value"].ToString();
            for (int i = 0; i < values.Length; i += 2)
            {
                settings.Tables[0].Rows.Find(values[i])["Value"] = values[i + 1];
            }
            talk.Save_DS_ServiceSettings(settings);
            return old;
        }

        public string[] Hosts()
        {
            // Locks the same list object the service uses while it reads or changes its hosts.
            lock (Field("hosts"))
                return ((List<HostClass>)Field("hosts")).Select(h => h.ID + " " + h.Name + " in " + h.GroupTopId + (h.Enabled ? "" : " off")).ToArray();
        }

        /// <summary>A host's own e-mail list and SMS alarm switch as the service holds them.</summary>
        public string AlarmSettings(int id)
        {
            lock (Field("hosts"))
            {
                HostClass host = ((List<HostClass>)Field("hosts")).Single(h => h.ID == id);
                return host.ListTypeOfEmailRecepients + " " + host.LocalListEmailRecepients + " " + host.AlarmOnNotification.Sms;
            }
        }

        public string[] Groups()
        {
            lock (Field("groups"))
                return ((List<GroupClass>)Field("groups")).Select(g => g.ID + " " + g.Name + " top " + g.TopId).ToArray();
        }

        /// <summary>The results table a client gets from Get_DT_Results, one line a row.</summary>
        public string[] Results()
        {
            // Fetching results also re-registers the sink; the table is locked while its rows are
            // read.
            DataTable results = (DataTable)talk.Get_DT_Results("jobs", "0", "", sink)[0];
            lock (results)
                return results.Rows.Cast<DataRow>().Select(r => r["Id"] + " " + r["Type"] + " alarm " + r["AlarmStatus"]
                    + (r["Type"].ToString() == "Host" ? " lost " + r["LostPackets"] + " " + r["LastPingStatus"] + (r["SchedulerStatus"].ToString() != "0" ? " scheduler " + r["SchedulerStatus"] : "") : "")).ToArray();
        }

        public bool[] Status()
        {
            return new[] { ServerTalk.StatusPingProcess, ServerTalk.StatusTrnProcess, ServerTalk.StatusIsRegBasic };
        }

        public DataTable Stat(string log, int id)
        {
            // The table is named by log plus host id, for example PingLog5, for today.
            return talk.GetStatTable(log + id, DateTime.Now);
        }

        public int Dates(string log, int id)
        {
            return talk.GetDateList(id.ToString(), log).Count;
        }

        public void Clear(string log, string id)
        {
            // An id of "*" clears the log for every host.
            talk.ClearFromClient(log, id, DateTime.Now);
        }

        public bool[] StatisticsFiles(params string[] names)
        {
            string statistics = ServerTalk.Get_DS_ServiceSettings_ForServer().Tables[0].Rows.Find("DatabasePath")["Value"] + "\\Statistics\\";
            return names.Select(n => File.Exists(statistics + n)).ToArray();
        }

        /// <summary>Moves every host's watched time back, as if pinging had run that long.</summary>
        public void AgeHosts(TimeSpan age)
        {
            lock (Field("hosts"))
                foreach (HostClass host in (List<HostClass>)Field("hosts"))
                {
                    // Both the alarm time and the previous duration move back, so the host looks
                    // watched for the whole span.
                    host.AlarmDateTime = DateTime.Now - age;
                    host.PrevDur = age;
                }
        }

        public bool WaitForMessage(string start, int seconds)
        {
            // Matches by prefix, so the identifier can be left out or given in part.
            return WaitFor(() => { lock (messages) return messages.Any(m => m.StartsWith(start)); }, seconds);
        }

        /// <summary>Polls like a monitor, which also keeps this test's message sink registered.</summary>
        private bool WaitFor(Func<bool> done, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                // Each poll calls Get_DT_Results with the sink, as a monitor does, which keeps it
                // registered.
                talk.Get_DT_Results("jobs", "0", "", sink);
                if (done()) return true;
            }
            return done();
        }

        private static void Set(DataRow row, params object[] values)
        {
            for (int i = 0; i < values.Length; i += 2)
            {
                // Names missing from the row's table are skipped, so one pair list can serve both
                // hosts and groups.
                if (row.Table.Columns.Contains((string)values[i])) row[(string)values[i]] = values[i + 1];
            }
        }

        private object Field(string name)
        {
            // The fields are private on the base class, so they are looked up on that type, not on
            // JobsService.
            return typeof(global::PingAssist.PingAssist).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }
    }
}

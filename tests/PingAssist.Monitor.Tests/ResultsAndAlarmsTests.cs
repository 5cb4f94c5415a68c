/*
 * Drives the shared monitor from its service end and reads the effects on the monitor's UI thread.
 * The first test adds a host and starts pinging. It then has the service push result rows and
 * alarm messages, and checks the host list, the embedded bar, the tray queues, the event list and
 * the sound dialog. The second test counts the start and stop commands that the ribbon, the orb
 * menu and the tray send to the service. Controls are read only through m.Ui or m.WaitFor, because
 * they belong to the monitor's thread and results reach it through its poll.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ProgressODoom;
using ServerClient;
using Xunit;
using F = PingAssist.Monitor.Tests.MonitorFixture;

namespace PingAssist.Monitor.Tests
{
    /// <summary>
    /// Joins the Monitor collection, so the one MonitorFixture is shared and these tests never run
    /// in parallel with the other monitor tests.
    /// </summary>
    [Collection("Monitor")]
    public class ResultsAndAlarmsTests
    {
        readonly MonitorFixture m;
        public ResultsAndAlarmsTests(MonitorFixture m) { this.m = m; }

        /// <summary>
        /// Looked up by reflection on every read; it may only be read on the UI thread, so callers
        /// use it inside m.Ui or WaitFor.
        /// </summary>
        ListView List { get { return F.Field<ListView>(m.Form, "listViewHost1"); } }

        /// <summary>The results table as the service builds it (PingAssist.cs), one host row.</summary>
        static DataTable Results(long id, int last, string status, int alarm, int scheduler)
        {
            DataTable t = new DataTable("Results");
            foreach (string c in new[] { "Id", "LastPingResponse", "MinimalPingResponse", "AveragePingResponse", "MaximalPingResponse", "LostPackets", "AlarmStatus", "GroupTopId", "SchedulerStatus" })
                t.Columns.Add(c, typeof(int));
            t.Columns.Add("Type"); t.Columns.Add("LastPingStatus"); t.Columns.Add("Duration");
            DataRow r = t.NewRow();
            r["Id"] = id; r["Type"] = "Host"; r["LastPingResponse"] = last; r["LastPingStatus"] = status;
            r["MinimalPingResponse"] = 10; r["AveragePingResponse"] = 11; r["MaximalPingResponse"] = 12;
            // LostPackets follows from last: a negative response such as -1 gives 100, and
            // anything else gives 0. Minimum, average and maximum are fixed at 10, 11 and 12 so
            // exact texts can be checked.
            r["LostPackets"] = last < 0 ? 100 : 0; r["Duration"] = "00:00:05"; r["AlarmStatus"] = alarm;
            r["GroupTopId"] = 0; r["SchedulerStatus"] = scheduler;
            t.Rows.Add(r);
            return t;
        }

        /// <summary>
        /// First throws when no item has this text, so inside WaitFor a missing row ends the wait
        /// with an exception from Ui rather than a false.
        /// </summary>
        ListViewItem Item(string name) { return List.Items.Cast<ListViewItem>().First(i => i.Text == name); }

        [Fact]
        public void PolledResultsFillTheHostRowAndAlarmsRaiseSoundTrayAndEventLine()
        {
            DataSet ds = m.ServiceData();
            F.NewHost(ds, "r1", "127.0.0.1", m.RootId);
            new ServerTalk().Save_DS_Main(ds.GetChanges());
            // NewHost leaves Id unset, so the Id is read from a fresh copy of the service data
            // after the save.
            long id = (long)m.ServiceData().Tables[0].Select("Name = 'r1'")[0]["Id"];
            // The flag is set before the start message, and AddHost makes the monitor reload its
            // hosts. The wait below needs both effects: r1 listed and Start disabled.
            m.Server.StatusPingProcess = true;
            m.Server.SendMessage("Command.StartPingProcess", "test");
            m.Server.SendMessage("Command.AddHost", "another monitor");
            Assert.True(m.WaitFor(() => List.Items.Cast<ListViewItem>().Any(i => i.Text == "r1")
                && !F.Field<RibbonButton>(m.Form, "btnStart").Enabled));

            m.Server.Save_DT_Results(Results(id, 12, "Success", 100, 0));
            Assert.True(m.WaitFor(() => Item("r1").SubItems[2].Text == "12 ms"));
            m.Ui(() =>
            {
                // Sub-items 3 to 7 must read 10, 11, 12 ms, 0 % and the duration, as set in
                // Results.
                Assert.Equal(new[] { "10 ms", "11 ms", "12 ms", "0 %", "00:00:05" }, Item("r1").SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(3).Take(5).Select(s => s.Text));
                ProgressBarEx bar = (ProgressBarEx)((ListViewHost)List).GetEmbeddedControl(2, Item("r1").Index);
                Assert.Equal("12 ms", bar.Text);
                // With the timer stopped, the tray queue keeps its entries until the tick handler
                // is called by hand below. The confirm flag makes the alarm open a
                // SoundConfirmationForm.
                F.Field<System.Timers.Timer>(m.Form, "timerAlarmNotifications").Stop();
                F.SetField(m.Form, "MonitorSettings_ConfirmSoundAlarm", true);
            });

            // down: alarm on with sound and tray; the host is out of its schedule
            m.Server.Save_DT_Results(Results(id, -1, "TimedOut", 111, 1));
            // The result row updates the list, and this message supplies the text the event line
            // must end with.
            m.Server.SendMessage("Command.HostAlarmOn", "r1 (127.0.0.1) [TimedOut]");
            Assert.True(m.WaitFor(() => Item("r1").SubItems[2].Text == "TimedOut"));
            Assert.True(m.WaitFor(() => Application.OpenForms.OfType<SoundConfirmationForm>().Any()));
            m.Ui(() =>
            {
                // Scheduler status 1 must show as the disabled-host image.
                Assert.Equal((int)Pic.HostDisabled, Item("r1").ImageIndex);
                Assert.Equal(new[] { "r1" }, F.Field<List<string>>(m.Form, "TrayMessagesAlarmOn"));
                Assert.Contains(F.Field<ListView>(m.Form, "listVieweEvent").Items.Cast<ListViewItem>(), i => i.Text.EndsWith("Alarm on: r1 (127.0.0.1) [TimedOut]"));
                F.Call(m.Form, "timerAlarmNotifications_Tick", null, EventArgs.Empty);
                Assert.Empty(F.Field<List<string>>(m.Form, "TrayMessagesAlarmOn"));
                Application.OpenForms.OfType<SoundConfirmationForm>().First().Close();
                Assert.False(MainForm.SoundNotificationAlarmOn);
            });

            // back: alarm off with tray only
            m.Server.Save_DT_Results(Results(id, 3, "Success", 1, 0));
            // No alarm-off message is sent; the result row alone must queue r1 for the tray.
            Assert.True(m.WaitFor(() => F.Field<List<string>>(m.Form, "TrayMessagesAlarmOff").Contains("r1")));
            // The confirm flag and the ping process are set back for the other tests. An enabled
            // Start button shows the stop was handled.
            m.Ui(() => F.SetField(m.Form, "MonitorSettings_ConfirmSoundAlarm", false));
            m.Server.StatusPingProcess = false;
            m.Server.SendMessage("Command.StopPingProcess", "test");
            Assert.True(m.WaitFor(() => F.Field<RibbonButton>(m.Form, "btnStart").Enabled));
        }

        [Fact]
        public void StartAndStopAreSentFromRibbonOrbMenuAndTray()
        {
            // The lock guards sent against events raised off the calling thread. The handlers are
            // detached in finally so they don't stay on the shared server.
            List<string> sent = new List<string>();
            delCommandObj start = (p, who, n) => { lock (sent) sent.Add("start"); };
            delCommandObj stop = (p, who, n) => { lock (sent) sent.Add("stop"); };
            m.Server.OnStartPingProcess += start;
            m.Server.OnStopPingProcess += stop;
            try
            {
                m.Ui(() =>
                {
                    // OnClick is called by reflection. The order is checked right after Ui
                    // returns, so each command must reach the service before its click returns.
                    F.Call(F.Field<RibbonButton>(m.Form, "btnStart"), "OnClick", EventArgs.Empty);
                    F.Call(F.Field<RibbonOrbMenuItem>(m.Form, "ribbonOrbMenuStop"), "OnClick", EventArgs.Empty);
                    foreach (string item in new[] { "trayContextMenuStart", "trayContextMenuStop" })
                    {
                        // Each tray item is enabled first, because PerformClick does nothing on a
                        // disabled item.
                        F.Field<ToolStripMenuItem>(m.Form, item).Enabled = true;
                        F.Field<ToolStripMenuItem>(m.Form, item).PerformClick();
                    }
                });
                Assert.Equal(new[] { "start", "stop", "start", "stop" }, sent);
            }
            finally
            {
                m.Server.OnStartPingProcess -= start;
                m.Server.OnStopPingProcess -= stop;
            }
        }
    }
}

/*
 * Each test drives one area of the monitor's main form by calling its event handlers by name on
 * the UI thread through m.Ui. Modal dialogs the handlers open are answered by callbacks registered
 * with MonitorFixture.Answer before the click that opens them. Results are then read back from the
 * service's stored data, the monitor's client or the form's controls. The fixture instance is
 * shared by every test class in the xUnit "Monitor" collection, so these tests run one at a time
 * against the same form and service data. A test that adds or changes hosts also has to leave that
 * shared data usable for the others.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ServerClient;
using Xunit;

namespace PingAssist.Monitor.Tests
{
    /// <summary>
    /// Logs, export/import/print, bulk changes, tools, tray and registration, each driven through the
    /// monitor's own handlers against the fixture's service end.
    /// </summary>
    [Collection("Monitor")]
    public class LogsExportToolsTests
    {
        /// <summary>
        /// Shared fixture holding the monitor form, the server and the service data; a change saved
        /// here is still there in later tests.
        /// </summary>
        readonly MonitorFixture m;
        public LogsExportToolsTests(MonitorFixture m) { this.m = m; }

        /// <summary>Selects the host of that name alone in the host list; returns its Id.</summary>
        string Select(string name)
        {
            ListView list = MonitorFixture.Field<ListView>(m.Form, "listViewHost1");
            foreach (ListViewItem i in list.Items) i.Selected = i.Text == name;
            // Sub-item 8 is read as the host Id. If no item has that name, SelectedItems is empty
            // and the indexer throws, so tests fail at once on a missing host.
            return list.SelectedItems[0].SubItems[8].Text;
        }

        /// <summary>
        /// The handler gets a null sender and empty args, so this only reaches handlers that don't
        /// need either.
        /// </summary>
        void Click(string handler)
        {
            MonitorFixture.Call(m.Form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Fills the next file dialog by reaching into private fields of the platform's WinForms
        /// dialog form, then presses its open/save button as a user would.
        /// </summary>
        static void AnswerFile(string path)
        {
            MonitorFixture.Answer<Form>(f => f.GetType().Name == "DialogForm", f =>
            {
                FileDialog dialog = MonitorFixture.Field<FileDialog>(f, "owner");
                MonitorFixture.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                MonitorFixture.Field<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        /// <summary>
        /// The returned getter yields null until the message box has appeared. This lets a later
        /// answer wait on it, as the registration test does.
        /// </summary>
        static Func<string> AnswerMessage(DialogResult button)
        {
            string text = null;
            MonitorFixture.Answer<Form>(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                text = MonitorFixture.Field<string>(f, "msgbox_text");
                f.DialogResult = button;
            });
            return () => text;
        }

        DataRow ServiceHost(string name)
        {
            // Reads the service's current host table rather than the form's copy. Indexing [0]
            // throws when no host has that name.
            return m.ServiceData().Tables[0].Select("Name = '" + name + "'")[0];
        }

        [Fact]
        public void PingStatisticsAreShownAndClearedAndTheEventLogCleared()
        {
            string id = m.Ui(() => Select("loopback"));
            DataTable sample = new DataTable();
            foreach (string c in new[] { "Id", "MinimalPingResponse", "AveragePingResponse", "MaximalPingResponse", "LostPackets" })
                sample.Columns.Add(c);
            // Id, then minimal 1, average 2, maximal 3 and 0 lost packets, saved straight through
            // the server so the form has statistics to show.
            sample.Rows.Add(id, 1, 2, 3, 0);
            m.Server.SavePingStatistics(sample);

            m.Ui(() => Click("btnPingStatisticsShow1_Click"));
            Assert.True(m.WaitFor(() => Application.OpenForms.OfType<Form>().Any(f => f.Text == "PingStatistics - loopback")));
            m.Ui(() =>
            {
                Form log = Application.OpenForms.OfType<Form>().Single(f => f.Text == "PingStatistics - loopback");
                DataTable shown = (DataTable)log.Controls.OfType<DataGridView>().Single().DataSource;
                // The maximal value 3 comes back under the column MaxPing, so the shown table
                // renames what was saved as MaximalPingResponse.
                Assert.Equal("3", shown.Rows[0]["MaxPing"].ToString());
                log.Close();
                Click("btnPingStatisticsClear_Click");
                ListView events = MonitorFixture.Field<ListView>(m.Form, "listVieweEvent");
                events.Items.Add("event");
                Click("btnEventLogClear_Click");
                Assert.Empty(events.Items);
            });
            Client client = MonitorFixture.Field<Client>(m.Form, "_client");
            // After the clear, the client finds no dates and no table for today under this host's
            // statistics name.
            Assert.Empty(client.GetDateList(id, "PingStatistics"));
            Assert.Null(client.GetStatTable("PingStatistics" + id, DateTime.Today));
        }

        [Fact]
        public void HostsAndGroupsExportedToXmlImportBackWhole()
        {
            DataSet data = m.ServiceData();
            DataRow host = data.Tables[0].Select("Name = 'loopback'")[0];
            host["ListTypeOfEmailRecepients"] = 2;
            host["range1_1"] = 480;
            // Only the changed row is sent with GetChanges, so the export below carries email type
            // 2 and range1_1 480.
            new ServerTalk().Save_DS_Main(data.GetChanges());
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            m.Ui(() =>
            {
                Assert.Equal("Export Import", MonitorFixture.Field<ToolStripMenuItem>(m.Form, "toolStripMenuItem1").Text + " " + MonitorFixture.Field<ToolStripMenuItem>(m.Form, "toolStripMenuItem2").Text);
                // The form's DS_Main is swapped for a fresh copy of the service data, so the
                // export sees the values just saved.
                MonitorFixture.SetField(m.Form, "DS_Main", m.ServiceData());
                AnswerMessage(DialogResult.OK);
                AnswerFile(file);
                Click("toolStripMenuItem1_Click");
            });
            // Set back to 0 in the service so a later import can be told apart by the value 2
            // returning.
            host["ListTypeOfEmailRecepients"] = 0;
            new ServerTalk().Save_DS_Main(data.GetChanges());

            MessageBoxButtons asked = MessageBoxButtons.OK;
            m.Ui(() =>
            {
                MonitorFixture.Answer<Form>(f => f.GetType().Name == "MessageBoxForm", f =>
                {
                    asked = MonitorFixture.Field<MessageBoxButtons>(f, "msgbox_buttons");
                    f.DialogResult = DialogResult.No;
                });
                AnswerFile(file);
                // The first import asks Yes/No, and the answer No must leave the service's value
                // at 0.
                Click("toolStripMenuItem2_Click");
            });
            Assert.Equal(MessageBoxButtons.YesNo, asked);
            Assert.Equal("0", ServiceHost("loopback")["ListTypeOfEmailRecepients"].ToString());

            m.Ui(() =>
            {
                AnswerMessage(DialogResult.Yes);
                AnswerFile(file);
                Click("toolStripMenuItem2_Click");
            });

            DataRow imported = ServiceHost("loopback");
            Assert.Equal("2", imported["ListTypeOfEmailRecepients"].ToString());
            Assert.Equal("480", imported["range1_1"].ToString());
            // The import restores the host values and leaves the count of rows in the second table
            // unchanged.
            Assert.Equal(data.Tables[1].Rows.Count, m.ServiceData().Tables[1].Rows.Count);

            // A file that is no data set is refused as a wrong format.
            File.WriteAllText(file, "loopback 127.0.0.1");
            Func<string> refused = null;
            m.Ui(() =>
            {
                refused = AnswerMessage(DialogResult.OK);
                AnswerFile(file);
                Click("toolStripMenuItem2_Click");
            });
            Assert.Equal("Неправильный формат файла!", refused());
            File.Delete(file);
        }

        [Fact]
        public void SelectedHostsAreExportedAsTextAndShownForPrinting()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            string printed = null;
            m.Ui(() =>
            {
                Select("loopback");
                AnswerFile(file);
                Click("cntLvhExport_Click");
                MonitorFixture.Answer<PrintForm>(f => true, f =>
                {
                    printed = MonitorFixture.Field<ListView>(f, "lvTable").Items[0].SubItems[1].Text;
                    f.Close();
                });
                Click("cntLvhPrint_Click");
            });
            Assert.StartsWith("loopback\t127.0.0.1\t", File.ReadAllLines(file)[1]);
            Assert.Equal("127.0.0.1", printed);
            File.Delete(file);
        }

        [Fact]
        public void AlarmNotificationsOfTheSelectedHostsChangeOnlyWhereChecked()
        {
            m.Ui(() =>
            {
                Select("loopback");
                MonitorFixture.Answer<ChangeAlarmNotificationsForm>(f => true, f =>
                {
                    // Only the first checkbox is checked and the rest stay indeterminate. The host
                    // must gain sound on alarm-on while alarm-off stays false.
                    MonitorFixture.Field<CheckBox[]>(f, "chkAlarmOn")[0].CheckState = CheckState.Checked;
                    f.DialogResult = DialogResult.OK;
                });
                Click("cntLvhChangeAlarmNotifications_Click");
            });
            DataRow host = ServiceHost("loopback");
            Assert.True(Convert.ToBoolean(host["AlarmOnSoundNotification"]));
            Assert.False(Convert.ToBoolean(host["AlarmOffSoundNotification"]));

            // Confirmed with no host selected, nothing is saved and the host list stays, as it does
            // for the log and the ping options.
            m.Ui(() =>
            {
                ListView list = MonitorFixture.Field<ListView>(m.Form, "listViewHost1");
                // With no item selected, confirming each of the three option dialogs must neither
                // throw nor clear the host list.
                foreach (ListViewItem i in list.Items) i.Selected = false;
                MonitorFixture.Answer<ChangeAlarmNotificationsForm>(f => true, f => f.DialogResult = DialogResult.OK);
                Click("cntLvhChangeAlarmNotifications_Click");
                MonitorFixture.Answer<ChangeLogOptionsForm>(f => true, f => f.DialogResult = DialogResult.OK);
                Click("cntLvhChangeLogStatisticsOptions_Click");
                MonitorFixture.Answer<ChangePingOptionsForm>(f => true, f => f.DialogResult = DialogResult.OK);
                Click("cntLvhChangePingOptions_Click");
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "loopback");
            });
        }

        [Fact]
        public void TraceReachesTheHostAndAMissingExternalCommandIsReported()
        {
            string[] hop = null;
            Func<string> message = null;
            m.Ui(() =>
            {
                Select("loopback");
                // This answer fires only once the trace list has a row, so the callback reads a
                // finished hop.
                MonitorFixture.Answer<TraceForm>(f => MonitorFixture.Field<ListView>(f, "lvTrace").Items.Count > 0, f =>
                {
                    hop = MonitorFixture.Field<ListView>(f, "lvTrace").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                    f.Close();
                });
                Click("traceStripMenuItem_Click");
                // Registered after the trace and before the Telnet click, so it catches the
                // message reporting the missing command.
                message = AnswerMessage(DialogResult.OK);
                // The external commands menu is rebuilt each time the host menu opens.
                MonitorFixture.Call(m.Form, "cntLvh_Opening", null, new System.ComponentModel.CancelEventArgs());
                MonitorFixture.Field<ToolStripMenuItem>(m.Form, "cntLvhExternalCommands").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Telnet").PerformClick();
            });
            // Sub-items 0, 2 and 4 of the first hop hold its number, its address and its status.
            Assert.Equal(new[] { "1", "127.0.0.1", "Success" }, new[] { hop[0], hop[2], hop[4] });
            Assert.StartsWith("telnet 127.0.0.1", message());

            // A tool of the user's own, chosen with no host selected, does nothing.
            m.Ui(() =>
            {
                foreach (ListViewItem i in MonitorFixture.Field<ListView>(m.Form, "listViewHost1").Items) i.Selected = false;
                // The Tag holds the program path and an argument template; with nothing selected
                // the handler must simply return without error.
                MonitorFixture.Call(m.Form, "menuItem_Click", new ToolStripMenuItem { Tag = new[] { "/bin/echo", "%Host Name%" } }, EventArgs.Empty);
            });
        }

        [Fact]
        public void ScannerAddsTheAnsweringAddressesOfARangeAsHosts()
        {
            m.Ui(() =>
            {
                MonitorFixture.Answer<Form>(f => f.Text == "Scanner - address range", f =>
                {
                    f.Controls.OfType<TextBox>().Single().Text = "127.0.0.2-127.0.0.2";
                    f.DialogResult = DialogResult.OK;
                });
                // The host settings form is confirmed with its defaults for the found address.
                MonitorFixture.Answer<HostSettingsForm>(f => true, f => MonitorFixture.Field<Button>(f, "btnOK").PerformClick());
                Click("cntLvhScanerAdd_Click");
            });
            DataSet data = m.ServiceData();
            DataRow added = data.Tables[0].Select("Name = '127.0.0.2'").Single();
            Assert.Equal("127.0.0.2", added["IpAddress"]);
            added.Delete();
            // The added host is deleted again so the shared service data is left as other tests
            // expect.
            new ServerTalk().Save_DS_Main(data.GetChanges());
        }

        [Fact]
        public void TrayRestoresTheWindowAndClosingSavesTheWindowSizes()
        {
            string sizes = Path.Combine(Application.CommonAppDataPath, "msizes.xml");
            // Deleted first, so the file's presence after the shutdown close shows it was written
            // then.
            File.Delete(sizes);
            m.Ui(() =>
            {
                // minimised to the tray (Xvfb has no window manager to minimise with)
                m.Form.Hide();
                MonitorFixture.Call(m.Form, "trayIcon_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.True(m.Form.Visible);
                Assert.Equal(FormWindowState.Normal, m.Form.WindowState);
                FormClosingEventArgs close = new FormClosingEventArgs(CloseReason.UserClosing, false);
                MonitorFixture.Call(m.Form, "MainForm_FormClosing", null, close);
                // A close by the user is cancelled and the form stays open.
                Assert.True(close.Cancel);
                // A shutdown close is not cancelled and writes the window sizes, including
                // Panel1Width, to the file read below.
                MonitorFixture.Call(m.Form, "MainForm_FormClosing", null, new FormClosingEventArgs(CloseReason.WindowsShutDown, false));
            });
            DataSet saved = new DataSet();
            saved.ReadXml(sizes);
            Assert.NotEmpty(saved.Tables[0].Select("Key = 'Panel1Width'"));
        }

        [Fact]
        public void EveryRegistrationKeyIsRefusedAndTheNagPanelComesWhileUnregistered()
        {
            Func<string> refused = null;
            m.Ui(() =>
            {
                MonitorFixture.Answer<RegForm>(f => true, f =>
                {
                    MonitorFixture.Field<TextBox>(f, "txtKey").Text = "AAAA-BBBB-CCCC-DDDD";
                    refused = AnswerMessage(DialogResult.OK);
                    MonitorFixture.Field<Button>(f, "btnOK").PerformClick();
                    // A second answer cancels the reopened registration form once the refusal
                    // message has been seen, so the dialog loop can end.
                    MonitorFixture.Answer<RegForm>(r => refused() != null, r => r.DialogResult = DialogResult.Cancel);
                });
                Click("btnKey_Click");
                // A refused key must not set the restart flag.
                Assert.False(MainForm.flagApplicationRestart);

                Click("tmrRgn_Tick");
                // While unregistered, the timer tick shows the nag panel and hides the ribbon. The
                // start link then brings the ribbon back.
                Assert.True(MonitorFixture.Field<Panel>(m.Form, "panelNagScreen").Visible);
                Assert.False(MonitorFixture.Field<Control>(m.Form, "ribbon1").Visible);
                Click("linkLblStart_Click");
                Assert.True(MonitorFixture.Field<Control>(m.Form, "ribbon1").Visible);
            });
            Assert.Equal("The registration key is not valid.", refused());
        }
    }
}

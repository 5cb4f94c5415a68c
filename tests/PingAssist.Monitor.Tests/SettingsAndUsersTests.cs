/*
 * Works the monitor's settings, users, login, notification, language and directory dialogs on its
 * UI thread. Each result is checked where it lands: at the service through ServerTalk or the
 * monitor's Client, or in msetup.xml in the common application data folder. A modal dialog is
 * answered by a timer that MonitorFixture.Answer arms before the handler opening it runs. That
 * handler blocks in ShowDialog until the answer closes the form. Several tests put back shared
 * state in finally: the logged-in user, the service's event handlers, the UI culture and the
 * service language. They must, because every test uses one monitor and one service.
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
    [Collection("Monitor")]
    public class SettingsAndUsersTests
    {
        readonly MonitorFixture m;
        public SettingsAndUsersTests(MonitorFixture m) { this.m = m; }

        /// <summary>
        /// XORs each character with 235, and applying it twice gives back the input. The tests
        /// expect passwords at the service in this form.
        /// </summary>
        static string Xor(string s) { return new string(s.Select(c => (char)(c ^ 235)).ToArray()); }

        static DataRow User(Client client, string name)
        {
            // Reads the users fresh from the service on each call and gives null when no user has
            // the name; the rename check relies on that null.
            return client.Get_DS_Users().Tables[0].Select().FirstOrDefault(r => r["Name"].ToString() == name);
        }

        /// <summary>Arms the answer on the monitor's UI thread and clicks the handler there.</summary>
        void Click(string handler, Action arm = null)
        {
            // Arming and clicking happen in one UI call. The timer must be created on the UI
            // thread, and it can tick only once the handler's modal loop runs. Ui returns only
            // after the dialog has closed and the handler has finished.
            m.Ui(() =>
            {
                if (arm != null) arm();
                MonitorFixture.Call(m.Form, handler, null, EventArgs.Empty);
            });
        }

        /// <summary>
        /// User is read as an object and its bool field by name, so a name it lacks throws
        /// MissingFieldException.
        /// </summary>
        bool UserHas(string right) { return m.Ui(() => MonitorFixture.Field<bool>(MonitorFixture.Field<object>(m.Form, "User"), right)); }

        [Fact]
        public void AllSettingsSavesServicePagesToTheServiceAndTheMonitorPageToMsetup()
        {
            // The settings answer arms the external-commands answer before button8_Click opens
            // that dialog, then btnOk_Click saves everything.
            Click("btnAllSettings_Click", () => MonitorFixture.Answer<SettingsForm>(f => true, f =>
            {
                MonitorFixture.Field<CheckBox>(f, "chkStartPinging").Checked = true;
                MonitorFixture.Field<NumericUpDown>(f, "numDelayPinging").Value = 7;
                MonitorFixture.Field<TextBox>(f, "txtSmtpPassword").Text = "s3cret";
                MonitorFixture.Answer<ExternalCommandsForm>(c => true, c =>
                {
                    MonitorFixture.Field<TextBox>(c, "txtName").Text = "h8echo";
                    MonitorFixture.Field<TextBox>(c, "txtPath").Text = "/bin/echo";
                    c.DialogResult = DialogResult.OK;
                });
                MonitorFixture.Call(f, "button8_Click", null, EventArgs.Empty);
                MonitorFixture.Call(f, "btnOk_Click", null, EventArgs.Empty);
            }));

            DataTable general = new ServerTalk().Get_ServiceSettings_ForClient().Tables[0];
            // Rows.Find looks settings up by name. The delay comes back as the string "7" and the
            // password in its XOR form.
            Assert.Equal("7", general.Rows.Find("StartPingingDelay")["Value"]);
            Assert.Equal(Xor("s3cret"), general.Rows.Find("SmtpPassword")["Value"]);
            DataSet msetup = new DataSet();
            // The external command belongs to the monitor's own page, so it is read from
            // msetup.xml and not from the service.
            msetup.ReadXml(Path.Combine(Application.CommonAppDataPath, "msetup.xml"));
            Assert.Single(msetup.Tables["ExternalCommands"].Select("Name = 'h8echo' AND Path = '/bin/echo'"));

            // the service entry point shows the saved values again
            decimal delay = 0;
            string password = null;
            Click("btnServiceSettings_Click", () => MonitorFixture.Answer<SettingsForm>(f => true, f =>
            {
                // Values are copied inside the answer while the form is open and asserted once
                // Click returns.
                delay = MonitorFixture.Field<NumericUpDown>(f, "numDelayPinging").Value;
                password = MonitorFixture.Field<TextBox>(f, "txtSmtpPassword").Text;
                f.Close();
            }));
            Assert.Equal(7, delay);
            // The password reads back as typed, though the service holds the XOR form.
            Assert.Equal("s3cret", password);
        }

        [Fact]
        public void UsersFormAddsRenamesSetsThePasswordAndTheRightsAtTheService()
        {
            // Each sub-dialog answer is armed just before the UsersForm handler that opens it. In
            // order, the steps create h8op with StartStopPing, rename it to h8operator, set the
            // password pw and add EditHost.
            Click("btnUsers_Click", () => MonitorFixture.Answer<UsersForm>(f => true, users =>
            {
                MonitorFixture.Answer<UserAccountForm>(f => true, f =>
                {
                    MonitorFixture.Field<TextBox>(f, "txtUserName").Text = "h8op";
                    MonitorFixture.Field<CheckBox>(f, "chkStartStopPing").Checked = true;
                    MonitorFixture.Call(f, "btnOK_Click", null, EventArgs.Empty);
                });
                MonitorFixture.Call(users, "btnNewAccount_Click", null, EventArgs.Empty);
                MonitorFixture.Answer<UserChangeNameForm>(f => true, f =>
                {
                    MonitorFixture.Field<TextBox>(f, "txtUserName").Text = "h8operator";
                    MonitorFixture.Call(f, "btnOK_Click", null, EventArgs.Empty);
                });
                MonitorFixture.Call(users, "btnEdit_Click", null, EventArgs.Empty);
                MonitorFixture.Answer<UserChangePasswordForm>(f => true, f =>
                {
                    MonitorFixture.Field<TextBox>(f, "txtPassword").Text = "pw";
                    MonitorFixture.Field<TextBox>(f, "txtConfirm").Text = "pw";
                    MonitorFixture.Call(f, "btnOK_Click", null, EventArgs.Empty);
                });
                MonitorFixture.Call(users, "btnChangePassword_Click", null, EventArgs.Empty);
                MonitorFixture.Answer<UserChangePropertiesForm>(f => true, f =>
                {
                    MonitorFixture.Field<CheckBox>(f, "chkEditHost").Checked = true;
                    // Setting DialogResult closes the modal form with OK without calling its
                    // button handler.
                    f.DialogResult = DialogResult.OK;
                });
                MonitorFixture.Call(users, "btnChangeProperties_Click", null, EventArgs.Empty);
                users.Close();
            }));

            Client client = MonitorFixture.Field<Client>(m.Form, "_client");
            // The old name must be gone after the rename. The new row must hold the password in
            // XOR form and exactly the two rights set in the dialogs.
            Assert.Null(User(client, "h8op"));
            DataRow row = User(client, "h8operator");
            Assert.Equal(Xor("pw"), row["Password"]);
            Assert.Equal(new object[] { true, true, false, false, false },
                new[] { "StartStopPing", "EditHost", "EditServiceSettings", "EnableDisableServiceNotifications", "ClearLogs" }.Select(c => row[c]).ToArray());
        }

        [Fact]
        public void LoginTakesOnlyTheRightPasswordAndGivesTheUsersRights()
        {
            Client client = MonitorFixture.Field<Client>(m.Form, "_client");
            DataSet users = client.Get_DS_Users();
            DataRow row = users.Tables[0].NewRow();
            row["Name"] = "h8login";
            row["Password"] = Xor("pw2");
            // Only ClearLogs is set, so after login this user's rights can be told apart from the
            // administrator's.
            foreach (string right in new[] { "StartStopPing", "EditHost", "EditServiceSettings", "EnableDisableServiceNotifications", "ClearLogs" })
                row[right] = right == "ClearLogs";
            users.Tables[0].Rows.Add(row);
            client.Save_DS_Users(users.GetChanges());

            // Puts just the one name into the login combo box inside txtUser and types the
            // password. It then clicks login and returns LoginStatus, all on the UI thread.
            Func<string, string, bool> login = (name, password) => m.Ui(() =>
            {
                ComboBox box = MonitorFixture.Field<ComboBox>(MonitorFixture.Field<object>(m.Form, "txtUser"), "box");
                box.Items.Clear();
                box.Items.Add(name);
                box.SelectedIndex = 0;
                MonitorFixture.Field<RibbonTextBox>(m.Form, "txtPassword").TextBoxText = password;
                MonitorFixture.Call(m.Form, "btnLogin_Click", null, EventArgs.Empty);
                return MonitorFixture.Field<bool>(MonitorFixture.Field<object>(m.Form, "User"), "LoginStatus");
            });
            try
            {
                // The form checks logins against this set, which already holds h8login.
                MonitorFixture.SetField(m.Form, "DS_Users", client.Get_DS_Users());
                // Clicking login while logged in logs out, so the next click logs in; finally uses
                // the same step.
                if (UserHas("LoginStatus")) Click("btnLogin_Click");
                // The wrong password must raise a message box, and its OK answer is armed ahead of
                // it.
                m.Ui(() => MonitorFixture.AnswerMessageBox(DialogResult.OK));
                Assert.False(login("h8login", "wrong"));
                Assert.True(login("h8login", "pw2"));
                Assert.False(UserHas("AdminStatus"));
                // The ClearLogs column must give the ClearLogsAndStatistics right.
                Assert.True(UserHas("ClearLogsAndStatistics"));
                Assert.False(UserHas("EditServiceSettings"));
            }
            finally
            {
                // the other monitor tests run as the administrator
                if (UserHas("LoginStatus")) Click("btnLogin_Click");
                // Admin with an empty password logs back in; the assert after finally checks that
                // it did.
                login("Admin", "");
            }
            Assert.True(UserHas("AdminStatus"));
        }

        [Fact]
        public void NotificationSwitchesToggleTheServiceStateAndTheSavedMonitorSettings()
        {
            // the service's own toggles (PingAssist.cs wires them to these events)
            delCommandObj email = (p, who, n) => m.Server.StatusEmailNotification = !m.Server.StatusEmailNotification;
            delCommandObj net = (p, who, n) => m.Server.StatusNetworkNotification = !m.Server.StatusNetworkNotification;
            delCommandObj sms = (p, who, n) => m.Server.StatusSmsNotification = !m.Server.StatusSmsNotification;
            // The handlers are detached in finally so later tests get the service events without
            // them.
            m.Server.OnEmailNotifChanged += email; m.Server.OnNetworkNotifChanged += net; m.Server.OnSmsNotifChanged += sms;
            string[] handlers = { "btnEmailNotifications_Click", "btnNetNotifications_Click", "btnSmsNotifications_Click", "btnSoundNotifications_Click", "btnTrayNotifications_Click" };
            Client client = MonitorFixture.Field<Client>(m.Form, "_client");
            // clientName is read on the UI thread so the poll call below is made under the
            // monitor's own name.
            string name = m.Ui(() => MonitorFixture.Field<string>(m.Form, "clientName"));
            // the service's flags as the monitor's poll reads them, then the local switches as msetup.xml holds them
            Func<bool[]> state = () =>
            {
                DataSet msetup = new DataSet();
                msetup.ReadXml(Path.Combine(Application.CommonAppDataPath, "msetup.xml"));
                // Items 2 to 4 of the poll answer are taken as the three service flags, and the
                // last two values come from the General table of msetup.xml.
                return client.Get_DT_Results(name, "", "").Skip(2).Take(3).Cast<bool>()
                    .Concat(new[] { "EnableSoundAlarm", "EnableTrayAlarm" }.Select(k => Convert.ToBoolean(msetup.Tables["General"].Select("Key = '" + k + "'")[0]["Value"])))
                    .ToArray();
            };
            try
            {
                bool[] before = state();
                // Every switch is clicked once and all five values must flip. When that holds, the
                // second round flips them back, so the service and msetup.xml end as they began.
                foreach (string h in handlers) Click(h);
                Assert.Equal(before.Select(b => !b), state());
                foreach (string h in handlers) Click(h);
            }
            finally
            {
                m.Server.OnEmailNotifChanged -= email; m.Server.OnNetworkNotifChanged -= net; m.Server.OnSmsNotifChanged -= sms;
            }
        }

        [Fact]
        public void LanguageButtonSavesTheLanguageToTheServiceAndOffersTheRestart()
        {
            Client client = MonitorFixture.Field<Client>(m.Form, "_client");
            // Saved so finally can restore the UI thread's culture after the language handler has
            // run.
            System.Globalization.CultureInfo culture = m.Ui(() => System.Threading.Thread.CurrentThread.CurrentUICulture);
            string offer = null;
            object saved;
            try
            {
                // Cancel turns down the restart offer, so flagApplicationRestart must stay false
                // afterwards.
                Click("deDElanguage_Click", () => MonitorFixture.Answer<Form>(f => f.GetType().Name == "MessageBoxForm", f =>
                {
                    offer = MonitorFixture.Field<string>(f, "msgbox_text");
                    f.DialogResult = DialogResult.Cancel;
                }));
            }
            finally
            {
                m.Ui(() => System.Threading.Thread.CurrentThread.CurrentUICulture = culture);
                // the service's settings outlive this test run's monitor: put the language back
                DataSet settings = client.Get_DS_ServiceSettings();
                // The stored language is read before it is reset to en-US, so the assert after
                // finally checks what the button saved.
                saved = settings.Tables[0].Rows.Find("Language")["Value"];
                settings.Tables[0].Rows.Find("Language")["Value"] = "en-US";
                client.Save_DS_ServiceSettings(settings);
            }
            Assert.Equal("de-DE", saved);
            Assert.Contains("Restart now?", offer);
            Assert.False(MonitorFixture.Field<bool>(m.Form, "flagApplicationRestart"));
        }

        [Fact]
        public void DirectoryDialogBrowsesTheServiceFoldersAndTwoClientsLiveInOneProcess()
        {
            // a second client in the monitor's process (the first is the monitor's own)
            Client client = new Client("h8second", "127.0.0.1", 9000, "TalkIsGood");
            // TrimEnd drops a trailing slash so GetDirectoryName gives the real parent folder. The
            // walk below splits this path on '/'.
            string parent = Path.GetDirectoryName(Application.CommonAppDataPath.TrimEnd('/'));
            string picked = m.Ui(() =>
            {
                // The dialog gets the second client and browses folders through it, while the
                // monitor's own client stays connected.
                DirectoryDialogForm f = new DirectoryDialogForm(client, "localhost");
                MonitorFixture.Answer<DirectoryDialogForm>(d => true, d =>
                {
                    TreeView tree = MonitorFixture.Field<TreeView>(d, "trvExplorer");
                    TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text.EndsWith("(/)"));
                    foreach (string part in parent.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Each node is expanded before its child is looked up by name, starting
                        // from the root entry whose text ends in "(/)".
                        node.Expand();
                        node = node.Nodes.Cast<TreeNode>().First(n => n.Text == part);
                    }
                    tree.SelectedNode = node;
                    d.DialogResult = DialogResult.OK;
                });
                f.ShowDialog();
                // Read after ShowDialog returns; it must equal the parent path selected in the
                // tree.
                return f.GetDirectoryName;
            });
            Assert.Equal(parent, picked);
        }
    }
}

using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ServerClient;
using Xunit;

namespace PingAssist.Monitor.Tests
{
    /// <summary>
    /// One in-process service end (Server) and one monitor connected to it through its connect
    /// dialog, on a UI thread of their own; all monitor tests share them.
    /// </summary>
    public class MonitorFixture : IDisposable
    {
        public Server Server;
        public MainForm Form;
        public long RootId;
        readonly System.Collections.Generic.List<string> links = new System.Collections.Generic.List<string>();

        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int symlink(string target, string link);

        public MonitorFixture()
        {
            Directory.CreateDirectory(Application.CommonAppDataPath);
            foreach (string f in new[] { "Db\\Hosts.db", "msetup.xml", "msizes.xml", "ssetup.xml", "users.dat" })
                File.Delete(Path.Combine(Application.CommonAppDataPath, f.Replace('\\', Path.DirectorySeparatorChar)));
            // the form loads its art from beside the executable, which under the test runner is the test host's
            foreach (string dir in new[] { "Images", "Sounds" })
            {
                string link = Path.Combine(Application.StartupPath, dir);
                if (!Directory.Exists(link))
                {
                    File.Delete(link);
                    symlink(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir), link);
                    links.Add(link);
                }
            }
            // the connect dialog knows the service's port 9000 only
            Server = new Server("ServerChannel", 9000, "TalkIsGood");
            ServerTalk talk = new ServerTalk();
            DataSet ds = ServiceData();
            RootId = (long)ds.Tables[1].Select("TopId = -1")[0]["Id"];
            talk.Save_DS_Main(NewHost(ds, "loopback", "127.0.0.1", RootId).Table.DataSet.GetChanges());

            Exception error = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    Answer<Form>(f => f.GetType().Name == "ConnectForm", f =>
                    {
                        Field<TextBox>(f, "txtServiceAddress").Text = "127.0.0.1";
                        ((Button)f.AcceptButton).PerformClick();
                    });
                    Form = new MainForm();
                    Application.Run(Form);
                }
                catch (Exception e) { error = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            for (int i = 0; i < 600 && error == null; i++)
            {
                MainForm form = Form;
                if (form != null && form.IsHandleCreated && Ui(() => Field<TreeView>(form, "treeView1").Nodes.Count) > 0) break;
                Thread.Sleep(100);
            }
            if (error != null) throw error;
        }

        /// <summary>A host row of the service's schema with plain values.</summary>
        public static DataRow NewHost(DataSet ds, string name, string address, long groupId)
        {
            DataRow row = ds.Tables[0].NewRow();
            foreach (DataColumn c in ds.Tables[0].Columns)
                if (c.ColumnName != "Id") row[c] = c.DataType == typeof(string) ? (object)"" : 0;
            row["Name"] = name;
            row["IpAddress"] = address;
            row["GroupTopId"] = groupId;
            row["Enabled"] = 1;
            ds.Tables[0].Rows.Add(row);
            return row;
        }

        /// <summary>Runs on the monitor's UI thread and waits for it.</summary>
        public T Ui<T>(Func<T> f)
        {
            T result = default(T);
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Form.BeginInvoke((MethodInvoker)(() =>
            {
                try { result = f(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            }));
            if (!done.Wait(60000)) throw new TimeoutException("the monitor's UI thread did not answer");
            if (error != null) throw new Exception(error.Message, error);
            return result;
        }

        public void Ui(Action a) { Ui(() => { a(); return 0; }); }

        /// <summary>Waits until the condition, read on the UI thread, holds.</summary>
        public bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                if (Ui(condition)) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Arms a timer on the calling UI thread that answers the first open form that matches
        /// (a dialog the monitor shows modally).
        /// </summary>
        public static void Answer<T>(Func<T, bool> match, Action<T> answer) where T : Form
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(match);
                if (f == null || !f.Visible) return;
                t.Stop();
                answer(f);
            };
            t.Start();
        }

        /// <summary>Answers the next message box with the given button.</summary>
        public static void AnswerMessageBox(DialogResult button)
        {
            Answer<Form>(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = button);
        }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static void SetField(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>The hosts and groups as the service holds them now.</summary>
        public DataSet ServiceData()
        {
            // in one process the service hands out its own set: work on a copy, as a remote client would
            return ((DataSet)new ServerTalk().Get_DS_Main_ForClient()[0]).Copy();
        }

        public void Dispose()
        {
            try { Ui(() => { Form.Dispose(); Application.ExitThread(); }); } catch { }
            foreach (string link in links) File.Delete(link);
        }
    }

    [CollectionDefinition("Monitor")]
    public class MonitorCollection : ICollectionFixture<MonitorFixture> { }

    [Collection("Monitor")]
    public class MonitorStartTests
    {
        readonly MonitorFixture m;
        public MonitorStartTests(MonitorFixture m) { this.m = m; }

        [Fact]
        public void ConnectDialogGivesAClientAndTheMainWindowShowsTheServiceHosts()
        {
            Client client = MonitorFixture.Field<Client>(m.Form, "_client");
            Assert.NotNull(client);
            Assert.Equal("Admin", client.Get_DS_Users().Tables[0].Rows[0]["Name"]);
            m.Ui(() =>
            {
                Assert.True(MonitorFixture.Field<Control>(m.Form, "ribbon1").Visible);
                TreeView tree = MonitorFixture.Field<TreeView>(m.Form, "treeView1");
                Assert.Equal(m.RootId.ToString(), ((string[])tree.Nodes[0].Tag)[0]);
                ListView list = MonitorFixture.Field<ListView>(m.Form, "listViewHost1");
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "loopback" && i.SubItems[1].Text == "127.0.0.1");

                // A panel's caption follows the size the ribbon gives its buttons, and comes back whole.
                RibbonPanel notifications = MonitorFixture.Field<RibbonPanel>(m.Form, "ribbonPanel7");
                m.Form.Width = 700;
                Assert.Equal("Monitor ...", notifications.Text);
                m.Form.Width = 1400;
                Assert.Equal("Monitor notifications", notifications.Text);
                m.Form.Width = 1000;
            });
        }
    }
}

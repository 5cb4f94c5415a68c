/*
 * Seeds the service's SQLite database with one group and one host, starts a real PingAssist
 * service in its own AppDomain, and checks what OnStart loaded into its hosts, groups and
 * settings. The assembly attribute turns off test parallelization for the whole assembly, so tests
 * that share statics, files and ports run one at a time. StartedService runs inside the other
 * domain and returns its findings as plain strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using PingFunctional;
using ServerClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PingAssist.Service.Tests
{
    public class ServiceStartTests
    {
        [Fact]
        public void OnStartLoadsSettingsHostsAndGroupsFromTheDatabaseThroughServer()
        {
            // The service's Server takes the process-wide remoting URI and port 9000, so it runs in a
            // domain of its own.
            AppDomain domain = AppDomain.CreateDomain("service", null, AppDomain.CurrentDomain.SetupInformation);
            // Calls on the returned object run in the other domain.
            StartedService service = (StartedService)domain.CreateInstanceAndUnwrap(
                typeof(StartedService).Assembly.FullName, typeof(StartedService).FullName);

            string[] loaded = service.SeedAndStart();

            // The values are the host with its group id, the group name, the Language setting and
            // ServerTalk.StatusIsRegBasic.
            Assert.Equal(new[] { "local 127.0.0.1 in 1", "All", "en-US", "False" }, loaded);
            // The service is stopped before its domain is unloaded.
            service.Stop();
            AppDomain.Unload(domain);
        }
    }

    public class StartedService : global::PingAssist.PingAssist
    {
        public string[] SeedAndStart()
        {
            // The DataSet is used only for its table and column names when building the inserts.
            DataSet main = ServerTalk.Get_DS_Main_ForServer(false);
            string dbPath = ServerTalk.Get_DS_ServiceSettings_ForServer().Tables[0].Rows.Find("DatabasePath")["Value"].ToString();
            // Hosts.db is opened in the folder named by the DatabasePath setting.
            using (SQLiteConnection db = new SQLiteConnection("Data Source=" + dbPath + "\\Hosts.db;Version=3;"))
            {
                db.Open();
                // Both tables are emptied so that exactly one host and one group remain; the
                // Single calls after OnStart depend on that.
                new SQLiteCommand("delete from Hosts; delete from Groups;", db).ExecuteNonQuery();
                Insert(db, main.Tables["Groups"], "Id", 1, "TopId", -1, "Name", "All");
                // GroupTopId 1 links the host to the group inserted above with Id 1.
                Insert(db, main.Tables["Hosts"], "Id", 1, "GroupTopId", 1, "Name", "local", "IpAddress", "127.0.0.1");
            }
            // Clears the static DS_Main, which the read above used, before OnStart runs.
            ServerTalk.DS_Main = null;

            OnStart(new string[0]);

            // Reads the service's private fields by reflection after OnStart has filled them.
            HostClass host = ((List<HostClass>)Field("hosts")).Single();
            return new[] { host.Name + " " + host.IpAddress + " in " + host.GroupTopId, ((List<GroupClass>)Field("groups")).Single().Name,
                ((DataSet)Field("serviceSettings")).Tables[0].Rows.Find("Language")["Value"].ToString(), ServerTalk.StatusIsRegBasic.ToString() };
        }

        public new void Stop()
        {
            OnStop();
        }

        private object Field(string name)
        {
            return typeof(global::PingAssist.PingAssist).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        /// <summary>
        /// Builds one parameterised insert covering every column of the table. Values come as name
        /// and value pairs, and any column not named gets "" if it is a string column and 0
        /// otherwise. For Groups, Id becomes 1, TopId −1, Name "All", and every other column "" or
        /// 0.
        /// </summary>
        private static void Insert(SQLiteConnection db, DataTable table, params object[] values)
        {
            SQLiteCommand command = db.CreateCommand();
            IEnumerable<string> columns = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
            command.CommandText = "insert into " + table.TableName + " (" + string.Join(", ", columns) + ") values (@" + string.Join(", @", columns) + ")";
            foreach (DataColumn column in table.Columns)
            {
                int i = Array.IndexOf(values, column.ColumnName);
                command.Parameters.AddWithValue("@" + column.ColumnName, i >= 0 ? values[i + 1] : column.DataType == typeof(string) ? (object)"" : 0);
            }
            command.ExecuteNonQuery();
        }
    }
}

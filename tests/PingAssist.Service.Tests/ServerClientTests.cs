/*
 * Runs a Server on port 9100 in the test's own process and drives it through a Client as a monitor
 * would. It checks that a message reaches the client, reads the settings and users the server
 * gives when their files are gone, and saves changes to both. It then checks the saved values with
 * a new ServerTalk after clearing the static users cache. Last, it damages the users file and the
 * hosts database in turn and checks two things: the read fails, and once the file is put back, the
 * next read succeeds.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ServerClient;
using Xunit;

namespace PingAssist.Service.Tests
{
    public class ServerClientTests
    {
        [Fact]
        public void ClientReadsAndSavesSettingsUsersAndHostsThroughTheServer()
        {
            // Both files are deleted first, so the settings and users read below are those the
            // server gives with no files, and the asserted values hold on any machine.
            File.Delete(Application.CommonAppDataPath + "\\ssetup.xml");
            File.Delete(Application.CommonAppDataPath + "\\users.dat");
            // Uses port 9100, away from port 9000, which the service's own Server binds in the
            // jobs tests.
            Server server = new Server("ServerChannel", 9100, "TalkIsGood");
            // A client that has gone, registered before this one, doesn't keep the server's messages from it.
            new ServerTalk().RegisterHostToClient("gone", (info, identifier) => { throw new System.Runtime.Remoting.RemotingException("gone"); });
            Client client = new Client("test", "127.0.0.1", 9100, "TalkIsGood");
            string told = null;
            client.OnServerToClient += (message, data, identifier) => told = message + " " + identifier;
            server.SendMessage("Command.Refresh", "x");
            // The message arrives on another thread, so this polls every 100 ms for up to 5 s; on
            // a timeout told stays null and the next assert fails.
            for (int i = 0; i < 50 && told == null; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal("Command.Refresh x", told);

            DataSet settings = client.Get_DS_ServiceSettings();
            // The table order is part of the contract, because Tables[0] is read below as the
            // general settings.
            Assert.Equal(new[] { "General", "EmailRecipients", "NetworkRecipients", "Tasks", "SmsRecipients" },
                new[] { settings.Tables[0].TableName, settings.Tables[1].TableName, settings.Tables[2].TableName,
                    settings.Tables[3].TableName, settings.Tables[4].TableName });
            Assert.Equal("en-US", settings.Tables[0].Rows.Find("Language")["Value"]);
            Assert.Equal("False", settings.Tables[0].Rows.Find("StartPinging")["Value"]);
            Assert.Equal("0", settings.Tables[0].Rows.Find("StartPingingDelay")["Value"]);
            Assert.Equal("Admin", client.Get_DS_Users().Tables[0].Rows[0]["Name"]);

            settings.Tables[0].Rows.Find("StartPingingDelay")["Value"] = "30";
            // The test treats a non-null return from a save as success, here and for the users
            // save below.
            Assert.NotNull(client.Save_DS_ServiceSettings(settings));
            DataSet users = client.Get_DS_Users();
            users.Tables[0].Rows[0]["Name"] = "Boss";
            Assert.NotNull(client.Save_DS_Users(users));

            // Clearing the static users cache makes the new ServerTalk read users.dat from disk,
            // so the name proves the save was written.
            ServerTalk.DS_Users = null;
            ServerTalk fresh = new ServerTalk();
            Assert.Equal("30", fresh.Get_ServiceSettings_ForClient().Tables[0].Rows.Find("StartPingingDelay")["Value"]);
            Assert.Equal("Boss", fresh.Get_DS_Users().Tables[0].Rows[0]["Name"]);

            // A users file that can't be read, here cut short, fails the read and is kept for the next one.
            string usersFile = Application.CommonAppDataPath + "\\users.dat";
            byte[] saved = File.ReadAllBytes(usersFile);
            // Keeps only the first 40 bytes, so the file can no longer be read.
            File.WriteAllBytes(usersFile, saved.Take(40).ToArray());
            ServerTalk.DS_Users = null;
            Assert.ThrowsAny<System.Exception>(() => fresh.Get_DS_Users());
            // The length is still 40, so the failed read neither deleted nor rewrote the file.
            Assert.Equal(40, new FileInfo(usersFile).Length);
            File.WriteAllBytes(usersFile, saved);
            Assert.Equal("Boss", fresh.Get_DS_Users().Tables[0].Rows[0]["Name"]);

            // So is a hosts database that can't be opened: the read after it builds the hosts and groups whole.
            string hostsFile = settings.Tables[0].Rows.Find("DatabasePath")["Value"] + "\\Hosts.db";
            // Keeps any existing database, or null if there is none, so the step at 276 can
            // restore or remove it.
            byte[] hosts = File.Exists(hostsFile) ? File.ReadAllBytes(hostsFile) : null;
            File.WriteAllText(hostsFile, "loopback 127.0.0.1");
            // Clearing the cache makes the client's next Get_DS_Main open the damaged file.
            ServerTalk.DS_Main = null;
            Assert.ThrowsAny<System.Exception>(() => client.Get_DS_Main());
            if (hosts != null) File.WriteAllBytes(hostsFile, hosts); else File.Delete(hostsFile);
            // The first element of Get_DS_Main's result is the DataSet; two tables means both
            // hosts and groups were built.
            Assert.Equal(2, ((DataSet)client.Get_DS_Main()[0]).Tables.Count);
        }
    }
}

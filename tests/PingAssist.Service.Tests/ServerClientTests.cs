using System.Data;
using System.IO;
using System.Windows.Forms;
using ServerClient;
using Xunit;

namespace PingAssist.Service.Tests
{
    public class ServerClientTests
    {
        [Fact]
        public void ClientReadsAndSavesSettingsAndUsersThroughTheServer()
        {
            // Both files are removed so the server has to create them again, and the asserts below
            // then see the default settings and the default Admin user.
            File.Delete(Application.CommonAppDataPath + "\\ssetup.xml");
            File.Delete(Application.CommonAppDataPath + "\\users.dat");
            Server server = new Server("ServerChannel", 9100, "TalkIsGood");
            Client client = new Client("test", "127.0.0.1", 9100, "TalkIsGood");

            DataSet settings = client.Get_DS_ServiceSettings();
            Assert.Equal(new[] { "General", "EmailRecipients", "NetworkRecipients", "Tasks", "SmsRecipients" },
                new[] { settings.Tables[0].TableName, settings.Tables[1].TableName, settings.Tables[2].TableName,
                    settings.Tables[3].TableName, settings.Tables[4].TableName });
            Assert.Equal("en-US", settings.Tables[0].Rows.Find("Language")["Value"]);
            Assert.Equal("False", settings.Tables[0].Rows.Find("StartPinging")["Value"]);
            Assert.Equal("0", settings.Tables[0].Rows.Find("StartPingingDelay")["Value"]);
            Assert.Equal("Admin", client.Get_DS_Users().Tables[0].Rows[0]["Name"]);

            // Only this one value changes; the saved set still holds every table read above.
            settings.Tables[0].Rows.Find("StartPingingDelay")["Value"] = "30";
            Assert.NotNull(client.Save_DS_ServiceSettings(settings));
            DataSet users = client.Get_DS_Users();
            users.Tables[0].Rows[0]["Name"] = "Boss";
            Assert.NotNull(client.Save_DS_Users(users));

            // DS_Users is static, so it is cleared here; otherwise the fresh ServerTalk could
            // answer from the users already held in memory instead of loading what was saved.
            ServerTalk.DS_Users = null;
            ServerTalk fresh = new ServerTalk();
            Assert.Equal("30", fresh.Get_ServiceSettings_ForClient().Tables[0].Rows.Find("StartPingingDelay")["Value"]);
            Assert.Equal("Boss", fresh.Get_DS_Users().Tables[0].Rows[0]["Name"]);
        }
    }
}

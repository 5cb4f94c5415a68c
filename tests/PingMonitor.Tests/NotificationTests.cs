/*
 * Starts a local HTTP server and an aiosmtpd SMTP server as Python processes, points the app's
 * e-mail, Telegram, Bale and SMS settings at them, and checks what they received. OutsideServers
 * picks free loopback ports, waits until each port accepts TCP connections, collects the SMTP
 * server's printed mail, and fetches the HTTP server's message listing. One test takes a node down
 * and back up and waits for alerts on every channel. The other sends SMS through two providers
 * from SmsServiceFactory and checks the error for an invalid number.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Settings;
using PingMonitor.Core.Models.SMS;
using PingMonitor.Services.SMS;
using Xunit;

namespace PingMonitor.Tests
{
    /// <summary>
    /// The notification servers' stand-in (stubs/notify_servers.py) and Debian's aiosmtpd, each on a
    /// free port of 127.0.0.1.
    /// </summary>
    public sealed class OutsideServers : IDisposable
    {
        private readonly Process _notify;
        private readonly Process _smtp;
        /// <summary>
        /// Output lines arrive on a thread-pool thread, so every access to this builder is under a
        /// lock on it.
        /// </summary>
        private readonly StringBuilder _mail = new StringBuilder();
        /// <summary>
        /// Both ports are chosen by field initializers, before the constructor starts either
        /// process.
        /// </summary>
        private readonly int _notifyPort = FreePort();
        public readonly int SmtpPort = FreePort();

        public OutsideServers()
        {
            var dir = AppContext.BaseDirectory;
            // Walks up from the test output folder until stubs/notify_servers.py is found; past
            // the root GetDirectoryName returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "notify_servers.py")))
                dir = Path.GetDirectoryName(dir);
            // Each instance gets its own store file, so messages from one test never appear in
            // another's listing.
            var store = Path.Combine(Path.GetTempPath(), "pm-notify-" + Guid.NewGuid().ToString("N") + ".jsonl");
            _notify = Run($"\"{Path.Combine(dir, "stubs", "notify_servers.py")}\" {_notifyPort} --store \"{store}\"");
            // -u turns off Python's output buffering, so each printed mail reaches the handler as
            // it is received.
            _smtp = Run($"-u -m aiosmtpd -n -l 127.0.0.1:{SmtpPort}");
            _smtp.OutputDataReceived += (s, e) => { lock (_mail) _mail.AppendLine(e.Data); };
            // Asynchronous reading starts after the handler is attached, so no line is missed.
            _smtp.BeginOutputReadLine();
            // Blocks until each port accepts a connection, up to 20 seconds per port, so tests
            // send nothing before the servers listen.
            foreach (var port in new[] { _notifyPort, SmtpPort })
                Started.Until(() => { try { new TcpClient("127.0.0.1", port).Dispose(); return true; } catch (SocketException) { return false; } }).Wait();
        }

        public string Url(string path) => $"http://127.0.0.1:{_notifyPort}/{path}";

        /// <summary>
        /// The listing comes back as UTF-8 text and is searched with plain substring checks.
        /// </summary>
        public string Messages() => new WebClient { Encoding = Encoding.UTF8 }.DownloadString(Url("messages"));

        public string Mail() { lock (_mail) return _mail.ToString(); }

        private static Process Run(string arguments) => Process.Start(new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false, RedirectStandardOutput = true });

        /// <summary>
        /// Binding port 0 makes the OS pick an unused port; it is released at once so a child
        /// process can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            _notify.Kill();
            _smtp.Kill();
        }
    }

    public class NotificationTests
    {
        [Fact]
        public async Task DownAndRecoveryAlertsReachEMailTelegramAndBale()
        {
            using var servers = new OutsideServers();
            using var services = Started.WithTrial();
            var settings = services.GetRequiredService<ISettingsService>();
            var config = await settings.LoadConfigAsync();
            // E-mail goes to the local SMTP server. Telegram and Bale point at the HTTP server
            // with different tokens and chat ids, so their messages can be told apart.
            config.Email = new EmailSettings { IsEnabled = true, SmtpServer = "127.0.0.1", SmtpPort = servers.SmtpPort, Username = "monitor@example.test" };
            config.Telegram = new TelegramSettings { IsEnabled = true, BaseUrl = servers.Url("telegram/bot"), BotToken = "t1", ChatId = "70" };
            config.Bale = new BaleSettings { IsEnabled = true, BaseUrl = servers.Url("bale/bot"), BotToken = "b1", ChatId = "80" };
            await settings.SaveConfigAsync(config);

            var nodes = services.GetRequiredService<INodeManager>();
            await nodes.InitializeAsync();
            // A zero timeout makes every ping time out, and MaxConsecutiveTimeouts 1 makes the
            // first timeout enough to send the offline message.
            var node = (await nodes.AddNodeAsync(new Pinger
            {
                Name = "loopback", IP = "127.0.0.1", PingInterval = 200, PingTimeout = 0, MaxConsecutiveTimeouts = 1,
                OfflineMessage = "loopback is down", OnlineMessage = "loopback is up",
                EnableEmail = true, RecipientsEmail = new[] { "ops@example.test" }, EnableTelegram = true, EnableBale = true
            })).Node;
            // Waits for the down alert in the HTTP listing and for a mail to the recipient in the
            // SMTP output.
            await Started.Until(() => servers.Messages().Contains("loopback is down") && servers.Mail().Contains("To: ops@example.test"));
            // Recovery relies on the running pings seeing this change on the returned node.
            node.PingTimeout = 1000;
            await Started.Until(() => servers.Messages().Contains("loopback is up"));

            var messages = servers.Messages();
            Assert.Contains("\"service\": \"telegram\"", messages);
            // Chat id 80 as a recipient shows the Bale send arrived too.
            Assert.Contains("\"to\": \"80\"", messages);
            // Splitting on aiosmtpd's "MESSAGE FOLLOWS" marker gives one more piece than there are
            // mails, so 3 or more pieces means the down and up mails both arrived.
            await Started.Until(() => servers.Mail().Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None).Length >= 3);
        }

        [Fact]
        public async Task SmsProvidersSendThroughTheirApisAndReportTheirErrors()
        {
            using var servers = new OutsideServers();
            using var services = Started.WithTrial();
            var settings = services.GetRequiredService<ISettingsService>();
            var config = await settings.LoadConfigAsync();
            // Both SMS providers use base URLs on the local HTTP server.
            config.Sms.Negar = new NegarSettings { IsEnabled = true, BaseUrl = servers.Url("negar"), Username = "u", Password = "p", Originator = "3000" };
            config.Sms.Kavehnegar = new KavehnegarSettings { IsEnabled = true, BaseUrl = servers.Url("kavehnegar"), ApiKey = "k1", Gateway = "1000" };
            await settings.SaveConfigAsync(config);
            var factory = services.GetRequiredService<SmsServiceFactory>();

            var negar = await factory.Create(SmsProvider.Negar).SendMessageAsync("loopback is down", "09120000001");
            var kavehnegar = await factory.Create(SmsProvider.Kavehnegar).SendMessageAsync("loopback is down", "09120000002");
            // A number that is not numeric must be refused, with the reason in ErrorMessage.
            var refused = await factory.Create(SmsProvider.Negar).SendMessageAsync("loopback is down", "not-a-number");

            Assert.True(negar.IsSent);
            Assert.True(kavehnegar.IsSent);
            // Splitting on the text gives one piece more than its count, so 3 pieces minus 1 gives
            // 2: the two accepted sends, and nothing from the refused one.
            Assert.Equal(2, servers.Messages().Split(new[] { "loopback is down" }, StringSplitOptions.None).Length - 1);
            Assert.False(refused.IsSent);
            Assert.Equal("One or more recipient numbers are invalid", refused.ErrorMessage);
        }
    }
}

/*
 * Saves channel settings through one provider and loads them through a second one over the same
 * data folder. Program.CreateServices is called directly the second time, so it reuses the
 * XDG_DATA_HOME set by Started.WithTrial.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Interfaces;
using PingMonitor.WinForms;
using Xunit;

namespace PingMonitor.Tests
{
    public class SettingsTests
    {
        [Fact]
        public async Task ChannelSettingsSavedInOneRunAreLoadedInTheNext()
        {
            using (var services = Started.WithTrial())
            {
                var settings = services.GetRequiredService<ISettingsService>();
                var config = await settings.LoadConfigAsync();
                // A fresh folder starts with the public Telegram bot API URL as its default.
                Assert.Equal("https://api.telegram.org/bot", config.Telegram.BaseUrl);
                config.Email.SmtpServer = "127.0.0.1";
                config.Email.SmtpPort = 2525;
                config.Telegram.BaseUrl = "http://127.0.0.1:8089/telegram/bot";
                config.Bale.ChatId = "80";
                // The active SMS provider is stored by name.
                config.Sms.ActiveProvider = "Kavehnegar";
                config.Sms.Negar.BaseUrl = "http://127.0.0.1:8089/negar";
                await settings.SaveConfigAsync(config);
            }

            using (var services = Program.CreateServices())
            {
                var config = await services.GetRequiredService<ISettingsService>().LoadConfigAsync();
                // Each changed value must come back unchanged from the second provider.
                Assert.Equal(2525, config.Email.SmtpPort);
                Assert.Equal("http://127.0.0.1:8089/telegram/bot", config.Telegram.BaseUrl);
                Assert.Equal("80", config.Bale.ChatId);
                Assert.Equal("Kavehnegar", config.Sms.ActiveProvider);
                Assert.Equal("http://127.0.0.1:8089/negar", config.Sms.Negar.BaseUrl);
            }
        }
    }
}

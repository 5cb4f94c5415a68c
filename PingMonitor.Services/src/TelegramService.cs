/*
 * Sends a text message to a Telegram chat through the bot HTTP API, using settings read live from
 * an options monitor. Sending is skipped silently when the feature is disabled or the token or
 * chat id is missing. Network and HTTP failures are logged instead of thrown.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Settings;

namespace PingMonitor.Services
{
    public class TelegramService : ITelegramService
    {
        private readonly IOptionsMonitor<ConfigData> _configMonitor;
        private readonly ILogService _logService;
        /// <summary>
        /// Static, so every instance shares one client and its connections.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        public TelegramService(IOptionsMonitor<ConfigData> configMonitor, ILogService logService)
        {
            _configMonitor = configMonitor ?? throw new ArgumentNullException(nameof(configMonitor));
            _logService = logService ?? throw new ArgumentNullException(nameof(logService));
        }

        /// <summary>
        /// Reads CurrentValue on each access, so settings reloaded by the monitor apply to the next
        /// message.
        /// </summary>
        private TelegramSettings Settings => _configMonitor.CurrentValue.Telegram;

        public async Task SendMessageAsync(string message)
        {
            // Captured once so the checks and the URL use one snapshot, even if the configuration
            // reloads during the call.
            var settings = Settings;

            if (!settings.IsEnabled || string.IsNullOrEmpty(settings.BotToken) || string.IsNullOrEmpty(settings.ChatId))
            {
                return;
            }

            try
            {
                // The token is appended directly after BaseUrl with no separator. A BaseUrl ending
                // in "/bot" with token "T" gives ".../botT/sendMessage".
                var url = $"{settings.BaseUrl}{settings.BotToken}/sendMessage";
                using var content = new StringContent(JsonSerializer.Serialize(new
                {
                    chat_id = settings.ChatId,
                    text    = message,
                    parse_mode = "Markdown"
                }), Encoding.UTF8, "application/json");

                var response = await _httpClient.PostAsync(url, content);
                // A non-success response is logged as a warning that includes the response body,
                // and the method still returns normally.
                if (!response.IsSuccessStatusCode)
                {
                    var error = await response.Content.ReadAsStringAsync();
                    await _logService.LogWarningAsync($"Telegram API Error: {response.StatusCode} - {error}");
                }
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to send Telegram message: {message}");
            }
        }
    }
}

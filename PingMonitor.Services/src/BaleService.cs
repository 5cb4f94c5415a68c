/*
 * Sends text notifications to a Bale bot chat over HTTP. It reads its settings from the live
 * configuration on each call, so edits apply without a restart. A send does nothing when the
 * feature is disabled or the token or chat id is missing. Failures are logged rather than thrown.
 */
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using Microsoft.Extensions.Options;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace PingMonitor.Services;

public class BaleService : IBaleService
{
    private readonly IOptionsMonitor<ConfigData> _configMonitor;
    private readonly ILogService _logService;

    public BaleService(
        IOptionsMonitor<ConfigData> configMonitor,
        ILogService logService)
    {
        _configMonitor = configMonitor;
        _logService = logService;
    }

    private BaleSettings Settings => _configMonitor.CurrentValue.Bale;

    public async Task SendMessageAsync(string message)
    {
        var settings = Settings;

        if (!settings.IsEnabled || string.IsNullOrEmpty(settings.BotToken) || string.IsNullOrEmpty(settings.ChatId))
        {
            return;
        }

        try
        {
            // The URL is built by plain concatenation, so BaseUrl must already end exactly where
            // the token begins.
            var url = $"{settings.BaseUrl}{settings.BotToken}/sendMessage";
            var payload = new
            {
                chat_id = settings.ChatId,
                text = message
            };

            string jsonContent = JsonSerializer.Serialize(payload);

            using (var content = new StringContent(jsonContent, Encoding.UTF8, "application/json"))
            {
                var response = await _httpClient.PostAsync(url, content);
                var responseBody = await response.Content.ReadAsStringAsync();

                // A non-success response is logged as a warning with its body and is not retried.
                if (!response.IsSuccessStatusCode)
                {
                    await _logService.LogWarningAsync($"Bale API Error: {response.StatusCode} - {responseBody}");
                }
            }
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, $"Failed to send Bale message: {message}");
        }
    }

    /// <summary>
    /// One static client is shared by every instance and every call.
    /// </summary>
    private static readonly HttpClient _httpClient = new HttpClient();
}

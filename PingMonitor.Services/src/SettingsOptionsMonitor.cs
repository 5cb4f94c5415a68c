using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using Microsoft.Extensions.Options;

namespace PingMonitor.Services;

/// <summary>
/// Hands the configuration held by the settings service to the services that read
/// IOptionsMonitor&lt;ConfigData&gt;. The settings service caches one instance that saves update
/// in place, so every read sees the saved values; node changes reach the ping service through the
/// node manager, so no change callbacks are raised.
/// </summary>
public class SettingsOptionsMonitor : IOptionsMonitor<ConfigData>
{
    private readonly ISettingsService _settingsService;

    public SettingsOptionsMonitor(ISettingsService settingsService)
    {
        _settingsService = settingsService;
    }

    public ConfigData CurrentValue => Task.Run(() => _settingsService.LoadConfigAsync()).GetAwaiter().GetResult() ?? new ConfigData();

    public ConfigData Get(string name) => CurrentValue;

    public IDisposable OnChange(Action<ConfigData, string> listener) => new NoChanges();

    private sealed class NoChanges : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

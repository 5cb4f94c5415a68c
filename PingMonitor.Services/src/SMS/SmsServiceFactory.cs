/*
 * Builds a new ISmsService for a chosen provider, reading the current ConfigData on each call so
 * that reloaded settings reach later instances.
 */
using Microsoft.Extensions.Options;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.SMS;

namespace PingMonitor.Services.SMS
{
    public class SmsServiceFactory
    {
        private readonly ILogService _logger;
        private readonly IOptionsMonitor<ConfigData> _configMonitor;

        public SmsServiceFactory(
            ILogService logger, 
            IOptionsMonitor<ConfigData> configMonitor)
        {
            _logger = logger;
            _configMonitor = configMonitor;
        }

        public ISmsService Create(SmsProvider provider)
        {
            var config = _configMonitor.CurrentValue;
            
            return provider switch 
            {
                SmsProvider.Negar => new NegarService(config.Sms.Negar, _logger),
                SmsProvider.Kavehnegar => new KavehnegarService(config.Sms.Kavehnegar, _logger),
                _ => throw new NotSupportedException($"Provider {provider} not supported")
            };
        }

        public ISmsService CreateFromConfig()
        {
            var config = _configMonitor.CurrentValue;
            // Lowercased so matching ignores case, so "KavehNegar" selects Kavehnegar; a null or
            // unknown name falls back to Negar without throwing.
            var providerName = config.Sms.ActiveProvider?.ToLower();
            
            return providerName switch
            {
                "negar" => Create(SmsProvider.Negar),
                "kavehnegar" => Create(SmsProvider.Kavehnegar),
                _ => Create(SmsProvider.Negar)
            };
        }
    }
}

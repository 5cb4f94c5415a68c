/*
 * Plain data classes for configuration and results. Pinger describes one host, ConfigData gathers
 * the hosts and the four notification channels, and the Settings and SMS namespaces hold
 * per-channel options and provider replies. Most string, collection and settings properties start
 * non-null, so newly built objects can be read without null checks; those of StatusHistory and the
 * SMS reply classes, and NodeOperationResult.Node, start null.
 */
using PingMonitor.Core.Models.Settings;

namespace PingMonitor.Core.Models
{
    /// <summary>
    /// One monitored host and how it is pinged and reported.
    /// </summary>
    public class Pinger
    {
        /// <summary>
        /// A new Guid each time one is constructed; assigning Id, as a deserializer does, replaces
        /// it.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = string.Empty;
        public string IP { get; set; } = string.Empty;
        /// <summary>
        /// These three defaults apply only to newly constructed objects; the matching NodeEntity
        /// columns have none and start at 0.
        /// </summary>
        public int PingTimeout { get; set; } = 1000;
        public int PingInterval { get; set; } = 5000;
        public int MaxConsecutiveTimeouts { get; set; } = 5;
        public string OnlineMessage { get; set; } = string.Empty;
        public string OfflineMessage { get; set; } = string.Empty;
        public bool IsPaused { get; set; }
        public DateTime? MuteUntil { get; set; }
        public bool EnableEmail { get; set; }
        /// <summary>
        /// Empty arrays rather than null, so a node with no recipients can be iterated directly.
        /// </summary>
        public string[] RecipientsEmail { get; set; } = Array.Empty<string>();
        public bool EnableTelegram { get; set; }
        public bool EnableBale { get; set; }
        public bool EnableSms { get; set; }
        public string GatewaySms { get; set; } = string.Empty;
        public string[] RecipientsSms { get; set; } = Array.Empty<string>();
    }

    /// <summary>
    /// The whole configuration: the nodes keyed by their Id and the notification channels.
    /// </summary>
    public class ConfigData
    {
        /// <summary>
        /// The keys are strings, and this class does not itself relate a key to the Id of the
        /// Pinger it holds.
        /// </summary>
        public Dictionary<string, Pinger> Pingers { get; set; } = new Dictionary<string, Pinger>();
        /// <summary>
        /// Every channel block is created up front, so a freshly built ConfigData has each channel
        /// present but disabled.
        /// </summary>
        public EmailSettings Email { get; set; } = new EmailSettings();
        public TelegramSettings Telegram { get; set; } = new TelegramSettings();
        public BaleSettings Bale { get; set; } = new BaleSettings();
        public SmsSettings Sms { get; set; } = new SmsSettings();
    }

    /// <summary>
    /// Same shape as TelegramSettings, with its own default base address.
    /// </summary>
    public class BaleSettings
    {
        public bool IsEnabled { get; set; }
        public string BaseUrl { get; set; } = "https://tapi.bale.ai/bot";
        public string BotToken { get; set; } = string.Empty;
        public string ChatId { get; set; } = string.Empty;
        public bool UseTemplateMessage { get; set; }
        public string OnlineTemplateMessage { get; set; } = string.Empty;
        public string OfflineTemplateMessage { get; set; } = string.Empty;
    }

    /// <summary>
    /// One ping result of a node as read from or written to the history.
    /// </summary>
    public class StatusHistory
    {
        /// <summary>
        /// A Guid here, while NodeHistoryEntity's Id is a long, so the two keys are of different
        /// types.
        /// </summary>
        public Guid Id { get; set; }
        public Guid NodeId { get; set; }
        public string IP { get; set; }
        public DateTime Timestamp { get; set; }
        public bool IsOnline { get; set; }
        public long ResponseTimeMs { get; set; }
        public int ConsecutiveTimeouts { get; set; }
        public string Message { get; set; }
    }

    public class HistoryStatistics
    {
        public int TotalRecords { get; set; }
        public int SuccessCount { get; set; }
        public int FailureCount { get; set; }
        public double SuccessRate { get; set; }
        public long AverageResponseTimeMs { get; set; }
        public long MinResponseTimeMs { get; set; }
        public long MaxResponseTimeMs { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// StartDate and EndDate stay at DateTime.MinValue until they are set.
        /// </summary>
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// Outcome of an import or export: how many nodes, and the lines that failed.
    /// </summary>
    public class ImportExportResult
    {
        public bool Success { get; set; }
        public string Message { get; set; } = string.Empty;
        public int Count { get; set; }
        /// <summary>
        /// Starts empty, so an import with no failures reports an empty list, not null.
        /// </summary>
        public List<string> Errors { get; set; } = new List<string>();
    }

    /// <summary>
    /// Outcome of a node operation, also sent with the node manager's events.
    /// </summary>
    public class NodeOperationResult : EventArgs
    {
        public bool Success { get; set; }
        public string Message { get; set; } = string.Empty;
        public Pinger Node { get; set; }

        /// <summary>
        /// Factories that set Success according to which one is called; the node may be left null.
        /// </summary>
        public static NodeOperationResult Ok(string message, Pinger node = null) => new NodeOperationResult { Success = true, Message = message, Node = node };
        public static NodeOperationResult Fail(string message, Pinger node = null) => new NodeOperationResult { Success = false, Message = message, Node = node };
    }
}

namespace PingMonitor.Core.Models.Settings
{
    public class EmailSettings
    {
        public bool IsEnabled { get; set; }
        public string SmtpServer { get; set; } = string.Empty;
        /// <summary>
        /// 587 is the usual SMTP submission port; SmtpSsl starts false, so set it to match the
        /// server.
        /// </summary>
        public int SmtpPort { get; set; } = 587;
        public bool SmtpSsl { get; set; }
        public bool SmtpCredential { get; set; }
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
    }

    public class TelegramSettings
    {
        public bool IsEnabled { get; set; }
        public string BaseUrl { get; set; } = "https://api.telegram.org/bot";
        public string BotToken { get; set; } = string.Empty;
        public string ChatId { get; set; } = string.Empty;
        public bool UseTemplateMessage { get; set; }
        public string OnlineTemplateMessage { get; set; } = string.Empty;
        public string OfflineTemplateMessage { get; set; } = string.Empty;
    }

    public class SmsSettings
    {
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Holds a provider name as a string; its default matches the Negar property's name, and
        /// Kavehnegar is the other block.
        /// </summary>
        public string ActiveProvider { get; set; } = "Negar";
        public NegarSettings Negar { get; set; } = new NegarSettings();
        public KavehnegarSettings Kavehnegar { get; set; } = new KavehnegarSettings();
    }

    public class NegarSettings
    {
        public bool IsEnabled { get; set; }
        public string BaseUrl { get; set; } = "https://negar.armaghan.net/webservice/rest";
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string Originator { get; set; } = string.Empty;
        /// <summary>
        /// Route names are separate settings from BaseUrl, so either can change without the other.
        /// </summary>
        public string SendToOneRoute { get; set; } = "sendOneToOne";
        public string SendParameterizedRoute { get; set; } = "sendParameterizedMessage";
        /// <summary>
        /// This block picks templates by id, while KavehnegarSettings picks them by name.
        /// </summary>
        public bool UseTemplate { get; set; }
        public string OnlineTemplateId { get; set; } = string.Empty;
        public string OfflineTemplateId { get; set; } = string.Empty;
    }

    public class KavehnegarSettings
    {
        public bool IsEnabled { get; set; }
        public string BaseUrl { get; set; } = "https://api.kavenegar.com/v1";
        public string ApiKey { get; set; } = string.Empty;
        public string Gateway { get; set; } = string.Empty;
        public bool UseTemplate { get; set; }
        public string OnlineTemplateName { get; set; } = string.Empty;
        public string OfflineTemplateName { get; set; } = string.Empty;
    }
}

namespace PingMonitor.Core.Models.SMS
{
    public class SendMessageResponseModel
    {
        /// <summary>
        /// Nothing here has a default: ErrorMessage and ReferenceId start null until a sender fills
        /// them.
        /// </summary>
        public bool IsSent { get; set; }
        public string ErrorMessage { get; set; }
        public string ReferenceId { get; set; }
    }

    public class CheckStatusResponseModel
    {
        public bool IsDelivered { get; set; }
    }

    /// <summary>
    /// Negar's JSON answer: an error block or the references of the sent messages.
    /// </summary>
    public class NegarResponseModel
    {
        /// <summary>
        /// When HasError is true, read ErrorModel, otherwise References; both start null, so check
        /// each before use.
        /// </summary>
        public bool HasError { get; set; }
        public NegarErrorModel ErrorModel { get; set; }
        public List<string> References { get; set; }
    }

    public class NegarErrorModel
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}

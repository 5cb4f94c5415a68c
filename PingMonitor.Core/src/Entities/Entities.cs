/*
 * EF Core entity classes for the four tables of AppDbContext. They hold node settings together
 * with live status counters, one row per ping result, audit entries, and named settings blocks
 * stored as JSON.
 */
namespace PingMonitor.Core.Entities
{
    /// <summary>
    /// A monitored node as stored in the Nodes table; the recipient lists are kept as JSON text.
    /// </summary>
    public class NodeEntity
    {
        /// <summary>
        /// Because the property is named Id, EF Core uses it as the primary key by convention.
        /// </summary>
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string IP { get; set; } = string.Empty;
        public int PingTimeout { get; set; }
        public int PingInterval { get; set; }
        public int MaxConsecutiveTimeouts { get; set; }
        public string OnlineMessage { get; set; }
        public string OfflineMessage { get; set; }
        public bool IsPaused { get; set; }
        public DateTime? MuteUntil { get; set; }
        public bool EnableEmail { get; set; }
        /// <summary>
        /// Recipients are kept as JSON array text that defaults to an empty array rather than null;
        /// RecipientsSmsJson below works the same way.
        /// </summary>
        public string RecipientsEmailJson { get; set; } = "[]";
        public bool EnableTelegram { get; set; }
        public bool EnableBale { get; set; }
        public bool EnableSms { get; set; }
        public string GatewaySms { get; set; } = string.Empty;
        public string RecipientsSmsJson { get; set; } = "[]";
        /// <summary>
        /// From here down the fields hold the node's observed state and counters rather than its
        /// configuration; Pinger has none of them.
        /// </summary>
        public bool IsOffline { get; set; }
        public int ConsecutiveTimeouts { get; set; }
        public long LastResponseTimeMs { get; set; }
        public DateTime? LastCheckTime { get; set; }
        public DateTime? LastOnlineTime { get; set; }
        public DateTime? LastOfflineTime { get; set; }
        public int TotalPingsSent { get; set; }
        public int TotalSuccessCount { get; set; }
        public int TotalFailureCount { get; set; }
        /// <summary>
        /// Nullable, so a row that has never been updated keeps null here.
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
    }

    /// <summary>
    /// One ping result of a node.
    /// </summary>
    public class NodeHistoryEntity
    {
        /// <summary>
        /// A numeric key named Id, which EF Core by convention generates when a row is inserted.
        /// </summary>
        public long Id { get; set; }
        public Guid NodeId { get; set; }
        public string IP { get; set; }
        public DateTime Timestamp { get; set; }
        public bool IsOnline { get; set; }
        public long ResponseTimeMs { get; set; }
        /// <summary>
        /// The node's run of consecutive timeouts at the moment of this ping.
        /// </summary>
        public int ConsecutiveTimeouts { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// One audit entry: who changed what, with the old and new values.
    /// </summary>
    public class AuditLogEntity
    {
        public long Id { get; set; }
        public DateTime Timestamp { get; set; }
        public string Action { get; set; }
        public string EntityType { get; set; }
        public string EntityId { get; set; }
        public string EntityName { get; set; }
        /// <summary>
        /// Old and new values are stored as text, so every entity type fits the same pair of
        /// columns.
        /// </summary>
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string Description { get; set; }
        public string AdditionalInfo { get; set; }
        public string MachineName { get; set; }
    }

    /// <summary>
    /// A named settings block stored as JSON.
    /// </summary>
    public class SettingsEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// Names the settings block; ValueJson holds its serialized content.
        /// </summary>
        public string Key { get; set; }
        public string ValueJson { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}

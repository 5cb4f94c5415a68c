namespace PingMonitor.Core.Interfaces
{
    using PingMonitor.Core.Entities;
    using PingMonitor.Core.Models;

    /// <summary>
    /// Posts a message to the configured Bale chat.
    /// </summary>
    public interface IBaleService
    {
        Task SendMessageAsync(string message);
    }

    /// <summary>
    /// Records who changed nodes, settings and the license, and reads the records back.
    /// </summary>
    public interface IAuditLogService
    {
        Task LogNodeAddedAsync(Pinger node);
        Task LogNodeUpdatedAsync(Pinger oldNode, Pinger newNode);
        Task LogNodeDeletedAsync(Pinger node);
        Task LogNodeMutedAsync(string nodeId, string nodeName, TimeSpan? duration);
        Task LogNodeUnmutedAsync(string nodeId, string nodeName);
        Task LogSettingsChangedAsync(string section, string oldValue, string newValue);
        Task LogLicenseChangedAsync(string action, string details);
        Task<List<AuditLogEntity>> GetAuditLogsAsync(DateTime? from = null, DateTime? to = null, string? action = null, string? entityType = null, int limit = 100);
        Task CleanupOldLogsAsync(int retentionDays = 90);
    }

    /// <summary>
    /// The state file of the current run, used to tell a crash from a clean exit.
    /// </summary>
    public interface IApplicationSessionService
    {
        Task MarkRunningAsync();
        Task MarkClosedAsync();
        Task UpdateHeartbeatAsync(string? lastCrashReport = null);
    }

    /// <summary>
    /// Process start, exit and crash hooks.
    /// </summary>
    public interface IApplicationLifetime
    {
        Task StartAsync();
        Task StopAsync();
        void OnUnhandledException(UnhandledExceptionEventArgs e);
        void OnUnobservedTaskExceptionAsync(UnobservedTaskExceptionEventArgs e);
        void OnThreadExceptionAsync(ThreadExceptionEventArgs e);
        void OnApplicationExit(object? sender, EventArgs e);
    }
}

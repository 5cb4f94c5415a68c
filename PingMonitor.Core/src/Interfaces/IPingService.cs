/*
 * Contract for the ping engine, which tracks monitored hosts by IP address string. Hosts are added
 * or updated from a Pinger configuration, then paused, resumed, muted or removed one at a time or
 * all at once. Their offline status, timeout counts, response times and runtime info can be read
 * back. InitializeConfigAsync and StartMonitoringAsync bring the service up, StopAll halts it, and
 * IsRunning reports its state.
 */
namespace PingMonitor.Core.Interfaces
{
    using PingMonitor.Core.Events;
    using PingMonitor.Core.Models;
    using PingMonitor.Core.Models.Node;

    public interface IPingService : IDisposable
    {
        /// <summary>
        /// Handlers return a Task, so the raiser can await each subscriber.
        /// </summary>
        event Func<PingStatusChangedEventArgs, Task> PingStatusChanged;
        event Func<PingResultEventArgs, Task> PingResultReceived;

        // عملیات ping
        void AddOrUpdateIP(Pinger pingerConfig);
        void RemoveIP(string ip);
        void RestartIP(string ip);
        bool ContainsIP(string ip);

        // کنترل وضعیت
        void PauseIP(string ip);
        void ResumeIP(string ip);
        bool IsIPPaused(string ip);
        void PauseAll();
        void ResumeAll();

        // مدیریت muted IPs
        void MuteIP(string ip, TimeSpan? duration = null);
        void UnmuteIP(string ip);
        bool IsIPMuted(string ip);
        DateTime? GetMuteUntil(string ip);
        void MuteAll(TimeSpan? duration = null);
        void UnmuteAll();

        // دریافت اطلاعات
        Dictionary<string, bool> GetAllOfflineStatuses();
        int GetConsecutiveTimeouts(string ip);
        long GetLastResponseTime(string ip);
        Task<long> GetLastResponseTimeAsync(string ip);
        NodeRuntimeInfo GetNodeRuntimeInfo(string ip);
        NodeRuntimeInfo GetNodeRuntimeInfoByNodeId(string nodeId);
        Dictionary<string, NodeRuntimeInfo> GetAllNodesRuntimeInfo();
        List<string> GetDisplayItems();

        // مدیریت سرویس
        Task InitializeConfigAsync();
        Task StartMonitoringAsync();
        void StopAll();

        bool IsRunning { get; }
    }
}

/*
 * Contract for managing monitored nodes by string id: CRUD over Pinger configurations, per-node
 * and all-node start, stop, pause, resume and mute control, and status queries. InitializeAsync
 * and ShutdownAsync bracket its lifetime. NodeAdded, NodeUpdated and NodeDeleted carry the same
 * NodeOperationResult type that the mutating methods return, while NodeStatusChanged reports
 * online/offline transitions.
 */
namespace PingMonitor.Core.Interfaces
{
    using PingMonitor.Core.Models;
    using PingMonitor.Core.Models.Node;
    using System.Threading.Tasks;

    public interface INodeManager
    {
        // وضعیت آنلاین/آفلاین
        event EventHandler<NodeStatusEventArgs> NodeStatusChanged;

        // رویدادهای عملیات
        event EventHandler<NodeOperationResult> NodeAdded;
        event EventHandler<NodeOperationResult> NodeUpdated;
        event EventHandler<NodeOperationResult> NodeDeleted;

        // متدهای عمومی
        Task InitializeAsync();
        Task ShutdownAsync();

        // CRUD
        Task<List<Pinger>> GetAllNodesAsync();
        /// <summary>
        /// Nullable results let lookups by id or by IP address report that no node matched.
        /// </summary>
        Task<Pinger?> GetNodeAsync(string id);
        Task<Pinger?> GetNodeByIPAsync(string ip);
        Task<NodeOperationResult> AddNodeAsync(Pinger node);
        Task<NodeOperationResult> UpdateNodeAsync(Pinger node);
        Task<NodeOperationResult> DeleteNodeAsync(string id);

        // عملیات روی نودها
        Task<NodeOperationResult> StartNodeAsync(string id);
        Task<NodeOperationResult> StopNodeAsync(string id);
        Task<NodeOperationResult> PauseNodeAsync(string id);
        Task<NodeOperationResult> ResumeNodeAsync(string id);
        /// <summary>
        /// The duration is optional and may be null, as in MuteAllNodesAsync.
        /// </summary>
        Task<NodeOperationResult> MuteNodeAsync(string id, TimeSpan? duration = null);
        Task<NodeOperationResult> UnmuteNodeAsync(string id);
        Task<bool> IsNodeMutedAsync(string id);

        // عملیات گروهی
        Task<NodeOperationResult> MuteAllNodesAsync(TimeSpan? duration = null);
        Task<NodeOperationResult> UnmuteAllNodesAsync();
        Task<NodeOperationResult> StartAllAsync();
        Task<NodeOperationResult> StopAllAsync();
        Task<NodeOperationResult> PauseAllAsync();
        Task<NodeOperationResult> ResumeAllAsync();

        // وضعیت
        Dictionary<string, NodeStatusInfo> GetCurrentStatuses();
        /// <summary>
        /// GetNodeStatus is synchronous and non-nullable, whereas GetNodeStatusAsync and
        /// GetNodeRuntimeInfo may return null.
        /// </summary>
        NodeStatusInfo GetNodeStatus(string id);
        Task<NodeStatusInfo?> GetNodeStatusAsync(string id);
        NodeRuntimeInfo? GetNodeRuntimeInfo(string nodeId);
        Task RefreshAllStatusesAsync();
    }

}

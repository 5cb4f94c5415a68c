/*
 * Contract for storing and querying per-node status history keyed by node Guid, with time-range
 * and most-recent reads, statistics, record counts, retention cleanup and deletion of a node's
 * history.
 */
namespace PingMonitor.Core.Interfaces
{
    using PingMonitor.Core.Models;

    public interface IHistoryService
    {
        Task AddRecordAsync(StatusHistory record);
        Task<List<StatusHistory>> GetHistoryAsync(Guid nodeId, DateTime from, DateTime to);
        Task<List<StatusHistory>> GetRecentHistoryAsync(Guid nodeId, int count);
        Task CleanupOldRecordsAsync(int daysToKeep = 30);
        Task AddTestDataAsync(Guid nodeId, string ip = "8.8.8.8");
        Task<HistoryStatistics> GetStatisticsAsync(Guid nodeId, DateTime? from = null, DateTime? to = null);
        Task<int> GetRecordCountAsync(Guid nodeId);
        Task DeleteNodeHistoryAsync(Guid nodeId);
    }
}

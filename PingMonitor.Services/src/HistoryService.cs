/*
 * Stores and reads per-node ping status history through the database service's ExecuteAsync, which
 * hands each callback a context exposing NodeHistories. Writes turn a StatusHistory into a
 * normalized NodeHistoryEntity, and reads map entities back into StatusHistory objects. Most
 * methods catch exceptions, log them and return an empty result or nothing. AddRecordAsync logs
 * and rethrows, and GetRecordCountAsync has no handler at all. Cleanup and per-node deletion load
 * the matching rows in one ExecuteAsync call and remove them in a second.
 */
using Microsoft.EntityFrameworkCore;
using PingMonitor.Core.Data;
using PingMonitor.Core.Entities;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;

namespace PingMonitor.Services
{
    public class HistoryService : IHistoryService
    {
        private readonly IDatabaseService _database;
        private readonly ILogService _logService;
        /// <summary>
        /// Single-permit semaphore taken only by CleanupOldRecordsAsync, so overlapping cleanups
        /// run one after another; no other method waits on it.
        /// </summary>
        private readonly SemaphoreSlim _lock = new(1, 1);

        public HistoryService(IDatabaseService database, ILogService logService)
        {
            _database = database;
            _logService = logService;
        }

        /// <summary>
        /// Normalizes before saving: an unset (MinValue) timestamp becomes local now, negative
        /// timeout counts become 0 and a null message becomes empty. An online record with -5 ms is
        /// stored as 0, and any offline record is stored as -1 ms whatever it carried. Unlike the
        /// read methods, a failure is logged and then rethrown to the caller.
        /// </summary>
        public async Task AddRecordAsync(StatusHistory record)
        {
            try
            {
                var entity = new NodeHistoryEntity
                {
                    NodeId = record.NodeId,
                    IP = record.IP,
                    Timestamp = record.Timestamp == DateTime.MinValue ? DateTime.Now : record.Timestamp,
                    IsOnline = record.IsOnline,
                    ResponseTimeMs = record.IsOnline ? Math.Max(0, record.ResponseTimeMs) : -1,
                    ConsecutiveTimeouts = Math.Max(0, record.ConsecutiveTimeouts),
                    Message = record.Message ?? ""
                };

                await _database.ExecuteAsync(async db =>
                {
                    db.NodeHistories.Add(entity);
                    await db.SaveChangesAsync();
                });

                // Reached only after SaveChangesAsync returns, so the log line means the row was
                // written.
                await _logService.LogInformationAsync($"History record added for node {record.NodeId}: {(record.IsOnline ? "Online" : "Offline")}");
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to add history record for node {record.NodeId}");
                throw;
            }
        }

        /// <summary>
        /// Both bounds are inclusive and rows come back oldest first. A failure also yields an
        /// empty list, so callers cannot tell an error from a window with no rows.
        /// </summary>
        public async Task<List<StatusHistory>> GetHistoryAsync(Guid nodeId, DateTime from, DateTime to)
        {
            try
            {
                var entities = await _database.ExecuteAsync(async context =>
                {
                    return await context.NodeHistories
                        .Where(h => h.NodeId == nodeId && h.Timestamp >= from && h.Timestamp <= to)
                        .OrderBy(h => h.Timestamp)
                        .ToListAsync();
                });

                var result = entities.Select(e => new StatusHistory
                {
                    Id = Guid.NewGuid(),
                    NodeId = e.NodeId,
                    IP = e.IP,
                    Timestamp = e.Timestamp,
                    IsOnline = e.IsOnline,
                    ResponseTimeMs = e.ResponseTimeMs,
                    ConsecutiveTimeouts = e.ConsecutiveTimeouts,
                    Message = e.Message
                }).ToList();

                await _logService.LogInformationAsync($"Retrieved {result.Count} history records for node {nodeId}");
                return result;
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to get history for node {nodeId}");
                return new List<StatusHistory>();
            }
        }

        /// <summary>
        /// Takes the newest count rows, then re-sorts them ascending. With rows at 1:00, 2:00 and
        /// 3:00 and count 2, the result is 2:00 then 3:00.
        /// </summary>
        public async Task<List<StatusHistory>> GetRecentHistoryAsync(Guid nodeId, int count)
        {
            try
            {
                var entities = await _database.ExecuteAsync(async context =>
                {
                    return await context.NodeHistories
                        .Where(h => h.NodeId == nodeId)
                        .OrderByDescending(h => h.Timestamp)
                        .Take(count)
                        .OrderBy(h => h.Timestamp)
                        .ToListAsync();
                });

                var result = entities.Select(e => new StatusHistory
                {
                    Id = Guid.NewGuid(),
                    NodeId = e.NodeId,
                    IP = e.IP,
                    Timestamp = e.Timestamp,
                    IsOnline = e.IsOnline,
                    ResponseTimeMs = e.ResponseTimeMs,
                    ConsecutiveTimeouts = e.ConsecutiveTimeouts,
                    Message = e.Message
                }).ToList();

                await _logService.LogInformationAsync($"Retrieved {result.Count} recent history records for node {nodeId}");
                return result;
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to get recent history for node {nodeId}");
                return new List<StatusHistory>();
            }
        }

        /// <summary>
        /// Applies to every node, not one. With the default of 30, rows stamped earlier than local
        /// now minus 30 days are removed. Errors are logged and swallowed, and the finally block
        /// always frees the semaphore.
        /// </summary>
        public async Task CleanupOldRecordsAsync(int daysToKeep = 30)
        {
            await _lock.WaitAsync();
            try
            {
                var cutoff = DateTime.Now.AddDays(-daysToKeep);
                var oldRecords = await _database.ExecuteAsync(async db =>
                {
                    return await db.NodeHistories
                        .Where(h => h.Timestamp < cutoff)
                        .ToListAsync();
                });

                if (oldRecords.Count > 0)
                {
                    // Removal runs in a separate callback using the entity list loaded by the
                    // query above; it is skipped entirely when nothing matched.
                    await _database.ExecuteAsync(async db =>
                    {
                        db.NodeHistories.RemoveRange(oldRecords);
                        await db.SaveChangesAsync();
                    });

                    await _logService.LogInformationAsync($"Cleaned {oldRecords.Count} old history records (older than {daysToKeep} days)");
                }
                else
                {
                    await _logService.LogInformationAsync($"No old history records to clean (older than {daysToKeep} days)");
                }
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, "Failed to cleanup old history records");
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Without bounds, the window is the last 7 days ending at local now; the chosen start and
        /// end are echoed back in the result.
        /// </summary>
        public async Task<HistoryStatistics> GetStatisticsAsync(Guid nodeId, DateTime? from = null, DateTime? to = null)
        {
            try
            {
                var start = from ?? DateTime.Now.AddDays(-7);
                var end = to ?? DateTime.Now;

                int totalCount = 0, successCount = 0;
                double avgResponseTime = 0;
                long minResponseTime = 0, maxResponseTime = 0;

                await _database.ExecuteAsync(async db =>
                {
                    // The counts and aggregates are sent as separate queries over this same
                    // filtered set, all inside one callback.
                    var query = db.NodeHistories.Where(h => h.NodeId == nodeId && h.Timestamp >= start && h.Timestamp <= end);

                    totalCount = await query.CountAsync();
                    successCount = await query.CountAsync(h => h.IsOnline);

                    // Only online rows with a positive time feed the average, min and max, so a 0
                    // ms online row counts as a success but not as a timing. The nullable casts
                    // make an empty set return null, which becomes 0 instead of an exception.
                    avgResponseTime = await query
                        .Where(h => h.IsOnline && h.ResponseTimeMs > 0)
                        .AverageAsync(h => (double?)h.ResponseTimeMs) ?? 0;

                    minResponseTime = await query
                        .Where(h => h.IsOnline && h.ResponseTimeMs > 0)
                        .MinAsync(h => (long?)h.ResponseTimeMs) ?? 0;

                    maxResponseTime = await query
                        .Where(h => h.IsOnline && h.ResponseTimeMs > 0)
                        .MaxAsync(h => (long?)h.ResponseTimeMs) ?? 0;
                });

                // Every non-online row in the window counts as a failure. For example, 4 rows with
                // 3 online give 1 failure and a SuccessRate of 75.
                var failureCount = totalCount - successCount;

                return new HistoryStatistics
                {
                    TotalRecords = totalCount,
                    SuccessCount = successCount,
                    FailureCount = failureCount,
                    SuccessRate = totalCount > 0 ? (double)successCount / totalCount * 100 : 0,
                    AverageResponseTimeMs = (long)avgResponseTime,
                    MinResponseTimeMs = minResponseTime,
                    MaxResponseTimeMs = maxResponseTime,
                    StartDate = start,
                    EndDate = end
                };
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to get statistics for node {nodeId}");
                return new HistoryStatistics();
            }
        }

        /// <summary>
        /// Generates 100 synthetic rows spaced 15 minutes apart going back from now; the oldest is
        /// 1485 minutes old.
        /// </summary>
        public async Task AddTestDataAsync(Guid nodeId, string ip = "8.8.8.8")
        {
            try
            {
                var random = new Random();
                var history = new List<NodeHistoryEntity>();

                for (int i = 0; i < 100; i++)
                {
                    // Next(100) returns 0 to 99, so values 16 to 99 (84 of 100) mark the row
                    // online.
                    var isOnline = random.Next(100) > 15;
                    history.Add(new NodeHistoryEntity
                    {
                        NodeId = nodeId,
                        IP = ip,
                        Timestamp = DateTime.Now.AddMinutes(-i * 15),
                        IsOnline = isOnline,
                        ResponseTimeMs = isOnline ? random.Next(20, 250) : -1,
                        ConsecutiveTimeouts = isOnline ? 0 : random.Next(1, 6),
                        Message = isOnline ? "✅ Host is back online" : "❌ Host is down"
                    });
                }

                await _database.ExecuteAsync(async db =>
                {
                    db.NodeHistories.AddRange(history);
                    await db.SaveChangesAsync();
                });

                await _logService.LogInformationAsync($"Added {history.Count} test records for node {nodeId}");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed seed leaves the caller unaware.
                await _logService.LogErrorAsync(ex, $"Failed to add test data for node {nodeId}");
            }
        }

        /// <summary>
        /// Has no try/catch, so database exceptions reach the caller unlike the other readers.
        /// </summary>
        public async Task<int> GetRecordCountAsync(Guid nodeId)
        {
            return await _database.ExecuteAsync(async db =>
            {
                return await db.NodeHistories.CountAsync(h => h.NodeId == nodeId);
            });
        }

        /// <summary>
        /// Removes every history row for the node. Nothing is logged when no rows match, and errors
        /// are logged without being rethrown.
        /// </summary>
        public async Task DeleteNodeHistoryAsync(Guid nodeId)
        {
            try
            {
                var records = await _database.ExecuteAsync(async db =>
                {
                    return await db.NodeHistories.Where(h => h.NodeId == nodeId).ToListAsync();
                });

                if (records.Count > 0)
                {
                    await _database.ExecuteAsync(async db =>
                    {
                        db.NodeHistories.RemoveRange(records);
                        await db.SaveChangesAsync();
                    });

                    await _logService.LogInformationAsync($"Deleted {records.Count} history records for node {nodeId}");
                }
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to delete history for node {nodeId}");
            }
        }
    }
}

/*
 * Writes audit entries for node, settings, license and custom actions to the AuditLogs table, and
 * reads or prunes them. Each public Log method builds an AuditLogEntity and passes it to
 * AddLogAsync. AddLogAsync stamps machine and time, saves the entry through IDatabaseService in
 * its own context and mirrors a line to the text log. Write failures are caught and logged instead
 * of reaching the caller. The query method is not wrapped and lets database errors propagate.
 */
using PingMonitor.Core.Data;
using PingMonitor.Core.Entities;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace PingMonitor.Services;

public class AuditLogService : IAuditLogService
{
    private readonly IDatabaseService _database;
    private readonly ILogService _logService;

    public AuditLogService(IDatabaseService database, ILogService logService)
    {
        _database = database;
        _logService = logService;
    }

    /// <summary>
    /// Timestamp and MachineName are overwritten here, so values set by callers are ignored. Local
    /// time is used, which matches the DateTime.Now cutoff in cleanup.
    /// </summary>
    private async Task AddLogAsync(AuditLogEntity log)
    {
        try
        {
            log.MachineName = AppInfo.MachineName;
            log.Timestamp = DateTime.Now;

            await _database.ExecuteAsync(async db =>
            {
                db.AuditLogs.Add(log);
                await db.SaveChangesAsync();
            });

            await _logService.LogInformationAsync($"Audit log added: {log.Action} - {log.EntityType} - {log.EntityName}");
        }
        catch (Exception ex)
        {
            // DatabaseService has already logged and rethrown the failure, so a failed save
            // appears twice in the log: once with the generic message and once with the action.
            await _logService.LogErrorAsync(ex, $"Failed to add audit log: {log.Action}");
        }
    }

    /// <summary>
    /// Null becomes an empty string, so OldValue and NewValue hold either indented JSON or nothing.
    /// </summary>
    private static string SerializeObject(object? obj)
    {
        if (obj == null) return string.Empty;
        return JsonSerializer.Serialize(obj, new JsonSerializerOptions { WriteIndented = true });
    }

    #region Node Logs

    /// <summary>
    /// Stores the full node as JSON in NewValue and leaves OldValue unset, the reverse of the
    /// delete entry.
    /// </summary>
    public async Task LogNodeAddedAsync(Pinger node)
    {
        await AddLogAsync(new AuditLogEntity
        {
            Action = "Add",
            EntityType = "Node",
            EntityId = node.Id.ToString(),
            EntityName = node.Name,
            NewValue = SerializeObject(node),
            Description = $"Node '{node.Name}' ({node.IP}) was added",
            AdditionalInfo = $"IP: {node.IP}, Interval: {node.PingInterval}ms"
        });
    }

    /// <summary>
    /// Both snapshots are kept so a reader can compare before and after. The name, IP and interval
    /// in the text come from the new node.
    /// </summary>
    public async Task LogNodeUpdatedAsync(Pinger oldNode, Pinger newNode)
    {
        await AddLogAsync(new AuditLogEntity
        {
            Action = "Edit",
            EntityType = "Node",
            EntityId = newNode.Id.ToString(),
            EntityName = newNode.Name,
            OldValue = SerializeObject(oldNode),
            NewValue = SerializeObject(newNode),
            Description = $"Node '{newNode.Name}' ({newNode.IP}) was updated",
            AdditionalInfo = $"IP: {newNode.IP}, Interval: {newNode.PingInterval}ms"
        });
    }

    public async Task LogNodeDeletedAsync(Pinger node)
    {
        await AddLogAsync(new AuditLogEntity
        {
            Action = "Delete",
            EntityType = "Node",
            EntityId = node.Id.ToString(),
            EntityName = node.Name,
            OldValue = SerializeObject(node),
            Description = $"Node '{node.Name}' ({node.IP}) was deleted",
            AdditionalInfo = $"IP: {node.IP}"
        });
    }

    public async Task LogNodeMutedAsync(string nodeId, string nodeName, TimeSpan? duration)
    {
        // TotalMinutes is a double, so 90 seconds reads "for 1.5 minutes" and two hours reads "for
        // 120 minutes". Null means an open-ended mute.
        var durationText = duration.HasValue
            ? $"for {duration.Value.TotalMinutes} minutes"
            : "until further notice";

        await AddLogAsync(new AuditLogEntity
        {
            Action = "Mute",
            EntityType = "Node",
            EntityId = nodeId,
            EntityName = nodeName,
            Description = $"Node '{nodeName}' was muted {durationText}",
            AdditionalInfo = $"Duration: {durationText}"
        });
    }

    public async Task LogNodeUnmutedAsync(string nodeId, string nodeName)
    {
        await AddLogAsync(new AuditLogEntity
        {
            Action = "Unmute",
            EntityType = "Node",
            EntityId = nodeId,
            EntityName = nodeName,
            Description = $"Node '{nodeName}' was unmuted"
        });
    }

    #endregion Node Logs

    #region Settings Logs

    /// <summary>
    /// Old and new values are stored as given, so the caller decides their format. EntityId is
    /// always "General".
    /// </summary>
    public async Task LogSettingsChangedAsync(string section, string oldValue, string newValue)
    {
        await AddLogAsync(new AuditLogEntity
        {
            Action = "SettingsChange",
            EntityType = "Settings",
            EntityId = "General",
            EntityName = section,
            OldValue = oldValue,
            NewValue = newValue,
            Description = $"Settings '{section}' was updated",
            AdditionalInfo = $"Section: {section}"
        });
    }

    #endregion Settings Logs

    #region License Logs

    /// <summary>
    /// The caller's action goes straight into the Action column, so license entries carry whatever
    /// action name the caller passes.
    /// </summary>
    public async Task LogLicenseChangedAsync(string action, string details)
    {
        await AddLogAsync(new AuditLogEntity
        {
            Action = action,
            EntityType = "License",
            EntityId = "License",
            EntityName = "License",
            Description = $"License {action}: {details}",
            AdditionalInfo = details
        });
    }

    #endregion License Logs

    #region General Logs

    /// <summary>
    /// A null newValue is stored as an empty string, while additionalInfo stays null and OldValue
    /// is never set.
    /// </summary>
    public async Task LogCustomAsync(string action, string entityType, string entityId, string entityName, string description, string? additionalInfo = null, string? newValue = null)
    {
        await AddLogAsync(new AuditLogEntity
        {
            Action = action,
            EntityType = entityType,
            EntityId = entityId,
            EntityName = entityName,
            NewValue = newValue ?? string.Empty,
            Description = description,
            AdditionalInfo = additionalInfo
        });
    }

    #endregion General Logs

    #region Query Methods

    /// <summary>
    /// Filters combine with AND, and both time bounds are inclusive. Null or empty filters are
    /// skipped. Results come newest first, capped at limit; with limit 100 and 250 matches, the
    /// latest 100 are returned.
    /// </summary>
    public async Task<List<AuditLogEntity>> GetAuditLogsAsync(
        DateTime? from = null,
        DateTime? to = null,
        string? action = null,
        string? entityType = null,
        int limit = 100)
    {
        return await _database.ExecuteAsync(async db =>
        {
            var query = db.AuditLogs.AsQueryable();

            if (from.HasValue)
                query = query.Where(l => l.Timestamp >= from.Value);

            if (to.HasValue)
                query = query.Where(l => l.Timestamp <= to.Value);

            if (!string.IsNullOrEmpty(action))
                query = query.Where(l => l.Action == action);

            if (!string.IsNullOrEmpty(entityType))
                query = query.Where(l => l.EntityType == entityType);

            return await query
                .OrderByDescending(l => l.Timestamp)
                .Take(limit)
                .ToListAsync();
        });
    }

    public async Task CleanupOldLogsAsync(int daysToKeep = 90)
    {
        try
        {
            // With the default of 90, entries stamped more than 90 days before now are removed. A
            // value of 0 removes everything older than the current moment.
            var cutoffDate = DateTime.Now.AddDays(-daysToKeep);

            await _database.ExecuteAsync(async db =>
            {
                // Matching rows are loaded and removed as entities. SaveChangesAsync runs only
                // when there is something to delete, so an empty result writes nothing and logs
                // nothing.
                var oldLogs = await db.AuditLogs
                    .Where(l => l.Timestamp < cutoffDate)
                    .ToListAsync();

                if (oldLogs.Any())
                {
                    db.AuditLogs.RemoveRange(oldLogs);
                    await db.SaveChangesAsync();
                    await _logService.LogInformationAsync($"Cleaned {oldLogs.Count} old audit logs (older than {daysToKeep} days)");
                }
            });
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Failed to cleanup old audit logs");
        }
    }

    #endregion Query Methods
}

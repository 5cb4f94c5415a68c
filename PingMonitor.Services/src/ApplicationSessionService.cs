/*
 * Keeps one JSON record of the current run in the file at AppPaths.State and uses it to spot a run
 * that ended without a clean shutdown. MarkRunningAsync overwrites the record with IsRunning set
 * to true. Heartbeat updates and MarkClosedAsync load the record, change it and rewrite it.
 * PreviousSessionCrashed reports whether the stored record still says running.
 */
using PingMonitor.Core.Diagnostics;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using System.IO;
using System.Text.Json;

namespace PingMonitor.Services;

public sealed class ApplicationSessionService : IApplicationSessionService
{
    public async Task<ApplicationSessionInfo?> LoadAsync()
    {
        if (!File.Exists(AppPaths.State))
        {
            return null;
        }

        // File reads and writes go through Task.Run so the blocking IO leaves the caller's thread.
        // A malformed file makes Deserialize throw rather than return null.
        var json = await Task.Run(() => File.ReadAllText(AppPaths.State));

        return JsonSerializer.Deserialize<ApplicationSessionInfo>(json);
    }

    public async Task MarkRunningAsync()
    {
        // Writes a fresh record, so any LastCrashReport from the previous run is dropped.
        await SaveAsync(new ApplicationSessionInfo
        {
            SessionId = AppInfo.SessionId.ToString(),
            Version = AppInfo.Version,
            StartedAt = AppInfo.StartedAt,
            LastHeartbeat = DateTime.Now,
            ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id,
            MachineName = Environment.MachineName,
            IsRunning = true
        });
    }

    public async Task MarkClosedAsync()
    {
        ApplicationSessionInfo? session = await LoadAsync();

        // With no record there is nothing to update, and no file is created.
        if (session == null)
        {
            return;
        }

        session.IsRunning = false;
        session.LastHeartbeat = DateTime.Now;

        await SaveAsync(session);
    }

    public async Task UpdateHeartbeatAsync(string? lastCrashReport = null)
    {
        ApplicationSessionInfo? session = await LoadAsync();

        if (session == null)
        {
            return;
        }

        session.LastHeartbeat = DateTime.Now;

        // A null or empty report keeps the one already stored.
        if (!string.IsNullOrEmpty(lastCrashReport))
        {
            session.LastCrashReport = lastCrashReport;
        }

        await SaveAsync(session);
    }

    public bool PreviousSessionCrashed()
    {
        if (!File.Exists(AppPaths.State))
        {
            return false;
        }

        string json = File.ReadAllText(AppPaths.State);

        ApplicationSessionInfo? session = JsonSerializer.Deserialize<ApplicationSessionInfo>(json);

        if (session == null)
        {
            return false;
        }

        // Call this before MarkRunningAsync for the current run; after that call the file says
        // running and this returns true.
        return session.IsRunning;
    }

    private static async Task SaveAsync(ApplicationSessionInfo session)
    {
        string json = JsonSerializer.Serialize(
            session,
            new JsonSerializerOptions
            {
                WriteIndented = true
            });

        await Task.Run(() => File.WriteAllText(
            AppPaths.State,
            json));
    }
}

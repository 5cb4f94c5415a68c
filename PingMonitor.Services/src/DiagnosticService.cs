/*
 * Turns an unhandled exception into a text report on disk. HandleCrashAsync logs the exception and
 * gathers run facts from AppInfo, the current process and the RuntimeState's active operations.
 * WriteCrashReportAsync turns that snapshot into the report file, and the resulting path is passed
 * on to the session heartbeat. Reports are files named crash_<timestamp>.txt in
 * AppPaths.CrashReportsFolder. The listing and delete methods find them by that name pattern and
 * order them newest first by last write time.
 */
using PingMonitor.Core.Diagnostics;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using System.Diagnostics;
using System.Text;

namespace PingMonitor.Services;

/// <summary>
/// Writes a crash report (exception, run facts and the operations running at the time) into the
/// crash reports folder, where it stays until it is deleted.
/// </summary>
public class DiagnosticService : IDiagnosticService
{
    private readonly ILogService _logService;
    private readonly RuntimeState _appState;
    private readonly IApplicationSessionService _appSession;

    public DiagnosticService(ILogService logService, RuntimeState appState, IApplicationSessionService appSession)
    {
        _logService = logService;
        _appState = appState;
        _appSession = appSession;
    }

    public async Task<string> HandleCrashAsync(Exception exception)
    {
        // Logging comes first, so the exception is recorded even if building or writing the report
        // throws; nothing below catches.
        _logService.LogCritical(exception, "Unhandled exception");

        // ActiveOperations.ToList() copies the operation list as it stands now, so operations that
        // finish during the write do not change the report.
        var path = await WriteCrashReportAsync(new DiagnosticSnapshot
        {
            SessionId = AppInfo.SessionId.ToString(),
            Version = AppInfo.Version,
            MachineName = AppInfo.MachineName,
            OS = AppInfo.OS,
            Uptime = AppInfo.UptimeText,
            Memory = AppInfo.Memory,
            ThreadCount = Process.GetCurrentProcess().Threads.Count,
            ExceptionType = exception.GetType().FullName,
            ExceptionMessage = exception.Message,
            ExceptionDetails = exception.ToString(),
            ActiveOperations = _appState.ActiveOperations.ToList()
        });

        // The heartbeat is given the report path after the file is written; if the write threw,
        // the heartbeat is never updated.
        await _appSession.UpdateHeartbeatAsync(path);
        return path;
    }

    /// <summary>
    /// Lays out a fixed header, the exception type, message and full ToString(), then one line per
    /// active operation. The text is written to a file named from the snapshot's timestamp.
    /// </summary>
    public async Task<string> WriteCrashReportAsync(DiagnosticSnapshot snapshot)
    {
        var report = new StringBuilder();
        report.AppendLine("PingMonitor crash report");
        report.AppendLine($"Time        : {snapshot.Timestamp:yyyy-MM-dd HH:mm:ss}");
        report.AppendLine($"Session     : {snapshot.SessionId}");
        report.AppendLine($"Version     : {snapshot.Version}");
        report.AppendLine($"Machine     : {snapshot.MachineName}");
        report.AppendLine($"OS          : {snapshot.OS}");
        report.AppendLine($"Uptime      : {snapshot.Uptime}");
        report.AppendLine($"Memory      : {CommonHelper.FormatBytes(snapshot.Memory)}");
        report.AppendLine($"Threads     : {snapshot.ThreadCount}");
        report.AppendLine();
        report.AppendLine($"{snapshot.ExceptionType}: {snapshot.ExceptionMessage}");
        report.AppendLine(snapshot.ExceptionDetails);
        report.AppendLine();
        report.AppendLine($"Active operations ({snapshot.ActiveOperations.Count}):");
        foreach (var op in snapshot.ActiveOperations)
        {
            report.AppendLine($"- {op.Service}.{op.Operation} [{op.UserAction}] {op.NodeIP} {op.Channel} {op.Description} (since {op.StartedAt:HH:mm:ss})");
        }

        // The name has millisecond precision, for example crash_yyyyMMdd_HHmmss_fff.txt.
        // File.WriteAllText replaces an existing file of the same name. The folder must already
        // exist.
        var path = Path.Combine(AppPaths.CrashReportsFolder, $"crash_{snapshot.Timestamp:yyyyMMdd_HHmmss_fff}.txt");
        // Task.Run keeps the synchronous file write off the calling thread.
        await Task.Run(() => File.WriteAllText(path, report.ToString()));
        return path;
    }

    public bool HasPendingReports() => GetPendingReports().Count > 0;

    /// <summary>
    /// Returns null when there are no reports, because FirstOrDefault runs on an empty list;
    /// otherwise it returns the newest by write time.
    /// </summary>
    public FileInfo GetLastCrashReport() => GetPendingReports().FirstOrDefault();

    /// <summary>
    /// DirectoryInfo.GetFiles throws if the crash reports folder does not exist. Only names
    /// matching crash_*.txt count as reports.
    /// </summary>
    public IReadOnlyList<FileInfo> GetPendingReports()
    {
        return new DirectoryInfo(AppPaths.CrashReportsFolder)
            .GetFiles("crash_*.txt")
            .OrderByDescending(f => f.LastWriteTime)
            .ToList();
    }

    /// <summary>
    /// A path that no longer exists is ignored rather than raising an error.
    /// </summary>
    public void DeleteReport(string path)
    {
        if (File.Exists(path))
            File.Delete(path);
    }

    /// <summary>
    /// Deletes every file matched by GetPendingReports, including any crash_*.txt file not written
    /// by this class.
    /// </summary>
    public void DeleteAllReports()
    {
        foreach (var report in GetPendingReports())
            report.Delete();
    }
}

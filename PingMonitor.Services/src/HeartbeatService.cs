/*
 * Every minute, a thread-pool timer logs the process thread count and the number of running
 * operations, then stamps the session state; Start creates the timer, Stop parks it, Dispose
 * releases it.
 */
using PingMonitor.Core.Diagnostics;
using PingMonitor.Core.Interfaces;
using System.Diagnostics;

namespace PingMonitor.Services;

/// <summary>
/// Once a minute logs the thread count and running operations and stamps the session state file,
/// so a stale stamp tells when a crashed session stopped.
/// </summary>
public sealed class HeartbeatService : IHeartbeatService
{
    private static readonly TimeSpan Interval = TimeSpan.FromMinutes(1);
    private readonly ILogService _logService;
    private readonly RuntimeState _appState;
    private readonly IApplicationSessionService _appSession;
    private System.Threading.Timer? _timer;

    public HeartbeatService(ILogService logService, RuntimeState appState, IApplicationSessionService appSession)
    {
        _logService = logService;
        _appState = appState;
        _appSession = appSession;
    }

    public void Start()
    {
        // The first beat comes one interval after Start, not at once; ??= keeps a second call from
        // creating a second timer.
        _timer ??= new System.Threading.Timer(async _ => await BeatAsync(), null, Interval, Interval);
    }

    public void Stop()
    {
        _timer?.Change(Timeout.Infinite, Timeout.Infinite);
    }

    private async Task BeatAsync()
    {
        try
        {
            // If this call throws, the session stamp below is skipped for that beat and the error
            // is logged instead.
            await _logService.LogHeartbeatAsync(Process.GetCurrentProcess().Threads.Count, _appState.ActiveOperationCount);
            await _appSession.UpdateHeartbeatAsync();
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Heartbeat failed");
        }
    }

    public void Dispose()
    {
        _timer?.Dispose();
        // Clearing the field lets a later Start build a new timer.
        _timer = null;
    }
}

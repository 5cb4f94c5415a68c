/*
 * Records startup and shutdown in the log and routes process-level failures to the crash
 * diagnostics service. StartAsync writes a session header, a license summary and a start message.
 * OnApplicationExit marks the persisted session closed, runs StopAsync to log uptime and dispose
 * the logger, and then stops the heartbeat. The three exception callbacks are synchronous, so each
 * blocks on the async crash handler and swallows any error it throws.
 */
using PingMonitor.Core.Data;
using PingMonitor.Core.Diagnostics;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models.License;
using System.Text.Json;

namespace PingMonitor.Services;

public class ApplicationLifetime : IApplicationLifetime
{
    private readonly ILogService _logger;
    private readonly IDiagnosticService _diagnostic;
    private readonly ILicenseService _license;
    private readonly IHeartbeatService _heartbeat;
    private readonly IApplicationSessionService _appSession;

    public ApplicationLifetime(
        ILogService logger,
        IDiagnosticService diagnostic,
        ILicenseService license,
        IHeartbeatService heartbeat,
        IApplicationSessionService appSession)
    {
        _logger = logger;
        _diagnostic = diagnostic;
        _license = license;
        _heartbeat = heartbeat;
        _appSession = appSession;
    }

    public async Task StartAsync()
    {
        await _logger.WriteSessionHeaderAsync();

        LicenseInfo? license = _license.GetCurrentLicense();
        // A missing license is logged as "Expired" with the default type and null dates.
        // MachineValid compares the stored machine id with the id of the current machine.
        await _logger.WriteLicenseInfoAsync(new Core.Models.License.LicenseLogInfo
        {
            Status = license != null && license.IsActive ? "Activated" : "Expired",
            Type = license != null ? license.Type : default,
            ExpireDate = license?.ExpiryDate,
            LicensedTo = license?.CustomerName,
            MachineValid = license?.MachineId == LicenseHelper.GetMachineId()
        });

        await _logger.LogInformationAsync("Application started.");
    }

    public async Task StopAsync()
    {
        // The logger is cast and disposed after this last message, so the concrete logger must
        // implement IDisposable and nothing should log through it afterwards.
        await _logger.LogInformationAsync($"Application stopped. Uptime: {AppInfo.RunningTime}");
        ((IDisposable)_logger).Dispose();
    }

    public void OnUnhandledException(UnhandledExceptionEventArgs e)
    {
        try
        {
            // ExceptionObject can be any object; only Exception instances reach the crash handler.
            if (e.ExceptionObject is Exception ex)
            {
                _diagnostic.HandleCrashAsync(ex).GetAwaiter().GetResult();
            }
        }
        catch
        { /* ignore logging crash */ }
    }

    public void OnUnobservedTaskExceptionAsync(UnobservedTaskExceptionEventArgs e)
    {
        try
        {
            _diagnostic.HandleCrashAsync(e.Exception).GetAwaiter().GetResult();
        }
        catch
        { /* ignore logging crash */ }

        // This runs after the try, so the exception is marked observed even when crash handling
        // fails.
        e.SetObserved();
    }

    public void OnThreadExceptionAsync(ThreadExceptionEventArgs e)
    {
        try
        {
            _diagnostic.HandleCrashAsync(e.Exception).GetAwaiter().GetResult();
        }
        catch
        { /* ignore logging crash */ }
    }

    public void OnApplicationExit(object? sender, EventArgs e)
    {
        // Marking the state file closed is what lets PreviousSessionCrashed treat this run as a
        // clean exit; it happens before StopAsync disposes the logger.
        _appSession.MarkClosedAsync().GetAwaiter().GetResult();
        StopAsync().GetAwaiter().GetResult();
        _heartbeat.Stop();
    }
}

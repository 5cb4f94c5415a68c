/*
 * Contract for a disposable application log covering ping results, errors, warnings, information,
 * heartbeat counts, license details and session headers.
 */
namespace PingMonitor.Core.Interfaces
{
    using PingMonitor.Core.Models.License;
    using System.Threading.Tasks;

    public interface ILogService : IDisposable
    {
        // متدهای Logging
        Task LogPingResultAsync(string ip, string status);
        Task LogErrorAsync(string message);
        Task LogErrorAsync(Exception exception, string message);
        Task LogInformationAsync(string message);
        Task LogWarningAsync(string message);
        Task LogHeartbeatAsync(int threadCount, int activeOperations);

        Task WriteLicenseInfoAsync(LicenseLogInfo info);
        /// <summary>
        /// Synchronous counterpart of LogCriticalAsync; every other logging member returns a Task.
        /// </summary>
        void LogCritical(Exception exception, string message);
        Task LogCriticalAsync(Exception exception, string message);
        Task WriteSessionHeaderAsync();
    }
}

/*
 * Contract for a disposable heartbeat that callers start and stop.
 */
namespace PingMonitor.Core.Interfaces
{
    public interface IHeartbeatService : IDisposable
    {
        void Start();
        void Stop();
    }
}

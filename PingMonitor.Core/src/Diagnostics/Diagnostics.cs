/*
 * Tracks the work in progress for crash reports and defines the data that a crash report and a
 * session file carry. A caller fills an OperationContext, passes it to RuntimeState.BeginOperation
 * and disposes the returned handle when the work ends. Until then the context stays in a shared
 * concurrent dictionary, and ActiveOperations returns a copy of it whose element type matches
 * DiagnosticSnapshot's list.
 */
using System.Collections.Concurrent;

namespace PingMonitor.Core.Diagnostics
{
    /// <summary>
    /// What a piece of work is doing, kept while it runs so a crash report can list it.
    /// </summary>
    public class OperationContext
    {
        /// <summary>
        /// Fixed when the object is created; RuntimeState uses it as the dictionary key.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
        public string Service { get; set; }
        public string Operation { get; set; }
        public Guid NodeId { get; set; }
        public string NodeIP { get; set; }
        public string UserAction { get; set; }
        public string Channel { get; set; }
        public string Description { get; set; }
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
        /// <summary>
        /// Local time at construction, not at the BeginOperation call.
        /// </summary>
        public DateTime StartedAt { get; } = DateTime.Now;
    }

    /// <summary>
    /// The operations running now; BeginOperation registers one until the returned handle is
    /// disposed.
    /// </summary>
    public class RuntimeState
    {
        /// <summary>
        /// A concurrent dictionary lets BeginOperation, the count and the scope disposal run on
        /// different threads without a lock.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, OperationContext> _operations = new ConcurrentDictionary<Guid, OperationContext>();

        public int ActiveOperationCount => _operations.Count;

        /// <summary>
        /// A copy taken at the call, so later begins and ends don't change a list that was already
        /// returned.
        /// </summary>
        public IReadOnlyList<OperationContext> ActiveOperations => _operations.Values.ToList();

        public IDisposable BeginOperation(OperationContext context)
        {
            // Indexer assignment: registering the same context twice keeps a single entry, and
            // disposing either handle removes it.
            _operations[context.Id] = context;
            return new Scope(() => _operations.TryRemove(context.Id, out _));
        }

        private sealed class Scope : IDisposable
        {
            private Action _end;
            public Scope(Action end) => _end = end;
            /// <summary>
            /// Interlocked.Exchange gives the removal action only to the first Dispose call, so a
            /// second or concurrent Dispose does nothing.
            /// </summary>
            public void Dispose() => Interlocked.Exchange(ref _end, null)?.Invoke();
        }
    }

    /// <summary>
    /// Everything a crash report holds.
    /// </summary>
    public class DiagnosticSnapshot
    {
        public DateTime Timestamp { get; set; } = DateTime.Now;
        public string SessionId { get; set; }
        public string Version { get; set; }
        public string MachineName { get; set; }
        public string OS { get; set; }
        public string Uptime { get; set; }
        public long Memory { get; set; }
        public int ThreadCount { get; set; }
        public string ExceptionType { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionDetails { get; set; }
        public List<OperationContext> ActiveOperations { get; set; } = new List<OperationContext>();
    }

    /// <summary>
    /// The state file of one run (see IApplicationSessionService).
    /// </summary>
    public class ApplicationSessionInfo
    {
        public string SessionId { get; set; }
        public string Version { get; set; }
        public DateTime StartedAt { get; set; }
        public DateTime LastHeartbeat { get; set; }
        public int ProcessId { get; set; }
        public string MachineName { get; set; }
        public bool IsRunning { get; set; }
        public string LastCrashReport { get; set; }
    }
}

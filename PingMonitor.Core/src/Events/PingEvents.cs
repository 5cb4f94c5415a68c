namespace PingMonitor.Core.Events
{
    /// <summary>
    /// Raised when a node goes down or comes back.
    /// </summary>
    public class PingStatusChangedEventArgs : EventArgs
    {
        public string IP { get; set; }
        public bool IsFailed { get; set; }
        public int FailureCount { get; set; }
        public long ResponseTime { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Raised for every ping answer or timeout.
    /// </summary>
    public class PingResultEventArgs : EventArgs
    {
        public string IP { get; set; }
        public bool IsSuccess { get; set; }
        public long ResponseTimeMs { get; set; }
        public DateTime Timestamp { get; set; }
        public int ConsecutiveTimeouts { get; set; }
    }
}

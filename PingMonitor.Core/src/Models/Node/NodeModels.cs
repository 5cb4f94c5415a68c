/*
 * Data carried between the ping loop and the rest of the program. NodeRuntimeInfo holds the live
 * counters of one node. NodeManager.BuildStatus condenses those counters into a NodeStatusInfo
 * snapshot. NodeStatusEventArgs is what NodeManager raises when a node is reported online or
 * offline.
 */
namespace PingMonitor.Core.Models.Node
{
    /// <summary>
    /// Live state and counters of one pinged node.
    /// </summary>
    public class NodeRuntimeInfo
    {
        public string IP { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool IsPaused { get; set; }
        public bool IsOffline { get; set; }
        public int ConsecutiveTimeouts { get; set; }
        public long LastResponseTimeMs { get; set; }
        public DateTime LastCheckTime { get; set; }
        public DateTime? LastOnlineTime { get; set; }
        public DateTime? LastOfflineTime { get; set; }
        public int TotalPingsSent { get; set; }
        public int TotalSuccessCount { get; set; }
        public int TotalFailureCount { get; set; }
        public bool IsMuted { get; set; }
        /// <summary>
        /// Ends of a timed mute. NodeManager stores DateTime.MaxValue here for a mute with no
        /// duration.
        /// </summary>
        public DateTime? MuteUntil { get; set; }

        /// <summary>
        /// Share of successful pings in percent; 100 until the first ping is sent.
        /// </summary>
        public double SuccessRate => TotalPingsSent > 0 ? TotalSuccessCount * 100.0 / TotalPingsSent : 100;
    }

    /// <summary>
    /// Built by NodeManager.BuildStatus. When the ping service has no runtime entry for the node,
    /// LastResponseTimeMs is -1 and LastCheckTime is null.
    /// </summary>
    public class NodeStatusInfo
    {
        public string NodeId { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public NodeStatus Status { get; set; }
        public bool IsMuted { get; set; }
        public int ConsecutiveTimeouts { get; set; }
        public long LastResponseTimeMs { get; set; }
        public DateTime? LastCheckTime { get; set; }
    }

    /// <summary>
    /// IsOnline is the inverse of a failed ping when it comes from a ping event. In a full refresh
    /// it is false whenever runtime info is missing.
    /// </summary>
    public class NodeStatusEventArgs : EventArgs
    {
        public string NodeId { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public bool IsOnline { get; set; }
    }
}

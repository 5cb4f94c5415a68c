namespace PingMonitor.Core.Models.Node
{
    /// <summary>
    /// وضعیت نود
    /// </summary>
    public enum NodeStatus
    {
        /// <summary>
        /// وضعیت نامشخص
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// آنلاین
        /// </summary>
        Online = 1,

        /// <summary>
        /// آفلاین
        /// </summary>
        Offline = 2,

        /// <summary>
        /// در حال بررسی
        /// </summary>
        Checking = 3,

        /// <summary>
        /// متوقف موقت
        /// </summary>
        Paused = 4,

        /// <summary>
        /// در حال تعمیر
        /// </summary>
        Maintenance = 5
    }
}

namespace PingMonitor.Core.Interfaces
{
    using PingMonitor.Core.Diagnostics;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Contract for crash handling and for managing the crash report files that are kept until they
    /// are reviewed or deleted.
    /// </summary>
    public interface IDiagnosticService
    {
        /// <summary>
        /// مدیریت خطای Crash و تولید گزارش کامل تشخیصی
        /// </summary>
        Task<string> HandleCrashAsync(Exception exception);

        /// <summary>
        /// نوشتن گزارش تشخیصی در فایل
        /// </summary>
        Task<string> WriteCrashReportAsync(DiagnosticSnapshot snapshot);

        /// <summary>
        /// بررسی وجود گزارش‌های خرابی قبلی
        /// </summary>
        bool HasPendingReports();

        /// <summary>
        /// دریافت آخرین گزارش خرابی
        /// </summary>
        FileInfo GetLastCrashReport();

        /// <summary>
        /// دریافت تمام گزارش‌های در انتظار
        /// </summary>
        IReadOnlyList<FileInfo> GetPendingReports();

        /// <summary>
        /// حذف یک گزارش خاص
        /// </summary>
        void DeleteReport(string path);

        /// <summary>
        /// حذف تمام گزارش‌ها
        /// </summary>
        void DeleteAllReports();
    }
}

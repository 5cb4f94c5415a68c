/*
 * Writes application logs to a daily file in AppPaths.LogsFolder. A single background worker
 * drains a bounded in-memory queue. The Log*Async methods only format an entry and enqueue it.
 * ProcessQueue takes each entry and writes it through the shared StreamWriter, which
 * GetStreamWriter reopens when the day changes and RotateLogFile renames once the file reaches 10
 * MB. Session headers, license blocks and critical errors write directly to the writer instead of
 * going through the queue. Dispose stops intake, lets the worker drain for up to five seconds, and
 * then closes everything.
 */
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models.License;
using System.Collections.Concurrent;
using System.Text;

namespace PingMonitor.Services;

public class LogService : ILogService, IDisposable
{
    private readonly string _logDirectory;
    /// <summary>
    /// Holds formatted log lines between callers and the worker.
    /// </summary>
    private readonly BlockingCollection<string> _logQueue;
    private readonly CancellationTokenSource _cts;
    private readonly Task _worker;
    /// <summary>
    /// Shared by the worker and the direct-write methods. It is created, replaced and disposed only
    /// under _writerLock.
    /// </summary>
    private StreamWriter? _currentWriter;
    private bool _disposed;
    /// <summary>
    /// The date the writer was opened for. GetStreamWriter compares it with today to switch to a
    /// new daily file.
    /// </summary>
    private DateTime? _currentLogDate;
    private string? _currentLogPath;

    /// <summary>
    /// حداکثر حجم فایل لاگ (10 مگابایت)
    /// </summary>
    private const long MaxLogFileSize = 10 * 1024 * 1024;

    /// <summary>
    /// قفل برای مدیریت StreamWriter
    /// </summary>
    private readonly object _writerLock = new();

    /// <summary>
    /// Starts the consumer immediately, so entries logged right after construction are written
    /// without further setup.
    /// </summary>
    public LogService()
    {
        _logDirectory = AppPaths.LogsFolder;
        // Bounded at 5000 entries. Because TryAdd is called without a timeout, entries are dropped
        // instead of blocking callers when the queue is full.
        _logQueue = new BlockingCollection<string>(new ConcurrentQueue<string>(), 5000);
        _cts = new CancellationTokenSource();
        // Old-log cleanup is started without being awaited. Any error it hits is ignored inside
        // it.
        _worker = Task.Run(ProcessQueue);

        // پاکسازی لاگ‌های قدیمی در پس‌زمینه
        _ = Task.Run(CleanupOldLogs);
    }

    // ======================================================
    // BACKGROUND THREAD
    // ======================================================

    private async Task ProcessQueue()
    {
        // Blocks until an entry arrives. The loop ends when CompleteAdding has been called and the
        // queue is empty; after cancellation it ends with an OperationCanceledException.
        foreach (var entry in _logQueue.GetConsumingEnumerable(_cts.Token))
        {
            try
            {
                // Each write is awaited before the next entry is taken, so entries keep their
                // queue order in the file.
                await WriteToFileAsync(entry);
            }
            catch (Exception)
            {
                // Swallow errors silently for resilience
            }
        }
    }

    private async Task WriteToFileAsync(string entry)
    {
        // Getting the writer first handles a day change before the entry is written.
        var writer = GetStreamWriter();

        await writer.WriteLineAsync(entry);
        // Flushing after every entry keeps the file current and makes the length check below
        // reflect what has been written.
        await writer.FlushAsync();

        // بررسی حجم فایل و rotation در صورت نیاز
        if (writer.BaseStream.Length >= MaxLogFileSize)
        {
            // The check runs after the write, so a file can go slightly over 10 MB by the size of
            // the last entry.
            RotateLogFile();
        }
    }

    // ======================================================
    // STREAM WRITER
    // ======================================================

    private StreamWriter CreateStreamWriter()
    {
        _currentLogDate = DateTime.Today;
        // The path comes from AppPaths.DailyLog, whose value is expected to change with the date.
        // That is what makes the daily switch open a different file.
        _currentLogPath = AppPaths.DailyLog;

        // Checked before opening, because the StreamWriter creates the file and the check would
        // then always find it.
        bool isNewFile = !File.Exists(_currentLogPath);

        // Append mode with UTF-8 without a byte-order mark. A restarted process keeps adding to
        // the same day's file.
        var writer = new StreamWriter(
            _currentLogPath,
            append: true,
            new UTF8Encoding(false)
        );

        // برای فایل جدید، هدر اضافه کن
        if (isNewFile)
        {
            // The header is written only for a brand-new file, not when appending after a restart.
            WriteLogHeader(writer);
        }

        return writer;
    }

    /// <summary>
    /// All writer access goes through this method, so a day change is handled by the next write
    /// after midnight whichever thread makes it.
    /// </summary>
    private StreamWriter GetStreamWriter()
    {
        lock (_writerLock)
        {
            var today = DateTime.Today;

            // When the date changes, the old writer is disposed and a new one opened. Whatever was
            // written before stays in the old day's file.
            if (_currentWriter == null || _currentLogDate != today)
            {
                _currentWriter?.Dispose();
                _currentWriter = CreateStreamWriter();
            }

            return _currentWriter;
        }
    }

    // ======================================================
    // LOG ROTATION
    // ======================================================

    /// <summary>
    /// چرخش فایل لاگ در صورت رسیدن به حجم مشخص
    /// </summary>
    private void RotateLogFile()
    {
        // Takes the same lock as GetStreamWriter so the writer is not replaced while another
        // thread is fetching it.
        lock (_writerLock)
        {
            // Nothing to rotate if no file was ever opened.
            if (_currentWriter == null || _currentLogPath == null)
                return;

            // بستن فایل فعلی
            _currentWriter.Flush();
            // The writer must be closed before File.Move, or the file would still be held open.
            _currentWriter.Dispose();
            _currentWriter = null;

            // نام‌گذاری فایل با شماره ترتیبی
            var directory = Path.GetDirectoryName(_currentLogPath)!;
            var fileNameWithoutExt = Path.GetFileNameWithoutExtension(_currentLogPath);
            var extension = Path.GetExtension(_currentLogPath);

            // Finds the first free suffix. For example, if app.log is being rotated and app_1.log
            // already exists, the file becomes app_2.log.
            int sequence = 1;
            string rotatedPath;
            do
            {
                rotatedPath = Path.Combine(
                    directory,
                    $"{fileNameWithoutExt}_{sequence}{extension}"
                );
                // The increment happens after the candidate path is built, so the first candidate
                // tried is _1.
                sequence++;
            } while (File.Exists(rotatedPath));

            // تغییر نام فایل
            File.Move(_currentLogPath, rotatedPath);

            // ایجاد فایل جدید
            _currentWriter = new StreamWriter(
                _currentLogPath,
                append: true,
                new UTF8Encoding(false)
            );

            // The new file at the original path gets a fresh header, just like a newly created
            // daily file.
            WriteLogHeader(_currentWriter);
        }
    }

    // ======================================================
    // LOG CLEANUP
    // ======================================================

    /// <summary>
    /// پاکسازی لاگ‌های قدیمی‌تر از 30 روز
    /// </summary>
    private void CleanupOldLogs()
    {
        try
        {
            // Example: a file last written 31 days ago is deleted, and one written 29 days ago is
            // kept.
            var cutoffDate = DateTime.Now.AddDays(-30);
            // Only the top level of the log directory is searched. Rotated files match too,
            // because they keep the .log extension.
            var logFiles = Directory.GetFiles(_logDirectory, "*.log");

            foreach (var file in logFiles)
            {
                var lastWrite = File.GetLastWriteTime(file);
                if (lastWrite < cutoffDate)
                {
                    File.Delete(file);
                }
            }
        }
        catch
        {
            // Silently fail – این عملیات background است
        }
    }

    /// <summary>
    /// Formats an entry and queues it. After Dispose or cancellation, calls do nothing, so late log
    /// calls from shutting-down code are dropped.
    /// </summary>
    private void EnqueueLog(string level, string message)
    {
        if (_disposed)
            return;

        if (_cts.IsCancellationRequested)
            return;

        try
        {
            // The timestamp and thread id are taken here on the caller's thread, not when the
            // worker writes the entry.
            var entry = BuildLogEntry(level, message);

            if (!_logQueue.IsAddingCompleted)
            {
                // Returns false when the 5000-entry queue is full, and the entry is then lost.
                _logQueue.TryAdd(entry);
            }
        }
        catch (ObjectDisposedException)
        {
        }
    }

    private static void WriteLogHeader(StreamWriter writer)
    {
        writer.WriteLine("======================================================");
        // The header identifies the machine, user and OS for everyone who reads this file.
        writer.WriteLine("Machine     : " + PingMonitor.Core.Helpers.AppInfo.MachineName);
        writer.WriteLine("User        : " + PingMonitor.Core.Helpers.AppInfo.UserName);
        writer.WriteLine("OS          : " + PingMonitor.Core.Helpers.AppInfo.OS);
        writer.WriteLine($"Created At  : {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
        writer.WriteLine("======================================================");
        writer.WriteLine();
        // Flushed at once so the header is on disk before any entries follow.
        writer.Flush();
    }

    /// <summary>
    /// WriteSessionHeaderAsync - نوشتن اطلاعات Session به فایل لاگ
    /// </summary>
    public async Task WriteSessionHeaderAsync()
    {
        try
        {
            // ایجاد StreamWriter اگر هنوز ایجاد نشده
            lock (_writerLock)
            {
                // Opens the file if nothing has been logged yet.
                if (_currentWriter == null)
                {
                    _currentWriter = CreateStreamWriter();
                }
            }

            // Still goes through GetStreamWriter so a day change is honoured. These lines are
            // written directly and can interleave with queued entries being written at the same
            // time.
            var writer = GetStreamWriter();
            await writer.WriteLineAsync();
            await writer.WriteLineAsync(new string('=', 90));
            await writer.WriteLineAsync("PingMonitor Session Started");
            await writer.WriteLineAsync(new string('=', 90));
            await writer.WriteLineAsync($"Application : {PingMonitor.Core.Helpers.AppInfo.Name}");
            await writer.WriteLineAsync($"Version     : {PingMonitor.Core.Helpers.AppInfo.Version}");
            await writer.WriteLineAsync($"Session ID  : {PingMonitor.Core.Helpers.AppInfo.Session}");
            await writer.WriteLineAsync($"Started At  : {PingMonitor.Core.Helpers.AppInfo.StartedAt:yyyy-MM-dd HH:mm:ss}");
            await writer.WriteLineAsync($"Database    : {PingMonitor.Core.Helpers.AppPaths.Database}");
            await writer.WriteLineAsync($"Log File    : {PingMonitor.Core.Helpers.AppPaths.DailyLog}");
            await writer.WriteLineAsync($"Machine     : {Environment.MachineName}");
            await writer.WriteLineAsync($"User        : {Environment.UserName}");
            await writer.WriteLineAsync($"OS          : {Environment.OSVersion}");
            await writer.WriteLineAsync($".NET        : {Environment.Version}");
            await writer.WriteLineAsync($"64 Bit OS   : {Environment.Is64BitOperatingSystem}");
            await writer.WriteLineAsync($"64 Bit Proc : {Environment.Is64BitProcess}");
            await writer.WriteLineAsync($"Process ID  : {System.Diagnostics.Process.GetCurrentProcess().Id}");
            await writer.WriteLineAsync();
            await writer.FlushAsync();
        }
        catch
        {
            // Silently fail for resilience
        }
    }

    /// <summary>
    /// All the level methods below return an already-completed task. The write happens later on the
    /// worker.
    /// </summary>
    public Task LogPingResultAsync(string ip, string status)
    {
        EnqueueLog("PING", $"{ip} - {status}");
        return Task.CompletedTask;
    }

    public Task LogErrorAsync(string message)
    {
        EnqueueLog("ERROR", message);
        return Task.CompletedTask;
    }

    public Task LogErrorAsync(Exception exception, string message)
    {
        // The exception's ToString includes its type, message and stack trace, appended after the
        // message.
        EnqueueLog("ERROR", $"{message} :: {exception}");
        return Task.CompletedTask;
    }

    public Task LogInformationAsync(string message)
    {
        EnqueueLog("INFO", message);
        return Task.CompletedTask;
    }

    public Task LogWarningAsync(string message)
    {
        EnqueueLog("WARN", message);
        return Task.CompletedTask;
    }


    /// <summary>
    /// WriteLicenseInfoAsync - نوشتن اطلاعات لایسنس به فایل لاگ
    /// </summary>
    public async Task WriteLicenseInfoAsync(LicenseLogInfo info)
    {
        // Writes directly to the file, not through the queue. Unlike the session header,
        // exceptions here are not caught.
        var writer = GetStreamWriter();
        await writer.WriteLineAsync("LICENSE");
        await writer.WriteLineAsync(new string('-', 80));
        await writer.WriteLineAsync($"Status      : {info.Status}");
        await writer.WriteLineAsync($"Type        : {info.Type}");

        if (info.ExpireDate.HasValue)
        {
            await writer.WriteLineAsync($"Expires     : {info.ExpireDate:yyyy-MM-dd}");
            // Counts whole calendar days: an expiry two days after today gives 2, an expiry of
            // today gives 0, and a past date gives a negative number.
            var daysLeft = (info.ExpireDate.Value.Date - DateTime.Today).Days;
            await writer.WriteLineAsync($"Days Left   : {daysLeft}");
        }

        await writer.WriteLineAsync($"Machine     : {(info.MachineValid ? "Valid" : "Invalid")}");

        if (!string.IsNullOrWhiteSpace(info.LicensedTo))
        {
            await writer.WriteLineAsync($"Licensed To : {info.LicensedTo}");
        }

        await writer.WriteLineAsync(new string('-', 80));
        await writer.WriteLineAsync();
        await writer.FlushAsync();
    }


    /// <summary>
    /// LogCritical - لاگ کردن خطاهای بحرانی به صورت همزمان
    /// این متد باید هنگام از کار افتادن اپلیکیشن استفاده شود
    /// </summary>
    /// <param name="exception">خطای مهم</param>
    /// <param name="message">پیغام خطا</param>
    public void LogCritical(Exception exception, string message)
    {
        try
        {
            // Synchronous and under the lock, so the entry is on disk before the method returns,
            // even while the process is failing.
            lock (_writerLock)
            {
                // استفاده از StreamWriter باز فعلی، یا StreamWriter موقت برای نوشتن فوری
                using var tempWriter = _currentWriter == null ? new StreamWriter(AppPaths.DailyLog, append: true, System.Text.Encoding.UTF8) : null;
                var writer = _currentWriter ?? tempWriter!;

                // The FATAL entry uses the same line format as queued entries, followed by the
                // full exception and a separator.
                writer.WriteLine(BuildLogEntry("FATAL", message));
                writer.WriteLine(exception.ToString());
                writer.WriteLine(new string('=', 100));
                writer.Flush();
            }
        }
        catch
        {
            // در حالت بحرانی نمی‌توان خطا داد
        }
    }


    /// <summary>
    /// LogCriticalAsync - نسخه async برای لاگ خطاهای بحرانی
    /// </summary>
    /// <param name="exception">خطای مهم</param>
    /// <param name="message">پیغام خطا</param>
    public Task LogCriticalAsync(Exception exception, string message)
    {
        // Runs synchronously. The returned task is already complete.
        LogCritical(exception, message);
        return Task.CompletedTask;
    }

    // ==================================================
    // LogHeartbeatAsync
    // ==================================================

    /// <summary>
    /// LogHeartbeatAsync - نوشتن وضعیت Heartbeat برای مانیتورینگ
    /// </summary>
    public Task LogHeartbeatAsync(int threadCount, int activeOperations)
    {
        // Memory and uptime are read when the heartbeat is queued, not when it is written.
        var memory = CommonHelper.FormatBytes(AppInfo.Memory);
        EnqueueLog(
            "HEARTBEAT",
            $"Uptime: {AppInfo.UptimeText} | Memory: {memory} | Threads: {threadCount} | Active Ops: {activeOperations}"
        );

        return Task.CompletedTask;
    }

    // ==================================================
    // HELPERS
    // ==================================================
    private static string BuildLogEntry(
            string level,
            string message)
    {
        // Example layout: timestamp to milliseconds | SID | thread id padded to at least two
        // digits | level left-aligned in 9 characters (exactly the length of "HEARTBEAT") |
        // message.
        return
            $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} | " +
            $"SID:{AppInfo.Session} | " +
            $"T:{Environment.CurrentManagedThreadId:D2} | " +
            $"{level,-9} | " +
            $"{message}";
    }

    // ======================================================
    // DISPOSE
    // ======================================================

    public void Dispose()
    {
        // Repeated Dispose calls return here. Setting the flag first also makes EnqueueLog start
        // dropping entries.
        if (_disposed)
            return;

        _disposed = true;

        // Stops new entries and lets the worker finish what is already queued before it exits.
        _logQueue.CompleteAdding();

        try
        {
            // Waits at most five seconds for the drain. Exceptions from the worker task, such as
            // one caused by cancellation, are ignored.
            _worker.Wait(TimeSpan.FromSeconds(5));
        }
        catch
        {
        }

        // Cancelling only after the wait lets queued entries be written first. A worker still
        // blocked after the timeout is released by this.
        _cts.Cancel();

        // پاکسازی StreamWriter
        lock (_writerLock)
        {
            // Closed under the lock so a direct writer call is not in the middle of using it.
            _currentWriter?.Dispose();
            _currentWriter = null;
        }

        _cts.Dispose();
        _logQueue.Dispose();
    }
}

using PingMonitor.Core.Data;

namespace PingMonitor.Core.Interfaces
{
    /// <summary>
    /// رابط سرویس دیتابیس
    /// </summary>
    public interface IDatabaseService
    {
        /// <summary>
        /// دسترسی به Context دیتابیس
        /// </summary>
        Task ExecuteAsync(Func<AppDbContext, Task> action);

        /// <summary>
        /// دسترسی به Context دیتابیس با نتیجه
        /// </summary>
        Task<T> ExecuteAsync<T>(Func<AppDbContext, Task<T>> action);

        /// <summary>
        /// دسترسی به Context دیتابیس (Sync)
        /// </summary>
        T Execute<T>(Func<AppDbContext, T> action);

        /// <summary>
        /// دسترسی به Context دیتابیس (Sync - No Result)
        /// </summary>
        void Execute(Action<AppDbContext> action);
    }
}

using Microsoft.EntityFrameworkCore;
using PingMonitor.Core.Entities;
using PingMonitor.Core.Helpers;

namespace PingMonitor.Core.Data
{
    /// <summary>
    /// The application's SQLite database at AppPaths.Database.
    /// </summary>
    public class AppDbContext : DbContext
    {
        public DbSet<NodeEntity> Nodes { get; set; }
        public DbSet<NodeHistoryEntity> NodeHistories { get; set; }
        public DbSet<AuditLogEntity> AuditLogs { get; set; }
        public DbSet<SettingsEntity> Settings { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"Data Source={AppPaths.Database}");
        }
    }

    /// <summary>
    /// Creates a fresh AppDbContext per call (EF Core 3.1, the last line for net48, has no
    /// factory of its own).
    /// </summary>
    public interface IDbContextFactory<TContext> where TContext : DbContext
    {
        TContext CreateDbContext();
        Task<TContext> CreateDbContextAsync(CancellationToken cancellationToken = default);
    }

    public class AppDbContextFactory : IDbContextFactory<AppDbContext>
    {
        public AppDbContext CreateDbContext() => new AppDbContext();

        public Task<AppDbContext> CreateDbContextAsync(CancellationToken cancellationToken = default)
            => Task.FromResult(CreateDbContext());
    }
}

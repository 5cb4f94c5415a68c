/*
 * Runs caller-supplied work against a fresh AppDbContext from the factory and disposes it when the
 * delegate finishes, so tracked entities never carry over between calls. Each variant logs a
 * failure with one generic message and rethrows it, leaving the handling to the caller.
 */
using PingMonitor.Core.Data;
using PingMonitor.Core.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace PingMonitor.Services;

public class DatabaseService(
    IDbContextFactory<AppDbContext> contextFactory,
    ILogService logService) : IDatabaseService
{
    private readonly IDbContextFactory<AppDbContext> _contextFactory = contextFactory;
    private readonly ILogService _logService = logService;

    /// <summary>
    /// Context lifetime and error handling match ExecuteAsync; starting any transaction is left to
    /// the delegate.
    /// </summary>
    public async Task ExecuteTransactionAsync(Func<AppDbContext, Task> action)
    {
        try
        {
            await using var db = await _contextFactory.CreateDbContextAsync();
            await action(db);
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Database operation failed.");
            throw;
        }
    }

    public async Task ExecuteAsync(Func<AppDbContext, Task> action)
    {
        try
        {
            await using var db = await _contextFactory.CreateDbContextAsync();
            await action(db);
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Database operation failed.");
            throw;
        }
    }

    /// <summary>
    /// The result is awaited inside the using scope, so the context stays alive until the query
    /// completes.
    /// </summary>
    public async Task<T> ExecuteAsync<T>(Func<AppDbContext, Task<T>> action)
    {
        try
        {
            await using var db = await _contextFactory.CreateDbContextAsync();
            return await action(db);
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Database operation failed.");
            throw;
        }
    }

    /// <summary>
    /// The synchronous variants create the context with CreateDbContext, for callers that cannot
    /// await.
    /// </summary>
    public T Execute<T>(Func<AppDbContext, T> action)
    {
        try
        {
            using var db = _contextFactory.CreateDbContext();
            return action(db);
        }
        catch (Exception ex)
        {
            _logService.LogErrorAsync(ex, "Database operation failed.");
            throw;
        }
    }

    public void Execute(Action<AppDbContext> action)
    {
        try
        {
            using var db = _contextFactory.CreateDbContext();
            action(db);
        }
        catch (Exception ex)
        {
            _logService.LogErrorAsync(ex, "Database operation failed.");
            throw;
        }
    }
}

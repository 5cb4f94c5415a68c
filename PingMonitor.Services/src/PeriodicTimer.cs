namespace PingMonitor.Services;

/// <summary>
/// Ticks at a fixed period, like the PeriodicTimer of newer .NET, which net48 lacks: each wait
/// ends at the next multiple of the period since the start, and missed ticks are not queued.
/// Cancellation throws OperationCanceledException.
/// </summary>
internal sealed class PeriodicTimer : IDisposable
{
    private readonly TimeSpan _period;
    private readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();
    private long _ticks;

    public PeriodicTimer(TimeSpan period)
    {
        _period = period;
    }

    public async Task<bool> WaitForNextTickAsync(CancellationToken cancellationToken = default)
    {
        var elapsed = _clock.Elapsed;
        _ticks = Math.Max(_ticks + 1, (long)(elapsed.Ticks / _period.Ticks));
        var due = TimeSpan.FromTicks(_ticks * _period.Ticks) - elapsed;
        if (due > TimeSpan.Zero)
            await Task.Delay(due, cancellationToken);
        cancellationToken.ThrowIfCancellationRequested();
        return true;
    }

    public void Dispose()
    {
    }
}

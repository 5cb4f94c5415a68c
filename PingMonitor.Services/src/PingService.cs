/*
 * Runs one background ping loop per configured IP and keeps each IP's runtime state in a set of
 * concurrent dictionaries keyed by the IP string. Starting up, configuration reloads and the
 * public add, remove and restart methods all go through AddOrUpdateIP and RemoveIP, which create
 * or cancel a loop and set up or wipe its state entries together. Each loop ticks on a
 * PeriodicTimer, takes a slot in a process-wide semaphore, and pings with a timeout. It then
 * updates the counters, raises PingResultReceived and applies the offline/online state machine.
 * The node row's status fields, the alerts on the enabled channels (unless the IP is muted) and
 * PingStatusChanged happen only on a transition, while every ping is written to history.
 */
using Microsoft.Extensions.Options;
using PingMonitor.Core.Diagnostics;
using PingMonitor.Core.Entities;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Interfaces.Repositories;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Node;
using PingMonitor.Core.Models.SMS;
using PingMonitor.Services.SMS;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using PingMonitor.Core.Events;

namespace PingMonitor.Services
{
    /// <summary>
    /// Handles network pinging and status updates.
    /// Uses configuration with live reload support.
    /// </summary>
    public class PingService : IPingService, IDisposable
    {
        // Dependencies
        private readonly IOptionsMonitor<ConfigData> _optionsMonitor;
        private readonly ILogService _logService;
        private readonly IEmailService _emailService;
        private readonly ITelegramService _telegramService;
        private readonly IBaleService _baleService;
        private readonly IHistoryService _historyService;
        private readonly INodeRepository _nodeRepository;
        /// <summary>
        /// Builds an SMS sender for each alert from the provider named in the current
        /// configuration; a null result means SMS is skipped for that alert.
        /// </summary>
        private readonly SmsServiceFactory _smsFactory;
        /// <summary>
        /// BeginOperation opens a disposable operation scope. This class opens one for the lifetime
        /// of each ping loop, one around each history write and one inside each notification task,
        /// each tagged with the node's Id and IP.
        /// </summary>
        private readonly RuntimeState _appState;

        /// <summary>
        /// Raised only when a node crosses between online and offline, after the node row is saved
        /// and the alerts are sent, and awaited on the ping loop itself.
        /// </summary>
        public event Func<PingStatusChangedEventArgs, Task>? PingStatusChanged;
        /// <summary>
        /// Raised for every completed ping, before the online/offline state machine runs. Handlers
        /// run on the ping loop while it holds a global ping slot, so a slow handler delays this
        /// node and also takes concurrency from the others.
        /// </summary>
        public event Func<PingResultEventArgs, Task>? PingResultReceived; // جدید: برای تمام پاسخ‌های ping

        // Concurrency Resources
        private readonly ConcurrentDictionary<string, Pinger> _activeConfigs = new();
        /// <summary>
        /// An entry here is what makes an IP count as monitored. ContainsIP, the
        /// Pause/Resume/Mute/Unmute-All methods and StopAll all enumerate these keys, and
        /// AddOrUpdateIP starts a loop only when its TryAdd here succeeds.
        /// </summary>
        private readonly ConcurrentDictionary<string, CancellationTokenSource> _ctsMap = new();
        /// <summary>
        /// Holds the loop task for each IP so RemoveIP can wait briefly for it after cancelling.
        /// </summary>
        private readonly ConcurrentDictionary<string, Task> _activeTasks = new();
        /// <summary>
        /// Failures since the last successful ping; a success resets it to 0, and the node goes
        /// offline once it reaches the node's MaxConsecutiveTimeouts.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _consecutiveTimeouts = new();
        /// <summary>
        /// True while the node is considered down; only HandleStatusChangeAsync flips it, so
        /// further failures after going down do not alert again.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _isOffline = new();
        /// <summary>
        /// A paused IP keeps its loop and timer but skips the ping on each tick, so no counters,
        /// history or events change while paused.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _isPaused = new();
        /// <summary>
        /// Milliseconds measured for the last successful ping; starts at -1 and is never written by
        /// a failure.
        /// </summary>
        private readonly ConcurrentDictionary<string, long> _lastResponseTime = new();
        /// <summary>
        /// Updated on every processed ping, whether it succeeded or not.
        /// </summary>
        private readonly ConcurrentDictionary<string, DateTime> _lastCheckTime = new();
        /// <summary>
        /// These two timestamps are set only on transitions, so they stay absent until the node
        /// first changes state after being added.
        /// </summary>
        private readonly ConcurrentDictionary<string, DateTime?> _lastOnlineTime = new();
        private readonly ConcurrentDictionary<string, DateTime?> _lastOfflineTime = new();
        private readonly ConcurrentDictionary<string, DateTime?> _muteUntil = new(); // Mute until this time (null = muted indefinitely)
        private readonly ConcurrentDictionary<string, int> _totalPingsSent = new(); // Total pings sent per IP
        private readonly ConcurrentDictionary<string, int> _totalSuccessCount = new(); // Total successful pings per IP
        private readonly ConcurrentDictionary<string, int> _totalFailureCount = new(); // Total failed pings per IP
        /// <summary>
        /// Serialises StartMonitoringAsync and StopAll so a start cannot interleave with a stop;
        /// the single-IP methods and configuration reloads do not take it.
        /// </summary>
        private readonly SemaphoreSlim _startStopLock = new(1, 1);

        // اضافه کردن سمافور global برای کنترل همزمانی pingها
        private static readonly SemaphoreSlim _globalPingSemaphore = new SemaphoreSlim(5, 5);
        /// <summary>
        /// Lets a second Dispose call return immediately.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// True between a completed StartMonitoringAsync and StopAll; adding or removing single IPs
        /// does not change it.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Stores the dependencies and registers HandleConfigChangedAsync as the configuration
        /// change listener. The listener is an async lambda, so the options monitor does not wait
        /// for a sync to finish.
        /// </summary>
        public PingService(
            IOptionsMonitor<ConfigData> optionsMonitor,
            ILogService logService,
            IEmailService emailService,
            ITelegramService telegramService,
            IBaleService baleService,
            IHistoryService historyService,
            INodeRepository nodeRepository,
            SmsServiceFactory smsFactory,
            RuntimeState appState)
        {
            _optionsMonitor = optionsMonitor;
            _logService = logService;
            _emailService = emailService;
            _telegramService = telegramService;
            _baleService = baleService;
            _historyService = historyService;
            _nodeRepository = nodeRepository;
            _smsFactory = smsFactory;
            _appState = appState;

            // Subscribe to configuration changes (Live Reload)
            _optionsMonitor.OnChange(async (newConfig) => await HandleConfigChangedAsync(newConfig));
        }

        #region Configuration Handling

        /// <summary>
        /// Brings the running loops in line with a reloaded configuration, matching nodes by IP.
        /// Monitored IPs that are no longer configured are removed first, then each configured node
        /// is either patched in place or added. Example: a node whose OfflineMessage alone changed
        /// keeps its loop and counters. A node whose PingInterval went from 1000 to 5000 is
        /// restarted, which through RemoveIP also resets its statistics and offline flag, so a node
        /// that was down starts again as not offline.
        /// </summary>
        private async Task HandleConfigChangedAsync(ConfigData newConfig)
        {
            await _logService.LogInformationAsync("Configuration change detected. Syncing...");

            // The IPs the new configuration wants; two configured nodes with the same IP collapse
            // into one entry.
            var newIps = newConfig.Pingers.Values.Select(p => p.IP).ToHashSet();

            // 1. Remove deleted nodes
            var toRemove = _ctsMap.Keys.Where(x => !newIps.Contains(x)).ToList();
            // toRemove is a snapshot, so the set of IPs to drop is fixed before any RemoveIP call
            // changes _ctsMap.
            foreach (var ip in toRemove)
            {
                RemoveIP(ip);
            }

            // 2. Add or Restart modified nodes
            foreach (var nodeConfig in newConfig.Pingers.Values)
            {
                // currentConfig is the same Pinger object the running loop was handed, so the
                // property copies below take effect on its next ping without a restart.
                if (_activeConfigs.TryGetValue(nodeConfig.IP, out var currentConfig))
                {
                    // These values are compared before the copy below overwrites them. The
                    // interval is fixed into the loop's PeriodicTimer when the loop starts, so a
                    // new interval only applies after a restart.
                    bool intervalChanged = currentConfig.PingInterval != nodeConfig.PingInterval;
                    bool timeoutChanged = currentConfig.PingTimeout != nodeConfig.PingTimeout;
                    bool countChanged = currentConfig.MaxConsecutiveTimeouts != nodeConfig.MaxConsecutiveTimeouts;

                    // Update properties in memory
                    UpdateConfigProperties(currentConfig, nodeConfig);

                    if (intervalChanged || timeoutChanged || countChanged)
                    {
                        RestartIP(nodeConfig.IP);
                    }
                }
                else
                {
                    // A configured IP with no stored config starts a new loop.
                    AddOrUpdateIP(nodeConfig);
                }
            }
        }

        /// <summary>
        /// Copies the settings that the loop and SendNotificationsAsync read each time they use
        /// them; Name, Id, IP and MuteUntil on the target keep their current values.
        /// </summary>
        private static void UpdateConfigProperties(Pinger target, Pinger source)
        {
            // Update properties without restarting the loop
            target.PingInterval = source.PingInterval;
            target.PingTimeout = source.PingTimeout;
            target.MaxConsecutiveTimeouts = source.MaxConsecutiveTimeouts;
            target.OnlineMessage = source.OnlineMessage;
            target.OfflineMessage = source.OfflineMessage;
            target.EnableEmail = source.EnableEmail;
            target.RecipientsEmail = source.RecipientsEmail;
            target.EnableSms = source.EnableSms;
            target.RecipientsSms = source.RecipientsSms;
            target.EnableTelegram = source.EnableTelegram;
            target.EnableBale = source.EnableBale;
        }

        #endregion

        #region Public Control Methods

        #region Node Management

        /// <summary>
        /// Starts monitoring one node and replaces any loop already running for that IP. The Pinger
        /// object is stored and handed to the loop by reference, so later edits to it are seen by
        /// the running loop.
        /// </summary>
        public void AddOrUpdateIP(Pinger pingerConfig)
        {
            string ip = pingerConfig.IP;

            // Clean up existing instance if any
            if (_ctsMap.ContainsKey(ip))
            {
                // Removing first cancels the old loop and deletes its state, so the TryAdd calls
                // below start every counter afresh.
                RemoveIP(ip);
            }

            // Update Configuration Cache
            _activeConfigs[ip] = pingerConfig;

            // Initialize Runtime State Data
            _consecutiveTimeouts.TryAdd(ip, 0);
            // TryAdd keeps any value already present. Example: a pause set by PauseIP on an IP
            // that was not yet monitored survives here, because no RemoveIP ran for that IP. A
            // response time of -1 means no successful ping yet.
            _isOffline.TryAdd(ip, false);
            _isPaused.TryAdd(ip, false);
            _lastResponseTime.TryAdd(ip, -1);
            // The check time starts at the moment monitoring began, before any ping has run.
            _lastCheckTime.TryAdd(ip, DateTime.Now);

            // Initialize Statistics
            _totalPingsSent.TryAdd(ip, 0);
            _totalSuccessCount.TryAdd(ip, 0);
            _totalFailureCount.TryAdd(ip, 0);

            // Initialize Mute State
            if (pingerConfig.MuteUntil.HasValue && pingerConfig.MuteUntil.Value > DateTime.Now)
            {
                // A future MuteUntil from the node's saved settings becomes a timed mute, which
                // IsIPMuted clears once that time passes.
                _muteUntil[ip] = pingerConfig.MuteUntil.Value;
            }
            else if (pingerConfig.MuteUntil.HasValue && pingerConfig.MuteUntil.Value == DateTime.MaxValue)
            {
                #region Comment
                // Indefinite mute (DateTime.MaxValue) - store as null in _muteUntil to indicate indefinite mute
                #endregion
                _muteUntil[ip] = null;
            }
            else
            {
                // Remove mute if expired or not set
                _muteUntil.TryRemove(ip, out _);
            }

            // Start Ping Loop with individual CancellationTokenSource
            var cts = new CancellationTokenSource();

            // Only the caller whose TryAdd wins starts a loop, so two concurrent adds for the same
            // IP cannot both start one. Passing the token to Task.Run as well means a token
            // cancelled before the task starts skips the loop entirely.
            if (_ctsMap.TryAdd(ip, cts))
            {
                var task = Task.Run(() => PingLoopAsync(pingerConfig, cts.Token), cts.Token);
                // The task is stored next to its CTS so RemoveIP can find both.
                _activeTasks[ip] = task;

                // The log task is discarded rather than awaited, which keeps this method
                // synchronous.
                _ = _logService.LogInformationAsync($"Monitoring started for: {ip} ({pingerConfig.Name})");
            }
        }

        /// <summary>
        /// Stops one node and deletes every per-IP entry; for an IP that is not monitored it only
        /// logs. It cancels first so the loop stops pinging, then blocks the calling thread for up
        /// to 2 seconds waiting for the loop task, and only then clears the state.
        /// </summary>
        public void RemoveIP(string ip)
        {
            // Cancel and dispose CancellationTokenSource
            if (_ctsMap.TryRemove(ip, out var cts))
            {
                // Cancel before Dispose: the loop's timer wait, semaphore wait and error delay all
                // observe this token and end with OperationCanceledException.
                cts.Cancel();
                cts.Dispose();
            }

            // Wait for task to complete gracefully
            if (_activeTasks.TryRemove(ip, out var task))
            {
                // Wait's boolean result is ignored, and the AggregateException a cancelled task
                // throws here is swallowed. After at most 2 seconds the state is cleared whether
                // or not the loop has ended.
                try
                {
                    #region Comment
                    // Wait up to 2 seconds for graceful shutdown
                    #endregion
                    task.Wait(TimeSpan.FromSeconds(2));
                }
                catch
                {
                    #region Comment
                    // Ignore exceptions during shutdown
                    #endregion
                }
            }

            #region Comment
            // Clean up all state
            #endregion
            _activeConfigs.TryRemove(ip, out _);
            // Statistics are deleted, not reset, so a removed and re-added node starts from zero
            // in memory. The totals in the database are overwritten only at the node's next status
            // transition.
            _consecutiveTimeouts.TryRemove(ip, out _);
            _isOffline.TryRemove(ip, out _);
            _isPaused.TryRemove(ip, out _);
            _lastResponseTime.TryRemove(ip, out _);
            _lastCheckTime.TryRemove(ip, out _);

            _totalPingsSent.TryRemove(ip, out _);
            _totalSuccessCount.TryRemove(ip, out _);
            _totalFailureCount.TryRemove(ip, out _);

            #region Comment
            // Clean up mute state
            #endregion
            _muteUntil.TryRemove(ip, out _);

            #region Comment
            // Clean up online/offline timestamps
            #endregion
            _lastOnlineTime.TryRemove(ip, out _);
            _lastOfflineTime.TryRemove(ip, out _);

            _ = _logService.LogInformationAsync($"Monitoring stopped for: {ip}");
        }

        /// <summary>
        /// Restarts from the stored Pinger, so in-place property edits and any MuteUntil written by
        /// MuteIP carry over, while counters and the offline flag start over. An IP without a
        /// stored config is ignored.
        /// </summary>
        public void RestartIP(string ip)
        {
            // Restarts the ping loop for a specific IP
            if (_activeConfigs.TryGetValue(ip, out var config))
            {
                RemoveIP(ip);
                AddOrUpdateIP(config);
            }
        }

        /// <summary>
        /// Reports whether a loop is registered, not whether the node is online or paused.
        /// </summary>
        public bool ContainsIP(string ip)
        {
            return _ctsMap.ContainsKey(ip);
        }

        #endregion

        #region Pause/Resume Control

        /// <summary>
        /// Writes the flag even for an IP that is not monitored. The loop checks it at each tick,
        /// so a ping already in progress still completes and is counted.
        /// </summary>
        public void PauseIP(string ip)
        {
            _isPaused[ip] = true;
            _ = _logService.LogInformationAsync($"Paused: {ip}");
        }

        /// <summary>
        /// Clears the failure counter so timeouts from before the pause do not count toward the
        /// offline threshold. The offline flag is kept until a successful ping clears it.
        /// </summary>
        public void ResumeIP(string ip)
        {
            _isPaused[ip] = false;
            _consecutiveTimeouts[ip] = 0; // Reset counter
            _ = _logService.LogInformationAsync($"Resumed: {ip}");
        }

        /// <summary>
        /// An unknown IP reports false.
        /// </summary>
        public bool IsIPPaused(string ip)
        {
            return _isPaused.TryGetValue(ip, out bool paused) && paused;
        }

        /// <summary>
        /// Applies only to IPs with an entry in _ctsMap.
        /// </summary>
        public void PauseAll()
        {
            foreach (var ip in _ctsMap.Keys)
            {
                PauseIP(ip);
            }
        }

        /// <summary>
        /// Also resets each IP's failure counter through ResumeIP.
        /// </summary>
        public void ResumeAll()
        {
            foreach (var ip in _ctsMap.Keys)
            {
                ResumeIP(ip);
            }
        }

        #endregion

        #region Mute Control

        /// <summary>
        /// A null duration means an indefinite mute, held as a null value and saved as
        /// DateTime.MaxValue, which the start restores; an IP absent from _muteUntil is not muted at all.
        /// </summary>
        public void MuteIP(string ip, TimeSpan? duration = null)
        {
            // Example: a 30-minute duration stores now plus 30 minutes, while no duration leaves
            // null, the indefinite form.
            DateTime? muteUntil = null;

            if (duration.HasValue)
            {
                muteUntil = DateTime.Now.Add(duration.Value);
            }

            _muteUntil[ip] = muteUntil;

            // Also update the Pinger object in _activeConfigs so PingTable can read it
            if (_activeConfigs.TryGetValue(ip, out var pinger))
            {
                // AddOrUpdateIP and RestartIP read MuteUntil from this Pinger object, so keeping
                // it in step lets a restart restore the mute.
                pinger.MuteUntil = muteUntil;
            }

            // Example: a 90-minute duration logs "for 90 minutes"; TotalMinutes is a double, so
            // 1.5 minutes logs "for 1.5 minutes".
            string muteType = duration.HasValue
                ? $"for {duration.Value.TotalMinutes} minutes"
                : "until further notice";

            // The database write after this log is not awaited, so MuteIP returns before the row
            // changes; SaveMuteToDatabaseAsync logs its own failures.
            _ = _logService.LogInformationAsync($"Muted alerts for: {ip} {muteType}");

            // Save to database
            _ = SaveMuteToDatabaseAsync(ip, muteUntil ?? DateTime.MaxValue);
        }

        /// <summary>
        /// Removes the in-memory mute and writes null to the node row without awaiting. IsIPMuted
        /// also calls this when a timed mute has lapsed, so the expiry is persisted and logged the
        /// first time it is noticed.
        /// </summary>
        public void UnmuteIP(string ip)
        {
            _muteUntil.TryRemove(ip, out _);

            // Also update the Pinger object in _activeConfigs
            if (_activeConfigs.TryGetValue(ip, out var pinger))
            {
                pinger.MuteUntil = null;
            }

            _ = _logService.LogInformationAsync($"Unmuted alerts for: {ip}");

            // Save to database
            _ = SaveMuteToDatabaseAsync(ip, null);
        }

        /// <summary>
        /// Saves mute status to database
        /// </summary>
        private async Task SaveMuteToDatabaseAsync(string ip, DateTime? muteUntil)
        {
            // Looks the node up by IP and saves only its MuteUntil field. An IP with no row is
            // skipped, and any repository error is logged rather than rethrown.
            try
            {
                var node = await _nodeRepository.GetByIPAsync(ip);
                if (node != null)
                {
                    node.MuteUntil = muteUntil;
                    await _nodeRepository.UpdateAsync(node);
                }
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to save mute status to database for {ip}");
            }
        }

        /// <summary>
        /// Returns true for an indefinite mute (a null value) or for a time still in the future.
        /// Reading has a side effect: a lapsed time is removed through UnmuteIP, which logs and
        /// writes to the database, so callers such as GetNodeRuntimeInfo can change mute state.
        /// </summary>
        public bool IsIPMuted(string ip)
        {
            // Check if IP is in mute dictionary
            if (!_muteUntil.TryGetValue(ip, out DateTime? muteUntil))
            {
                return false; // Not muted
            }

            // If null, it's muted indefinitely
            if (!muteUntil.HasValue)
            {
                return true;
            }

            // Check if mute has expired
            if (muteUntil.Value <= DateTime.Now)
            {
                // Auto-expire: remove mute and return false
                UnmuteIP(ip);
                return false;
            }

            // Still muted
            return true;
        }

        /// <summary>
        /// IPingService method: Doesn't throw if IP isn't muted
        /// </summary>
        public DateTime? GetMuteUntil(string ip)
        {
            // Returns null both for an unmuted IP and for an indefinite mute; IsIPMuted tells the
            // two apart.
            return _muteUntil.TryGetValue(ip, out DateTime? muteUntil) ? muteUntil : null;
        }

        /// <summary>
        /// Mutes every monitored IP with the same duration, each saved by its own unawaited
        /// database write.
        /// </summary>
        public void MuteAll(TimeSpan? duration = null)
        {
            foreach (var ip in _ctsMap.Keys)
            {
                MuteIP(ip, duration);
            }
        }

        /// <summary>
        /// Covers only IPs with an entry in _ctsMap.
        /// </summary>
        public void UnmuteAll()
        {
            foreach (var ip in _ctsMap.Keys)
            {
                UnmuteIP(ip);
            }
        }
        #endregion

        #region Status & Data Access

        /// <summary>
        /// Returns a copy, so callers can enumerate it while the loops keep updating the live
        /// dictionary.
        /// </summary>
        public Dictionary<string, bool> GetAllOfflineStatuses()
        {
            return new Dictionary<string, bool>(_isOffline);
        }

        /// <summary>
        /// 0 for an unknown IP, the same value a healthy node reports.
        /// </summary>
        public int GetConsecutiveTimeouts(string ip)
        {
            return _consecutiveTimeouts.TryGetValue(ip, out int timeouts) ? timeouts : 0;
        }

        /// <summary>
        /// -1 when the IP is unknown or has had no successful ping since it was added.
        /// </summary>
        public long GetLastResponseTime(string ip)
        {
            return _lastResponseTime.TryGetValue(ip, out long time) ? time : -1;
        }

        /// <summary>
        /// IPingService method: Gets last response time asynchronously
        /// </summary>
        public Task<long> GetLastResponseTimeAsync(string ip)
        {
            // Completes synchronously, since the value is read from memory.
            return Task.FromResult(GetLastResponseTime(ip));
        }

        /// <summary>
        /// دریافت اطلاعات کامل نود با NodeId
        /// </summary>
        public NodeRuntimeInfo? GetNodeRuntimeInfoByNodeId(string nodeId)
        {
            // Linear scan that compares the string form of each node's Id with nodeId, so the
            // caller must pass the Id in the format ToString produces; the first match wins, and
            // the lookup continues by IP.
            var pinger = _activeConfigs.Values.FirstOrDefault(n => n.Id.ToString() == nodeId);
            if (pinger == null)
                return null;

            return GetNodeRuntimeInfo(pinger.IP);
        }

        /// <summary>
        /// دریافت اطلاعات کامل نود با آدرس IP
        /// </summary>
        public NodeRuntimeInfo? GetNodeRuntimeInfo(string ip)
        {
            // Returns null for an IP without a stored config. Missing counters default to 0, a
            // missing check time to now and missing transition times to null. IsMuted goes through
            // IsIPMuted, which can expire and persist a lapsed mute.
            if (!_activeConfigs.TryGetValue(ip, out var config))
                return null;
            

            return new NodeRuntimeInfo
            {
                IP = ip,
                Name = config.Name,
                IsActive = _ctsMap.ContainsKey(ip),
                IsPaused = IsIPPaused(ip),
                IsOffline = _isOffline.TryGetValue(ip, out bool offline) && offline,
                ConsecutiveTimeouts = GetConsecutiveTimeouts(ip),
                LastResponseTimeMs = GetLastResponseTime(ip),
                LastCheckTime = _lastCheckTime.TryGetValue(ip, out DateTime lastCheck) ? lastCheck : DateTime.Now,
                LastOnlineTime = _lastOnlineTime.TryGetValue(ip, out DateTime? lastOnline) ? lastOnline : null,
                LastOfflineTime = _lastOfflineTime.TryGetValue(ip, out DateTime? lastOffline) ? lastOffline : null,
                TotalPingsSent = _totalPingsSent.TryGetValue(ip, out int sent) ? sent : 0,
                TotalSuccessCount = _totalSuccessCount.TryGetValue(ip, out int success) ? success : 0,
                TotalFailureCount = _totalFailureCount.TryGetValue(ip, out int failure) ? failure : 0,
                IsMuted = IsIPMuted(ip),
                MuteUntil = GetMuteUntil(ip)
            };
        }

        /// <summary>
        /// دریافت اطلاعات کامل همه نودها
        /// </summary>
        /// <returns>Dictionary با کلید IP</returns>
        public Dictionary<string, NodeRuntimeInfo> GetAllNodesRuntimeInfo()
        {
            // Iterates the stored config keys; an IP removed between reading its key and building
            // its info yields null and is skipped.
            var result = new Dictionary<string, NodeRuntimeInfo>();

            foreach (var ip in _activeConfigs.Keys)
            {
                var info = GetNodeRuntimeInfo(ip);
                if (info != null)
                {
                    result[ip] = info;
                }
            }

            return result;
        }

        public List<string> GetDisplayItems()
        {
            // One line per node in the form "Name (IP) - Timeouts: N", using the current failure
            // count.
            return _activeConfigs.Values
                .Select(c => $"{c.Name} ({c.IP}) - Timeouts: {GetConsecutiveTimeouts(c.IP)}")
                .ToList();
        }
        #endregion
        #endregion

        #region Ping Logic

        /// <summary>
        /// Runs until its token is cancelled, with at most one ping per tick, and the first ping
        /// comes one interval after start rather than at once. Cancellation during the tick wait or
        /// the error delay throws out of this method and ends the task as cancelled, which RemoveIP
        /// swallows.
        /// </summary>
        private async Task PingLoopAsync(Pinger config, CancellationToken ct)
        {
            // This scope lasts as long as the loop and tags its work with the node's Id and IP.
            using var operation = _appState.BeginOperation(new OperationContext
            {
                Service = nameof(PingService),
                Operation = nameof(SaveHistoryAsync),
                NodeId = config.Id,
                NodeIP = config.IP,
                UserAction = "Monitoring"
            });

            string ip = config.IP;

            #region Comment
            // Use PeriodicTimer for better drift handling
            #endregion
            using var timer = new PeriodicTimer(TimeSpan.FromMilliseconds(config.PingInterval));

            // PeriodicTimer does not queue missed ticks. If a ping and its handling take longer
            // than the interval, the next wait returns at once and later ticks keep the original
            // schedule, so pings never pile up.
            while (!ct.IsCancellationRequested && await timer.WaitForNextTickAsync(ct))
            {
                // Skip ping if paused
                if (_isPaused.TryGetValue(ip, out bool isPaused) && isPaused)
                    continue;

                // The slot is taken only after the pause check, so paused nodes never hold one. It
                // is held through HandlePingResultAsync too, so database writes, events and alert
                // sending on a transition all count against the limit of 5, which every
                // PingService instance shares because the semaphore is static.
                try
                {
                    #region Comment
                    // Wait for global semaphore to limit concurrent pings
                    #endregion
                    await _globalPingSemaphore.WaitAsync(ct);
                    try
                    {
                        #region Comment
                        // Perform ping with timeout
                        #endregion
                        var (isOnline, responseTime) = await PingHostWithTimeoutAsync(config, ct);

                        #region Comment
                        // Process result
                        #endregion
                        await HandlePingResultAsync(config, isOnline, responseTime);
                    }
                    finally
                    {
                        #region Comment
                        // Always release semaphore
                        #endregion
                        _globalPingSemaphore.Release();
                    }
                }
                catch (OperationCanceledException)
                {
                    #region Comment
                    // Expected when stopping, exit gracefully
                    #endregion
                    break;
                }
                catch (Exception ex)
                {
                    // Any other error is logged, and the loop waits a second before the next tick.
                    // That delay honours the token, so a removal during it ends the loop.
                    await _logService.LogErrorAsync(ex, $"Ping error for {ip}");

                    #region Comment
                    // Add delay to prevent tight loop on persistent errors
                    #endregion
                    await Task.Delay(1000, ct);
                }
            }
        }

        /// <summary>
        /// Performs a ping with timeout and returns the result along with response time
        /// </summary>
        private async Task<(bool isOnline, long responseTime)> PingHostWithTimeoutAsync(Pinger config, CancellationToken ct)
        {
            // Measures wall-clock time from after the semaphore slot is acquired, covering Ping
            // setup and the send, rather than the reply's own round-trip value.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                #region Comment
                // Use the .NET Ping component, but wrap with Task.WhenAny for cancellation
                #endregion
                using var ping = new System.Net.NetworkInformation.Ping();
                // The same timeout is given to both the ping and the delay, so whichever finishes
                // first decides; a timeout reply usually arrives close to the deadline.
                // Mono resolves an address given as a string by a reverse lookup, which fails
                // for addresses without a host name, so a literal address is passed parsed.
                var pingTask = System.Net.IPAddress.TryParse(config.IP, out var address)
                    ? ping.SendPingAsync(address, config.PingTimeout)
                    : ping.SendPingAsync(config.IP, config.PingTimeout);

                #region Comment
                // Wait for either ping completion or timeout/cancellation
                #endregion
                var completedTask = await Task.WhenAny(
                    pingTask,
                    Task.Delay(config.PingTimeout, ct)
                );

                stopwatch.Stop();

                #region Comment
                // If the timeout elapsed or cancellation was requested first, treat as failure
                #endregion
                if (completedTask != pingTask)
                {
                    // -1 marks that no time was measured; it never reaches _lastResponseTime,
                    // which is written only on success.
                    return (false, -1);
                }

                // The ping finished first, so awaiting it returns at once. A reply with a
                // non-success status, such as TimedOut or DestinationHostUnreachable, counts as a
                // failure but still carries the elapsed time.
                var reply = await pingTask;
                bool isSuccess = reply.Status == IPStatus.Success;

                // Example: a Success reply after about 12 ms returns (true, about 12). With
                // PingTimeout 1000 and no reply, the delay wins and the result is (false, -1).
                return (isSuccess, stopwatch.ElapsedMilliseconds);
            }
            catch (PingException)
            {
                #region Comment
                // PingException wraps DNS and network errors
                #endregion
                return (false, -1);
            }
            catch (OperationCanceledException)
            {
                #region Comment
                // Re-throw cancellation to be handled by the caller
                #endregion
                throw;
            }
            catch (Exception ex)
            {
                // Other errors are logged and reported as a failed ping, so they feed the timeout
                // counter like any other failure.
                await _logService.LogErrorAsync(ex, $"Unexpected error pinging {config.IP}");
                return (false, -1);
            }
        }

        /// <summary>
        /// Handles the ping result and updates statistics
        /// </summary>
        private async Task HandlePingResultAsync(Pinger config, bool isOnline, long responseTime)
        {
            // AddOrUpdate starts a missing entry at 1. Example: the first ping after AddOrUpdateIP
            // moves sent from 0 to 1 and success or failure from 0 to 1.
            string ip = config.IP;

            #region Comment
            // Update statistics
            #endregion
            _totalPingsSent.AddOrUpdate(ip, 1, (_, v) => v + 1);
            _lastCheckTime[ip] = DateTime.Now;

            if (isOnline)
            {
                _totalSuccessCount.AddOrUpdate(ip, 1, (_, v) => v + 1);
                _lastResponseTime[ip] = responseTime;
            }
            else
            {
                _totalFailureCount.AddOrUpdate(ip, 1, (_, v) => v + 1);
            }

            #region Comment
            // ارسال رویداد PingResultReceived برای تمام پاسخ‌ها
            #endregion
            await RaisePingResultEventAsync(ip, isOnline, responseTime);

            #region Comment
            // Handle status change
            #endregion
            await HandleStatusChangeAsync(config, isOnline, responseTime);
        }

        /// <summary>
        /// Handles status transitions (Online <-> Offline)
        /// </summary>
        private async Task HandleStatusChangeAsync(Pinger config, bool isOnline, long responseTime)
        {
            // Implements the online/offline state machine with a threshold. Example with
            // MaxConsecutiveTimeouts = 3: the first and second failures only log warnings. The
            // third sets offline, saves the row, sends alerts and raises PingStatusChanged, while
            // a fourth finds wasOffline true and only logs. The next success resets the counter,
            // clears offline, saves, sends a recovery alert and raises the event. History is
            // written on every call.
            string ip = config.IP;
            int currentFailCount = _consecutiveTimeouts.TryGetValue(ip, out var failCount) ? failCount : 0;
            bool wasOffline = _isOffline.TryGetValue(ip, out var offline) && offline;

            if (!isOnline)
            {
                #region Comment
                // Increment failure counter
                #endregion
                currentFailCount++;
                _consecutiveTimeouts[ip] = currentFailCount;

                await _logService.LogWarningAsync(
                    $"Host {ip} - Timeout {currentFailCount}/{config.MaxConsecutiveTimeouts}");

                #region Comment
                // Check if node should be marked as offline
                #endregion
                if (currentFailCount >= config.MaxConsecutiveTimeouts && !wasOffline)
                {
                    // wasOffline stops the threshold from firing again while the node is already
                    // down. With a MaxConsecutiveTimeouts of 0 or 1, the first failure marks the
                    // node offline.
                    _isOffline[ip] = true;
                    _lastOfflineTime[ip] = DateTime.Now;

                    await _logService.LogErrorAsync($"Host {ip} is DOWN after {currentFailCount} consecutive timeouts");

                    #region Comment
                    // Save to database and send notifications
                    #endregion
                    await SaveNodeStatusToDatabaseAsync(ip, isOffline: true, currentFailCount, responseTime);
                    // Alerts are awaited here, so the loop and its semaphore slot wait until every
                    // channel finishes.
                    await SendNotificationsAsync(config, isOnline: false);

                    #region Comment
                    // Raise event for real-time TUI updates
                    #endregion
                    await RaiseStatusChangedEventAsync(config, isOnline: false, currentFailCount, responseTime);
                }
            }
            else
            {
                #region Comment
                // Ping successful - check for recovery
                #endregion
                if (currentFailCount > 0)
                {
                    #region Comment
                    // Reset timeout counter on successful ping
                    #endregion
                    _consecutiveTimeouts[ip] = 0;
                    await _logService.LogInformationAsync($"Host {ip} - Timeout counter reset");
                }

                // wasOffline is the flag as read on entry; a success on a node that never reached
                // the threshold only resets the counter.
                if (wasOffline)
                {
                    #region Comment
                    // Node is recovering from an offline state
                    #endregion
                    _isOffline[ip] = false;
                    _lastOnlineTime[ip] = DateTime.Now;

                    await _logService.LogInformationAsync($"Host {ip} is BACK ONLINE");

                    #region Comment
                    // Save to database and send notifications
                    #endregion
                    await SaveNodeStatusToDatabaseAsync(ip, isOffline: false, consecutiveTimeouts: 0, responseTime);
                    await SendNotificationsAsync(config, isOnline: true);

                    #region Comment
                    // Raise event for real-time TUI updates
                    #endregion
                    await RaiseStatusChangedEventAsync(config, isOnline: true, failureCount: 0, responseTime);
                }
                else
                {
                    #region Comment
                    // Normal ping - update response time
                    #endregion
                    _lastResponseTime[ip] = responseTime;
                }
            }

            #region Comment
            // Always save to history
            #endregion
            await SaveHistoryAsync(config, isOnline, responseTime);
        }


        /// <summary>
        /// Saves the current status to database
        /// </summary>
        private async Task SaveNodeStatusToDatabaseAsync(string ip, bool isOffline, int consecutiveTimeouts, long responseTime)
        {
            // Writes status and the in-memory totals to the node row found by IP. It is called
            // only on transitions, so between them the row's totals trail the live ones. A missing
            // row is skipped and errors are logged, not rethrown.
            try
            {
                var node = await _nodeRepository.GetByIPAsync(ip);
                if (node != null)
                {
                    node.IsOffline = isOffline;
                    node.ConsecutiveTimeouts = consecutiveTimeouts;
                    node.LastResponseTimeMs = responseTime;
                    node.LastCheckTime = DateTime.Now;

                    // Only the timestamp for the state being entered is written, and the other
                    // keeps its stored value.
                    if (isOffline)
                    {
                        node.LastOfflineTime = DateTime.Now;
                    }
                    else
                    {
                        node.LastOnlineTime = DateTime.Now;
                    }

                    #region Comment
                    // Persist live statistics to database
                    #endregion
                    if (_totalPingsSent.TryGetValue(ip, out int pings))
                        node.TotalPingsSent = pings;
                    // Each total is copied only if it is present, so an entry already deleted by
                    // RemoveIP leaves the stored value unchanged.
                    if (_totalSuccessCount.TryGetValue(ip, out int success))
                        node.TotalSuccessCount = success;
                    if (_totalFailureCount.TryGetValue(ip, out int failure))
                        node.TotalFailureCount = failure;

                    await _nodeRepository.UpdateAsync(node);
                }
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to save node status to database for {ip}");
            }
        }
        #endregion

        #region History & Notifications

        /// <summary>
        /// Saves ping result to history
        /// </summary>
        private async Task SaveHistoryAsync(Pinger config, bool isOnline, long responseTime)
        {
            // Writes one history row per processed ping with a fresh Guid and the failure count
            // after this ping was applied. Message is the node's online or offline text on every
            // row, not only on transitions. Failures are logged and do not propagate to the loop.
            try
            {
                var record = new StatusHistory
                {
                    Id = Guid.NewGuid(),
                    NodeId = config.Id,
                    IP = config.IP,
                    Timestamp = DateTime.Now,
                    IsOnline = isOnline,
                    ResponseTimeMs = responseTime,
                    ConsecutiveTimeouts = GetConsecutiveTimeouts(config.IP),
                    Message = isOnline ? config.OnlineMessage : config.OfflineMessage
                };

                // A second operation scope, opened after the record is built, that covers only the
                // repository call.
                using var operation = _appState.BeginOperation(new OperationContext
                {
                    Service = nameof(PingService),
                    Operation = nameof(SaveHistoryAsync),
                    NodeId = config.Id,
                    NodeIP = config.IP,
                    UserAction = "History"
                });

                await _historyService.AddRecordAsync(record);
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, $"Failed to save history for {config.IP}");
            }
        }

        /// <summary>
        /// Sends notifications via email, Telegram, Bale and SMS
        /// </summary>
        private async Task SendNotificationsAsync(Pinger config, bool isOnline)
        {
            #region Comment
            // ✅ Check if notifications are muted
            #endregion
            if (IsIPMuted(config.IP))
            {
                // A muted node skips every channel. IsIPMuted, called just above, first removes a
                // lapsed mute, so an expired mute lets the alert through.
                await _logService.LogInformationAsync($"Notifications skipped for {config.IP} - Node is muted");
                return;
            }

            // Each channel below needs the node's own flag and the channel's global IsEnabled in
            // the current configuration. Email and SMS also need a non-empty recipient list, and a
            // null list fails the Length check.
            var notificationTasks = new List<Task>();
            // Global settings are read at send time from CurrentValue, so a reload applies to the
            // next alert even without a restart.
            var currentConfig = _optionsMonitor.CurrentValue;

            // The node's own online or offline text, embedded in every channel's format.
            string message = isOnline ? config.OnlineMessage : config.OfflineMessage;
            string ip = config.IP;

            #region Comment
            // --- Email Notifications ---
            #endregion
            if (config.EnableEmail && config.RecipientsEmail?.Length > 0 && currentConfig.Email.IsEnabled)
            {
                // Each channel runs in its own Task.Run so the channels proceed in parallel, each
                // wrapped in an operation scope tagged with the channel and Recovery or Down.
                notificationTasks.Add(Task.Run(async () =>
                {
                    using var operation = _appState.BeginOperation(new OperationContext
                    {
                        Service = nameof(PingService),
                        Operation = nameof(SendNotificationsAsync),
                        NodeId = config.Id,
                        NodeIP = config.IP,
                        UserAction = isOnline ? "Recovery" : "Down",
                        Channel = "Email",
                        Description = $"Send Email notification to '{config.Name}'",
                        Properties = {
                            ["NodeName"] = config.Name,
                            ["NodeIP"] = config.IP,
                            ["Status"] = isOnline ? "Recovery" : "Down"
                        }
                    });

                    string body = BuildEmailMessage(isOnline, config.Name, ip, message);
                    // A single email goes to the whole recipient array.
                    await _emailService.SendEmailAsync(body, config.RecipientsEmail);
                }));
            }

            #region Comment
            // --- Telegram Notifications ---
            #endregion
            if (config.EnableTelegram && currentConfig.Telegram.IsEnabled)
            {
                notificationTasks.Add(Task.Run(async () =>
                {
                    using var operation = _appState.BeginOperation(new OperationContext
                    {
                        Service = nameof(PingService),
                        Operation = nameof(SendNotificationsAsync),
                        NodeId = config.Id,
                        NodeIP = config.IP,
                        UserAction = isOnline ? "Recovery" : "Down",
                        Channel = "Telegram",
                        Description = $"Send Telegram notification to '{config.Name}'",
                        Properties = {
                            ["NodeName"] = config.Name,
                            ["NodeIP"] = config.IP,
                            ["Status"] = isOnline ? "Recovery" : "Down"
                        }
                    });

                    string messageText = BuildTelegramMessage(isOnline, config.Name, ip, message);
                    // No per-node recipient is passed to the Telegram service; it sends only the
                    // text.
                    await _telegramService.SendMessageAsync(messageText);
                }));
            }

            #region Comment
            // --- Bale Notifications ---
            #endregion
            if (config.EnableBale && currentConfig.Bale.IsEnabled)
            {
                notificationTasks.Add(Task.Run(async () =>
                {
                    using var operation = _appState.BeginOperation(new OperationContext
                    {
                        Service = nameof(PingService),
                        Operation = nameof(SendNotificationsAsync),
                        NodeId = config.Id,
                        NodeIP = config.IP,
                        UserAction = isOnline ? "Recovery" : "Down",
                        Channel = "Bale",
                        Description = $"Send Bale notification to '{config.Name}'",
                        Properties = {
                            ["NodeName"] = config.Name,
                            ["NodeIP"] = config.IP,
                            ["Status"] = isOnline ? "Recovery" : "Down"
                        }
                    });

                    string messageText = BuildBaleMessage(isOnline, config.Name, ip, message);
                    // As with Telegram, only the text is passed.
                    await _baleService.SendMessageAsync(messageText);
                }));
            }

            #region Comment
            // --- SMS Notifications ---
            #endregion
            if (config.EnableSms && config.RecipientsSms?.Length > 0 && currentConfig.Sms.IsEnabled)
            {
                // Any provider name other than the two listed falls back to the first provider.
                SmsProvider provider = currentConfig.Sms.ActiveProvider switch
                {
                    "Negar" => SmsProvider.Negar,
                    "Kavehnegar" => SmsProvider.Kavehnegar,
                    _ => SmsProvider.Negar
                };

                // A null sender means no SMS is sent and nothing is logged for it.
                var smsService = _smsFactory.Create(provider);

                if (smsService != null)
                {
                    bool useTemplate = false;
                    string templateId = "";

                    // Template settings come from the chosen provider's section; for any other
                    // enum value both stay at their defaults of false and empty.
                    switch (provider)
                    {
                        case SmsProvider.Negar:
                            useTemplate = currentConfig.Sms.Negar.UseTemplate;
                            templateId = isOnline
                                ? currentConfig.Sms.Negar.OnlineTemplateId
                                : currentConfig.Sms.Negar.OfflineTemplateId;
                            break;

                        case SmsProvider.Kavehnegar:
                            useTemplate = currentConfig.Sms.Kavehnegar.UseTemplate;
                            templateId = isOnline
                                ? currentConfig.Sms.Kavehnegar.OnlineTemplateName
                                : currentConfig.Sms.Kavehnegar.OfflineTemplateName;
                            break;
                    }

                    // Template mode needs both the flag and a non-empty id, and plain text is sent
                    // otherwise. Example: UseTemplate true with an empty offline template id sends
                    // plain text for down alerts but templates for recovery if that id is set.
                    if (useTemplate && !string.IsNullOrEmpty(templateId))
                    {
                        notificationTasks.Add(Task.Run(async () =>
                        {
                            using var operation = _appState.BeginOperation(new OperationContext
                            {
                                Service = nameof(PingService),
                                Operation = nameof(SendNotificationsAsync),
                                NodeId = config.Id,
                                NodeIP = config.IP,
                                UserAction = isOnline ? "Recovery" : "Down",
                                Channel = "SMS",
                                Description = $"Send Sms notification to '{config.Name}'",
                                Properties = {
                                    ["Provider"] = provider.ToString(),
                                    ["Type"] = "ParameterizedMessage",
                                    ["NodeName"] = config.Name,
                                    ["NodeIP"] = config.IP,
                                    ["Status"] = isOnline ? "Recovery" : "Down"
                                }
                            });

                            // One call covers every recipient, with the template parameters in
                            // fixed order: node name, IP, message.
                            await smsService.SendParameterizedMessageAsync(
                                templateId,
                                config.RecipientsSms.ToList(),
                                new List<string> { config.Name, config.IP, message }
                            );
                        }));
                    }
                    else
                    {
                        // Plain mode builds the text once and starts one task per phone number, so
                        // a failing number does not stop the others; foreach gives each task its
                        // own phone variable.
                        string smsMessage = BuildSmsMessage(isOnline, config.Name, ip, message);

                        foreach (var phone in config.RecipientsSms)
                        {
                            notificationTasks.Add(Task.Run(async () =>
                            {
                                using var operation = _appState.BeginOperation(new OperationContext
                                {
                                    Service = nameof(PingService),
                                    Operation = nameof(SendNotificationsAsync),
                                    NodeId = config.Id,
                                    NodeIP = config.IP,
                                    UserAction = isOnline ? "Recovery" : "Down",
                                    Channel = "SMS",
                                    Description = $"Send Sms notification to '{config.Name}'",
                                    Properties = {
                                        ["Provider"] = provider.ToString(),
                                        ["Type"] = "SimpleMessage",
                                        ["NodeName"] = config.Name,
                                        ["NodeIP"] = config.IP,
                                        ["Status"] = isOnline ? "Recovery" : "Down"
                                    }
                                });

                                await smsService.SendMessageAsync(smsMessage, phone);
                            }));
                        }
                    }
                }
            }

            #region Comment
            // --- Execute All Notifications ---
            #endregion
            if (notificationTasks.Count > 0)
            {
                // WhenAll waits for every task even when some fail, then throws. The error is
                // logged and the success log is skipped, though channels that succeeded have
                // already sent.
                try
                {
                    await Task.WhenAll(notificationTasks);
                    await _logService.LogInformationAsync(
                        $"Notifications sent for {ip}: {(isOnline ? "Recovery" : "Down")}");
                }
                catch (Exception ex)
                {
                    await _logService.LogErrorAsync(ex, $"Error sending notifications for {ip}");
                }
            }
        }

        #endregion

        #region Message Builders

        /// <summary>
        /// HTML body with a green or red heading and the node name, IP, message and local time in
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private static string BuildEmailMessage(bool isOnline, string name, string ip, string message)
        {
            string statusEmoji = isOnline ? "🟢 ONLINE - Recovery" : "🔴 OFFLINE - Down";

            return $@"
<html>
<body>
    <h2 style='color:{(isOnline ? "green" : "red")};'>{statusEmoji}</h2>
    <p><strong>Host:</strong> {name}</p>
    <p><strong>IP:</strong> {ip}</p>
    <p><strong>Message:</strong> {message}</p>
    <p><strong>Time:</strong> {DateTime.Now:yyyy-MM-dd HH:mm:ss}</p>
</body>
</html>";
        }

        /// <summary>
        /// Emoji-led lines with asterisk-wrapped labels and the local time in yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private static string BuildTelegramMessage(bool isOnline, string name, string ip, string message)
        {
            string emoji = isOnline ? "✅" : "❌";
            string statusText = isOnline ? "ONLINE (Recovery)" : "OFFLINE (Down)";

            return $@"{emoji} *Ping Monitor Alert*

📍 *Host:* {name}
🌐 *IP:* {ip}
📡 *Status:* {statusText}
💬 *Message:* {message}
⏰ *Time:* {DateTime.Now:yyyy-MM-dd HH:mm:ss}";
        }

        /// <summary>
        /// Produces the same text as BuildTelegramMessage.
        /// </summary>
        private static string BuildBaleMessage(bool isOnline, string name, string ip, string message)
        {
            string emoji = isOnline ? "✅" : "❌";
            string statusText = isOnline ? "ONLINE (Recovery)" : "OFFLINE (Down)";

            return $@"{emoji} *Ping Monitor Alert*

📍 *Host:* {name}
🌐 *IP:* {ip}
📡 *Status:* {statusText}
💬 *Message:* {message}
⏰ *Time:* {DateTime.Now:yyyy-MM-dd HH:mm:ss}";
        }

        /// <summary>
        /// A single line with only hour and minute, for example "PingMonitor: Router (ip) OFFLINE -
        /// text [14:05]".
        /// </summary>
        private static string BuildSmsMessage(bool isOnline, string name, string ip, string message)
        {
            string status = isOnline ? "ONLINE" : "OFFLINE";
            return $"PingMonitor: {name} ({ip}) {status} - {message} [{DateTime.Now:HH:mm}]";
        }
        #endregion

        #region Event Raising

        /// <summary>
        /// Raises PingResultReceived event for all ping results
        /// </summary>
        private async Task RaisePingResultEventAsync(string ip, bool isOnline, long responseTime)
        {
            // Does nothing without subscribers. Handler exceptions are logged, so a failing
            // subscriber cannot break the ping loop.
            if (PingResultReceived != null)
            {
                try
                {
                    // Read before HandleStatusChangeAsync applies the current ping, so on the
                    // third failure in a row this is still 2, and a success that follows failures
                    // still reports the old count.
                    int failureCount = GetConsecutiveTimeouts(ip);
                    await PingResultReceived(new PingResultEventArgs
                    {
                        IP = ip,
                        IsSuccess = isOnline,
                        ResponseTimeMs = responseTime,
                        Timestamp = DateTime.Now,
                        ConsecutiveTimeouts = failureCount
                    });
                }
                catch (Exception ex)
                {
                    await _logService.LogErrorAsync(ex, $"Error in PingResultReceived event for {ip}");
                }
            }
        }

        /// <summary>
        /// Raises PingStatusChanged event for subscribers (TUI, etc.)
        /// </summary>
        private async Task RaiseStatusChangedEventAsync(Pinger config, bool isOnline, int failureCount, long responseTime)
        {
            // IsFailed is the inverse of isOnline; FailureCount is the count that reached the
            // threshold when going down and 0 on recovery.
            if (PingStatusChanged != null)
            {
                try
                {
                    await PingStatusChanged(new PingStatusChangedEventArgs
                    {
                        IP = config.IP,
                        IsFailed = !isOnline,
                        FailureCount = failureCount,
                        ResponseTime = responseTime,
                        Timestamp = DateTime.Now
                    });
                }
                catch (Exception ex)
                {
                    await _logService.LogErrorAsync(ex, $"Error in PingStatusChanged event for {config.IP}");
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the service and loads all pinger configurations
        /// </summary>
        public async Task InitializeConfigAsync()
        {
            // Delegates to StartMonitoringAsync, so a second call starts nothing new.
            await _logService.LogInformationAsync("Initializing PingService...");
            await StartMonitoringAsync();
        }

        /// <summary>
        /// Starts monitoring all configured pingers
        /// </summary>
        public async Task StartMonitoringAsync()
        {
            // IsRunning is checked while the lock is held, so concurrent starts add each node only
            // once.
            await _startStopLock.WaitAsync();
            try
            {
                if (IsRunning) return;

                // Uses the configuration as it stands now; later changes arrive through
                // HandleConfigChangedAsync.
                var pingers = _optionsMonitor.CurrentValue.Pingers.Values;
                foreach (var pinger in pingers)
                {
                    AddOrUpdateIP(pinger);
                }

                IsRunning = true;
                await _logService.LogInformationAsync($"Monitoring started with {_activeConfigs.Count} nodes");
            }
            finally
            {
                _startStopLock.Release();
            }
        }

        /// <summary>
        /// Stops all monitoring and cancels all tasks
        /// </summary>
        public void StopAll()
        {
            // Blocks the calling thread on the lock, and RemoveIP can block up to 2 seconds per
            // IP, so stopping 10 loops that do not end can take about 20 seconds.
            _startStopLock.Wait();
            try
            {
                // The keys are copied before RemoveIP deletes them.
                var ipsToStop = _ctsMap.Keys.ToList();
                foreach (var ip in ipsToStop)
                {
                    RemoveIP(ip);
                }

                IsRunning = false;
                _ = _logService.LogInformationAsync("All monitoring stopped");
            }
            finally
            {
                _startStopLock.Release();
            }
        }

        /// <summary>
        /// Dispose pattern implementation
        /// </summary>
        public void Dispose()
        {
            // StopAll removes and disposes every CTS it finds, and the loop after it handles any
            // entry still left in _ctsMap. The lock is disposed last because StopAll needs it.
            if (_isDisposed) return;

            StopAll();

            foreach (var cts in _ctsMap.Values)
            {
                cts?.Dispose();
            }
            _ctsMap.Clear();

            _startStopLock.Dispose();

            _isDisposed = true;
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

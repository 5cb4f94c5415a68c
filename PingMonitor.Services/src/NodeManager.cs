/*
 * Front door for node changes and status queries. Every read goes through GetPingersAsync, which
 * loads the configuration and works directly on its Pingers dictionary. Add, update and delete
 * write to the repository first; only when that succeeds do they change the dictionary and the
 * ping service, then audit the change and raise an event. Ping service status changes are turned
 * into NodeStatusChanged events carrying the node id. InitializeAsync subscribes and applies
 * stored pauses; ShutdownAsync unsubscribes and stops every ping loop.
 */
using PingMonitor.Core.Events;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Interfaces.Repositories;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Node;

namespace PingMonitor.Services;

/// <summary>
/// Keeps the node list of the loaded configuration, the Nodes table and the ping loops in step.
/// Node ids are the Pinger Id as a string, which is also the key of ConfigData.Pingers.
/// </summary>
public class NodeManager : INodeManager
{
    private readonly ISettingsService _settingsService;
    private readonly INodeRepository _nodeRepository;
    private readonly IPingService _pingService;
    private readonly IAuditLogService _auditLogService;
    private readonly ILicenseService _licenseService;
    private readonly ILogService _logService;

    public event EventHandler<NodeStatusEventArgs>? NodeStatusChanged;
    public event EventHandler<NodeOperationResult>? NodeAdded;
    public event EventHandler<NodeOperationResult>? NodeUpdated;
    public event EventHandler<NodeOperationResult>? NodeDeleted;

    public NodeManager(
        ISettingsService settingsService,
        INodeRepository nodeRepository,
        IPingService pingService,
        IAuditLogService auditLogService,
        ILicenseService licenseService,
        ILogService logService)
    {
        _settingsService = settingsService;
        _nodeRepository = nodeRepository;
        _pingService = pingService;
        _auditLogService = auditLogService;
        _licenseService = licenseService;
        _logService = logService;
    }

    private async Task<Dictionary<string, Pinger>> GetPingersAsync()
    {
        var config = await _settingsService.LoadConfigAsync();
        // The null-forgiving operator assumes the load returns a configuration; a null result
        // would throw here.
        return config!.Pingers;
    }

    public async Task InitializeAsync()
    {
        var pingers = await GetPingersAsync();
        // Removing the handler before adding it keeps a repeated InitializeAsync from subscribing
        // twice.
        _pingService.PingStatusChanged -= OnPingStatusChangedAsync;
        _pingService.PingStatusChanged += OnPingStatusChangedAsync;
        await _pingService.InitializeConfigAsync();

        // The ping service starts every node unpaused; stored pauses are applied afterwards.
        foreach (var node in pingers.Values.Where(p => p.IsPaused))
        {
            _pingService.PauseIP(node.IP);
        }
    }

    public Task ShutdownAsync()
    {
        // Unsubscribing before StopAll means no status events reach listeners while the loops
        // stop.
        _pingService.PingStatusChanged -= OnPingStatusChangedAsync;
        _pingService.StopAll();
        return Task.CompletedTask;
    }

    /// <summary>
    /// The ping service reports by IP, so the node is found by IP. Events for an IP no longer in
    /// the list are dropped.
    /// </summary>
    private async Task OnPingStatusChangedAsync(PingStatusChangedEventArgs e)
    {
        var node = (await GetPingersAsync()).Values.FirstOrDefault(p => p.IP == e.IP);
        if (node == null)
            return;

        NodeStatusChanged?.Invoke(this, new NodeStatusEventArgs
        {
            NodeId = node.Id.ToString(),
            Name = node.Name,
            IP = node.IP,
            IsOnline = !e.IsFailed
        });
    }

    public async Task<List<Pinger>> GetAllNodesAsync()
    {
        // ToList returns a new list sorted by name. Callers can clear or reorder it without
        // touching the dictionary.
        return (await GetPingersAsync()).Values.OrderBy(p => p.Name).ToList();
    }

    public async Task<Pinger?> GetNodeAsync(string id)
    {
        // The id must be the exact dictionary key, that is the Guid's ToString() form.
        return (await GetPingersAsync()).TryGetValue(id, out var node) ? node : null;
    }

    public async Task<Pinger?> GetNodeByIPAsync(string ip)
    {
        return (await GetPingersAsync()).Values.FirstOrDefault(p => p.IP == ip);
    }

    /// <summary>
    /// Checks run in order: required fields, duplicate IP, then the license limit against the
    /// current node count. A failure at any step leaves the database, the dictionary and the ping
    /// service unchanged.
    /// </summary>
    public async Task<NodeOperationResult> AddNodeAsync(Pinger node)
    {
        if (string.IsNullOrWhiteSpace(node.Name) || string.IsNullOrWhiteSpace(node.IP))
            return NodeOperationResult.Fail("Name and IP are required.", node);

        var pingers = await GetPingersAsync();
        if (pingers.Values.Any(p => p.IP == node.IP))
            return NodeOperationResult.Fail($"A node with IP {node.IP} already exists.", node);

        if (!_licenseService.CanAddNode(pingers.Count))
            return NodeOperationResult.Fail("License limit reached. Please upgrade your license to add more nodes.", node);

        // An empty Id, or one already used by another node, is replaced with a new Guid. This is
        // how imported nodes with colliding Ids still get a unique key.
        if (node.Id == Guid.Empty || pingers.ContainsKey(node.Id.ToString()))
            node.Id = Guid.NewGuid();

        try
        {
            // The database write comes before any in-memory change, so an exception here leaves
            // nothing half-added.
            await _nodeRepository.AddAsync(NewSettingsService.ConvertToEntity(node));
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, $"Failed to add node {node.Name} ({node.IP})");
            return NodeOperationResult.Fail($"Failed to add node: {ex.Message}", node);
        }

        pingers[node.Id.ToString()] = node;
        // When monitoring is not running, the node is stored but not handed to the ping service
        // here.
        if (_pingService.IsRunning)
            _pingService.AddOrUpdateIP(node);

        await _auditLogService.LogNodeAddedAsync(node);
        var result = NodeOperationResult.Ok($"Node '{node.Name}' added", node);
        NodeAdded?.Invoke(this, result);
        return result;
    }

    public async Task<NodeOperationResult> UpdateNodeAsync(Pinger node)
    {
        var pingers = await GetPingersAsync();
        var id = node.Id.ToString();
        // Only an existing Id can be updated, and the IP must stay unique among the other nodes.
        if (!pingers.TryGetValue(id, out var oldNode))
            return NodeOperationResult.Fail("Node not found.", node);

        if (pingers.Values.Any(p => p.IP == node.IP && p.Id != node.Id))
            return NodeOperationResult.Fail($"A node with IP {node.IP} already exists.", node);

        try
        {
            var entity = await _nodeRepository.GetByIdAsync(node.Id);
            if (entity == null)
                return NodeOperationResult.Fail("Node not found in the database.", node);

            NewSettingsService.UpdateEntity(entity, node);
            await _nodeRepository.UpdateAsync(entity);
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, $"Failed to update node {node.Name} ({node.IP})");
            return NodeOperationResult.Fail($"Failed to update node: {ex.Message}", node);
        }

        // The dictionary entry is replaced by the passed object, so oldNode still holds the
        // previous values for the audit below.
        pingers[id] = node;
        if (_pingService.IsRunning)
        {
            // The old IP is removed first because the update may have changed it. The pause is
            // then applied again to the re-added node.
            _pingService.RemoveIP(oldNode.IP);
            _pingService.AddOrUpdateIP(node);
            if (node.IsPaused)
                _pingService.PauseIP(node.IP);
        }

        await _auditLogService.LogNodeUpdatedAsync(oldNode, node);
        var result = NodeOperationResult.Ok($"Node '{node.Name}' updated", node);
        NodeUpdated?.Invoke(this, result);
        return result;
    }

    public async Task<NodeOperationResult> DeleteNodeAsync(string id)
    {
        var pingers = await GetPingersAsync();
        // An unknown id fails without a node attached to the result.
        if (!pingers.TryGetValue(id, out var node))
            return NodeOperationResult.Fail("Node not found.");

        try
        {
            await _nodeRepository.DeleteAsync(node.Id);
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, $"Failed to delete node {node.Name} ({node.IP})");
            return NodeOperationResult.Fail($"Failed to delete node: {ex.Message}", node);
        }

        pingers.Remove(id);
        // RemoveIP is called whether or not monitoring is running.
        _pingService.RemoveIP(node.IP);

        await _auditLogService.LogNodeDeletedAsync(node);
        var result = NodeOperationResult.Ok($"Node '{node.Name}' deleted", node);
        NodeDeleted?.Invoke(this, result);
        return result;
    }

    /// <summary>
    /// Start and stop change only the ping service. Nothing is saved, and the node stays in the
    /// configuration and database.
    /// </summary>
    public async Task<NodeOperationResult> StartNodeAsync(string id)
    {
        var node = await GetNodeAsync(id);
        if (node == null)
            return NodeOperationResult.Fail("Node not found.");

        _pingService.AddOrUpdateIP(node);
        return NodeOperationResult.Ok($"Node '{node.Name}' started", node);
    }

    public async Task<NodeOperationResult> StopNodeAsync(string id)
    {
        var node = await GetNodeAsync(id);
        if (node == null)
            return NodeOperationResult.Fail("Node not found.");

        _pingService.RemoveIP(node.IP);
        return NodeOperationResult.Ok($"Node '{node.Name}' stopped", node);
    }

    public async Task<NodeOperationResult> PauseNodeAsync(string id)
    {
        var node = await GetNodeAsync(id);
        if (node == null)
            return NodeOperationResult.Fail("Node not found.");

        // The pause is saved, so InitializeAsync applies it again on the next start.
        _pingService.PauseIP(node.IP);
        await SavePausedAsync(node, true);
        return NodeOperationResult.Ok($"Node '{node.Name}' paused", node);
    }

    public async Task<NodeOperationResult> ResumeNodeAsync(string id)
    {
        var node = await GetNodeAsync(id);
        if (node == null)
            return NodeOperationResult.Fail("Node not found.");

        _pingService.ResumeIP(node.IP);
        await SavePausedAsync(node, false);
        return NodeOperationResult.Ok($"Node '{node.Name}' resumed", node);
    }

    public async Task<NodeOperationResult> MuteNodeAsync(string id, TimeSpan? duration = null)
    {
        var node = await GetNodeAsync(id);
        if (node == null)
            return NodeOperationResult.Fail("Node not found.");

        _pingService.MuteIP(node.IP, duration);
        // No duration means an indefinite mute stored as DateTime.MaxValue. For example, 30
        // minutes gives the current time plus 30 minutes. MuteUntil is set on the node only and is
        // not written to the repository here.
        node.MuteUntil = duration.HasValue ? DateTime.Now.Add(duration.Value) : DateTime.MaxValue;
        await _auditLogService.LogNodeMutedAsync(id, node.Name, duration);
        return NodeOperationResult.Ok(duration.HasValue
            ? $"Node '{node.Name}' muted until {node.MuteUntil:yyyy-MM-dd HH:mm}"
            : $"Node '{node.Name}' muted until further notice", node);
    }

    public async Task<NodeOperationResult> UnmuteNodeAsync(string id)
    {
        var node = await GetNodeAsync(id);
        if (node == null)
            return NodeOperationResult.Fail("Node not found.");

        _pingService.UnmuteIP(node.IP);
        node.MuteUntil = null;
        await _auditLogService.LogNodeUnmutedAsync(id, node.Name);
        return NodeOperationResult.Ok($"Node '{node.Name}' unmuted", node);
    }

    public async Task<bool> IsNodeMutedAsync(string id)
    {
        var node = await GetNodeAsync(id);
        // The answer comes from the ping service, not from the node's MuteUntil.
        return node != null && _pingService.IsIPMuted(node.IP);
    }

    public async Task<NodeOperationResult> MuteAllNodesAsync(TimeSpan? duration = null)
    {
        var nodes = await GetAllNodesAsync();
        // Each node goes through MuteNodeAsync, so every node gets its own audit entry. The
        // returned count is the number of nodes, not the number of successes.
        foreach (var node in nodes)
            await MuteNodeAsync(node.Id.ToString(), duration);
        return NodeOperationResult.Ok($"{nodes.Count} nodes muted");
    }

    public async Task<NodeOperationResult> UnmuteAllNodesAsync()
    {
        var nodes = await GetAllNodesAsync();
        foreach (var node in nodes)
            await UnmuteNodeAsync(node.Id.ToString());
        return NodeOperationResult.Ok($"{nodes.Count} nodes unmuted");
    }

    public async Task<NodeOperationResult> StartAllAsync()
    {
        await _pingService.StartMonitoringAsync();
        return NodeOperationResult.Ok("Monitoring started");
    }

    public Task<NodeOperationResult> StopAllAsync()
    {
        _pingService.StopAll();
        return Task.FromResult(NodeOperationResult.Ok("Monitoring stopped"));
    }

    public async Task<NodeOperationResult> PauseAllAsync()
    {
        var nodes = await GetAllNodesAsync();
        // Each call also writes the pause state to the repository, one node at a time.
        foreach (var node in nodes)
            await PauseNodeAsync(node.Id.ToString());
        return NodeOperationResult.Ok($"{nodes.Count} nodes paused");
    }

    public async Task<NodeOperationResult> ResumeAllAsync()
    {
        var nodes = await GetAllNodesAsync();
        foreach (var node in nodes)
            await ResumeNodeAsync(node.Id.ToString());
        return NodeOperationResult.Ok($"{nodes.Count} nodes resumed");
    }

    public Dictionary<string, NodeStatusInfo> GetCurrentStatuses()
    {
        // Blocks the caller until the configuration is loaded. Task.Run runs the load on the
        // thread pool, so the wait does not depend on the caller's synchronization context.
        var pingers = Task.Run(GetPingersAsync).GetAwaiter().GetResult();
        return pingers.ToDictionary(p => p.Key, p => BuildStatus(p.Value));
    }

    public NodeStatusInfo GetNodeStatus(string id)
    {
        var node = Task.Run(() => GetNodeAsync(id)).GetAwaiter().GetResult();
        // An unknown id gives an Unknown status instead of null, unlike GetNodeStatusAsync, which
        // returns null.
        return node != null ? BuildStatus(node) : new NodeStatusInfo { NodeId = id, Status = NodeStatus.Unknown };
    }

    public async Task<NodeStatusInfo?> GetNodeStatusAsync(string id)
    {
        var node = await GetNodeAsync(id);
        return node != null ? BuildStatus(node) : null;
    }

    public NodeRuntimeInfo? GetNodeRuntimeInfo(string nodeId)
    {
        // This lookup is by node id, whereas BuildStatus and the refresh look runtime info up by
        // IP.
        return _pingService.GetNodeRuntimeInfoByNodeId(nodeId);
    }

    /// <summary>
    /// Raises NodeStatusChanged for every node so that listeners redraw their current state.
    /// </summary>
    public async Task RefreshAllStatusesAsync()
    {
        foreach (var node in await GetAllNodesAsync())
        {
            // A node with no runtime entry is reported offline.
            var runtime = _pingService.GetNodeRuntimeInfo(node.IP);
            NodeStatusChanged?.Invoke(this, new NodeStatusEventArgs
            {
                NodeId = node.Id.ToString(),
                Name = node.Name,
                IP = node.IP,
                IsOnline = runtime != null && !runtime.IsOffline
            });
        }
    }

    private NodeStatusInfo BuildStatus(Pinger node)
    {
        var runtime = _pingService.GetNodeRuntimeInfo(node.IP);
        // Order matters: paused wins over offline, and offline over checking. For example, a
        // runtime that is both paused and offline shows Paused, and one with zero pings sent that
        // is not offline shows Checking.
        var status = runtime == null ? NodeStatus.Unknown
            : runtime.IsPaused ? NodeStatus.Paused
            : runtime.IsOffline ? NodeStatus.Offline
            : runtime.TotalPingsSent == 0 ? NodeStatus.Checking
            : NodeStatus.Online;

        return new NodeStatusInfo
        {
            NodeId = node.Id.ToString(),
            Name = node.Name,
            IP = node.IP,
            Status = status,
            IsMuted = runtime?.IsMuted ?? false,
            ConsecutiveTimeouts = runtime?.ConsecutiveTimeouts ?? 0,
            LastResponseTimeMs = runtime?.LastResponseTimeMs ?? -1,
            LastCheckTime = runtime?.LastCheckTime
        };
    }

    private async Task SavePausedAsync(Pinger node, bool paused)
    {
        // The in-memory node is updated even when the database row is missing, in which case the
        // change is not saved.
        node.IsPaused = paused;
        var entity = await _nodeRepository.GetByIdAsync(node.Id);
        if (entity != null)
        {
            entity.IsPaused = paused;
            await _nodeRepository.UpdateAsync(entity);
        }
    }
}

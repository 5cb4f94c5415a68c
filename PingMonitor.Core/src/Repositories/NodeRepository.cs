/*
 * Stores and queries node records through an Entity Framework Core context. Single-node lookups
 * return untracked copies. Each add, update or delete saves at once and then writes an information
 * entry through the log service, so a save that throws is never logged.
 */
using Microsoft.EntityFrameworkCore;
using PingMonitor.Core.Data;
using PingMonitor.Core.Entities;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Interfaces.Repositories;

namespace PingMonitor.Core.Repositories;

public class NodeRepository : INodeRepository
{
    private readonly AppDbContext _context;
    private readonly ILogService _logService;

    public NodeRepository(AppDbContext context, ILogService logService)
    {
        _context = context;
        _logService = logService;
    }

    public async Task<NodeEntity?> GetByIdAsync(Guid id)
    {
        // Returns null when no node has this id.
        return await _context.Nodes.AsNoTracking().FirstOrDefaultAsync(n => n.Id == id);
    }

    public async Task<NodeEntity?> GetByIPAsync(string ip)
    {
        return await _context.Nodes.AsNoTracking().FirstOrDefaultAsync(n => n.IP == ip);
    }

    public async Task<List<NodeEntity>> GetAllAsync()
    {
        // Sorted by name; unlike the single-node lookups, these lists come back tracked by the
        // context.
        return await _context.Nodes.OrderBy(n => n.Name).ToListAsync();
    }

    public async Task<List<NodeEntity>> GetOfflineNodesAsync()
    {
        return await _context.Nodes.Where(n => n.IsOffline).ToListAsync();
    }

    public async Task<List<NodeEntity>> GetActiveNodesAsync()
    {
        return await _context.Nodes.Where(n => !n.IsOffline).ToListAsync();
    }

    public async Task AddAsync(NodeEntity node)
    {
        await _context.Nodes.AddAsync(node);
        await _context.SaveChangesAsync();
        // Saved nodes are not kept tracked: the singletons holding this repository share one
        // context, and a tracked copy would be written back stale over later changes.
        _context.Entry(node).State = EntityState.Detached;
        await _logService.LogInformationAsync($"Node added: {node.Name} ({node.IP})");
    }

    public async Task UpdateAsync(NodeEntity node)
    {
        // Update marks every column modified, so the whole node is written back with this
        // local-time stamp.
        node.UpdatedAt = DateTime.Now;
        _context.Nodes.Update(node);
        await _context.SaveChangesAsync();
        _context.Entry(node).State = EntityState.Detached;
        await _logService.LogInformationAsync($"Node updated: {node.Name} ({node.IP})");
    }

    public async Task DeleteAsync(Guid id)
    {
        // An unknown id does nothing and logs nothing; Remove attaches the untracked copy in the
        // deleted state.
        var node = await GetByIdAsync(id);
        if (node != null)
        {
            _context.Nodes.Remove(node);
            await _context.SaveChangesAsync();
            await _logService.LogInformationAsync($"Node deleted: {node.Name} ({node.IP})");
        }
    }

    public async Task<bool> ExistsByIPAsync(string ip)
    {
        return await _context.Nodes.AnyAsync(n => n.IP == ip);
    }

    public async Task<int> GetCountAsync()
    {
        // Counts in the database without loading any rows.
        return await _context.Nodes.CountAsync();
    }
}

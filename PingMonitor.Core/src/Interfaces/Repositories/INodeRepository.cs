/*
 * Persistence contract for NodeEntity records keyed by Guid, with lookup by IP, offline and active
 * subsets, an existence check by IP and a total count.
 */
namespace PingMonitor.Core.Interfaces.Repositories
{
    using PingMonitor.Core.Entities;
    using System.Threading.Tasks;

    public interface INodeRepository
    {
        Task<NodeEntity?> GetByIdAsync(Guid id);
        Task<NodeEntity?> GetByIPAsync(string ip);
        Task<List<NodeEntity>> GetAllAsync();
        Task<List<NodeEntity>> GetOfflineNodesAsync();
        Task<List<NodeEntity>> GetActiveNodesAsync();
        Task AddAsync(NodeEntity node);
        Task UpdateAsync(NodeEntity node);
        Task DeleteAsync(Guid id);
        Task<bool> ExistsByIPAsync(string ip);
        Task<int> GetCountAsync();
    }
}

/*
 * Takes one loopback node offline through ping timeouts and brings it back, checking the daily
 * log, the node's status, its stored row and its history.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Data;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Node;
using Xunit;

namespace PingMonitor.Tests
{
    public class PingingTests
    {
        [Fact]
        public async Task ANodeGoesOfflineAtItsTimeoutLimitAndComesBackOnline()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            await nodes.InitializeAsync();
            // A zero timeout ends the pings before their replies; raising it lets the replies through.
            var node = (await nodes.AddNodeAsync(new Pinger { Name = "loopback", IP = "127.0.0.1", PingInterval = 200, PingTimeout = 0, MaxConsecutiveTimeouts = 3 })).Node;
            var id = node.Id.ToString();

            // The DOWN line in the daily log marks the third consecutive timeout; status and
            // stored row are checked after it.
            await Started.Until(() => Started.DailyLog().Contains("Host 127.0.0.1 is DOWN"));
            Assert.Equal(NodeStatus.Offline, nodes.GetNodeStatus(id).Status);
            using (var db = services.GetRequiredService<AppDbContext>())
            {
                var stored = db.Nodes.Single();
                Assert.True(stored.IsOffline);
                Assert.Equal(3, stored.ConsecutiveTimeouts);
            }

            // A 1000 ms timeout lets replies through; the node must be reported back online in the
            // log and then in its status.
            node.PingTimeout = 1000;
            await Started.Until(() => Started.DailyLog().Contains("Host 127.0.0.1 is BACK ONLINE"));
            await Started.Until(() => nodes.GetNodeStatus(id).Status == NodeStatus.Online);
            var history = await services.GetRequiredService<IHistoryService>().GetRecentHistoryAsync(node.Id, 100);
            // History must hold an offline record at 2 timeouts, one short of the limit, and an
            // online record with a measured response time.
            Assert.Contains(history, h => !h.IsOnline && h.ConsecutiveTimeouts == 2);
            Assert.Contains(history, h => h.IsOnline && h.ResponseTimeMs >= 0);
        }
    }
}

/*
 * Tests node management through INodeManager in a fresh data folder behind a trial license, then
 * reads AppDbContext to check what was stored. The first test fills the trial's three slots,
 * edits, mutes, pauses and deletes a node, and shows that deleting frees a slot. The second checks
 * that a timed mute lapses and clears MuteUntil, while a mute without a duration persists through
 * a shutdown and a new service provider.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Data;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.WinForms;
using Xunit;

namespace PingMonitor.Tests
{
    public class NodeJobsTests
    {
        [Fact]
        public async Task NodesAreAddedEditedMutedPausedAndDeletedWithinTheTrialLimit()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();

            // Three adds fill the trial limit, so the fourth is refused with a message naming the
            // license limit.
            foreach (var ip in new[] { "127.0.0.1", "a.invalid", "b.invalid" })
                Assert.True((await nodes.AddNodeAsync(new Pinger { Name = ip, IP = ip })).Success);
            var fourth = await nodes.AddNodeAsync(new Pinger { Name = "fourth", IP = "c.invalid" });
            Assert.False(fourth.Success);
            Assert.Contains("License limit", fourth.Message);

            // Nodes are found by IP; mute, pause, mute check and delete take the id as a string.
            var id = (await nodes.GetNodeByIPAsync("127.0.0.1")).Id;
            Assert.True((await nodes.UpdateNodeAsync(new Pinger { Id = id, Name = "loopback", IP = "127.0.0.1" })).Success);
            await nodes.MuteNodeAsync(id.ToString(), TimeSpan.FromHours(1));
            await nodes.PauseNodeAsync(id.ToString());
            Assert.True(await nodes.IsNodeMutedAsync(id.ToString()));
            // Reads the stored row directly, so the edit, pause and hour-long mute are checked as
            // persisted, not as the manager reports them.
            using (var db = services.GetRequiredService<AppDbContext>())
            {
                // The edit survives the mute and pause written after it.
                var stored = db.Nodes.Single(n => n.Id == id);
                Assert.Equal("loopback", stored.Name);
                Assert.True(stored.IsPaused);
                Assert.True(stored.MuteUntil > DateTime.Now);
            }

            Assert.True((await nodes.DeleteNodeAsync(id.ToString())).Success);
            // With one node deleted, the add refused above now succeeds; the test expects the
            // remaining names in the order they were added.
            Assert.True((await nodes.AddNodeAsync(new Pinger { Name = "fourth", IP = "c.invalid" })).Success);
            Assert.Equal(new[] { "a.invalid", "b.invalid", "fourth" }, (await nodes.GetAllNodesAsync()).Select(n => n.Name));
        }

        [Fact]
        public async Task AMuteWithADurationEndsAndOneWithoutLasts()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            var id = (await nodes.AddNodeAsync(new Pinger { Name = "loopback", IP = "127.0.0.1" })).Node.Id;

            // A 300 ms mute checked after 500 ms must have lapsed, and the lapse also clears
            // MuteUntil in the stored row.
            await nodes.MuteNodeAsync(id.ToString(), TimeSpan.FromMilliseconds(300));
            Assert.True(await nodes.IsNodeMutedAsync(id.ToString()));
            await Task.Delay(500);
            Assert.False(await nodes.IsNodeMutedAsync(id.ToString()));
            using (var db = services.GetRequiredService<AppDbContext>())
                Assert.Null(db.Nodes.Single().MuteUntil);

            // Without a duration the mute has no end, so it still holds after the same 500 ms.
            await nodes.MuteNodeAsync(id.ToString());
            await Task.Delay(500);
            Assert.True(await nodes.IsNodeMutedAsync(id.ToString()));

            // "Until unmuted" outlasts a restart.
            await nodes.ShutdownAsync();
            // XDG_DATA_HOME is unchanged, so the new provider opens the same database, and after
            // InitializeAsync it must read the mute back.
            using var restarted = Program.CreateServices();
            var again = restarted.GetRequiredService<INodeManager>();
            await again.InitializeAsync();
            Assert.True(await again.IsNodeMutedAsync(id.ToString()));
            await again.ShutdownAsync();
        }
    }
}

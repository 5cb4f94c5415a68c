/*
 * Round-trips nodes through JSON and CSV export and import, and checks the import preview. A merge
 * updates a node with the same address and adds new nodes up to the licence limit, while a plain
 * import replaces all nodes. Files that cannot be read, or that hold no node that can be added,
 * leave the existing nodes in place. A MuteUntil column in the sample CSV format mutes the
 * imported node until that time. Each test builds its own services with Started.WithTrial.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using Xunit;

namespace PingMonitor.Tests
{
    public class ImportExportTests
    {
        /// <summary>
        /// A GUID in each name keeps files from different tests and runs apart.
        /// </summary>
        private static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), "pm-nodes-" + Guid.NewGuid().ToString("N") + extension);

        [Fact]
        public async Task NodesExportedAsJsonAndCsvComeBackAfterAPreview()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            var io = services.GetRequiredService<INodeImportExportService>();
            // The comma in the name tests CSV quoting, and the two addresses test the list field.
            await nodes.AddNodeAsync(new Pinger { Name = "loopback, first", IP = "127.0.0.1", EnableEmail = true, RecipientsEmail = new[] { "a@example.test", "b@example.test" } });
            await nodes.AddNodeAsync(new Pinger { Name = "gone", IP = "gone.invalid", PingInterval = 3000 });
            string json = TempFile(".json"), csv = TempFile(".csv");
            Assert.True((await io.ExportToJsonAsync(json, await nodes.GetAllNodesAsync())).Success);
            Assert.True((await io.ExportToCsvAsync(csv, await nodes.GetAllNodesAsync())).Success);

            // Previewed while the nodes still exist, a node that is already present is marked
            // "(exists)".
            Assert.Contains("- gone (gone.invalid) (exists)", await io.PreviewImportAsync(csv));
            foreach (var node in await nodes.GetAllNodesAsync())
                await nodes.DeleteNodeAsync(node.Id.ToString());
            // After the deletes, the preview begins with the number of nodes in the file.
            Assert.StartsWith("2 node(s)", await io.PreviewImportAsync(json));

            // Both files are imported in turn. A plain import replaces the nodes, so after each
            // import exactly the two exported nodes come back, in the order the assertion gives.
            foreach (var file in new[] { json, csv })
            {
                var result = file == json ? await io.ImportFromJsonAsync(file) : await io.ImportFromCsvAsync(file);
                Assert.True(result.Success, result.Message);
                var back = await nodes.GetAllNodesAsync();
                Assert.Equal(new[] { "gone", "loopback, first" }, back.Select(n => n.Name));
                Assert.Equal(3000, back[0].PingInterval);
                Assert.Equal(new[] { "a@example.test", "b@example.test" }, back[1].RecipientsEmail);
            }
        }

        [Fact]
        public async Task AMergeUpdatesByAddressAndAddsWithinTheLimitWhileAPlainImportReplaces()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            var io = services.GetRequiredService<INodeImportExportService>();
            var kept = (await nodes.AddNodeAsync(new Pinger { Name = "old name", IP = "127.0.0.1" })).Node.Id;
            var file = TempFile(".csv");
            // One row has the existing node's address, and three rows are new.
            File.WriteAllText(file, "Name,IP\nnew name,127.0.0.1\nb,b.invalid\nc,c.invalid\nd,d.invalid\n");

            var merged = await io.ImportFromCsvAsync(file, mergeWithExisting: true);
            Assert.Equal(3, merged.Count);
            Assert.Contains("License limit", Assert.Single(merged.Errors));
            Assert.Equal("new name", (await nodes.GetNodeAsync(kept.ToString())).Name);

            File.WriteAllText(file, "Name,IP\nonly,only.invalid\n");
            // Without merging, the import replaces every node with the one in the file.
            Assert.True((await io.ImportFromCsvAsync(file)).Success);
            Assert.Equal("only", Assert.Single(await nodes.GetAllNodesAsync()).Name);
        }

        [Fact]
        public async Task AFileWithoutANodeItCanAddLeavesTheNodesAndSaysWhy()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            var io = services.GetRequiredService<INodeImportExportService>();
            await nodes.AddNodeAsync(new Pinger { Name = "a", IP = "127.0.0.1" });
            await nodes.AddNodeAsync(new Pinger { Name = "b", IP = "b.invalid" });
            var file = TempFile(".csv");

            // A file whose first line does not name the Name and IP columns fails both preview and
            // import, and the two nodes remain.
            File.WriteAllText(file, "some notes\nthat are no node list\n");
            Assert.StartsWith("Cannot read file: The first line must name the Name and IP columns", await io.PreviewImportAsync(file));
            Assert.False((await io.ImportFromCsvAsync(file)).Success);
            Assert.Equal(2, (await nodes.GetAllNodesAsync()).Count);

            // The header is valid, but the only row has no address, so there is nothing to add and
            // the message says the existing nodes are kept.
            File.WriteAllText(file, "Name,IP\nno address,\n");
            Assert.Contains("the existing nodes are kept", (await io.ImportFromCsvAsync(file)).Message);
            Assert.Equal(new[] { "a", "b" }, (await nodes.GetAllNodesAsync()).Select(n => n.Name));
        }

        [Fact]
        public async Task AMuteUntilInTheSampleFormatMutesTheImportedNodeUntilThen()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            var io = services.GetRequiredService<INodeImportExportService>();
            await nodes.InitializeAsync();
            var file = TempFile(".csv");
            // Uses the full sample column set. MuteUntil is given as yyyy-MM-dd HH:mm:ss, and the
            // second row leaves it empty, so that node is not muted.
            File.WriteAllText(file, "Id,Name,IP,PingInterval,PingTimeout,MaxConsecutiveTimeouts,OnlineMessage,OfflineMessage,EnableEmail,RecipientsEmail,EnableTelegram,EnableSms,GatewaySms,RecipientsSms,MuteUntil\n" +
                "new-id,muted,127.0.0.1,5000,1000,5,Back online,Host down,true,admin@example.com,true,true,,,2099-06-17 14:30:00\n" +
                "new-id,loud,127.0.0.2,5000,1000,5,Back online,Host down,false,,true,false,,,\n");

            Assert.True((await io.ImportFromCsvAsync(file)).Success);
            var back = await nodes.GetAllNodesAsync();
            Assert.Equal(new DateTime(2099, 6, 17, 14, 30, 0), back.Single(n => n.Name == "muted").MuteUntil);
            // The mute lasts until 2099, so the node counts as muted now.
            Assert.True(await nodes.IsNodeMutedAsync(back.Single(n => n.Name == "muted").Id.ToString()));
            Assert.False(await nodes.IsNodeMutedAsync(back.Single(n => n.Name == "loud").Id.ToString()));
            await nodes.ShutdownAsync();
        }
    }
}

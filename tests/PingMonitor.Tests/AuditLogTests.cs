/*
 * Runs a node through add, edit, mute, unmute and delete using services from Started.WithTrial,
 * and checks that each step leaves one "Node" audit row carrying the node's id, in that order. The
 * edit row holds the old and new values as JSON. CleanupOldLogsAsync with a 90-day retention
 * removes a row backdated by 91 days and keeps the newer ones.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Data;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using Xunit;

namespace PingMonitor.Tests
{
    public class AuditLogTests
    {
        [Fact]
        public async Task NodeChangesAreAuditedWithTheirDetailsAndOldRowsAreCleanedUp()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            var audit = services.GetRequiredService<IAuditLogService>();
            var id = (await nodes.AddNodeAsync(new Pinger { Name = "loopback", IP = "127.0.0.1" })).Node.Id;
            await nodes.UpdateNodeAsync(new Pinger { Id = id, Name = "renamed", IP = "127.0.0.1" });
            await nodes.MuteNodeAsync(id.ToString(), TimeSpan.FromMinutes(15));
            await nodes.UnmuteNodeAsync(id.ToString());
            await nodes.DeleteNodeAsync(id.ToString());

            // Sorting by Id gives the order in which the rows were written.
            var rows = (await audit.GetAuditLogsAsync()).Where(r => r.EntityType == "Node").OrderBy(r => r.Id).ToList();
            Assert.Equal(new[] { "Add", "Edit", "Mute", "Unmute", "Delete" }, rows.Select(r => r.Action));
            Assert.All(rows, r => Assert.Equal(id.ToString(), r.EntityId));
            Assert.Contains("\"Name\": \"loopback\"", rows[1].OldValue);
            Assert.Contains("\"Name\": \"renamed\"", rows[1].NewValue);

            using (var db = services.GetRequiredService<AppDbContext>())
            {
                // Backdates the first row past the 90-day retention.
                db.AuditLogs.Single(r => r.Id == rows[0].Id).Timestamp = DateTime.Now.AddDays(-91);
                db.SaveChanges();
            }
            await audit.CleanupOldLogsAsync(retentionDays: 90);
            // The query reaches a year back, so the row is missing because it was deleted, not
            // because the query skipped it.
            Assert.DoesNotContain(await audit.GetAuditLogsAsync(from: DateTime.Now.AddYears(-1)), r => r.Id == rows[0].Id);
            Assert.Contains(await audit.GetAuditLogsAsync(), r => r.Id == rows[1].Id);
        }
    }
}

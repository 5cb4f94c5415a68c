/*
 * Records history for one node at five ages, plus one record for another node, then opens
 * ChartForm for the first node. The test selects each chart range in turn and waits for the status
 * label to report how many points it shows. The expected counts follow from the ages. Last Hour
 * takes the 10-minute record, 6 and 24 Hours add the 3-hour record, 7 Days adds the 3-day record,
 * and 30 Days adds the 20-day record. The 40-day record and the other node's record are never
 * counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.WinForms.Forms;
using Xunit;

namespace PingMonitor.Tests
{
    public class ChartHistoryTests
    {
        [Fact]
        public void EachChartRangeShowsTheHistoryOfItsPeriod()
        {
            using var services = Started.WithTrial();
            var history = services.GetRequiredService<IHistoryService>();
            var node = Guid.NewGuid();
            foreach (var age in new[] { TimeSpan.FromMinutes(10), TimeSpan.FromHours(3), TimeSpan.FromDays(3), TimeSpan.FromDays(20), TimeSpan.FromDays(40) })
                history.AddRecordAsync(new StatusHistory { NodeId = node, IP = "127.0.0.1", Timestamp = DateTime.Now - age, IsOnline = true, ResponseTimeMs = 1 }).Wait();
            history.AddRecordAsync(new StatusHistory { NodeId = Guid.NewGuid(), IP = "127.0.0.2", Timestamp = DateTime.Now, IsOnline = true }).Wait();

            using var chart = new ChartForm(node.ToString(), "loopback", history);
            chart.Show();
            var range = All(chart).OfType<ComboBox>().Single();
            var status = All(chart).OfType<Label>().Single(l => l.Text.StartsWith("Loading") || l.Text.StartsWith("Showing"));
            var shown = new List<string>();
            for (int i = 0; i < range.Items.Count; i++)
            {
                range.SelectedIndex = i;
                var end = DateTime.Now.AddSeconds(10);
                // DoEvents pumps the message loop so the form's update can reach the label. The
                // wait gives up after 10 s.
                while (!status.Text.StartsWith("Showing") && DateTime.Now < end)
                    Application.DoEvents();
                shown.Add($"{range.Text}: {status.Text}");
                // The label is reset so the next pass waits for new text rather than reading the
                // previous "Showing".
                status.Text = "Loading";
            }

            Assert.Equal(new[] { "Last Hour: Showing 1 data points", "Last 6 Hours: Showing 2 data points", "Last 24 Hours: Showing 2 data points",
                "Last 7 Days: Showing 3 data points", "Last 30 Days: Showing 4 data points" }, shown);
        }

        /// <summary>
        /// Walks the whole control tree depth first, yielding each control before its children.
        /// </summary>
        private static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}

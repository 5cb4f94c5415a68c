/*
 * Drives the WinForms main window on a UI thread and checks that its node grid shows a node added
 * while the settings window is open, with its reply time, and that the form's private runtime-info
 * comparison treats a changed response time or timeout count as a change. The first test runs the
 * form's message loop through Started.OnUiThread. It does its work in the Shown handler and passes
 * any exception out of the loop to the test thread. Private members are reached by reflection, so
 * their names here must match the form's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Node;
using PingMonitor.WinForms.Forms;
using Xunit;

namespace PingMonitor.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Reads a private instance field by name; an unknown name makes GetField return null, so
        /// GetValue throws NullReferenceException, and a wrong T throws InvalidCastException.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void TheListShowsNodesAddedWhileTheSettingsWindowWasOpenAndTheirReplies()
        {
            using var services = Started.WithTrial();
            var nodes = services.GetRequiredService<INodeManager>();
            Exception failure = null;
            Started.OnUiThread(() =>
            {
                var form = services.GetRequiredService<MainForm>();
                var grid = Field<DataGridView>(form, "dgvNodes");
                // Running inside Application.Run's loop, the handler's awaits resume on the UI
                // thread, so the form keeps processing messages between steps.
                form.Shown += async (s, e) =>
                {
                    try
                    {
                        // Waits until the refresh timer runs, so grid updates are active before
                        // the node is added.
                        await Started.Until(() => Field<Timer>(form, "_uiRefreshTimer").Enabled);
                        // This WinForms timer ticks on the UI thread every 300 ms and closes any
                        // open SettingsForm, so the awaited OpenSettings call below can return.
                        var closer = new Timer { Interval = 300 };
                        closer.Tick += (t, a) => Application.OpenForms.OfType<SettingsForm>().ToList().ForEach(f => f.Close());
                        closer.Start();
                        // As the settings window's import: the node manager gets the node.
                        var node = (await nodes.AddNodeAsync(new Pinger { Name = "loopback", IP = "127.0.0.1", PingInterval = 200 })).Node;
                        // Calls the private OpenSettings and awaits the Task it returns; the cast
                        // throws if it returns anything else.
                        await (Task)typeof(MainForm).GetMethod("OpenSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                        closer.Stop();

                        // Rows carry the node's Id as a string in Tag; Single throws if the node
                        // is in no row or in more than one.
                        var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == node.Id.ToString());
                        // Passes once the fourth column's text ends in "ms", meaning a reply time
                        // has reached the row.
                        await Started.Until(() => ((string)row.Cells[3].Value).EndsWith("ms"));
                    }
                    catch (Exception ex) { failure = ex; }
                    // Closing the form in every case ends Application.Run and lets OnUiThread's
                    // thread finish.
                    form.Close();
                };
                Application.Run(form);
            });
            // Rethrows on the test thread, keeping the original stack trace.
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        [Fact]
        public void ARowIsRepaintedWhenOnlyItsResponseTimeOrTimeoutCountChanges()
        {
            var equal = typeof(MainForm).GetMethod("AreRuntimeInfosEqual", BindingFlags.NonPublic | BindingFlags.Static);
            var shown = new Dictionary<string, NodeRuntimeInfo> { ["127.0.0.1"] = new NodeRuntimeInfo { LastResponseTimeMs = -1 } };
            // The shown value has response time -1. Case one changes it to 2 ms. Case two keeps -1
            // but raises consecutive timeouts from 0 to 1. Each must compare unequal.
            foreach (var now in new[] { new NodeRuntimeInfo { LastResponseTimeMs = 2 }, new NodeRuntimeInfo { LastResponseTimeMs = -1, ConsecutiveTimeouts = 1 } })
                Assert.False((bool)equal.Invoke(null, new object[] { shown, new Dictionary<string, NodeRuntimeInfo> { ["127.0.0.1"] = now } }));
        }
    }
}

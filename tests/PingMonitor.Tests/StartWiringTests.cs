/*
 * Builds the app's services in a fresh data folder, checks that every non-string constructor
 * parameter of each listed form resolves, and checks that the database file is created there with
 * no nodes.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Data;
using PingMonitor.Core.Helpers;
using PingMonitor.WinForms;
using PingMonitor.WinForms.Forms;
using Xunit;

namespace PingMonitor.Tests
{
    public class StartWiringTests
    {
        [Fact]
        public void StartWiringBuildsEveryScreensServicesAndOpensTheDatabase()
        {
            var dataHome = Path.Combine(Path.GetTempPath(), "pm-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);

            using (var services = Program.CreateServices())
            {
                var screens = new[] { typeof(FirstRunForm), typeof(MainForm), typeof(SettingsForm), typeof(LicenseForm), typeof(ChartForm) };
                // Each form must have exactly one constructor, or Single throws; string parameters
                // are left out of the check.
                foreach (var parameter in screens.SelectMany(s => s.GetConstructors().Single().GetParameters()).Where(p => p.ParameterType != typeof(string)))
                {
                    // The failure message is the name of the type that did not resolve.
                    Assert.True(services.GetService(parameter.ParameterType) != null, parameter.ParameterType.Name);
                }

                Assert.StartsWith(dataHome, AppPaths.Database);
                Assert.True(File.Exists(AppPaths.Database));
                using (var db = services.GetRequiredService<AppDbContext>())
                {
                    Assert.Empty(db.Nodes.ToList());
                }
            }
            // The data folder is removed only after the provider is disposed.
            Directory.Delete(dataHome, true);
        }
    }
}

/*
 * Covers the licence lifecycle and crash diagnostics. On a first run, activation is refused and a
 * saved trial licence is what validates. An expired trial fails validation, and removing the
 * licence does not bring back first-run status. Closing the first-run screen without a choice
 * leaves the next start a first run. A handled crash writes a report and a FATAL line in the day's
 * log. Tests that need a first run point XDG_DATA_HOME at a new temporary folder before the
 * services are created.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using PingMonitor.Services;
using PingMonitor.WinForms;
using PingMonitor.WinForms.Forms;
using Xunit;

namespace PingMonitor.Tests
{
    public class LicenceAndDiagnosticsTests
    {
        [Fact]
        public async Task ActivationIsRefusedAndTheTrialIsTheWayIn()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "pm-tests-" + Guid.NewGuid().ToString("N")));
            using var services = Program.CreateServices();
            var licence = services.GetRequiredService<ILicenseService>();
            Assert.False(File.Exists(AppPaths.License));
            Assert.True(Program.FirstRun);

            // As FirstRunForm: the activation is refused here, the trial is the way in.
            Assert.False((await licence.ActivateLicenseAsync("ABCD-1234-EFGH-5678")).IsValid);
            Assert.False(File.Exists(AppPaths.License));
            await licence.SaveLicenseAsync(licence.CreateTrialLicense());
            Assert.True((await licence.ValidateLicenseAsync()).IsValid);
        }

        [Fact]
        public async Task AnExpiredTrialIsNotValid()
        {
            using var services = Started.WithTrial();
            var licence = services.GetRequiredService<ILicenseService>();
            var trial = licence.CreateTrialLicense();
            // The trial is backdated by one day, so it has already expired.
            trial.ExpiryDate = DateTime.Now.AddDays(-1);
            await licence.SaveLicenseAsync(trial);

            Assert.False((await licence.ValidateLicenseAsync()).IsValid);

            // Removed, the licence leaves no way back to the trial screen: only the first run shows it.
            await licence.DeactivateLicenseAsync();
            Assert.False(File.Exists(AppPaths.License));
            using var restarted = Program.CreateServices();
            Assert.False(Program.FirstRun);
        }

        [Fact]
        public void ClosingTheFirstRunScreenLeavesTheNextStartAFirstRun()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "pm-tests-" + Guid.NewGuid().ToString("N")));
            Started.OnUiThread(() =>
            {
                // A Windows Forms timer ticks on the UI thread every 300 ms and closes any open
                // FirstRunForm, so Program.Main can return.
                var closer = new Timer { Interval = 300 };
                closer.Tick += (s, e) => Application.OpenForms.OfType<FirstRunForm>().ToList().ForEach(f => f.Close());
                closer.Start();
                Program.Main();
            });

            using var restarted = Program.CreateServices();
            // With the screen closed and no licence chosen, the next start is still a first run.
            Assert.True(Program.FirstRun);
        }

        [Fact]
        public async Task ACrashLeavesAReportForTheNextStartAndAFatalLineInTheOpenLog()
        {
            using var services = Started.WithTrial();
            // The lifetime is started first so that a daily log is open when the crash is handled.
            await services.GetRequiredService<IApplicationLifetime>().StartAsync();
            var diagnostic = services.GetRequiredService<IDiagnosticService>();
            Assert.False(diagnostic.HasPendingReports());

            await diagnostic.HandleCrashAsync(new InvalidOperationException("node list broke"));

            Assert.Contains("node list broke", File.ReadAllText(diagnostic.GetLastCrashReport().FullName));
            Assert.Contains("FATAL", Started.DailyLog());
            // Once the reports are deleted, none are pending for the next start.
            diagnostic.DeleteAllReports();
            Assert.False(diagnostic.HasPendingReports());
        }
    }
}

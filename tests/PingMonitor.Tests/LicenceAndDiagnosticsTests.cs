using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using PingMonitor.Services;
using PingMonitor.WinForms;
using Xunit;

namespace PingMonitor.Tests
{
    public class LicenceAndDiagnosticsTests
    {
        [Fact]
        public async Task ActivationIsRefusedAndTheTrialLetsThreeNodesIn()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "pm-tests-" + Guid.NewGuid().ToString("N")));
            using var services = Program.CreateServices();
            var licence = services.GetRequiredService<ILicenseService>();
            Assert.False(File.Exists(AppPaths.License));

            // As FirstRunForm: the activation is refused here, the trial is the way in.
            Assert.False((await licence.ActivateLicenseAsync("ABCD-1234-EFGH-5678")).IsValid);
            Assert.False(File.Exists(AppPaths.License));
            await licence.SaveLicenseAsync(licence.CreateTrialLicense());
            Assert.True((await licence.ValidateLicenseAsync()).IsValid);
            Assert.True(licence.CanAddNode(2));
            Assert.False(licence.CanAddNode(3));
        }

        [Fact]
        public async Task AnExpiredTrialIsNotValid()
        {
            using var services = Started.WithTrial();
            var licence = services.GetRequiredService<ILicenseService>();
            var trial = licence.CreateTrialLicense();
            trial.ExpiryDate = DateTime.Now.AddDays(-1);
            await licence.SaveLicenseAsync(trial);

            Assert.False((await licence.ValidateLicenseAsync()).IsValid);
        }

        [Fact]
        public async Task ACrashLeavesAReportForTheNextStartAndMarksTheSession()
        {
            using var services = Started.WithTrial();
            var session = services.GetRequiredService<IApplicationSessionService>();
            await session.MarkRunningAsync();
            var diagnostic = services.GetRequiredService<IDiagnosticService>();
            Assert.False(diagnostic.HasPendingReports());

            var path = await diagnostic.HandleCrashAsync(new InvalidOperationException("node list broke"));

            Assert.Contains("node list broke", File.ReadAllText(diagnostic.GetLastCrashReport().FullName));
            Assert.Equal(path, (await session.LoadAsync()).LastCrashReport);
            Assert.True(session.PreviousSessionCrashed());
            diagnostic.DeleteAllReports();
            Assert.False(diagnostic.HasPendingReports());
        }
    }
}

using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Helpers;
using PingMonitor.Services;
using PingMonitor.WinForms;
using Xunit;

// Every test points the data folder (XDG_DATA_HOME) at a folder of its own, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PingMonitor.Tests
{
    /// <summary>
    /// PingMonitor as its start joins it, in a fresh data folder, behind the 30-day trial that
    /// FirstRunForm starts.
    /// </summary>
    internal static class Started
    {
        public static ServiceProvider WithTrial()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "pm-tests-" + Guid.NewGuid().ToString("N")));
            var services = Program.CreateServices();
            var licence = services.GetRequiredService<ILicenseService>();
            licence.SaveLicenseAsync(licence.CreateTrialLicense()).Wait();
            return services;
        }

        public static async Task Until(Func<bool> condition, int seconds = 20)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                await Task.Delay(100);
            }
        }

        /// <summary>Runs a start on a UI thread of its own, as Main's thread is, until it ends.</summary>
        public static void OnUiThread(Action start)
        {
            Exception failure = null;
            var thread = new Thread(() => { try { start(); } catch (Exception e) { failure = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "timed out");
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public static string DailyLog()
        {
            using var reader = new StreamReader(new FileStream(AppPaths.DailyLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            return reader.ReadToEnd();
        }
    }
}

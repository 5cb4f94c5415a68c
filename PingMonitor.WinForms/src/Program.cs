using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using PingMonitor.Core.Data;
using PingMonitor.Core.Diagnostics;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Interfaces.Repositories;
using PingMonitor.Core.Models;
using PingMonitor.Core.Repositories;
using PingMonitor.Services;
using PingMonitor.Services.SMS;
using PingMonitor.WinForms.Forms;

namespace PingMonitor.WinForms;

public static class Program
{
    /// <summary>
    /// True when this start created the database: the program's first run.
    /// </summary>
    public static bool FirstRun { get; private set; }

    /// <summary>
    /// On the first run the first-run screen comes first (activation or the 30-day trial); on
    /// every later start the main window validates the license itself.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        using var services = CreateServices();

        if (FirstRun)
        {
            using var firstRun = services.GetRequiredService<FirstRunForm>();
            if (firstRun.ShowDialog() != DialogResult.OK)
            {
                // Neither a trial nor an activation was taken, so the next start is a first run again.
                using var db = services.GetRequiredService<AppDbContext>();
                db.Database.EnsureDeleted();
                return;
            }
        }

        // A crash report left by an earlier session is shown at each start until the user deletes it.
        var diagnostic = services.GetRequiredService<IDiagnosticService>();
        if (diagnostic.HasPendingReports()
            && MessageBox.Show(File.ReadAllText(diagnostic.GetLastCrashReport().FullName) + "\n\nDelete the crash reports?",
                "Crash report from a previous session", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            diagnostic.DeleteAllReports();

        // The lifetime hooks block on async work, so they run off the UI thread.
        var lifetime = services.GetRequiredService<IApplicationLifetime>();
        Application.ThreadException += (s, e) => Task.Run(() => lifetime.OnThreadExceptionAsync(e)).Wait();
        AppDomain.CurrentDomain.UnhandledException += (s, e) => Task.Run(() => lifetime.OnUnhandledException(e)).Wait();
        TaskScheduler.UnobservedTaskException += (s, e) => lifetime.OnUnobservedTaskExceptionAsync(e);
        Application.ApplicationExit += (s, e) => Task.Run(() => lifetime.OnApplicationExit(s, e)).Wait();
        Task.Run(async () =>
        {
            await lifetime.StartAsync();
            await services.GetRequiredService<IApplicationSessionService>().MarkRunningAsync();
        }).Wait();
        services.GetRequiredService<IHeartbeatService>().Start();

        Application.Run(services.GetRequiredService<MainForm>());
    }

    /// <summary>
    /// Registers the services the screens take and opens (creating if needed) the database.
    /// </summary>
    public static ServiceProvider CreateServices()
    {
        var services = new ServiceCollection();

        services.AddSingleton<ILogService, LogService>();
        services.AddSingleton<IDbContextFactory<AppDbContext>, AppDbContextFactory>();
        services.AddTransient(sp => sp.GetRequiredService<IDbContextFactory<AppDbContext>>().CreateDbContext());
        services.AddSingleton<IDatabaseService, DatabaseService>();
        services.AddTransient<INodeRepository, NodeRepository>();
        services.AddSingleton<IAuditLogService, AuditLogService>();
        services.AddSingleton<ILicenseService, LicenseService>();
        services.AddSingleton<ISettingsService, NewSettingsService>();
        services.AddSingleton<IOptionsMonitor<ConfigData>, SettingsOptionsMonitor>();
        services.AddSingleton<IHistoryService, HistoryService>();
        services.AddSingleton<IEmailService, EmailService>();
        services.AddSingleton<ITelegramService, TelegramService>();
        services.AddSingleton<IBaleService, BaleService>();
        services.AddSingleton<SmsServiceFactory>();
        services.AddTransient(sp => sp.GetRequiredService<SmsServiceFactory>().CreateFromConfig());
        services.AddSingleton<RuntimeState>();
        services.AddSingleton<IPingService, PingService>();
        services.AddSingleton<INodeManager, NodeManager>();
        services.AddSingleton<INodeImportExportService, NodeImportExportService>();
        services.AddSingleton<IApplicationSessionService, ApplicationSessionService>();
        services.AddSingleton<IDiagnosticService, DiagnosticService>();
        services.AddSingleton<IHeartbeatService, HeartbeatService>();
        services.AddSingleton<IApplicationLifetime, ApplicationLifetime>();

        services.AddTransient<FirstRunForm>();
        services.AddTransient<MainForm>();

        var provider = services.BuildServiceProvider();
        using (var db = provider.GetRequiredService<AppDbContext>())
        {
            FirstRun = db.Database.EnsureCreated();
        }
        return provider;
    }
}

/*
 * Shows every monitored node as one grid row, built from the node manager's nodes and the ping
 * service's live runtime data. The two are joined by IP, and each row's Tag holds the node Id as a
 * string. A one-second timer repaints rows in place whenever the runtime snapshot differs from the
 * cached one. Add, edit, delete and settings changes instead rebuild the whole list. Loading
 * validates the license before it initializes the node manager, fills the grid and starts the
 * timer. Node actions go through the node manager, then write the result to the status bar and
 * trigger an immediate refresh. Node manager events update single rows and show tray balloons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Node;
using PingMonitor.Core.Models.License;
using PingMonitor.WinForms.Properties;
using PingMonitor.Services;
using System.Diagnostics;
using System.Runtime.InteropServices;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Data;

namespace PingMonitor.WinForms.Forms;

public partial class MainForm : Form
{
    private readonly INodeManager _nodeManager;
    private readonly INodeImportExportService _nodeImportExportService;
    private readonly IPingService _pingService;
    private readonly ILogService _logService;
    private readonly IEmailService _emailService;
    private readonly ISmsService _smsService;
    private readonly ITelegramService _telegramService;
    private readonly IHistoryService _historyService;
    private readonly ISettingsService _settingsService;
    private readonly ILicenseService _licenseService;
    private readonly IBaleService _baleService;
    private readonly AppDbContext _context;
    /// <summary>
    /// Holds the license read in the constructor. Loading replaces it with the validated license,
    /// and so does closing the license dialog. While it is null, the node limit check disables the
    /// Add button.
    /// </summary>
    private LicenseInfo _currentLicense;
    /// <summary>
    /// Both counters stay null if the performance monitor setup throws, and UpdatePerformanceStats
    /// then returns without doing anything.
    /// </summary>
    private PerformanceCounter _cpuCounter;
    private PerformanceCounter _memoryCounter;
    private ToolStripStatusLabel _performanceLabel;
    /// <summary>
    /// Created in the constructor but started only after a successful license check and node load,
    /// and stopped when the form closes.
    /// </summary>
    private readonly Timer _uiRefreshTimer;
    private readonly object _uiLock = new();
    /// <summary>
    /// Together with _uiLock, this flag makes a refresh that overlaps a running one (a timer tick
    /// plus an action handler) return at once instead of running RefreshUISafe twice.
    /// </summary>
    private bool _isUpdating;
    /// <summary>
    /// The runtime snapshot, keyed by IP, that the rows currently show. Both RefreshUISafe and
    /// RefreshNodeListAsync replace it, and the timer compares against it to skip repaints.
    /// </summary>
    private Dictionary<string, NodeRuntimeInfo> _cachedRuntimeInfos = new();
    /// <summary>
    /// One tooltip serves every cell of the grid. Entering a cell replaces its text, leaving a cell
    /// clears it, and Dispose releases it.
    /// </summary>
    private readonly ToolTip _nodeToolTip = new();

    /// <summary>
    /// Every dependency is required and rejected when null, so each later use can assume it is set.
    /// </summary>
    public MainForm(
     INodeManager nodeManager,
     INodeImportExportService nodeImportExportService,
     IPingService pingService,
     ILogService logService,
     IEmailService emailService,
     ISmsService smsService,
     ITelegramService telegramService,
     IHistoryService historyService,
     ISettingsService settingsService,
     ILicenseService licenseService,
     IBaleService baleService,
     AppDbContext context)
    {
        _nodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
        _nodeImportExportService = nodeImportExportService ?? throw new ArgumentNullException(nameof(nodeImportExportService));
        _pingService = pingService ?? throw new ArgumentNullException(nameof(pingService));
        _logService = logService ?? throw new ArgumentNullException(nameof(logService));
        _emailService = emailService ?? throw new ArgumentNullException(nameof(emailService));
        _smsService = smsService ?? throw new ArgumentNullException(nameof(smsService));
        _telegramService = telegramService ?? throw new ArgumentNullException(nameof(telegramService));
        _historyService = historyService ?? throw new ArgumentNullException(nameof(historyService));
        _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        _licenseService = licenseService ?? throw new ArgumentNullException(nameof(licenseService));
        _baleService = baleService ?? throw new ArgumentNullException(nameof(baleService));
        _context = context ?? throw new ArgumentNullException(nameof(context));

        // The designer code must run first, because the following steps add columns, handlers and
        // status labels to the controls it creates.
        InitializeComponent();
        InitializeCustomComponents();
        InitializePerformanceMonitor();
        SubscribeToEvents();
        SetupMenuStrip();

        // This read only seeds the field; the Load handler overwrites it with the license returned
        // by validation.
        _currentLicense = _licenseService.GetCurrentLicense();

        // The timer is not started here, so no tick can read rows before the Load handler has
        // built them.
        _uiRefreshTimer = new Timer { Interval = 1000 };
        _uiRefreshTimer.Tick += async (s, e) => await RefreshUIAsync();

        // MainForm_LoadAsync catches its own exceptions, so this async lambda does not surface
        // them.
        Load += async (s, e) => await MainForm_LoadAsync();
        FormClosing += MainForm_FormClosing;
    }

    /// <summary>
    /// Builds seven fixed columns whose positions other methods rely on. Row updates write cells 0
    /// and 3 through 6, the Actions click is recognized as column 6, and the delete and chart
    /// actions read the node name from cell 1.
    /// </summary>
    private void InitializeCustomComponents()
    {
        dgvNodes.Columns.Clear();
        dgvNodes.Columns.Add(new DataGridViewImageColumn { Name = "Status", HeaderText = "Status", Width = 50 });
        dgvNodes.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", HeaderText = "Name", Width = 150 });
        dgvNodes.Columns.Add(new DataGridViewTextBoxColumn { Name = "IP", HeaderText = "IP", Width = 120 });
        dgvNodes.Columns.Add(new DataGridViewTextBoxColumn { Name = "LastResponse", HeaderText = "Last Response", Width = 100 });
        dgvNodes.Columns.Add(new DataGridViewTextBoxColumn { Name = "ConsecutiveTimeouts", HeaderText = "Consecutive Timeouts", Width = 80 });
        dgvNodes.Columns.Add(new DataGridViewTextBoxColumn { Name = "SuccessRate", HeaderText = "Success Rate", Width = 80 });
        dgvNodes.Columns.Add(new DataGridViewButtonColumn
        {
            Name = "Actions",
            HeaderText = "Actions",
            Text = "...",
            UseColumnTextForButtonValue = true,
            Width = 100
        });

        // Keeps the Actions column at exactly 100 pixels, whatever the grid's auto-size mode.
        dgvNodes.Columns[dgvNodes.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        dgvNodes.Columns[dgvNodes.Columns.Count - 1].Width = 100;

        dgvNodes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        // CellClick fires for every cell; OnCellButtonClick filters for the Actions column itself.
        dgvNodes.CellClick += OnCellButtonClick;

        // Edit and Delete are enabled only while a row is selected; the designer starts both
        // disabled.
        dgvNodes.SelectionChanged += (s, e) =>
        {
            var hasSelection = dgvNodes.SelectedRows.Count > 0;
            btnEdit.Enabled = hasSelection;
            btnDelete.Enabled = hasSelection;

            if (hasSelection)
            {
                // Rows that have no Id in their Tag are skipped.
                var nodeId = dgvNodes.SelectedRows[0].Tag?.ToString();
                if (!string.IsNullOrEmpty(nodeId))
                {
                    // The handler is not async, so it waits synchronously on the node lookup.
                    var node = _nodeManager.GetNodeAsync(nodeId).GetAwaiter().GetResult();
                    if (node != null)
                    {
                        _ = _pingService.IsIPMuted(node.IP);
                    }
                }
            }
        };

        dgvNodes.DoubleClick += async (s, e) => await EditNodeAsync();

        // Header cells report -1 as row or column index and get no tooltip.
        dgvNodes.CellMouseEnter += (s, e) =>
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            var nodeId = dgvNodes.Rows[e.RowIndex].Tag?.ToString();
            if (string.IsNullOrEmpty(nodeId))
                return;

            try
            {
                var node = _nodeManager.GetNodeAsync(nodeId).GetAwaiter().GetResult();
                if (node == null)
                    return;

                // Runtime data is keyed by IP, so the node is fetched first only to learn its IP.
                var runtime = _pingService.GetNodeRuntimeInfo(node.IP);
                if (runtime == null)
                    return;

                // Offline is checked before paused and muted, so a node that is both offline and
                // muted reads Offline in the tooltip.
                var statusText = runtime.IsOffline ? "🔴 Offline" :
                    runtime.IsPaused ? "⏸️ Paused" :
                    runtime.IsMuted ? "🔇 Muted" : "🟢 Online";

                // The tooltip is attached to the whole grid, so entering another cell replaces
                // this text. A response time of 0 or less shows as Timeout here, while the grid
                // shows exactly 0 as 0ms.
                _nodeToolTip.SetToolTip(dgvNodes,
                    "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n" +
                    $"📡 {runtime.Name}\n" +
                    "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n" +
                    $"🌐 IP: {runtime.IP}\n" +
                    $"📊 Status: {statusText}\n" +
                    $"⏱️ Last response: {(runtime.LastResponseTimeMs > 0 ? $"{runtime.LastResponseTimeMs}ms" : "Timeout")}\n" +
                    $"🔁 Consecutive timeouts: {runtime.ConsecutiveTimeouts}\n" +
                    $"📈 Success rate: {runtime.SuccessRate:F1}%\n" +
                    "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n" +
                    $"🕐 Last check: {DateTimeHelper.FormatForStatusBar(runtime.LastCheckTime)}\n" +
                    $"🔴 Last online: {(runtime.LastOnlineTime.HasValue ? DateTimeHelper.FormatForStatusBar(runtime.LastOnlineTime.Value) : "Never")}\n" +
                    $"🔴 Last offline: {(runtime.LastOfflineTime.HasValue ? DateTimeHelper.FormatForStatusBar(runtime.LastOfflineTime.Value) : "Never")}\n" +
                    $"🔇 Mute until: {(runtime.MuteUntil.HasValue ? runtime.MuteUntil.Value.ToString("yyyy-MM-dd HH:mm") : "Not muted")}\n" +
                    "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n" +
                    $"📊 Total pings: {runtime.TotalPingsSent}\n" +
                    $"✅ Success: {runtime.TotalSuccessCount}\n" +
                    $"❌ Failures: {runtime.TotalFailureCount}");
            }
            catch { }
        };

        // Clears the tooltip so it does not linger over a cell the pointer has left.
        dgvNodes.CellMouseLeave += (s, e) =>
        {
            _nodeToolTip.RemoveAll();
        };

        // Builds a fresh context menu on each right-click, so the Mute/Unmute and Pause/Resume
        // items match the node's state at the moment of the click. Clicks outside any data row are
        // ignored.
        dgvNodes.MouseClick += async (s, e) =>
        {
            if (e.Button == MouseButtons.Right)
            {
                var hit = dgvNodes.HitTest(e.X, e.Y);
                if (hit.RowIndex < 0) return;

                var row = dgvNodes.Rows[hit.RowIndex];
                var nodeId = row.Tag?.ToString();
                if (string.IsNullOrEmpty(nodeId)) return;

                var node = await _nodeManager.GetNodeAsync(nodeId);
                if (node == null) return;

                var runtime = _pingService.GetNodeRuntimeInfo(node.IP);
                if (runtime == null) return;

                var contextMenu = new ContextMenuStrip();

                // Items added with a null handler act as labels; clicking them does nothing.
                contextMenu.Items.Add($"📡 {node.Name} ({node.IP})", null, null);
                contextMenu.Items.Add(new ToolStripSeparator());
                // Here muted is checked first, so a node that is muted and offline reads Muted.
                var currentStatus = runtime.IsMuted ? "🔇 Muted" : runtime.IsPaused ? "⏸️ Paused" : runtime.IsOffline ? "🔴 Offline" : "🟢 Online";
                contextMenu.Items.Add($"Status: {currentStatus}", null, null);
                contextMenu.Items.Add(new ToolStripSeparator());

                if (runtime.IsMuted)
                {
                    contextMenu.Items.Add("🔊 Unmute", null, async (s, e) => await UnmuteNodeAsync(nodeId));
                }
                else
                {
                    contextMenu.Items.Add("🔇 Mute (Silence Alerts)", null, async (s, e) => await MuteSelectedNodeAsync(nodeId));
                }

                if (runtime.IsPaused)
                {
                    contextMenu.Items.Add("▶️ Resume", null, async (s, e) => await ResumeNodeAsync(nodeId));
                }
                else
                {
                    contextMenu.Items.Add("⏸️ Pause", null, async (s, e) => await PauseNodeAsync(nodeId));
                }

                contextMenu.Items.Add(new ToolStripSeparator());
                // Edit and Delete read the selected row rather than nodeId, so they act on
                // whichever row is selected.
                contextMenu.Items.Add("✏️ Edit", null, async (s, e) => await EditNodeAsync());
                contextMenu.Items.Add("🗑️ Delete", null, async (s, e) => await DeleteNodeAsync());

                // The menu opens at the click point, in grid coordinates.
                contextMenu.Show(dgvNodes, e.Location);
            }
        };

        // Each button handler awaits its task inside an async lambda, so exceptions are not caught
        // here.
        btnAdd.Click += async (s, e) => await AddNodeAsync();
        btnEdit.Click += async (s, e) => await EditNodeAsync();
        btnDelete.Click += async (s, e) => await DeleteNodeAsync();
        btnPauseAll.Click += async (s, e) => await PauseAllAsync();
        btnResumeAll.Click += async (s, e) => await ResumeAllAsync();
        btnChart.Click += (s, e) => OpenChart();
        btnMute.Click += async (s, e) => await MuteAllAsync();
        btnUnmute.Click += async (s, e) => await UnmuteAllAsync();

        SetupTrayIcon();
    }

    /// <summary>
    /// Builds the File, Setting and Help menus in code. Setting is a top-level item with its own
    /// click handler, and the File menu holds a separator followed by Exit.
    /// </summary>
    private void SetupMenuStrip()
    {
        var menuStrip = new MenuStrip();

        var fileMenu = new ToolStripMenuItem("File");

        var settingsMenu = new ToolStripMenuItem("⚙️ Setting");
        settingsMenu.Click += async (s, e) => await OpenSettings();

        fileMenu.DropDownItems.Add(new ToolStripSeparator());
        var exitItem = new ToolStripMenuItem("🚪 Exit");
        exitItem.Click += (s, e) => Application.Exit();
        fileMenu.DropDownItems.Add(exitItem);

        // Help Menu
        var helpMenu = new ToolStripMenuItem("❓ Help");
        helpMenu.DropDownItems.Add("📘 User Guide \t F1", null, (s, e) => OpenHelpGuide());
        helpMenu.DropDownItems.Add(new ToolStripSeparator());
        helpMenu.DropDownItems.Add("🔑 Register", null, (s, e) => OpenLicense());
        helpMenu.DropDownItems.Add(new ToolStripSeparator());
        helpMenu.DropDownItems.Add("ℹ️ About", null, (s, e) => OpenAbout());

        menuStrip.Items.Add(fileMenu);
        menuStrip.Items.Add(settingsMenu);
        menuStrip.Items.Add(helpMenu);

        // Setting MainMenuStrip lets the form treat this strip as its main menu; it is then added
        // to the form's controls.
        MainMenuStrip = menuStrip;
        Controls.Add(menuStrip);


        // The User Guide item only shows F1 in its text; the key itself is handled by the KeyDown
        // handler installed here.
        SetupKeyboardShortcuts();
    }

    /// <summary>
    /// The node may have been muted since the menu was built. If it already is, the user is offered
    /// an unmute; otherwise a duration is chosen in MuteNodeForm and applied.
    /// </summary>
    private async Task MuteSelectedNodeAsync(string nodeId)
    {
        if (string.IsNullOrEmpty(nodeId))
            return;

        var node = await _nodeManager.GetNodeAsync(nodeId);
        if (node == null)
            return;

        var isMuted = _pingService.IsIPMuted(node.IP);

        if (isMuted)
        {
            var result = MessageBox.Show(
                $"Node '{node.Name}' is currently muted.\n\nDo you want to unmute it?",
                "Unmute Node",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                await UnmuteNodeAsync(nodeId);
            }
        }
        else
        {
            // The dialog is disposed when the method ends, after the mute call has finished.
            using var dialog = new MuteNodeForm();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var duration = dialog.GetSelectedDuration();
                var result = await _nodeManager.MuteNodeAsync(nodeId, duration);
                // The result message goes to the status bar and the log, and the refresh repaints
                // at once instead of waiting for the next tick.
                await UpdateStatusAsync(result.Message);
                await RefreshUIAsync();
            }
        }
    }

    private async Task UnmuteNodeAsync(string nodeId)
    {
        var result = await _nodeManager.UnmuteNodeAsync(nodeId);
        await UpdateStatusAsync(result.Message);
        await RefreshUIAsync();
    }

    /// <summary>
    /// Uses the same duration dialog as a single mute, but applies the duration to all nodes.
    /// Cancelling changes nothing.
    /// </summary>
    private async Task MuteAllAsync()
    {
        using var dialog = new MuteNodeForm();
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            var duration = dialog.GetSelectedDuration();
            var result = await _nodeManager.MuteAllNodesAsync(duration);
            await UpdateStatusAsync(result.Message);
            await RefreshUIAsync();
        }
    }

    private async Task UnmuteAllAsync()
    {
        var result = await _nodeManager.UnmuteAllNodesAsync();
        await UpdateStatusAsync(result.Message);
        await RefreshUIAsync();
    }

    /// <summary>
    /// Recomputes the Add button, the license label and the limit banner. The grid keeps a
    /// placeholder row for new entries, so Rows.Count minus one is the node count: three nodes give
    /// four rows and a count of 3.
    /// </summary>
    private async Task CheckLicenseNodeLimit()
    {
        var limits = _licenseService.GetLimitsChecker();

        if (_currentLicense == null)
        {
            // With no license, Add is disabled and the status bar is left unchanged.
            btnAdd.Enabled = false;
            return;
        }

        var currentCount = dgvNodes.Rows.Count - 1;
        var canAddNode = _licenseService.CanAddNode(currentCount);
        btnAdd.Enabled = canAddNode;

        UpdateLicenseStatusInStatusBar(limits);

        // Enterprise (unlimited) licenses never get the limit banner, even when CanAddNode returns false.
        if (!canAddNode && _currentLicense.Type != LicenseType.Enterprise)
        {
            await UpdateStatusAsync($"⚠️ License limit reached (max {_currentLicense.MaxNodes} nodes)");

            // The banner is inserted at position 0 only when the first item is not already a
            // banner, so repeated checks keep a single one. The else branch removes it once the
            // limit is no longer reached.
            if (statusStrip.Items.Count > 0 && !statusStrip.Items[0].Text.StartsWith("⚠️ License: "))
            {
                var limitLabel = new ToolStripStatusLabel($"⚠️ License: {_currentLicense.MaxNodes} node limit reached");
                limitLabel.ForeColor = Color.Orange;
                statusStrip.Items.Insert(0, limitLabel);
            }
        }
        else if (statusStrip.Items.Count > 0 && statusStrip.Items[0].Text.StartsWith("⚠️ License: "))
        {
            statusStrip.Items.RemoveAt(0);
        }
    }

    /// <summary>
    /// Finds the license label by its Name and creates it on first use. The label is inserted
    /// before the last status item. After the performance monitor setup, that item is the CPU/RAM
    /// label, so the order becomes status, separator, node count, separator, license, CPU/RAM.
    /// </summary>
    private void UpdateLicenseStatusInStatusBar(LicenseLimitsChecker limits)
    {
        ToolStripStatusLabel licenseLabel = null;

        foreach (ToolStripItem item in statusStrip.Items)
        {
            if (item is ToolStripStatusLabel label && label.Name == "lblLicenseStatus")
            {
                licenseLabel = label;
                break;
            }
        }

        if (licenseLabel == null)
        {
            licenseLabel = new ToolStripStatusLabel { Name = "lblLicenseStatus" };
            statusStrip.Items.Insert(statusStrip.Items.Count - 1, licenseLabel);
        }

        licenseLabel.Text = limits.GetLimitsDescription();
        // Red only for a loaded license marked expired; green otherwise, including when no license
        // is loaded.
        licenseLabel.ForeColor = _currentLicense?.IsExpired == true ? Color.Red : Color.Green;
    }

    /// <summary>
    /// The tray icon stays hidden until the window is minimized. Minimizing then hides the form and
    /// shows the icon. Restoring from the menu or by double-click shows the form again and leaves
    /// the icon visible.
    /// </summary>
    private void SetupTrayIcon()
    {
        trayIcon = new NotifyIcon
        {
            Icon = Properties.Resources.icon,
            Visible = false,
            Text = "Ping Monitor"
        };

        trayMenu = new ContextMenuStrip();
        trayMenu.Items.Add("Display Application", null, (s, e) =>
        {
            Show();
            WindowState = FormWindowState.Normal;
        });
        trayMenu.Items.Add("-");
        trayMenu.Items.Add("Exit", null, (s, e) => Application.Exit());

        trayIcon.ContextMenuStrip = trayMenu;
        trayIcon.DoubleClick += (s, e) =>
        {
            Show();
            WindowState = FormWindowState.Normal;
        };

        Resize += (s, e) =>
        {
            if (WindowState == FormWindowState.Minimized)
            {
                trayIcon.Visible = true;
                Hide();
            }
        };
    }

    /// <summary>
    /// A status change updates one row and may show a balloon; add, update and delete events only
    /// post their message to the status bar.
    /// </summary>
    private void SubscribeToEvents()
    {
        _nodeManager.NodeStatusChanged += OnNodeStatusChanged;
        _nodeManager.NodeAdded += OnNodeOperationCompleted;
        _nodeManager.NodeUpdated += OnNodeOperationCompleted;
        _nodeManager.NodeDeleted += OnNodeOperationCompleted;
    }

    /// <summary>
    /// Adds a CPU and memory readout to the status bar, refreshed every two seconds. Any failure is
    /// logged, and the form then runs without the readout.
    /// </summary>
    private void InitializePerformanceMonitor()
    {
        try
        {
            if (statusStrip == null)
                return;

            // Mono names process instances by process id and has no "Working Set - Private" counter.
            var isMono = Type.GetType("Mono.Runtime") != null;
            var processName = isMono ? Process.GetCurrentProcess().Id.ToString() : Process.GetCurrentProcess().ProcessName;
            _cpuCounter = new PerformanceCounter("Process", "% Processor Time", processName);
            _memoryCounter = new PerformanceCounter("Process", isMono ? "Working Set" : "Working Set - Private", processName);
            // Rate counters return 0 on their first sample, so one sample is taken now and the
            // first timer tick reads a real value.
            _cpuCounter.NextValue();
            _memoryCounter.NextValue();

            _performanceLabel = new ToolStripStatusLabel("💻 CPU: 0% | RAM: 0MB");
            _performanceLabel.ForeColor = Color.Gray;

            statusStrip.Items.Add(new ToolStripStatusLabel(" | "));
            statusStrip.Items.Add(_performanceLabel);

            // A Windows Forms timer, so its Tick runs on the UI thread.
            var updateTimer = new Timer { Interval = 2000 };
            updateTimer.Tick += (s, e) => UpdatePerformanceStats();
            updateTimer.Start();
        }
        catch (Exception ex)
        {
            // The log call is not awaited; the form keeps going without the readout.
            _logService.LogErrorAsync(ex, "Failed to initialize performance monitor");
        }
    }

    /// <summary>
    /// Samples both counters and colors the label by load. Any exception is swallowed, so one
    /// failed sample only leaves the previous text showing.
    /// </summary>
    private void UpdatePerformanceStats()
    {
        if (_performanceLabel == null || _cpuCounter == null || _memoryCounter == null)
            return;

        try
        {
            // The process CPU counter sums over all cores, so it is divided by the core count: 200
            // on 8 cores gives 25%. Bytes are divided by 1048576 to get MB, so 157286400 bytes
            // shows as 150MB.
            var cpuUsage = _cpuCounter.NextValue() / Environment.ProcessorCount;
            var memoryMB = _memoryCounter.NextValue() / 1048576f;

            // If called off the UI thread, the method runs again through Invoke, which takes a new
            // sample there.
            if (InvokeRequired)
            {
                Invoke(new Action(() => UpdatePerformanceStats()));
                return;
            }

            _performanceLabel.Text = $"💻 CPU: {cpuUsage:F1}% | RAM: {memoryMB:F0}MB";

            // Red above 80% CPU or 400 MB, orange above 50% or 200 MB, gray otherwise: 60% with
            // 150 MB shows orange.
            if (cpuUsage > 80 || memoryMB > 400)
            {
                _performanceLabel.ForeColor = Color.Red;
            }
            else if (cpuUsage > 50 || memoryMB > 200)
            {
                _performanceLabel.ForeColor = Color.Orange;
            }
            else
            {
                _performanceLabel.ForeColor = Color.Gray;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Validates the license first. An invalid license disables Add, Pause All and Resume All,
    /// offers the license dialog and returns, leaving the node manager uninitialized, the grid
    /// empty and the refresh timer stopped. Any exception is logged and shown in a message box.
    /// </summary>
    private async Task MainForm_LoadAsync()
    {
        await UpdateStatusAsync("Initializing...");

        try
        {
            var validationResult = await _licenseService.ValidateLicenseAsync();

            if (!validationResult.IsValid)
            {
                await UpdateStatusAsync("License expired or invalid");
                btnAdd.Enabled = false;
                btnPauseAll.Enabled = false;
                btnResumeAll.Enabled = false;

                var result = MessageBox.Show(
                    "Your license has expired or is invalid.\n\n" +
                    "Please renew your license to continue using Ping Monitor.\n\n" +
                    "Do you want to open the license management window?",
                    "License Expired",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Error);

                if (result == DialogResult.Yes)
                {
                    OpenLicense();
                }
                return;
            }

            _currentLicense = validationResult.License;
            // Nodes are loaded before the list is built, and the timer starts only afterwards. Its
            // first tick therefore compares against the snapshot that RefreshNodeListAsync cached.
            await _nodeManager.InitializeAsync();
            await RefreshNodeListAsync();
            _uiRefreshTimer.Start();
            await UpdateStatusAsync("Ready");
            // Runs last because it counts grid rows.
            await CheckLicenseNodeLimit();
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Failed to initialize MainForm");
            MessageBox.Show($"Failed to initialize: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Stops the timer before the node manager shuts down, so no tick runs during shutdown. The
    /// shutdown is waited for synchronously. Disposing the tray icon removes it from the
    /// notification area.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        _uiRefreshTimer.Stop();
        _nodeManager.ShutdownAsync().GetAwaiter().GetResult();
        trayIcon?.Dispose();
    }

    /// <summary>
    /// Runs synchronously and returns a completed task. The unlocked check is a quick exit; the
    /// check inside the lock makes test-and-set one step. The flag is cleared in finally, even when
    /// the refresh throws. Called off the UI thread, Invoke waits until the refresh is done.
    /// </summary>
    private Task RefreshUIAsync()
    {
        if (_isUpdating)
            return Task.CompletedTask;

        lock (_uiLock)
        {
            if (_isUpdating) return Task.CompletedTask;
            _isUpdating = true;
        }

        try
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => RefreshUISafe()));
            }
            else
            {
                RefreshUISafe();
            }
        }
        finally
        {
            _isUpdating = false;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Updates existing rows in place and never adds or removes rows; a node that is new or deleted
    /// needs RefreshNodeListAsync. Errors are logged without awaiting the log call.
    /// </summary>
    private void RefreshUISafe()
    {
        try
        {
            var newRuntimeInfos = _pingService.GetAllNodesRuntimeInfo();

            // Rows are repainted only when offline, paused or muted state, response time,
            // consecutive timeouts, success rate or the node set changes.
            if (AreRuntimeInfosEqual(_cachedRuntimeInfos, newRuntimeInfos))
                return;

            dgvNodes.SuspendLayout();

            foreach (DataGridViewRow row in dgvNodes.Rows)
            {
                if (row.Tag is string nodeId)
                {
                    // Rows carry node Ids while runtime data is keyed by IP, so each row needs a
                    // node lookup. Rows whose IP has no runtime entry keep their old values.
                    var node = _nodeManager.GetNodeAsync(nodeId).GetAwaiter().GetResult();
                    if (node != null && newRuntimeInfos.TryGetValue(node.IP, out var runtime))
                    {
                        UpdateRowFromRuntime(row, runtime);
                    }
                }
            }

            // The cache is replaced only after every row has been written. If an exception stops
            // the loop, the old snapshot stays and the next tick tries again.
            _cachedRuntimeInfos = newRuntimeInfos;
            dgvNodes.ResumeLayout();
        }
        catch (Exception ex)
        {
            _logService.LogErrorAsync(ex, "UI refresh error");
        }
    }

    /// <summary>
    /// With equal counts and every current key present in the old snapshot, both snapshots hold the
    /// same IPs. Success rates within 0.1 count as equal: 97.25 against 97.30 is no change, 97.2
    /// against 97.4 is. Fields that are not compared, such as check times, mute end and totals,
    /// never trigger a repaint on their own.
    /// </summary>
    private static bool AreRuntimeInfosEqual(Dictionary<string, NodeRuntimeInfo> old, Dictionary<string, NodeRuntimeInfo> current)
    {
        if (old.Count != current.Count) return false;

        foreach (var kvp in current)
        {
            if (!old.TryGetValue(kvp.Key, out var oldInfo)) return false;

            if (oldInfo.IsOffline != kvp.Value.IsOffline) return false;
            if (oldInfo.IsPaused != kvp.Value.IsPaused) return false;
            if (oldInfo.IsMuted != kvp.Value.IsMuted) return false;
            if (oldInfo.LastResponseTimeMs != kvp.Value.LastResponseTimeMs) return false;
            if (oldInfo.ConsecutiveTimeouts != kvp.Value.ConsecutiveTimeouts) return false;
            if (Math.Abs(oldInfo.SuccessRate - kvp.Value.SuccessRate) > 0.1) return false;
        }

        return true;
    }

    /// <summary>
    /// Rebuilds every row from the stored nodes, so the previous selection is lost and Edit and
    /// Delete follow the new selection state. Errors are logged and leave the grid as the failed
    /// step left it.
    /// </summary>
    public async Task RefreshNodeListAsync()
    {
        try
        {
            var nodes = await _nodeManager.GetAllNodesAsync();
            var runtimeInfos = _pingService.GetAllNodesRuntimeInfo();

            dgvNodes.Rows.Clear();

            foreach (var node in nodes)
            {
                // A node with no runtime entry gets null here, and the row shows defaults: gray
                // image, Timeout, 0 timeouts and 100% success.
                runtimeInfos.TryGetValue(node.IP, out var runtime);
                var row = CreateRowFromNode(node, runtime);
                // Every lookup elsewhere in the form reads this string Id back from the Tag.
                row.Tag = node.Id.ToString();
                dgvNodes.Rows.Add(row);
            }

            // The count comes from the node list, not from grid rows.
            lblNodeCount.Text = $"Nodes: {nodes.Count}";
            // The cache holds what the rows now show, so the next tick repaints any change.
            _cachedRuntimeInfos = runtimeInfos;
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Error refreshing node list");
        }
    }

    /// <summary>
    /// Cells are added in column order. A positive time shows as, for example, 42ms and exactly 0
    /// as 0ms. Anything else, including a missing runtime entry whose lifted comparisons are both
    /// false, shows as Timeout.
    /// </summary>
    private DataGridViewRow CreateRowFromNode(Pinger node, NodeRuntimeInfo? runtime)
    {
        var row = new DataGridViewRow();

        var statusImage = GetStatusImage(runtime);
        row.Cells.Add(new DataGridViewImageCell { Value = statusImage });
        row.Cells.Add(new DataGridViewTextBoxCell { Value = node.Name });
        row.Cells.Add(new DataGridViewTextBoxCell { Value = node.IP });

        var lastResponse = runtime?.LastResponseTimeMs > 0 ? $"{runtime.LastResponseTimeMs}ms" :
            runtime?.LastResponseTimeMs == 0 ? "0ms" : "Timeout";
        row.Cells.Add(new DataGridViewTextBoxCell { Value = lastResponse });

        row.Cells.Add(new DataGridViewTextBoxCell { Value = runtime?.ConsecutiveTimeouts ?? 0 });

        var successRate = runtime?.SuccessRate ?? 100;
        // 95 or above is green, 80 up to 95 yellow, below 80 red: a rate of 90 renders as "🟡
        // 90.0%".
        var rateColor = successRate >= 95 ? "🟢" : successRate >= 80 ? "🟡" : "🔴";
        row.Cells.Add(new DataGridViewTextBoxCell { Value = $"{rateColor} {successRate:F1}%" });

        // Paused outranks muted for the action text.
        var actionText = runtime?.IsPaused == true ? "Resume" :
            runtime?.IsMuted == true ? "Unmute" : "Pause/Mute";
        row.Cells.Add(new DataGridViewButtonCell { Value = actionText });

        return row;
    }

    /// <summary>
    /// Needs the seven standard cells; Name and IP are left as they are. An eighth cell, if a row
    /// has one, receives the formatted last check time.
    /// </summary>
    private void UpdateRowFromRuntime(DataGridViewRow row, NodeRuntimeInfo runtime)
    {
        if (row.Cells.Count < 7) return;

        row.Cells[0].Value = GetStatusImage(runtime);
        var lastResponse = runtime.LastResponseTimeMs > 0 ? $"{runtime.LastResponseTimeMs}ms" :
            runtime.LastResponseTimeMs == 0 ? "0ms" : "Timeout";
        row.Cells[3].Value = lastResponse;
        row.Cells[4].Value = runtime.ConsecutiveTimeouts;

        var successRate = runtime.SuccessRate;
        var rateColor = successRate >= 95 ? "🟢" : successRate >= 80 ? "🟡" : "🔴";
        row.Cells[5].Value = $"{rateColor} {successRate:F1}%";

        var actionText = runtime.IsPaused ? "Resume" : runtime.IsMuted ? "Unmute" : "Pause/Mute";
        if (row.Cells[6] is DataGridViewButtonCell btnCell)
        {
            btnCell.Value = actionText;
        }

        if (row.Cells.Count > 7)
        {
            var lastCheck = DateTimeHelper.FormatForStatusBar(runtime.LastCheckTime);
            row.Cells[7].Value = lastCheck;
        }

        // Offline outranks muted, and muted outranks paused. The color is applied to every cell,
        // including the image and button cells.
        var backgroundColor = runtime.IsOffline ? Color.LightCoral :
            runtime.IsMuted ? Color.LightBlue :
            runtime.IsPaused ? Color.LightGray : Color.White;

        foreach (DataGridViewCell cell in row.Cells)
        {
            cell.Style.BackColor = backgroundColor;
        }
    }

    /// <summary>
    /// Paused is checked before muted and muted before offline, so a paused offline node gets the
    /// orange dot. Gray means no runtime entry at all.
    /// </summary>
    private Image GetStatusImage(NodeRuntimeInfo? runtime)
    {
        if (runtime == null) return CreateColoredImage(Color.Gray);
        if (runtime.IsPaused) return CreateColoredImage(Color.Orange);
        if (runtime.IsMuted) return CreateColoredImage(Color.Blue);
        if (runtime.IsOffline) return CreateColoredImage(Color.Red);
        return CreateColoredImage(Color.Green);
    }

    /// <summary>
    /// Each call makes a new 16×16 bitmap. It is cleared to the same color, so the corners outside
    /// the circle match, then gets a black outline and a filled circle one pixel inside it.
    /// </summary>
    private Image CreateColoredImage(Color color)
    {
        var bitmap = new Bitmap(16, 16);
        using (var g = Graphics.FromImage(bitmap))
        {
            g.Clear(color);
            g.DrawEllipse(Pens.Black, 0, 0, 15, 15);
            g.FillEllipse(new SolidBrush(color), 1, 1, 14, 14);
        }
        return bitmap;
    }

    /// <summary>
    /// Acts only on the Actions column of data rows. A paused node is resumed at once, and a muted
    /// node is unmuted at once. Otherwise a small menu offers Pause or a timed Mute.
    /// </summary>
    private async void OnCellButtonClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0 || e.ColumnIndex != 6)
            return;

        var row = dgvNodes.Rows[e.RowIndex];
        var nodeId = row.Tag?.ToString();

        if (string.IsNullOrEmpty(nodeId))
            return;

        var node = await _nodeManager.GetNodeAsync(nodeId);
        if (node == null)
            return;

        var runtime = _pingService.GetNodeRuntimeInfo(node.IP);

        if (runtime == null)
            return;

        if (runtime.IsPaused)
        {
            await ResumeNodeAsync(nodeId);
        }
        else if (runtime.IsMuted)
        {
            await UnmuteNodeAsync(nodeId);
        }
        else
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("⏸️ Pause Node", null, async (s, e) => await PauseNodeAsync(nodeId));

            menu.Items.Add("🔇 Mute Node (Silence Alerts)", null, async (s, e) =>
            {
                using var muteDialog = new MuteNodeForm();
                if (muteDialog.ShowDialog() == DialogResult.OK)
                {
                    var duration = muteDialog.GetSelectedDuration();
                    var result = await _nodeManager.MuteNodeAsync(nodeId, duration);
                    await UpdateStatusAsync(result.Message);
                    await RefreshUIAsync();
                }
            });

            // The menu opens at the cell's top-right corner: a cell at (500, 40) that is 100
            // pixels wide puts it at (600, 40).
            var cellRect = dgvNodes.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            menu.Show(dgvNodes, cellRect.Location + new Size(cellRect.Width, 0));
        }
    }

    /// <summary>
    /// The limit is checked before the dialog opens, using the same row count as the limit check.
    /// The message shows 3 as the maximum when no license is loaded.
    /// </summary>
    private async Task AddNodeAsync()
    {
        var currentCount = dgvNodes.Rows.Count - 1;

        if (!_licenseService.CanAddNode(currentCount))
        {
            MessageBox.Show(
                $"License limit reached. Maximum {_currentLicense?.MaxNodes ?? 3} nodes allowed.\n\n" +
                "Please upgrade your license to add more nodes.",
                "License Limit",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            return;
        }

        using var dialog = new NodeForm(null);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // On success the list is rebuilt and the limit is checked again, which may disable
            // Add; on failure the manager's message is shown.
            var result = await _nodeManager.AddNodeAsync(dialog.Node);
            if (result.Success)
            {
                await RefreshNodeListAsync();
                await CheckLicenseNodeLimit();
                await UpdateStatusAsync($"Node '{dialog.Node.Name}' added");
            }
            else
            {
                MessageBox.Show(result.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Works on the first selected row. Unlike adding, editing does not check the limit again,
    /// since the node count is unchanged.
    /// </summary>
    private async Task EditNodeAsync()
    {
        if (dgvNodes.SelectedRows.Count == 0)
            return;

        var nodeId = dgvNodes.SelectedRows[0].Tag?.ToString();
        if (string.IsNullOrEmpty(nodeId))
            return;

        var node = await _nodeManager.GetNodeAsync(nodeId);
        if (node == null)
            return;

        using var dialog = new NodeForm(node);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            var result = await _nodeManager.UpdateNodeAsync(dialog.Node);
            if (result.Success)
            {
                await RefreshNodeListAsync();
                await UpdateStatusAsync($"Node '{dialog.Node.Name}' updated");
            }
            else
            {
                MessageBox.Show(result.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// The node name for the prompt and the status text is read from the Name cell before deletion.
    /// The Id check comes after the prompt, so a row without an Id still asks but deletes nothing.
    /// </summary>
    private async Task DeleteNodeAsync()
    {
        if (dgvNodes.SelectedRows.Count == 0)
            return;

        var row = dgvNodes.SelectedRows[0];
        var nodeId = row.Tag?.ToString();
        var nodeName = row.Cells[1].Value?.ToString() ?? "Unknown";

        var result = MessageBox.Show($"Are you sure you want to delete '{nodeName}'?",
            "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (result == DialogResult.Yes && nodeId != null)
        {
            var deleteResult = await _nodeManager.DeleteNodeAsync(nodeId);
            if (deleteResult.Success)
            {
                await RefreshNodeListAsync();
                await CheckLicenseNodeLimit();
                await UpdateStatusAsync($"Node '{nodeName}' deleted");
            }
            else
            {
                MessageBox.Show(deleteResult.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// This method and the three below follow one pattern: call the manager, post its message, then
    /// refresh at once. RefreshUIAsync repaints only if the snapshot changed.
    /// </summary>
    private async Task PauseNodeAsync(string nodeId)
    {
        var result = await _nodeManager.PauseNodeAsync(nodeId);
        await UpdateStatusAsync(result.Message);
        await RefreshUIAsync();
    }

    private async Task ResumeNodeAsync(string nodeId)
    {
        var result = await _nodeManager.ResumeNodeAsync(nodeId);
        await UpdateStatusAsync(result.Message);
        await RefreshUIAsync();
    }

    private async Task PauseAllAsync()
    {
        var result = await _nodeManager.PauseAllAsync();
        await UpdateStatusAsync(result.Message);
        await RefreshUIAsync();
    }

    private async Task ResumeAllAsync()
    {
        var result = await _nodeManager.ResumeAllAsync();
        await UpdateStatusAsync(result.Message);
        await RefreshUIAsync();
    }

    /// <summary>
    /// Raised from the node manager's side, so the call is marshalled to the UI thread, and Invoke
    /// makes the raising thread wait. The matching row is found by comparing its Tag with the
    /// event's node Id.
    /// </summary>
    private void OnNodeStatusChanged(object sender, NodeStatusEventArgs e)
    {
        if (InvokeRequired)
        {
            Invoke(new Action(() => OnNodeStatusChanged(sender, e)));
            return;
        }

        var runtime = _pingService.GetNodeRuntimeInfo(e.IP);
        if (runtime == null) return;

        foreach (DataGridViewRow row in dgvNodes.Rows)
        {
            if (row.Tag?.ToString() == e.NodeId)
            {
                UpdateRowFromRuntime(row, runtime);
                break;
            }
        }

        // An offline node gets the DOWN balloon. Any other status event for a node with zero
        // consecutive timeouts gets the back-online balloon.
        if (runtime.IsOffline)
        {
            trayIcon?.ShowBalloonTip(3000, "Ping Monitor", $"⚠️ Node '{e.Name}' is DOWN!", ToolTipIcon.Warning);
        }
        else if (!runtime.IsOffline && runtime.ConsecutiveTimeouts == 0)
        {
            trayIcon?.ShowBalloonTip(3000, "Ping Monitor", $"✅ Node '{e.Name}' is back ONLINE", ToolTipIcon.Info);
        }
    }

    /// <summary>
    /// async void because it is an event handler; it only posts the operation's message.
    /// </summary>
    private async void OnNodeOperationCompleted(object sender, NodeOperationResult e)
    {
        await UpdateStatusAsync(e.Message);
    }

    /// <summary>
    /// Off the UI thread, the method calls itself through Invoke and returns without awaiting the
    /// inner task's log write. On the UI thread it sets the label first, then awaits the log.
    /// </summary>
    private async Task UpdateStatusAsync(string message)
    {
        if (InvokeRequired)
        {
            Invoke(() => UpdateStatusAsync(message));
            return;
        }

        lblStatus.Text = $"Status: {message}";
        await _logService.LogInformationAsync(message);
    }

    /// <summary>
    /// After the dialog closes, the license is reloaded and the limit check runs again. Add is then
    /// enabled if the license service allows the current row count.
    /// </summary>
    private void OpenLicense()
    {
        using var dialog = new LicenseForm(_licenseService, _logService);
        dialog.ShowDialog();
        _currentLicense = _licenseService.GetCurrentLicense();
        CheckLicenseNodeLimit();

        if (_currentLicense != null)
        {
            var currentCount = dgvNodes.Rows.Count;
            if (_licenseService.CanAddNode(currentCount))
            {
                btnAdd.Enabled = true;
            }
        }
    }

    /// <summary>
    /// The modal settings dialog receives every service it may need, including the database
    /// context.
    /// </summary>
    private async Task OpenSettings()
    {
        using var dialog = new SettingsForm(
            _settingsService,
            _logService,
            _emailService,
            _licenseService,
            _telegramService,
            _baleService,
            _nodeManager,
            _nodeImportExportService,
            _context);
        dialog.ShowDialog();
        // An import adds nodes through the node manager; the list and the limit check follow it.
        await RefreshNodeListAsync();
        await CheckLicenseNodeLimit();
    }

    /// <summary>
    /// Opens Help.html from the Resources folder beside the executable with the system's default
    /// handler. A section name becomes a URI fragment, so "support" opens …/Help.html#support. A
    /// missing file or failed launch is reported in a message box.
    /// </summary>
    private static void OpenHelpGuide(string section = null)
    {
        try
        {
            var exeDir = System.IO.Path.Combine(Application.StartupPath, "Resources");
            var helpFile = System.IO.Path.Combine(exeDir, "Help.html");

            if (!System.IO.File.Exists(helpFile))
            {
                MessageBox.Show($"Help file not found.\nPath: {helpFile}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (string.IsNullOrEmpty(section))
            {
                Process.Start(new ProcessStartInfo { FileName = helpFile, UseShellExecute = true });
            }
            else
            {
                var uri = new Uri(helpFile).AbsoluteUri;
                if (!string.IsNullOrEmpty(section))
                {
                    uri += "#" + section;
                }
                var proc = new Process();
                proc.StartInfo = new ProcessStartInfo { FileName = uri, UseShellExecute = true };
                proc.Start();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show($"Error opening help: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Opens the guide at its troubleshooting anchor.
    /// </summary>
    private static void OpenTroubleshooting()
    {
        OpenHelpGuide("troubleshooting");
    }

    /// <summary>
    /// Opens the guide at its support anchor.
    /// </summary>
    private static void OpenSupport()
    {
        OpenHelpGuide("support");
    }

    private static void OpenAbout()
    {
        using var dialog = new AboutForm();
        dialog.ShowDialog();
    }

    /// <summary>
    /// Needs a selected row. The chart gets the node Id from the Tag, the name from the Name cell
    /// (Unknown if empty) and the history service.
    /// </summary>
    private void OpenChart()
    {
        if (dgvNodes.SelectedRows.Count == 0)
        {
            MessageBox.Show("Please select a node first.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        var row = dgvNodes.SelectedRows[0];
        var nodeId = row.Tag?.ToString();
        var nodeName = row.Cells[1].Value?.ToString();

        if (!string.IsNullOrEmpty(nodeId))
        {
            using var dialog = new ChartForm(nodeId, nodeName ?? "Unknown", _historyService);
            dialog.ShowDialog();
        }
    }

    /// <summary>
    /// KeyPreview lets the form see F1 before the focused control, such as the grid, handles it.
    /// </summary>
    private void SetupKeyboardShortcuts()
    {
        KeyPreview = true;
        KeyDown += (s, e) =>
        {
            if (e.KeyCode == Keys.F1)
            {
                OpenHelpGuide();
                e.Handled = true;
            }
        };
    }

    /// <summary>
    /// Disposes the designer's components and the shared tooltip; the tray icon is disposed
    /// earlier, when the form closes.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        if (disposing)
        {
            _nodeToolTip.Dispose();
        }
        base.Dispose(disposing);
    }
}

/*
 * Shows stored audit-log entries in a filterable grid with a detail pane, and lets the user export
 * them to CSV or JSON or purge old ones. LoadLogsAsync reads the filter controls, asks
 * IAuditLogService for at most 500 matching entries and keeps them in _logs. The grid, the detail
 * pane and both exporters all read that one list, so they always reflect the most recent load.
 * Selecting a grid row looks its Id up in _logs to build the detail text, and cleanup deletes
 * entries through the service before reloading. Errors are written to ILogService and shown in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PingMonitor.Core.Entities;
using PingMonitor.Core.Interfaces;

namespace PingMonitor.WinForms.Forms;

/// <summary>
/// Modal-style window that lists audit entries on the left and the selected entry's full record on
/// the right.
/// </summary>
public class AuditLogForm : Form
{
    private readonly IAuditLogService _auditLogService;
    private readonly ILogService _logService;
    /// <summary>
    /// Result of the last successful load, and the only data source for the details pane and
    /// exports. LoadLogsAsync replaces it on every load, so exports contain only the current
    /// filtered set, capped at 500.
    /// </summary>
    private List<AuditLogEntity> _logs = new();
    
    private DataGridView dgvLogs = null!;
    private ComboBox cmbActionFilter = null!;
    private ComboBox cmbEntityTypeFilter = null!;
    private DateTimePicker dtpFrom = null!;
    private DateTimePicker dtpTo = null!;
    private Button btnSearch = null!;
    private Button btnRefresh = null!;
    private RichTextBox txtDetails = null!;
    private TableLayoutPanel mainTableLayout = null!;
    private StatusStrip statusStrip = null!;
    private ToolStripStatusLabel lblStatus = null!;
    private ToolStripStatusLabel lblCount = null!;
    private ToolStripStatusLabel _autoRefreshStatus = null!;
    private MenuStrip menuStrip = null!;
    private ToolStripMenuItem fileMenu = null!;
    private ToolStripMenuItem exportMenu = null!;
    private ToolStripMenuItem cleanupMenu = null!;
    private ToolStripMenuItem closeMenu = null!;
    private Label lblNoSelection = null!;
    private Panel filterPanel = null!;
    private Panel detailPanel = null!;
    private Label lblDetailHeader = null!;
    /// <summary>
    /// Designer container that Dispose releases; InitializeComponent creates it, but no component
    /// is added to it here.
    /// </summary>
    private System.ComponentModel.IContainer? components = null;

    /// <summary>
    /// Both services are needed before any load, because the constructor starts a load as soon as
    /// the controls exist.
    /// </summary>
    public AuditLogForm(IAuditLogService auditLogService, ILogService logService)
    {
        _auditLogService = auditLogService;
        _logService = logService;

        // Order matters: the base size and title are set first, then the controls are built, and
        // only then are handlers attached to controls that now exist.
        InitializeComponent();
        InitializeCustomComponents();
        SetupEvents();

        // These values override the placeholder title and 800x450 size set in InitializeComponent.
        this.Text = "📋 Audit Log - Activity History";
        this.Size = new Size(1200, 700);
        this.StartPosition = FormStartPosition.CenterParent;
        this.MinimumSize = new Size(1000, 550);

        // The first load is fire-and-forget; LoadLogsAsync catches its own exceptions, so a
        // failure here becomes a status message and a dialog instead of an unobserved fault.
        _ = LoadLogsAsync();
    }

    /// <summary>
    /// Builds the menu, filter bar, split grid/detail area and status bar in code, with no designer
    /// file involved.
    /// </summary>
    private void InitializeCustomComponents()
    {
        menuStrip = new MenuStrip
        {
            Dock = DockStyle.Top,
            GripStyle = ToolStripGripStyle.Hidden,
            Padding = new Padding(5, 2, 0, 2)
        };

        fileMenu = new ToolStripMenuItem("📁 File");
        exportMenu = new ToolStripMenuItem("📤 Export Logs", null, async (s, e) => await ExportLogsAsync());
        cleanupMenu = new ToolStripMenuItem("🧹 Cleanup Old Logs", null, async (s, e) => await CleanupLogsAsync());
        
        fileMenu.DropDownItems.Add(exportMenu);
        fileMenu.DropDownItems.Add(new ToolStripSeparator());
        fileMenu.DropDownItems.Add(cleanupMenu);
        fileMenu.DropDownItems.Add(new ToolStripSeparator());
        closeMenu = new ToolStripMenuItem("❌ Close", null, (s, e) => this.Close());
        fileMenu.DropDownItems.Add(closeMenu);
        
        menuStrip.Items.Add(fileMenu);
        this.MainMenuStrip = menuStrip;

        filterPanel = new Panel
        {
            Dock = DockStyle.Top,
            Height = 45,
            Padding = new Padding(8, 5, 8, 5),
            BackColor = Color.FromArgb(245, 245, 245),
            BorderStyle = BorderStyle.FixedSingle
        };

        // Filter controls are placed by hand from left to right; each step adds the control's
        // width plus a small gap, e.g. a 45-wide label followed by a step of 50.
        int leftPos = 10;
        int topPos = 8;

        var lblActionFilter = new Label
        {
            Text = "Action:",
            Location = new Point(leftPos, topPos),
            Size = new Size(45, 25),
            TextAlign = ContentAlignment.MiddleRight
        };
        filterPanel.Controls.Add(lblActionFilter);
        leftPos += 50;

        cmbActionFilter = new ComboBox
        {
            Location = new Point(leftPos, topPos),
            Size = new Size(110, 25),
            DropDownStyle = ComboBoxStyle.DropDownList,
            Font = new Font("Segoe UI", 9F)
        };
        // The first item "All" stands for no filter; LoadLogsAsync depends on it staying at index
        // 0. The other strings are sent to the service as given and match the keys of the action
        // switch.
        cmbActionFilter.Items.AddRange(new object[] { "All", "Add", "Edit", "Delete", "Mute", "Unmute", "SettingsChange", "Activate", "Deactivate" });
        cmbActionFilter.SelectedIndex = 0;
        filterPanel.Controls.Add(cmbActionFilter);
        leftPos += 120;

        var lblEntityFilter = new Label
        {
            Text = "Entity:",
            Location = new Point(leftPos, topPos),
            Size = new Size(45, 25),
            TextAlign = ContentAlignment.MiddleRight
        };
        filterPanel.Controls.Add(lblEntityFilter);
        leftPos += 50;

        cmbEntityTypeFilter = new ComboBox
        {
            Location = new Point(leftPos, topPos),
            Size = new Size(100, 25),
            DropDownStyle = ComboBoxStyle.DropDownList
        };
        cmbEntityTypeFilter.Items.AddRange(new object[] { "All", "Node", "Settings", "License" });
        cmbEntityTypeFilter.SelectedIndex = 0;
        filterPanel.Controls.Add(cmbEntityTypeFilter);
        leftPos += 110;

        var lblFrom = new Label
        {
            Text = "From:",
            Location = new Point(leftPos, topPos),
            Size = new Size(35, 25),
            TextAlign = ContentAlignment.MiddleRight
        };
        filterPanel.Controls.Add(lblFrom);
        leftPos += 40;

        // The default range is the last seven days up to the moment the form was created. Refresh
        // reuses whatever values the pickers hold and does not move "To" forward.
        dtpFrom = new DateTimePicker
        {
            Location = new Point(leftPos, topPos),
            Size = new Size(130, 25),
            Format = DateTimePickerFormat.Custom,
            CustomFormat = "yyyy/MM/dd HH:mm",
            Value = DateTime.Now.AddDays(-7)
        };
        filterPanel.Controls.Add(dtpFrom);
        leftPos += 140;

        var lblTo = new Label
        {
            Text = "To:",
            Location = new Point(leftPos, topPos),
            Size = new Size(25, 25),
            TextAlign = ContentAlignment.MiddleRight
        };
        filterPanel.Controls.Add(lblTo);
        leftPos += 30;

        dtpTo = new DateTimePicker
        {
            Location = new Point(leftPos, topPos),
            Size = new Size(130, 25),
            Format = DateTimePickerFormat.Custom,
            CustomFormat = "yyyy/MM/dd HH:mm",
            Value = DateTime.Now
        };
        filterPanel.Controls.Add(dtpTo);
        leftPos += 140;

        // The Search and Refresh buttons run the same load; both use the current filter values.
        btnSearch = new Button
        {
            Text = "🔍 Search",
            Location = new Point(leftPos, topPos - 2),
            Size = new Size(80, 29),
            BackColor = Color.FromArgb(52, 152, 219),
            ForeColor = Color.White,
            FlatStyle = FlatStyle.Flat,
            UseVisualStyleBackColor = false,
            Font = new Font("Segoe UI", 9F, FontStyle.Bold)
        };
        filterPanel.Controls.Add(btnSearch);
        leftPos += 90;

        btnRefresh = new Button
        {
            Text = "🔄",
            Location = new Point(leftPos, topPos - 2),
            Size = new Size(35, 29),
            BackColor = Color.FromArgb(46, 204, 113),
            ForeColor = Color.White,
            FlatStyle = FlatStyle.Flat,
            UseVisualStyleBackColor = false,
            Font = new Font("Segoe UI", 9F, FontStyle.Bold)
        };
        filterPanel.Controls.Add(btnRefresh);

        // Two equal 50% columns: the grid goes in column 0 and the detail panel in column 1.
        mainTableLayout = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 2,
            RowCount = 1,
            BackColor = Color.White,
            Padding = new Padding(0, 0, 0, 0)
        };

        mainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        mainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));

        dgvLogs = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            ReadOnly = true,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            RowHeadersVisible = false,
            BackgroundColor = Color.White,
            BorderStyle = BorderStyle.None,
            AllowUserToResizeRows = false,
            RowTemplate = { Height = 28 }
        };

        // Five columns are defined, and rows are filled positionally in this order (Id, Timestamp,
        // Action, EntityType, EntityName). ShowSelectedLogDetails reads the "Id" cell by name, so
        // this column name must not change.
        dgvLogs.Columns.Add(new DataGridViewTextBoxColumn 
        { 
            Name = "Id",
            HeaderText = "ID",
            Width = 50,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
            DefaultCellStyle = new DataGridViewCellStyle { Font = new Font("Consolas", 9F) },
        });

        dgvLogs.Columns.Add(new DataGridViewTextBoxColumn 
        { 
            Name = "Timestamp",
            HeaderText = "⏰ Time",
            Width = 150,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
            DefaultCellStyle = new DataGridViewCellStyle { Font = new Font("Consolas", 9F) }
        });

        dgvLogs.Columns.Add(new DataGridViewTextBoxColumn 
        { 
            Name = "Action",
            HeaderText = "📌 Action",
            Width = 100,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
        });

        dgvLogs.Columns.Add(new DataGridViewTextBoxColumn 
        { 
            Name = "EntityType",
            HeaderText = "📂 Entity",
            Width = 90,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
        });

        dgvLogs.Columns.Add(new DataGridViewTextBoxColumn 
        { 
            Name = "EntityName",
            HeaderText = "📛 Name",
            Width = 150,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
        });

        mainTableLayout.Controls.Add(dgvLogs, 0, 0);

        detailPanel = new Panel
        {
            Dock = DockStyle.Fill,
            Padding = new Padding(10),
            BackColor = Color.White
        };

        lblDetailHeader = new Label
        {
            Text = "📋 Details",
            Font = new Font("Segoe UI", 11F, FontStyle.Bold),
            Location = new Point(10, 8),
            Size = new Size(200, 30),
            ForeColor = Color.FromArgb(52, 73, 94)
        };
        detailPanel.Controls.Add(lblDetailHeader);

        // The initial size comes from the panel's size before layout. Anchoring on all four sides
        // then keeps the box's margins fixed as the panel is resized.
        txtDetails = new RichTextBox
        {
            Location = new Point(10, 45),
            Size = new Size(detailPanel.Width - 30, detailPanel.Height - 65),
            ReadOnly = true,
            Font = new Font("Consolas", 9F),
            BackColor = Color.FromArgb(250, 250, 250),
            BorderStyle = BorderStyle.FixedSingle,
            WordWrap = true,
            Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom
        };

        // The hint is added to detailPanel before txtDetails, so it has the lower z-index and
        // draws on top of the text box. Its visibility is switched to show or hide it.
        lblNoSelection = new Label
        {
            Text = "👈 Select a log entry to view details",
            Location = new Point(15, 100),
            Size = new Size(300, 25),
            ForeColor = Color.Gray,
            Font = new Font("Segoe UI", 10F),
            Name = "lblNoSelection"
        };
        detailPanel.Controls.Add(lblNoSelection);
        detailPanel.Controls.Add(txtDetails);

        mainTableLayout.Controls.Add(detailPanel, 1, 0);

        statusStrip = new StatusStrip
        {
            Dock = DockStyle.Bottom,
            SizingGrip = false
        };

        lblStatus = new ToolStripStatusLabel("✅ Ready")
        {
            ForeColor = Color.Green
        };
        statusStrip.Items.Add(lblStatus);
        statusStrip.Items.Add(new ToolStripStatusLabel(" | "));

        lblCount = new ToolStripStatusLabel("📊 Total: 0 logs");
        statusStrip.Items.Add(lblCount);
        statusStrip.Items.Add(new ToolStripStatusLabel(" | "));

        this.Controls.Add(statusStrip);
        this.Controls.Add(menuStrip);
        menuStrip.Visible = true;
        
        this.Controls.Add(filterPanel);
        filterPanel.Visible = true;
        
        this.Controls.Add(mainTableLayout);
        this.Controls.Add(statusStrip);

        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = true;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
    }

    /// <summary>
    /// Search, Refresh and row selection are the only triggers for reloading or redrawing details;
    /// menu items are wired where they are created.
    /// </summary>
    private void SetupEvents()
    {
        btnSearch.Click += async (s, e) => await LoadLogsAsync();
        btnRefresh.Click += async (s, e) => await LoadLogsAsync();
        
        // Fires on every selection change, including while Rows.Clear runs during a reload.
        dgvLogs.SelectionChanged += (s, e) => ShowSelectedLogDetails();
    }

    /// <summary>
    /// Clears the current view, queries the service with the filters, fills the grid and updates
    /// the status bar, and leaves the detail pane empty afterwards.
    /// </summary>
    private async Task LoadLogsAsync()
    {
        try
        {
            // The list is emptied before the grid rows so that selection events raised by
            // Rows.Clear find no stale entries.
            _logs.Clear();
            dgvLogs.Rows.Clear();

            lblStatus.Text = "⏳ Loading...";
            lblStatus.ForeColor = Color.Blue;

            // Index 0 ("All") becomes null, so the service receives null rather than the literal
            // text "All"; any other index sends the item's text, e.g. "Delete".
            string? action = cmbActionFilter.SelectedIndex > 0 ? cmbActionFilter.SelectedItem?.ToString() : null;
            string? entityType = cmbEntityTypeFilter.SelectedIndex > 0 ? cmbEntityTypeFilter.SelectedItem?.ToString() : null;

            // The date range comes straight from the pickers and the result is capped at 500
            // entries. The returned list replaces _logs.
            _logs = await _auditLogService.GetAuditLogsAsync(
                from: dtpFrom.Value,
                to: dtpTo.Value,
                action: action,
                entityType: entityType,
                limit: 500
            );

            // Layout is suspended while rows are added one at a time and resumed after the loop,
            // so the grid lays out once rather than per row.
            dgvLogs.SuspendLayout();
            
            foreach (var log in _logs)
            {
                // Known action codes get an icon prefix for display only. An unknown code such as
                // "Import" is shown unchanged, and _logs keeps the raw value.
                var actionText = log.Action switch
                {
                    "Add" => "➕ Add",
                    "Edit" => "✏️ Edit",
                    "Delete" => "🗑️ Delete",
                    "Mute" => "🔇 Mute",
                    "Unmute" => "🔊 Unmute",
                    "SettingsChange" => "⚙️ Settings",
                    "Activate" => "🔑 Activate",
                    "Deactivate" => "🔒 Deactivate",
                    _ => log.Action
                };

                // Values map to columns by position. EntityName null is shown as "-" here, while
                // the detail pane shows "N/A".
                dgvLogs.Rows.Add(
                    log.Id,
                    log.Timestamp.ToString("yyyy-MM-dd HH:mm:ss"),
                    actionText,
                    log.EntityType,
                    log.EntityName ?? "-",
                    log.Description
                );
            }
            
            dgvLogs.ResumeLayout();

            // The count shown is the number returned, which can be at most 500 even if more
            // entries match.
            var count = _logs.Count;
            if (count > 0)
            {
                lblStatus.Text = $"✅ Loaded {count} logs";
                lblStatus.ForeColor = Color.Green;
                lblCount.Text = $"📊 Total: {count} logs";
            }
            else
            {
                lblStatus.Text = "ℹ️ No logs found";
                lblStatus.ForeColor = Color.Orange;
                lblCount.Text = "📊 Total: 0 logs";
            }

            // After every reload the selection is treated as gone: the details are cleared and the
            // hint is shown again.
            txtDetails.Clear();
            if (lblNoSelection != null)
            {
                lblNoSelection.Visible = true;
            }

            // Every successful load, including ones started by the buttons or cleanup, writes an
            // informational entry to the application log.
            await _logService.LogInformationAsync($"Loaded {_logs.Count} audit logs");
        }
        catch (Exception ex)
        {
            // The error is logged first, then reported in the status bar and in a blocking dialog.
            // The grid stays empty because it was cleared before the query.
            await _logService.LogErrorAsync(ex, "Failed to load audit logs");
            lblStatus.Text = $"❌ Error: {ex.Message}";
            lblStatus.ForeColor = Color.Red;
            MessageBox.Show($"Failed to load audit logs: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Renders the full record of the selected grid row as boxed text in txtDetails.
    /// </summary>
    private void ShowSelectedLogDetails()
    {
        // With no selection, the pane is reset to its empty state with the hint showing.
        if (dgvLogs.SelectedRows.Count == 0)
        {
            txtDetails.Clear();
            if (lblNoSelection != null)
            {
                lblNoSelection.Visible = true;
            }
            return;
        }

        if (lblNoSelection != null)
        {
            lblNoSelection.Visible = false;
        }

        var selectedRow = dgvLogs.SelectedRows[0];
        // Guards against the grid and _logs being out of step, for example during a reload. It
        // returns with the hint already hidden and the old text left in place.
        if (selectedRow.Index < 0 || selectedRow.Index >= _logs.Count)
            return;

        // The entry is found by its Id value rather than by row position. If no entry matches, the
        // pane keeps its previous contents.
        var idValue = selectedRow.Cells["Id"].Value;
        var log = _logs.FirstOrDefault(l => l.Id.Equals(idValue));
        if (log == null)
            return;
        
        // The text is built by appending lines; null name, additional info and machine are shown
        // as "N/A".
        var details = $"╔══════════════════════════════════════════════════════════════╗\n";
        details += $"  📋 AUDIT LOG DETAILS\n";
        details += $"╠══════════════════════════════════════════════════════════════╣\n";
        details += $"  🆔 ID:           {log.Id}\n";
        details += $"  📅 Time:         {log.Timestamp:yyyy-MM-dd HH:mm:ss}\n";
        details += $"  📌 Action:       {log.Action}\n";
        details += $"  📂 Entity Type:  {log.EntityType}\n";
        details += $"  📛 Entity Name:  {log.EntityName ?? "N/A"}\n";
        details += $"  🔑 Entity ID:    {log.EntityId}\n";
        details += $"╠══════════════════════════════════════════════════════════════╣\n";
        details += $"  📝 Description:\n";
        details += $"  {log.Description}\n";
        details += $"╠══════════════════════════════════════════════════════════════╣\n";
        details += $"  ℹ️ Additional:   {log.AdditionalInfo ?? "N/A"}\n";
        details += $"  💻 Machine:      {log.MachineName ?? "N/A"}\n";

        // The Old Value and New Value sections appear only when those fields are non-empty, so,
        // for example, an Add entry with only NewValue shows one section.
        if (!string.IsNullOrEmpty(log.OldValue))
        {
            details += $"╠══════════════════════════════════════════════════════════════╣\n";
            details += $"  📤 Old Value:\n";
            details += $"  {log.OldValue}\n";
        }

        if (!string.IsNullOrEmpty(log.NewValue))
        {
            details += $"╠══════════════════════════════════════════════════════════════╣\n";
            details += $"  📥 New Value:\n";
            details += $"  {log.NewValue}\n";
        }

        details += $"╚══════════════════════════════════════════════════════════════╝";
        
        txtDetails.Text = details;
    }

    /// <summary>
    /// Exports the entries currently in _logs, which is the last filtered load and not the whole
    /// store, in the format picked in the save dialog.
    /// </summary>
    private async Task ExportLogsAsync()
    {
        // With nothing loaded, no dialog opens and nothing is written.
        if (_logs.Count == 0)
        {
            MessageBox.Show("No logs to export.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // The proposed file name is stamped with the current time, e.g.
        // audit_logs_20240101_093000.csv, and always ends in .csv whatever filter is picked later.
        using var saveDialog = new SaveFileDialog
        {
            Title = "Export Audit Logs",
            Filter = "CSV files (*.csv)|*.csv|JSON files (*.json)|*.json|All files (*.*)|*.*",
            DefaultExt = "csv",
            FileName = $"audit_logs_{DateTime.Now:yyyyMMdd_HHmmss}.csv"
        };

        // Cancelling the dialog skips everything, including the status update.
        if (saveDialog.ShowDialog() == DialogResult.OK)
        {
            try
            {
                // FilterIndex is 1-based and follows the Filter string order: 1 is CSV and 2 is
                // JSON.
                if (saveDialog.FilterIndex == 1)
                {
                    await ExportToCsvAsync(saveDialog.FileName);
                }
                else if (saveDialog.FilterIndex == 2)
                {
                    await ExportToJsonAsync(saveDialog.FileName);
                }

                // Only the file name, without its folder, goes to the status bar; the full path is
                // shown in the dialog.
                lblStatus.Text = $"✅ Exported to {Path.GetFileName(saveDialog.FileName)}";
                lblStatus.ForeColor = Color.Green;
                
                MessageBox.Show($"Logs exported successfully to:\n{saveDialog.FileName}", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, "Failed to export logs");
                MessageBox.Show($"Export failed: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Writes a header row and one line per entry. The StreamWriter overwrites any existing file at
    /// the path.
    /// </summary>
    private async Task ExportToCsvAsync(string filePath)
    {
        using var writer = new StreamWriter(filePath);
        await writer.WriteLineAsync("Id,Timestamp,Action,EntityType,EntityName,EntityId,Description,AdditionalInfo,MachineName");
        
        foreach (var log in _logs)
        {
            // Only EntityName, Description and AdditionalInfo are passed through EscapeCsv; the
            // other fields are written as they are.
            await writer.WriteLineAsync($"{log.Id},{log.Timestamp:yyyy-MM-dd HH:mm:ss},{log.Action},{log.EntityType},{EscapeCsv(log.EntityName)},{log.EntityId},{EscapeCsv(log.Description)},{EscapeCsv(log.AdditionalInfo)},{log.MachineName ?? ""}");
        }

        await _logService.LogInformationAsync($"Exported {_logs.Count} logs to CSV: {filePath}");
    }

    /// <summary>
    /// Quotes a CSV field only when needed. Null or empty gives an empty field, and plain text is
    /// returned unchanged. A value containing a comma, quote, CR or LF is wrapped in quotes with
    /// inner quotes doubled, e.g. a"b,c becomes "a""b,c".
    /// </summary>
    private static string EscapeCsv(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return "";
        if (value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0)
            return value;
        return "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Serializes the entire _logs list, with all entity properties, as indented JSON.
    /// </summary>
    private async Task ExportToJsonAsync(string filePath)
    {
        var options = new System.Text.Json.JsonSerializerOptions { WriteIndented = true };
        // Serialization runs on the UI thread; only the file write in the next step is moved off
        // it.
        var json = System.Text.Json.JsonSerializer.Serialize(_logs, options);
        // File.WriteAllText creates or overwrites the file and runs on the thread pool, so the UI
        // stays responsive during the write.
        await Task.Run(() => File.WriteAllText(filePath, json));
        
        await _logService.LogInformationAsync($"Exported {_logs.Count} logs to JSON: {filePath}");
    }

    /// <summary>
    /// Asks for confirmation, then has the service delete entries older than 90 days and reloads
    /// the grid.
    /// </summary>
    private async Task CleanupLogsAsync()
    {
        var result = MessageBox.Show(
            "This will delete audit logs older than 90 days.\n\nAre you sure?",
            "Cleanup Confirmation",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Warning
        );

        if (result == DialogResult.Yes)
        {
            try
            {
                // The 90-day retention passed here must match the number stated in the
                // confirmation message above.
                await _auditLogService.CleanupOldLogsAsync(retentionDays: 90);
                
                lblStatus.Text = "✅ Old logs cleaned up";
                lblStatus.ForeColor = Color.Green;

                // Reloading with the current filters shows the effect of the purge; this load
                // reports its own errors, so they do not reach the catch below.
                await LoadLogsAsync();
            }
            catch (Exception ex)
            {
                await _logService.LogErrorAsync(ex, "Failed to cleanup logs");
                MessageBox.Show($"Cleanup failed: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
    }

    /// <summary>
    /// Releases the components container when disposing explicitly; child controls are disposed by
    /// the base Form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets base form properties; the constructor overwrites the title and size afterwards.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(800, 450);
        this.Text = "AuditLogForm";
    }
}

/*
 * Shows one node's ping history as a chart in its own window. When the form loads, or the
 * time-range choice changes, it turns the selected entry into a start/end window ending now,
 * fetches that node's history records through the history service, and plots them. Refresh fetches
 * again for the last computed window without moving it forward. DrawChart splits the records into
 * three series (online response times, online responses above 500 ms, and offline records drawn at
 * zero) and sizes the y axis from the largest positive response time. The status label reports
 * progress, the point count or the error message.
 */
using System.ComponentModel;
using System.Linq;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Services;

namespace PingMonitor.WinForms.Forms;

public class ChartForm : Form
{
    /// <summary>
    /// Kept as a string and parsed with Guid.Parse on every fetch; a value that is not a Guid
    /// throws inside the load methods, where the catch shows it in the status label.
    /// </summary>
    private readonly string _nodeId;
    private readonly string _nodeName;
    private readonly IHistoryService? _historyService;
    /// <summary>
    /// Records from the most recent fetch; each load replaces the list and DrawChart reads it.
    /// </summary>
    private List<StatusHistory> _historyData = new();
    /// <summary>
    /// Together with _currentEndDate, the window computed by the last time-range load; Refresh
    /// reuses it, so its end stays at the moment of that load instead of advancing to now.
    /// </summary>
    private DateTime _currentStartDate;
    private DateTime _currentEndDate;
    private IContainer components;
    private ScottPlot.WinForms.FormsPlot formsPlot1;
    private ComboBox cmbTimeRange;
    private Button btnRefresh;
    private Label lblStatus;
    private Panel topPanel;

    public ChartForm(string nodeId, string nodeName, IHistoryService? historyService = null)
    {
        _nodeId = nodeId;
        _nodeName = nodeName;
        _historyService = historyService;
        
        InitializeComponent();
        this.Text = $"📊 Chart - {_nodeName}";
        
        // Load data when form is loaded
        this.Load += async (s, e) => await LoadChartDataAsync();
        
        // Setup time range controls
        cmbTimeRange.SelectedIndexChanged += async (s, e) => await UpdateTimeRange();
        btnRefresh.Click += async (s, e) => await RefreshDataAsync();
    }

    private async Task LoadChartDataAsync()
    {
        // Without a service the form only shows this message and the chart stays empty.
        if (_historyService == null)
        {
            lblStatus.Text = "History service not available";
            return;
        }

        try
        {
            lblStatus.Text = "Loading data...";
            
            // Set default time range based on combo selection
            SetTimeRangeFromComboBox();
            
            // Get history from database
            _historyData = await _historyService.GetHistoryAsync(Guid.Parse(_nodeId), _currentStartDate, _currentEndDate);
            
            // An empty result clears earlier series so an old chart is not left on screen, and
            // marks the title with "(No Data)".
            if (_historyData.Count == 0)
            {
                lblStatus.Text = "No data available for the selected period";
                formsPlot1.Plot.Clear();
                formsPlot1.Plot.Title($"Ping History - {_nodeName} (No Data)");
                formsPlot1.Refresh();
                return;
            }
            
            DrawChart();
            lblStatus.Text = $"Showing {_historyData.Count} data points";
        }
        catch (Exception ex)
        {
            // Any failure, such as an unparsable node id or a service error, lands here; the chart
            // keeps whatever was drawn before.
            lblStatus.Text = $"Error loading data: {ex.Message}";
        }
    }

    private void SetTimeRangeFromComboBox()
    {
        // The end is the current local time, so every call yields a window ending now; for example
        // "Last 6 Hours" chosen at 14:00 gives 08:00 to 14:00.
        _currentEndDate = DateTime.Now;
        
        if (cmbTimeRange.SelectedItem == null)
        {
            // Forces the third entry when nothing is selected, so SelectedItem is set before it is
            // read below.
            cmbTimeRange.SelectedIndex = 2; // Default to "Last 24 Hours"
        }
        
        var selected = cmbTimeRange.SelectedItem.ToString() ?? "";
        
        switch (selected)
        {
            case "Last Hour":
                _currentStartDate = _currentEndDate.AddHours(-1);
                break;
            case "Last 6 Hours":
                _currentStartDate = _currentEndDate.AddHours(-6);
                break;
            case "Last 24 Hours":
                _currentStartDate = _currentEndDate.AddHours(-24);
                break;
            case "Last 7 Days":
                _currentStartDate = _currentEndDate.AddDays(-7);
                break;
            case "Last 30 Days":
                _currentStartDate = _currentEndDate.AddDays(-30);
                break;
            // Text that matches no listed entry falls back to a 24-hour window.
            default:
                _currentStartDate = _currentEndDate.AddHours(-24);
                break;
        }
    }

    private async Task UpdateTimeRange()
    {
        await LoadChartDataAsync();
    }

    private async Task RefreshDataAsync()
    {
        // Reuse existing time range
        await LoadChartDataForRangeAsync(_currentStartDate, _currentEndDate);
    }

    /// <summary>
    /// Repeats the fetch-and-draw steps of LoadChartDataAsync for a given window, but neither reads
    /// the combo box nor writes a message when the service is missing.
    /// </summary>
    private async Task LoadChartDataForRangeAsync(DateTime start, DateTime end)
    {
        if (_historyService == null)
            return;

        try
        {
            lblStatus.Text = "Loading data...";
            _historyData = await _historyService.GetHistoryAsync(Guid.Parse(_nodeId), start, end);
            
            if (_historyData.Count == 0)
            {
                lblStatus.Text = "No data available for the selected period";
                formsPlot1.Plot.Clear();
                formsPlot1.Plot.Title($"Ping History - {_nodeName} (No Data)");
                formsPlot1.Refresh();
                return;
            }
            
            DrawChart();
            lblStatus.Text = $"Showing {_historyData.Count} data points";
        }
        catch (Exception ex)
        {
            lblStatus.Text = $"Error: {ex.Message}";
        }
    }

    private void DrawChart()
    {
        // Clearing first keeps series from earlier draws from piling up on the plot.
        formsPlot1.Plot.Clear();
        
        if (_historyData?.Count == 0) 
            return;

        // Prepare data arrays
        var onlinePoints = _historyData.Where(x => x.IsOnline && x.ResponseTimeMs >= 0).ToList();
        var offlinePoints = _historyData.Where(x => !x.IsOnline).ToList();
        // An online record above 500 ms also passes the online filter, so it is drawn twice: once
        // on the response-time line and again as an orange triangle on top.
        var highLatencyPoints = _historyData.Where(x => x.IsOnline && x.ResponseTimeMs > 500).ToList();

        // Online points (line chart)
        if (onlinePoints?.Count > 0)
        {
            // X values are OLE Automation dates (days as a double), which DateTimeTicksBottom
            // later formats as date-time ticks.
            var xOnline = onlinePoints?.Select(x => x.Timestamp.ToOADate()).ToArray();
            var yOnline = onlinePoints?.Select(x => (double)x.ResponseTimeMs).ToArray();
            var onlineScatter = formsPlot1.Plot.Add.Scatter(xOnline, yOnline);
            onlineScatter.Color = ScottPlot.Color.FromHex("#1E88E5");
            onlineScatter.LineWidth = 1;
            onlineScatter.MarkerSize = 3;
            onlineScatter.MarkerShape = ScottPlot.MarkerShape.FilledCircle;
            onlineScatter.Label = "Response Time";
        }

        // High latency points (highlighted in orange)
        if (highLatencyPoints?.Count > 0)
        {
            var xHigh = highLatencyPoints?.Select(x => x.Timestamp.ToOADate()).ToArray();
            var yHigh = highLatencyPoints?.Select(x => (double)x.ResponseTimeMs).ToArray();
            var highScatter = formsPlot1.Plot.Add.Scatter(xHigh, yHigh);
            highScatter.Color = ScottPlot.Color.FromHex("#FF9800");
            highScatter.MarkerSize = 6;
            highScatter.MarkerShape = ScottPlot.MarkerShape.FilledTriangleDown;
            highScatter.Label = "High Latency (>500ms)";
        }

        // Offline points (marked on zero line)
        if (offlinePoints?.Count > 0)
        {
            var xTimeout = offlinePoints?.Select(x => x.Timestamp.ToOADate()).ToArray();
            // Offline records get y forced to 0 so they sit on the bottom of the chart whatever
            // response time they carry.
            var yTimeout = offlinePoints?.Select(x => 0.0).ToArray();
            var timeoutScatter = formsPlot1.Plot.Add.Scatter(xTimeout, yTimeout);
            timeoutScatter.Color = ScottPlot.Color.FromHex("#F44336");
            timeoutScatter.MarkerSize = 8;
            timeoutScatter.MarkerShape = ScottPlot.MarkerShape.FilledDiamond;
            timeoutScatter.Label = "Timeout";
        }

        // Configure chart appearance
        formsPlot1.Plot.Title($"Ping History - {_nodeName}", size: 16);
        formsPlot1.Plot.YLabel("Response Time (ms)", size: 12);
        formsPlot1.Plot.XLabel("Time", size: 12);
        formsPlot1.Plot.Axes.DateTimeTicksBottom();
        
        // Auto-scale Y axis
        var maxResponse = _historyData?
            .Where(x => x.ResponseTimeMs > 0)?
            .Select(x => x.ResponseTimeMs)?
            .DefaultIfEmpty(100)?
            .Max();
        // The y maximum is the largest positive response time, or 100 when there is none, plus 100
        // of headroom; a peak of 750 ms gives an upper limit of 850, and all-offline data gives
        // 200.
        formsPlot1.Plot.Axes.SetLimits(0, double.NaN, 0, maxResponse + 100);
        
        // Add legend
        formsPlot1.Plot.ShowLegend(ScottPlot.Alignment.UpperRight);
        
        // Add background color
        formsPlot1.Plot.FigureBackground.Color = ScottPlot.Color.FromHex("#FFFFFF");
        formsPlot1.Plot.DataBackground.Color = ScottPlot.Color.FromHex("#FAFAFA");
        
        formsPlot1.Refresh();
    }

    // Memory leak prevention
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        // After closing, the fetched records and plotted series are cleared and the list reference
        // is dropped.
        base.OnFormClosed(e);
        _historyData?.Clear();
        formsPlot1?.Plot?.Clear();
        _historyData = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout in code: a top strip with the range list ("Last 24 Hours" preselected),
    /// Refresh and status label, and a plot filling the rest. The plot is added before the
    /// top-docked panel so the panel claims the top strip first and Fill takes the remaining area.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        this.ClientSize = new System.Drawing.Size(900, 550);
        this.Text = "Chart";
        this.StartPosition = FormStartPosition.CenterParent;
        this.MinimumSize = new System.Drawing.Size(600, 400);
        
        // Create top panel with controls
        topPanel = new Panel
        {
            Dock = DockStyle.Top,
            Height = 45,
            Padding = new Padding(10)
        };
        
        cmbTimeRange = new ComboBox
        {
            Location = new System.Drawing.Point(10, 8),
            Size = new System.Drawing.Size(150, 25),
            DropDownStyle = ComboBoxStyle.DropDownList
        };
        cmbTimeRange.Items.AddRange(new object[] {
            "Last Hour",
            "Last 6 Hours",
            "Last 24 Hours",
            "Last 7 Days",
            "Last 30 Days"
        });
        cmbTimeRange.SelectedIndex = 2;
        
        btnRefresh = new Button
        {
            Text = "🔄 Refresh",
            Location = new System.Drawing.Point(170, 7),
            Size = new System.Drawing.Size(100, 28)
        };
        
        lblStatus = new Label
        {
            Text = "Ready",
            Location = new System.Drawing.Point(290, 12),
            Size = new System.Drawing.Size(300, 20),
            ForeColor = System.Drawing.Color.Gray
        };
        
        topPanel.Controls.AddRange(new Control[] { cmbTimeRange, btnRefresh, lblStatus });
        
        // Create FormsPlot
        formsPlot1 = new ScottPlot.WinForms.FormsPlot();
        formsPlot1.Dock = DockStyle.Fill;
        formsPlot1.BackColor = System.Drawing.Color.White;
        
        this.Controls.Add(formsPlot1);
        this.Controls.Add(topPanel);
        this.ResumeLayout(false);
    }
}

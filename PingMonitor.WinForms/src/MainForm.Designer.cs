using System.Drawing;
using System.Windows.Forms;

namespace PingMonitor.WinForms.Forms;

partial class MainForm
{
    private System.ComponentModel.IContainer components;
    private DataGridView dgvNodes;
    private Button btnAdd;
    private Button btnEdit;
    private Button btnDelete;
    private Button btnPauseAll;
    private Button btnResumeAll;
    private Button btnChart;
    private Button btnMute;
    private Button btnUnmute;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel lblStatus;
    private ToolStripStatusLabel lblNodeCount;
    private NotifyIcon trayIcon;
    private ContextMenuStrip trayMenu;

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        dgvNodes = new DataGridView();
        btnAdd = new Button();
        btnEdit = new Button();
        btnDelete = new Button();
        btnPauseAll = new Button();
        btnResumeAll = new Button();
        btnChart = new Button();
        btnMute = new Button();
        btnUnmute = new Button();
        statusStrip = new StatusStrip();
        lblStatus = new ToolStripStatusLabel();
        lblNodeCount = new ToolStripStatusLabel();
        ((System.ComponentModel.ISupportInitialize)dgvNodes).BeginInit();
        SuspendLayout();

        dgvNodes.Dock = DockStyle.Fill;
        dgvNodes.Location = new Point(0, 50);
        dgvNodes.Name = "dgvNodes";
        dgvNodes.Size = new Size(984, 511);
        dgvNodes.TabIndex = 0;

        var topPanel = new Panel { Dock = DockStyle.Top, Height = 50, Padding = new Padding(5) };
        var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };

        btnAdd.Text = "➕ Add";
        btnAdd.Size = new Size(100, 35);

        btnEdit.Text = "✏️ Edit";
        btnEdit.Size = new Size(100, 35);
        btnEdit.Enabled = false;

        btnDelete.Text = "🗑️ Delete";
        btnDelete.Size = new Size(100, 35);
        btnDelete.Enabled = false;

        btnPauseAll.Text = "⏸️ Pause All";
        btnPauseAll.Size = new Size(100, 35);

        btnResumeAll.Text = "▶️ Resume All";
        btnResumeAll.Size = new Size(100, 35);

        btnChart.Text = "📊 Chart";
        btnChart.Size = new Size(100, 35);

        btnMute.Text = "🔇 Mute All";
        btnMute.Size = new Size(100, 35);
        btnMute.BackColor = Color.FromArgb(52, 152, 219);
        btnMute.ForeColor = Color.White;
        btnMute.FlatStyle = FlatStyle.Flat;

        btnUnmute.Text = "🔊 Unmute All";
        btnUnmute.Size = new Size(100, 35);
        btnUnmute.BackColor = Color.FromArgb(46, 204, 113);
        btnUnmute.ForeColor = Color.White;
        btnUnmute.FlatStyle = FlatStyle.Flat;

        buttonPanel.Controls.AddRange(new Control[] { btnAdd, btnEdit, btnDelete, btnPauseAll, btnResumeAll, btnMute, btnUnmute, btnChart });
        topPanel.Controls.Add(buttonPanel);

        statusStrip.Items.AddRange(new ToolStripItem[] { lblStatus, new ToolStripStatusLabel(" | "), lblNodeCount });
        statusStrip.Location = new Point(0, 561);
        statusStrip.Name = "statusStrip";
        statusStrip.Size = new Size(984, 22);
        statusStrip.TabIndex = 1;

        lblStatus.Text = "Status: Ready";
        lblNodeCount.Text = "Nodes: 0";

        ClientSize = new Size(984, 583);
        Controls.Add(dgvNodes);
        Controls.Add(topPanel);
        Controls.Add(statusStrip);
        Name = "MainForm";
        Text = "Ping Monitor - Network Node Monitor";
        Icon = Properties.Resources.icon;
        StartPosition = FormStartPosition.CenterScreen;
        MinimumSize = new Size(800, 400);
        ((System.ComponentModel.ISupportInitialize)dgvNodes).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}

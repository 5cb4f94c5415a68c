/*
 * Runs a hop-by-hop trace on a BackgroundWorker that starts in Shown. DoWork calls the service
 * once per TTL, from 1 up to maxHops, and passes each reply to ProgressChanged. ProgressChanged
 * adds one list row on the UI thread, and RunWorkerCompleted writes the final status. Closing the
 * form only requests cancellation, and the loop checks that request before each hop, so a call
 * already in progress still finishes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Traces the route from the service's machine to a host. Each hop is one ping sent by the
    /// service through Client.PingForTrace with a growing TTL, until the host answers or the hop
    /// limit is reached. The trace runs in the background and stops when the form closes.
    /// </summary>
    public class TraceForm : Form
    {
        private IContainer components = null;
        private ListView lvTrace;
        private ColumnHeader columnHop;
        private ColumnHeader columnTime;
        private ColumnHeader columnAddress;
        private ColumnHeader columnName;
        private ColumnHeader columnStatus;
        private Label lblStatus;
        private Button btnClose;
        private BackgroundWorker bkgTrace;

        ServerClient.Client _client;
        string _address;
        const int maxHops = 30;
        const int timeout = 1000;
        const int size = 32;

        public TraceForm(ServerClient.Client client, string address)
        {
            InitializeComponent();
            _client = client;
            _address = address;
        }

        private void TraceForm_Shown(object sender, EventArgs e)
        {
            lblStatus.Text = "Tracing route to " + _address + " ...";
            // The trace starts in Shown, not in the constructor, so the worker begins only once
            // the window is visible.
            bkgTrace.RunWorkerAsync();
        }

        private void bkgTrace_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cancellation is tested only between calls. Any status other than "Success" moves the
            // loop on to the next TTL, up to 30.
            for (int ttl = 1; ttl <= maxHops && !bkgTrace.CancellationPending; ttl++)
            {
                // [0] time in ms, [1] address of the answering hop, [2] status, [3] host name.
                string[] hop = _client.PingForTrace(new string[] { _address, timeout.ToString(), size.ToString(), ttl.ToString() });
                // The TTL is passed as ProgressPercentage and used as the hop number, not as a
                // percentage. The final Success hop is still listed because ReportProgress runs
                // before the check.
                bkgTrace.ReportProgress(ttl, hop);
                if (hop[2] == "Success")
                {
                    break;
                }
            }
        }

        private void bkgTrace_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress and completion are posted to the UI thread and can arrive after the form
            // has closed and been disposed, because closing does not wait for the worker.
            if (IsDisposed) return;
            string[] hop = (string[])e.UserState;
            ListViewItem item = new ListViewItem(e.ProgressPercentage.ToString());
            // An empty time field is shown as "*"; a value of "12" is shown as "12 ms".
            item.SubItems.Add(hop[0] == "" ? "*" : hop[0] + " ms");
            item.SubItems.Add(hop[1]);
            item.SubItems.Add(hop[3]);
            item.SubItems.Add(hop[2]);
            lvTrace.Items.Add(item);
        }

        private void bkgTrace_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed) return;
            // An exception thrown in DoWork, for example by the service call, arrives in e.Error,
            // and its message replaces the status text.
            lblStatus.Text = e.Error != null ? e.Error.Message : "Trace complete.";
        }

        private void TraceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bkgTrace.CancelAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lvTrace = new ListView();
            this.columnHop = new ColumnHeader();
            this.columnTime = new ColumnHeader();
            this.columnAddress = new ColumnHeader();
            this.columnName = new ColumnHeader();
            this.columnStatus = new ColumnHeader();
            this.lblStatus = new Label();
            this.btnClose = new Button();
            this.bkgTrace = new BackgroundWorker();
            this.SuspendLayout();
            // 
            // lvTrace
            // 
            this.lvTrace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvTrace.Columns.AddRange(new ColumnHeader[] { this.columnHop, this.columnTime, this.columnAddress, this.columnName, this.columnStatus });
            this.lvTrace.FullRowSelect = true;
            this.lvTrace.Location = new Point(12, 32);
            this.lvTrace.Name = "lvTrace";
            this.lvTrace.Size = new Size(560, 280);
            this.lvTrace.UseCompatibleStateImageBehavior = false;
            this.lvTrace.View = View.Details;
            this.columnHop.Text = "Hop";
            this.columnHop.Width = 40;
            this.columnTime.Text = "Time";
            this.columnTime.Width = 70;
            this.columnAddress.Text = "Address";
            this.columnAddress.Width = 120;
            this.columnName.Text = "Name";
            this.columnName.Width = 200;
            this.columnStatus.Text = "Status";
            this.columnStatus.Width = 110;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(12, 10);
            this.lblStatus.Name = "lblStatus";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(497, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // bkgTrace
            // 
            this.bkgTrace.WorkerReportsProgress = true;
            this.bkgTrace.WorkerSupportsCancellation = true;
            this.bkgTrace.DoWork += new DoWorkEventHandler(this.bkgTrace_DoWork);
            this.bkgTrace.ProgressChanged += new ProgressChangedEventHandler(this.bkgTrace_ProgressChanged);
            this.bkgTrace.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bkgTrace_RunWorkerCompleted);
            // 
            // TraceForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(584, 357);
            this.Controls.Add(this.lvTrace);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "TraceForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Trace route";
            this.Shown += new EventHandler(this.TraceForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.TraceForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

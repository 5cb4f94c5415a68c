/*
 * Builds a lazily loaded folder tree for the service's machine. Load adds one root node named by
 * the service address and fills it with the drives the client returns. BeforeExpand fetches a
 * folder level only the first time a node is opened. FormClosing turns the selected node's Tag
 * into the path that GetDirectoryName returns. Client errors are swallowed, so a failed call
 * leaves that level empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// Picks a folder on the machine of the service, browsed through the service client. Tree
    /// nodes carry the DriveInfo or DirectoryInfo the service returned in Tag; a "..." child marks
    /// a node whose folders are not loaded yet.
    /// </summary>
    public class DirectoryDialogForm : Form
    {
        private IContainer components = null;
        private TreeView trvExplorer;
        private Button btnOk;
        private Button btnCancel;

        ServerClient.Client _client;
        string _serviceAddress;

        public DirectoryDialogForm(ServerClient.Client client, string serviceAddress)
        {
            InitializeComponent();
            _client = client;
            _serviceAddress = serviceAddress;
        }

        /// <summary>
        /// Set only in FormClosing and stays null when nothing usable was selected.
        /// </summary>
        string directoryName;

        /// <summary>
        /// The full path of the drive or folder selected when the dialog closed, or null when none was.
        /// </summary>
        public string GetDirectoryName
        {
            get { return directoryName; }
        }

        // Mono drops the tree's selection once the dialog is closed, so it is read while closing.
        private void DirectoryDialogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The root and "..." nodes are added by text and carry no Tag. Selecting either of
            // them leaves directoryName null.
            object tag = trvExplorer.SelectedNode == null ? null : trvExplorer.SelectedNode.Tag;
            if (tag is DirectoryInfo)
                directoryName = ((DirectoryInfo)tag).FullName;
            else if (tag is DriveInfo)
                directoryName = ((DriveInfo)tag).RootDirectory.FullName;
        }

        private void DirectoryDialogForm_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            TreeNode root = trvExplorer.Nodes.Add(_serviceAddress);
            try
            {
                // If the call throws partway, the drives added so far stay, and the empty catch
                // still lets the root expand and the cursor reset.
                foreach (object drive in _client.FileDialogForm_GetDrives())
                {
                    TreeNode node = new TreeNode(_client.FileDialogForm_GetDriveName(drive));
                    node.Tag = drive;
                    node.Nodes.Add("...");
                    root.Nodes.Add(node);
                }
            }
            catch { }
            root.Expand();
            Cursor = Cursors.Default;
        }

        private void trvExplorer_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Only a node whose sole child is the placeholder is loaded, so expanding a node again
            // makes no further calls. After a failed call the node stays cleared, has no
            // placeholder, and is not queried again.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == "...")
            {
                Cursor = Cursors.WaitCursor;
                e.Node.Nodes.Clear();
                try
                {
                    // The parent's Tag is a drive or a folder. Each returned item is cast to
                    // DirectoryInfo, and any other type throws into the catch and ends the loop.
                    foreach (object tag in _client.FileDialogForm_GetDirectories(e.Node.Tag))
                    {
                        TreeNode node = new TreeNode(((DirectoryInfo)tag).Name);
                        node.Tag = tag;
                        node.Nodes.Add("...");
                        e.Node.Nodes.Add(node);
                    }
                }
                catch { }
                Cursor = Cursors.Default;
            }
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
            this.trvExplorer = new TreeView();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // trvExplorer
            // 
            this.trvExplorer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.trvExplorer.HideSelection = false;
            this.trvExplorer.Location = new Point(12, 12);
            this.trvExplorer.Name = "trvExplorer";
            this.trvExplorer.Size = new Size(360, 300);
            this.trvExplorer.BeforeExpand += new TreeViewCancelEventHandler(this.trvExplorer_BeforeExpand);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(216, 322);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 322);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DirectoryDialogForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 357);
            this.Controls.Add(this.trvExplorer);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "DirectoryDialogForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select folder";
            this.Load += new EventHandler(this.DirectoryDialogForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.DirectoryDialogForm_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

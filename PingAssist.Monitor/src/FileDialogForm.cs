/*
 * A modal dialog for browsing the drives, folders and files that the client object reports, and
 * for picking a .bat file from them. On load, ListDrives builds a single root node labelled with
 * the service address and hangs one child per drive under it. Each drive child gets a "..."
 * placeholder, which BeforeExpand and the double-click handler replace with real subfolders when
 * they are needed. Selecting a tree node refills the list view through FillListView: drives are
 * shown at the root, and folders plus .bat files are shown everywhere else. Clicking or
 * double-clicking a file stores its full path, which the caller reads through GetFileName after
 * the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Net.NetworkInformation;
namespace PingAssist
{
    public class FileDialogForm : Form
    {
        /// <summary>
        /// Every drive, folder and file listing in the form comes from this client; each handler
        /// catches the failures its calls raise.
        /// </summary>
        ServerClient.Client _client;
        /// <summary>
        /// InitializeComponent runs first so that the controls exist; serviceAddress becomes the
        /// text of the root tree node.
        /// </summary>
        public FileDialogForm(ServerClient.Client client, string serviceAddress)
        {
            InitializeComponent();
            _client = client;
            _serviceAddress = serviceAddress;
        }
        /// <summary>
        /// Full path of the last clicked or double-clicked file. It stays null until a file is
        /// chosen, so pressing OK without choosing one makes GetFileName return null.
        /// </summary>
        string selectedFile;
        string _serviceAddress;
        public string GetFileName
        {
            get{return selectedFile;}
        }
        /// <summary>
        /// Selecting the root raises AfterSelect, which fills the list with the drives. Any
        /// exception here is swallowed and the form stays open with whatever was built. That
        /// includes SelectedNode being null when the tree is empty.
        /// </summary>
        private void FileDialogForm_Load(object sender, EventArgs e)
        {
            try
            {
                ListDrives();
                if (trvExplorer.Nodes.Count > 0)
                {
                    trvExplorer.SelectedNode = trvExplorer.Nodes[0];
                }
                trvExplorer.SelectedNode.Expand();

                // The designer fills comboBox1 with a single resource string, so index 0 is its
                // only entry.
                comboBox1.SelectedItem = comboBox1.Items[0];
            }
            catch{}
        }
        
        /// <summary>
        /// The root node is added first, so Nodes[0] is always the computer level that FillListView
        /// and the double-click handler test against. Tree image indexes depend on drive type: 7
        /// for CD, 8 for removable and 1 for any other type.
        /// </summary>
        private void ListDrives()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                TreeNode networkDrive = new TreeNode();
                networkDrive.Text = _serviceAddress;
                trvExplorer.Nodes.Add(networkDrive);


                // Each element is cast to DriveInfo. A failing cast or call jumps to the empty
                // catch and keeps the drives added so far.
                List<object> objects = _client.FileDialogForm_GetDrives();
                DriveInfo d;


                TreeNode treeNode;
                foreach (object drive in objects)
                {
                    d = (DriveInfo)drive;
                    treeNode = new TreeNode();
                    if (d.DriveType == DriveType.CDRom)
                    {
                        treeNode.ImageIndex = 7;
                    }
                    else if (d.DriveType == DriveType.Removable)
                    {
                        treeNode.ImageIndex = 8;
                    }
                    else
                    {
                        treeNode.ImageIndex = 1;
                    }
                    // Every drive shares selected image 1, so a CD or USB icon switches to the
                    // hard-drive icon while its node is selected.
                    treeNode.SelectedImageIndex = 1;
                    // The double-click handler finds drive nodes by this text, so it must match
                    // the list item text that FillListView copies from it.
                    treeNode.Text = _client.FileDialogForm_GetDriveName(drive);
                    treeNode.Tag = d;
                    // The placeholder makes the node expandable without listing its folders yet.
                    // BeforeExpand recognises it by this exact text.
                    treeNode.Nodes.Add("...");
                    trvExplorer.Nodes[0].Nodes.Add(treeNode);
                }
            }
            catch {}
            this.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Folders are loaded lazily. The fetch runs only while the first child is the "..."
        /// placeholder, so a node that already holds real children is not fetched again. Each
        /// subfolder is probed with a second GetDirectories call, and it gets its own placeholder
        /// only if the probe returns something. A folder with 3 subfolders therefore costs 4 client
        /// calls, and a probe that throws leaves that subfolder looking like a leaf.
        /// </summary>
        private void trvExplorer_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (e.Node.Nodes.Count > 0 && e.Node.Nodes[0].Text == "...")
                {
                    // The node is cleared before the fetch, so if the fetch fails the node ends up
                    // with no children and the message is shown.
                    e.Node.Nodes.Clear();
                    try
                    {
                        List<object> objects = _client.FileDialogForm_GetDirectories(e.Node.Tag);
                        DirectoryInfo d;
                        TreeNode treeNode;
                        
                        List<object> invalidTest;
                        foreach (object tag in objects)
                        {
                            d = (DirectoryInfo)tag;
                            treeNode = new TreeNode(d.Name);
                            treeNode.ImageIndex = 2;
                            treeNode.SelectedImageIndex = 2;
                            treeNode.Tag = d;
                            try
                            {
                                invalidTest = _client.FileDialogForm_GetDirectories(tag);
                                if (invalidTest.Count > 0)
                                {
                                    treeNode.Nodes.Add("...");
                                }
                            }
                            catch {}
                            e.Node.Nodes.Add(treeNode);
                        }
                    }
                    catch
                    {
                        // The cursor is reset here because the return skips the reset at the end
                        // of the method.
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Не удалось получить содержимое выбранной папки. Возможно у вас отсутсвуют права доступа.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            catch
            {
                this.Cursor = Cursors.Default;
            }
            this.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// At the root, the drive nodes are copied as large icons. Tree image 1 maps to list image
        /// 0, 7 maps to 1, and anything else maps to 2, following the imageList2 order of hard
        /// drive, CD and USB. Elsewhere the list shows folders first and then files. Both the early
        /// return and the failure path leave the wait cursor on; trvExplorer_AfterSelect resets it.
        /// </summary>
        private void FillListView(TreeNode node)
        {
            this.Cursor = Cursors.WaitCursor;
            lvFolders.Items.Clear();
            ListViewItem item;
            try
            {
                // The branch is chosen by the tree's current selection, not by the node argument;
                // callers pass the selected node.
                if (trvExplorer.SelectedNode == trvExplorer.Nodes[0])
                {
                    lvFolders.View = View.LargeIcon;
                    foreach (TreeNode child in trvExplorer.Nodes[0].Nodes)
                    {
                        item = new ListViewItem();
                        item.Text = child.Text;
                        if (child.ImageIndex == 1)
                        {
                            item.ImageIndex = 0;
                        }
                        else if (child.ImageIndex == 7)
                        {
                            item.ImageIndex = 1;
                        }
                        else
                        {
                            item.ImageIndex = 2;
                        }
                        item.Tag = child.Tag;
                        lvFolders.Items.Add(item);
                    }
                    return;
                }
                lvFolders.View = View.List;
                List<object> objects = _client.FileDialogForm_GetDirectories(node.Tag);
                DirectoryInfo di;
                ListViewItem listItem;
                foreach (object childTag in objects)
                {
                    di = (DirectoryInfo)childTag;
                    listItem = new ListViewItem();
                    listItem.Text = di.Name;
                    listItem.ImageIndex = 2;
                    listItem.Tag = di;
                    lvFolders.Items.Add(listItem);
                }
            }
            catch
            {
                // If the folders cannot be listed, the method returns before listing any files.
                MessageBox.Show(Properties.Resources.Common_MessageBox2, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                if (trvExplorer.SelectedNode != trvExplorer.Nodes[0])
                {
                    lvFolders.BeginUpdate();
                    List<object> objects = _client.FileDialogForm_GetFiles(node.Tag);
                    FileInfo fl;
                    ListViewItem listItem2;
                    foreach (object childTag in objects)
                    {
                        fl = (FileInfo)childTag;
                        // Only .bat files are listed, and the extension is compared in lower case,
                        // so RUN.BAT matches as well as run.bat.
                        if (fl.Extension.ToLower() == ".bat")
                        {
                            listItem2 = new ListViewItem();
                            listItem2.Text = fl.Name;
                            if (fl.Extension.ToLower() == ".bat")
                            {
                                listItem2.ImageIndex = 4;
                            }
                            else if (fl.Extension.ToLower() == ".exe")
                            {
                                listItem2.ImageIndex = 6;
                            }
                            else
                            {
                                listItem2.ImageIndex = 3;
                            }
                            listItem2.Tag = fl;
                            lvFolders.Items.Add(listItem2);
                        }
                    }
                    lvFolders.EndUpdate();
                    lvFolders.Refresh();
                }
            }
            catch
            {
                // This balances the BeginUpdate call so that the list repaints again after a
                // failed file fetch.
                lvFolders.EndUpdate();
                MessageBox.Show("Не удалось получить содержимое выбранной папки. Возможно у вас отсутсвуют права доступа.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The cursor is reset here because FillListView can return early with the wait cursor
        /// still on.
        /// </summary>
        private void trvExplorer_AfterSelect(object sender, TreeViewEventArgs e)
        {
            FillListView(e.Node);
            this.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// For a drive item, the handler selects the tree node with the same text; through
        /// AfterSelect, that fills the list with the drive's folders. For a folder item, the
        /// current tree node is populated if needed, the child with the same name is selected, and
        /// the list is refilled. For a file item, the path is stored and the dialog closes with OK.
        /// The type checks compare exact runtime types of the item's Tag.
        /// </summary>
        private void lvFolders_DoubleClick(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (lvFolders.SelectedItems.Count > 0)
            {
                if (lvFolders.SelectedItems[0].Tag.GetType() == typeof(DriveInfo))
                {
                    foreach (TreeNode node in trvExplorer.Nodes[0].Nodes)
                    {
                        if (node.Text == lvFolders.SelectedItems[0].Text)
                        {
                            trvExplorer.SelectedNode = node;
                            break;
                        }
                    }
                }
                try
                {
                    if (lvFolders.SelectedItems[0].Tag.GetType() == typeof(DirectoryInfo))
                    {
                        TreeNode node = trvExplorer.SelectedNode;
                        // A collapsed node may still hold the placeholder, so its children are
                        // rebuilt from the client in the same way as in BeforeExpand, even if they
                        // were loaded before.
                        if (!node.IsExpanded)
                        {
                            node.Nodes.Clear();
                            try
                            {
                                List<object> objects = _client.FileDialogForm_GetDirectories(node.Tag);
                                DirectoryInfo di;

                                TreeNode child;

                                List<object> invalidTest;
                                foreach (object childTag in objects)
                                {
                                    di = (DirectoryInfo)childTag;
                                    child = new TreeNode(di.Name);
                                    child.ImageIndex = 2;
                                    child.SelectedImageIndex = 2;
                                    child.Tag = di;
                                    try
                                    {
                                        invalidTest = _client.FileDialogForm_GetDirectories(childTag);
                                        if (invalidTest.Count > 0)
                                        {
                                            child.Nodes.Add("...");
                                        }
                                    }
                                    catch {}
                                    node.Nodes.Add(child);
                                }
                                // Selecting the child raises AfterSelect, which already fills the
                                // list, so the FillListView call below fetches the same listing a
                                // second time. If no child matches the name, node stays the parent
                                // and the parent's contents are shown again.
                                foreach (TreeNode child2 in node.Nodes)
                                {
                                    if (child2.Text == lvFolders.SelectedItems[0].Text)
                                    {
                                        trvExplorer.SelectedNode = child2;
                                        node = trvExplorer.SelectedNode;
                                        break;
                                    }
                                }
                                FillListView(node);
                            }
                            catch
                            {
                                MessageBox.Show("Не удалось получить содержимое выбранной папки. Возможно у вас отсутсвуют права доступа.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            // An expanded node already holds its real children, so only the lookup
                            // by name is needed.
                            try
                            {
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Text == lvFolders.SelectedItems[0].Text)
                                    {
                                        trvExplorer.SelectedNode = child;
                                        node = trvExplorer.SelectedNode;
                                        break;
                                    }
                                }
                                FillListView(node);
                            }
                            catch
                            {
                                MessageBox.Show("Не удалось получить содержимое выбранной папки. Возможно у вас отсутсвуют права доступа.", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    // After Close, the caller sees DialogResult.OK and reads the path through
                    // GetFileName.
                    if (lvFolders.SelectedItems[0].Tag.GetType() == typeof(FileInfo))
                    {
                        FileInfo fl = (FileInfo)lvFolders.SelectedItems[0].Tag;
                        selectedFile = fl.FullName;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                catch { }
            }
            this.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// A single click only shows the file name and records the path. Clicking empty space makes
        /// SelectedItems[0] throw, and the empty catch ignores it.
        /// </summary>
        private void lvFolders_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvFolders.SelectedItems[0].Tag.GetType() == typeof(FileInfo))
                {
                    FileInfo fl = (FileInfo)lvFolders.SelectedItems[0].Tag;
                    txtFileName.Text = fl.Name;
                    selectedFile = fl.FullName;
                }
            }
            catch { }
        }

        /// <summary>
        /// This container owns both image lists, so Dispose releases them with the form.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The code relies on these imageList1 indexes: 1 for a hard drive, 2 for a folder, 4 for a
        /// .bat file, 7 for a CD drive and 8 for a USB drive. It also relies on imageList2 indexes
        /// 0 to 2 for large drive icons. btnOk and btnCancel close the dialog through their
        /// DialogResult values, without running any handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FileDialogForm));
            this.splitContainer1 = new SplitContainer();
            this.trvExplorer = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.lvFolders = new ListView();
            this.imageList2 = new ImageList(this.components);
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.comboBox1 = new ComboBox();
            this.label1 = new Label();
            this.txtFileName = new TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.trvExplorer);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.lvFolders);
            // 
            // trvExplorer
            // 
            resources.ApplyResources(this.trvExplorer, "trvExplorer");
            this.trvExplorer.HideSelection = false;
            this.trvExplorer.ImageList = this.imageList1;
            this.trvExplorer.ItemHeight = 16;
            this.trvExplorer.Name = "trvExplorer";
            this.trvExplorer.BeforeExpand += new TreeViewCancelEventHandler(this.trvExplorer_BeforeExpand);
            this.trvExplorer.AfterSelect += new TreeViewEventHandler(this.trvExplorer_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "workplace.png");
            this.imageList1.Images.SetKeyName(1, "harddrive16.png");
            this.imageList1.Images.SetKeyName(2, "folder24.png");
            this.imageList1.Images.SetKeyName(3, "document_plain.png");
            this.imageList1.Images.SetKeyName(4, "document_text.png");
            this.imageList1.Images.SetKeyName(5, "folder_music.png");
            this.imageList1.Images.SetKeyName(6, "EXE.png");
            this.imageList1.Images.SetKeyName(7, "cddrive16.png");
            this.imageList1.Images.SetKeyName(8, "usb16.png");
            // 
            // lvFolders
            // 
            resources.ApplyResources(this.lvFolders, "lvFolders");
            this.lvFolders.HideSelection = false;
            this.lvFolders.LargeImageList = this.imageList2;
            this.lvFolders.Name = "lvFolders";
            this.lvFolders.SmallImageList = this.imageList1;
            this.lvFolders.StateImageList = this.imageList1;
            this.lvFolders.UseCompatibleStateImageBehavior = false;
            this.lvFolders.View = View.List;
            this.lvFolders.DoubleClick += new EventHandler(this.lvFolders_DoubleClick);
            this.lvFolders.Click += new EventHandler(this.lvFolders_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "harddrive48.png");
            this.imageList2.Images.SetKeyName(1, "cddrive48.png");
            this.imageList2.Images.SetKeyName(2, "usb48.png");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items")});
            this.comboBox1.Name = "comboBox1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            // 
            // FileDialogForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileDialogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.FileDialogForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Button btnCancel;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Nodes[0] is the root labelled with the service address; the drives are its children.
        /// </summary>
        private TreeView trvExplorer;
        private ListView lvFolders;
        private ImageList imageList1;
        private Button btnOk;
        private ComboBox comboBox1;
        private Label label1;
        /// <summary>
        /// This box is read-only and only displays the name of the clicked file; the full path is
        /// kept in selectedFile.
        /// </summary>
        private TextBox txtFileName;
        private ImageList imageList2;
    }
}

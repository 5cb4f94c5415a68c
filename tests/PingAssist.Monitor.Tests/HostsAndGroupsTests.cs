/*
 * Exercises the monitor's host list and group tree end to end: each test works the form's controls
 * and handlers by the names given, then reads the service's tables back to check what was saved,
 * table 0 for hosts and table 1 for groups. Rows written straight to the service through
 * ServerTalk reach the form only after Reload, so tests that seed data call it before touching the
 * tree or list. Each dialog's answer is set up before the call that opens that dialog.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ServerClient;
using Xunit;
using F = PingAssist.Monitor.Tests.MonitorFixture;

namespace PingAssist.Monitor.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another; each test here uses host and group
    /// names of its own.
    /// </summary>
    [Collection("Monitor")]
    public class HostsAndGroupsTests
    {
        readonly MonitorFixture m;
        public HostsAndGroupsTests(MonitorFixture m) { this.m = m; }

        TreeView Tree { get { return F.Field<TreeView>(m.Form, "treeView1"); } }
        ListView List { get { return F.Field<ListView>(m.Form, "listViewHost1"); } }

        void Click(string handler) { F.Call(m.Form, handler, null, EventArgs.Empty); }
        RibbonButton Ribbon(string name) { return F.Field<RibbonButton>(m.Form, name); }

        TreeNode Node(string name)
        {
            // First throws InvalidOperationException when no node has that text, so a missing
            // group fails the test at this point; with duplicate names the first in depth-first
            // order wins.
            return All(Tree.Nodes[0]).First(n => n.Text == name);
        }

        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNode n)
        {
            // Yields the descendants only, not n itself, each parent before its children.
            foreach (TreeNode c in n.Nodes) { yield return c; foreach (TreeNode d in All(c)) yield return d; }
        }

        void SelectHost(string name)
        {
            // A name that no item has, such as "none", clears the selection.
            foreach (ListViewItem i in List.Items) i.Selected = i.Text == name;
        }

        /// <summary>
        /// An empty array when no row has that name.
        /// </summary>
        DataRow[] Service(int table, string name) { return m.ServiceData().Tables[table].Select("Name = '" + name + "'"); }

        /// <summary>Puts hosts/groups on the service and lets the monitor load them as its poll would.</summary>
        void Reload()
        {
            F.SetField(m.Form, "DS_Main", m.ServiceData());
            F.Call(m.Form, "ReloadAllLists");
        }

        long AddServiceGroup(string name, long topId)
        {
            DataSet ds = m.ServiceData();
            DataRow g = ds.Tables[1].NewRow();
            foreach (DataColumn c in ds.Tables[1].Columns)
                if (c.ColumnName != "Id") g[c] = c.DataType == typeof(string) ? (object)"" : 0;
            g["Name"] = name; g["TopId"] = topId; g["Enabled"] = 1;
            ds.Tables[1].Rows.Add(g);
            // GetChanges sends only the added row, not the whole set.
            new ServerTalk().Save_DS_Main(ds.GetChanges());
            return (long)Service(1, name)[0]["Id"];
        }

        void AddServiceHost(string name, long groupId)
        {
            DataSet ds = m.ServiceData();
            F.NewHost(ds, name, name + ".invalid", groupId);
            new ServerTalk().Save_DS_Main(ds.GetChanges());
        }

        static void AnswerName<T>(string name) where T : Form
        {
            F.Answer<T>(f => true, f =>
            {
                F.Field<TextBox>(f, "txtName").Text = name;
                // The host dialog also needs an address; the tests check it as the name plus
                // ".invalid", so "h2" gives "h2.invalid".
                if (typeof(T) == typeof(HostSettingsForm)) F.Field<TextBox>(f, "txtIpAddress").Text = name + ".invalid";
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        [Fact]
        public void HostsAreAddedEditedDisabledByTheirCheckBoxAndDeleted()
        {
            m.Ui(() =>
            {
                Tree.SelectedNode = Tree.Nodes[0];
                AnswerName<HostSettingsForm>("h1");
                // The answer is set up before the click, because the handler opens the dialog and
                // waits on it.
                Click("btnAddHost_Click");
                SelectHost("h1");
                AnswerName<HostSettingsForm>("h2");
                Click("btnEditHost_Click");
            });
            // Editing renames h1 in place: no h1 row is left, and h2 carries the address typed in
            // the edit dialog.
            Assert.Empty(Service(0, "h1"));
            Assert.Equal("h2.invalid", Service(0, "h2")[0]["IpAddress"]);

            m.Ui(() =>
            {
                // The row unticked need not be selected: it is saved with the selected ones.
                SelectHost("none");
                ListViewItem h2 = List.Items.Cast<ListViewItem>().Single(i => i.Text == "h2");
                h2.Checked = false;
                int row = h2.Index;
                // Both views are drawn with h2 unticked; column 2 has an embedded control at its
                // row in the graphical view only.
                Click("btnViewHostListNormal_Click");
                Assert.Null(((ListViewHost)List).GetEmbeddedControl(2, row));
                Click("btnViewHostListGraphical_Click");
                Assert.NotNull(((ListViewHost)List).GetEmbeddedControl(2, row));
            });
            // Once the UI block is done, the untick must already be on the service, as Enabled 0.
            Assert.Equal(0, Convert.ToInt32(Service(0, "h2")[0]["Enabled"]));

            m.Ui(() =>
            {
                SelectHost("h2");
                F.AnswerMessageBox(DialogResult.Yes);
                // The Delete key on the list is the delete path here; the message box is answered
                // Yes beforehand.
                F.Call(m.Form, "listViewHost1_KeyUp", List, new KeyEventArgs(Keys.Delete));
                Assert.DoesNotContain(List.Items.Cast<ListViewItem>(), i => i.Text == "h2");
            });
            Assert.Empty(Service(0, "h2"));
        }

        [Fact]
        public void HostsAreCutPastedCopiedAndDraggedIntoAnotherGroup()
        {
            AddServiceGroup("target", m.RootId);
            AddServiceHost("c1", m.RootId);
            AddServiceHost("c2", m.RootId);
            long target = (long)Service(1, "target")[0]["Id"];
            m.Ui(() =>
            {
                Reload();
                Tree.SelectedNode = Tree.Nodes[0];
                SelectHost("c1");
                Click("btnCutHost_Click");
                Tree.SelectedNode = Node("target");
                Click("btnPasteHost_Click");
                // A cut is pasted once: the list of cut hosts is emptied and Paste is disabled.
                Assert.Empty(F.Field<ArrayList>(m.Form, "CutCopyDeleteList"));
                Assert.False(F.Field<RibbonButton>(m.Form, "btnPasteHost").Enabled);

                Tree.SelectedNode = Tree.Nodes[0];
                SelectHost("c2");
                Click("btnCopyHost_Click");
                Tree.SelectedNode = Node("target");
                Click("btnPasteHost_Click");

                Tree.SelectedNode = Tree.Nodes[0];
                SelectHost("c2");
                // keyState 0 means no key or mouse button is held during the drop.
                Drop(Node("target"), new DataObject(List), 0);
            });
            Assert.Equal(target, Convert.ToInt64(Service(0, "c1")[0]["GroupTopId"]));
            // c2 ends as two rows, the copy pasted into target and the original moved there by the
            // drag, so both GroupTopId values equal target.
            Assert.Equal(new[] { target, target }, Service(0, "c2").Select(r => Convert.ToInt64(r["GroupTopId"])));
        }

        /// <summary>What a drag ends with: the mouse over the node, then the drop.</summary>
        void Drop(TreeNode target, DataObject data, int keyState)
        {
            // DragEventArgs carries screen coordinates, so the node's point is converted; DragOver
            // runs before DragDrop, in the order a real drag gives them.
            Point p = Tree.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            DragEventArgs e = new DragEventArgs(data, keyState, p.X, p.Y, DragDropEffects.All, DragDropEffects.None);
            F.Call(m.Form, "treeView1_DragOver", Tree, e);
            F.Call(m.Form, "treeView1_DragDrop", Tree, e);
        }

        [Fact]
        public void GroupsAreAddedEditedDraggedDisabledFoldedAndDeleted()
        {
            m.Ui(() =>
            {
                foreach (string name in new[] { "g1", "g2" })
                {
                    Tree.SelectedNode = Tree.Nodes[0];
                    AnswerName<GroupSettingsForm>(name);
                    Click("btnAddGroup_Click");
                }
                Tree.SelectedNode = Tree.Nodes[0];
                // The root group can be edited but not deleted; a child group can be deleted.
                Assert.True(Ribbon("btnEditGroup").Enabled);
                Assert.False(Ribbon("btnDeleteGroup").Enabled);
                Tree.SelectedNode = Node("g1");
                Assert.True(Ribbon("btnDeleteGroup").Enabled);
                AnswerName<GroupSettingsForm>("g1x");
                Click("btnEditGroup_Click");
            });
            long g1 = (long)Service(1, "g1x")[0]["Id"];
            AddServiceHost("in-g2", (long)Service(1, "g2")[0]["Id"]);
            m.Ui(() =>
            {
                Reload();
                // Drop alone starts no drag, so dragNode is set here to the group being moved.
                F.SetField(m.Form, "dragNode", Node("g2"));
                Drop(Node("g1x"), new DataObject(Node("g2")), 0);
                Node("g1x").Checked = false;
            });
            Assert.Equal(g1, Convert.ToInt64(Service(1, "g2")[0]["TopId"]));
            // Unticking g1x also disables the group now inside it and that group's host.
            Assert.Equal(0, Convert.ToInt32(Service(1, "g2")[0]["Enabled"]));
            Assert.Equal(0, Convert.ToInt32(Service(0, "in-g2")[0]["Enabled"]));

            m.Ui(() =>
            {
                Click("btnCollapseGroup_Click");
                Assert.False(Node("g1x").IsExpanded);
                Click("btnExpandGroup_Click");
                Assert.True(Node("g1x").IsExpanded);
                SplitContainer pane = F.Field<SplitContainer>(m.Form, "splitContainer2");
                Click("btnShowGroups_Click");
                // The same button hides the group pane and shows it again.
                Assert.True(pane.Panel1Collapsed);
                Click("btnShowGroups_Click");
                Assert.False(pane.Panel1Collapsed);

                Tree.SelectedNode = Node("g1x");
                F.AnswerMessageBox(DialogResult.Yes);
                F.Call(m.Form, "treeView1_KeyUp", Tree, new KeyEventArgs(Keys.Delete));
            });
            // Deleting g1x also removes g2, which was dragged into it, and g2's host.
            Assert.Empty(Service(1, "g1x"));
            Assert.Empty(Service(1, "g2"));
            Assert.Empty(Service(0, "in-g2"));
        }

        [Fact]
        public void AGroupGoneFromTheServiceIsReloadedInsteadOfSaved()
        {
            long id = AddServiceGroup("stale", m.RootId);
            m.Ui(Reload);
            // The group is deleted on the service after the form has loaded it, so the form still
            // shows the group.
            DataSet ds = m.ServiceData();
            ds.Tables[1].Rows.Find(id).Delete();
            new ServerTalk().Save_DS_Main(ds.GetChanges());
            string said = null;
            m.Ui(() =>
            {
                // The answer picks the message box by its type name and keeps its text, so the
                // test can check what the form said.
                F.Answer<Form>(f => f.GetType().Name == "MessageBoxForm", f => { said = F.Field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; });
                Node("stale").Checked = false;
            });
            Assert.Equal("The group no longer exists.", said);
            // After the message the tree no longer holds the stale group.
            m.Ui(() => Assert.DoesNotContain(All(Tree.Nodes[0]), n => n.Text == "stale"));
        }
    }
}

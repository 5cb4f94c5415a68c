/*
 * Manages the external-commands list on the settings form, keeping listViewCommands in step with
 * the second table of DS_MonitorSettings, whose rows carry Name, Path, Parameters and Id. Add and
 * edit go through an ExternalCommandsForm dialog and write to the table and the list view; delete
 * marks the table row and removes the list item. Move up and move down reorder the list view
 * first, then rebuild the table from the list and refill the list from the table. Each list item
 * keeps its row's Id in the fourth column, which edit and delete use to find the matching row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PingAssist
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Adds a command: the dialog opens with empty fields, and on OK a new row is appended to
        /// the table and the whole list view is rebuilt from it. Any exception, including one from
        /// indexing an empty list, is swallowed by the empty catch.
        /// </summary>
        void button8_Click(object sender, EventArgs e)
        {
            try  
            {
                ExternalCommandsForm newExtCommForm = new ExternalCommandsForm("", "", "");
                DialogResult formResult;

                formResult = newExtCommForm.ShowDialog();
                if (formResult == DialogResult.OK)
                {
                    System.Data.DataRow dr = DS_MonitorSettings.Tables[1].NewRow();
                    dr["Name"] = newExtCommForm.GetName;
                    dr["Path"] = newExtCommForm.GetPath;
                    dr["Parameters"] = newExtCommForm.GetParameters;
                    DS_MonitorSettings.Tables[1].Rows.Add(dr);
                    listViewCommands.Items.Clear();

                    if (DS_MonitorSettings.Tables[1].Rows.Count > 0)
                    {
                        ListViewItem lvi;
                        foreach (System.Data.DataRow r in DS_MonitorSettings.Tables[1].Rows)
                        {
                            // A row removed with Delete can stay in the table in the Deleted
                            // state, and reading its fields would throw, so it is skipped; rows
                            // with an empty Name are not shown.
                            if (r.RowState != DataRowState.Deleted && r["Name"].ToString() != "")
                            {
                                lvi = new ListViewItem();
                                lvi.Text = r["Name"].ToString();
                                lvi.SubItems.Add(r["Path"].ToString());
                                lvi.SubItems.Add(r["Parameters"].ToString());
                                lvi.SubItems.Add(r["Id"].ToString());
                                listViewCommands.Items.Add(lvi);
                            }
                        }
                        // The new row was added at the end of the table, so the last list item is
                        // normally the new command; it is selected and focused, and edit and
                        // delete are enabled.
                        listViewCommands.Items[listViewCommands.Items.Count - 1].Selected = true;
                        listViewCommands.Items[listViewCommands.Items.Count - 1].Focused = true;
                        listViewCommands.Focus();

                        button9.Enabled = true;
                        button7.Enabled = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Edits the selected command in a dialog prefilled from its list item. On OK, the table
        /// row whose Id equals the item's fourth column gets the new values, and the item is
        /// updated in place rather than rebuilding the list. Cancel changes nothing.
        /// </summary>
        void button9_Click(object sender, EventArgs e)
        { 
            if ( listViewCommands.SelectedItems.Count > 0 )  
            {
                ListViewItem selItem = listViewCommands.SelectedItems[0];
                ExternalCommandsForm newExtCommForm = new ExternalCommandsForm(selItem.Text, selItem.SubItems[1].Text, selItem.SubItems[2].Text);
                DialogResult formResult;

                formResult = newExtCommForm.ShowDialog();

                if (formResult == DialogResult.OK)
                {
                    foreach (System.Data.DataRow r in DS_MonitorSettings.Tables[1].Rows)
                    {
                        // Id is compared as text because the list view only holds strings.
                        if (r.RowState != DataRowState.Deleted && r["Id"].ToString() == selItem.SubItems[3].Text)
                        {
                            r["Name"] = newExtCommForm.GetName;
                            r["Path"] = newExtCommForm.GetPath;
                            r["Parameters"] = newExtCommForm.GetParameters;

                            selItem.Text = newExtCommForm.GetName;
                            selItem.SubItems[1].Text = newExtCommForm.GetPath;
                            selItem.SubItems[2].Text = newExtCommForm.GetParameters;        
                            break;
                        }
                    }                  
                }                    
            }            
        }

        /// <summary>
        /// Deletion finds the row by the same Id match as edit; Delete may leave the row in the
        /// table marked Deleted rather than removing it, which is why the other loops check
        /// RowState.
        /// </summary>
        void button7_Click(object sender, EventArgs e)
        {
            try // Delete an external application row, and a row in a data table
            {
                if (listViewCommands.SelectedItems.Count > 0)
                {
                    ListViewItem selItem = listViewCommands.SelectedItems[0];

                    foreach (System.Data.DataRow r in DS_MonitorSettings.Tables[1].Rows)
                    {
                        if (r.RowState != DataRowState.Deleted && r["Id"].ToString() == selItem.SubItems[3].Text)
                        {
                            r.Delete();
                            selItem.Remove();
                            break;
                        }
                    }

                    // The removed item was the selection, so edit and delete are disabled until
                    // something is selected again.
                    button9.Enabled = false;
                    button7.Enabled = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Edit, delete and both move buttons are enabled only while an item is selected.
        /// </summary>
        void listViewCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewCommands.SelectedItems.Count > 0)
            {
                button9.Enabled = true;
                button7.Enabled = true;
                button1.Enabled = true;
                button4.Enabled = true;
            }
            else
            {
                button9.Enabled = false;
                button7.Enabled = false;
                button1.Enabled = false;
                button4.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the selected item down one place by inserting a clone two slots further on and
        /// removing the original. Example with A, B, C and A selected at index 0: the clone goes in
        /// at 2, giving A, B, A', C; removing A leaves B, A', C, so the item is now at index 1.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e) // Move down list view
        {
            try
            {
                if (listViewCommands.SelectedItems.Count > 0)
                {
                    ListViewItem selItem = listViewCommands.SelectedItems[0];
                    object copy = selItem.Clone();

                    int refIndex = selItem.Index + 2; // Save copys index 1 referance index higher

                    // Index + 2 < Count + 1 holds only when the item is not last; for the last
                    // item nothing moves but the table is still rebuilt.
                    if (refIndex < listViewCommands.Items.Count + 1)
                    {
                        listViewCommands.Items.Insert(refIndex, (ListViewItem)copy);
                        listViewCommands.Items[refIndex].Selected = true;
                        listViewCommands.Items[refIndex].Focused = true;
                        selItem.Remove();
                    }

                    listViewCommands.Focus();

                    // Rows.Clear drops the rows outright, so the table afterwards holds only the
                    // rows added below, in list order. Id is not copied from the list, so the Ids
                    // shown after the refill are whatever the newly added rows hold.
                    DS_MonitorSettings.Tables[1].Rows.Clear();   // Clear table data and update it from listview data
                    foreach (ListViewItem lvi in listViewCommands.Items)
                    {
                        System.Data.DataRow dr = DS_MonitorSettings.Tables[1].NewRow();
                        dr["Name"] = lvi.Text;
                        dr["Path"] = lvi.SubItems[1].Text;
                        dr["Parameters"] = lvi.SubItems[2].Text;
                        DS_MonitorSettings.Tables[1].Rows.Add(dr);
                    }

                    // The selection index is taken before the list is cleared so the same position
                    // can be selected again after the refill.
                    refIndex = listViewCommands.SelectedItems[0].Index; // Save selected item's index
                    listViewCommands.Items.Clear();                     // Clear all items in listviw
                    ListViewItem lvi2;

                    if (DS_MonitorSettings.Tables[1].Rows.Count > 0)    // Refill listview items fro table data
                    {
                        foreach (System.Data.DataRow r in DS_MonitorSettings.Tables[1].Rows)
                        {
                            if (r["Name"].ToString() != "")
                            {
                                lvi2 = new ListViewItem();
                                lvi2.Text = r["Name"].ToString();
                                lvi2.SubItems.Add(r["Path"].ToString());
                                lvi2.SubItems.Add(r["Parameters"].ToString());
                                lvi2.SubItems.Add(r["Id"].ToString());
                                listViewCommands.Items.Add(lvi2);
                            }
                        }

                        listViewCommands.Items[refIndex].Selected = true; // Keep sleected the same item
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Moves the selected item up one place by inserting a clone before the previous item and
        /// removing the original. Example with A, B, C and C selected at index 2: the clone goes in
        /// at 1, giving A, C', B, C; removing C leaves A, C', B.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
           
             try
             {
                if ( listViewCommands.SelectedItems.Count > 0 )
                {
                    ListViewItem selItem = listViewCommands.SelectedItems[0];
                    object copy = selItem.Clone();
                
                    int refIndex = selItem.Index - 1;   // Save selItem index 1 referance index lower
                    // The first item has no place above it, so nothing moves, though the table is
                    // still rebuilt below.
                    if (refIndex > -1)  // if referance index is higher or equal to 0...
                    {
                        listViewCommands.Items.Insert(refIndex, (ListViewItem)copy);
                        listViewCommands.Items[refIndex].Selected = true;   // Keep sleected the same item
                        listViewCommands.Items[refIndex].Focused = true;
                        selItem.Remove();
                    }
                
                    listViewCommands.Focus();

                    // Same rebuild as in move down: the table is refilled in list order, and the
                    // refill then reads each row's Id back into the list.
                    DS_MonitorSettings.Tables[1].Rows.Clear();   // Clear table data and update it from listview data
                    foreach (ListViewItem lvi in listViewCommands.Items)
                    {
                        System.Data.DataRow dr = DS_MonitorSettings.Tables[1].NewRow();
                        dr["Name"] = lvi.Text;
                        dr["Path"] = lvi.SubItems[1].Text;
                        dr["Parameters"] = lvi.SubItems[2].Text;
                        DS_MonitorSettings.Tables[1].Rows.Add(dr);
                    }

                    refIndex = listViewCommands.SelectedItems[0].Index; // Save selected item's index
                    listViewCommands.Items.Clear();   // Clear all items in listviw
                    ListViewItem lvi2;

                    if (DS_MonitorSettings.Tables[1].Rows.Count > 0)  // Refill listview items fro table data
                    {
                        foreach (System.Data.DataRow r in DS_MonitorSettings.Tables[1].Rows)
                        {
                            if (r["Name"].ToString() != "")
                            {
                                lvi2 = new ListViewItem();
                                lvi2.Text = r["Name"].ToString();
                                lvi2.SubItems.Add(r["Path"].ToString());
                                lvi2.SubItems.Add(r["Parameters"].ToString());
                                lvi2.SubItems.Add(r["Id"].ToString());
                                listViewCommands.Items.Add(lvi2);
                            }
                        }

                        listViewCommands.Items[refIndex].Selected = true;   // Keep sleected the same item
                    }
                }
            }
            catch { }
        }

        void label23_Click(object sender, EventArgs e)
        {

        }

        void label19_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Every key release is marked handled. Ctrl+U acts only when indexSettings is 0 or 1,
        /// opening a dialog seeded with the current results update interval.
        /// </summary>
        private void SettingsForm_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;

            if (indexSettings == 0 || indexSettings == 1)
            {
                 if (e.KeyCode == Keys.U && e.Control)   // Ctrl+U
                 {
                     UpdateResultsIntervalForm updateResultsInterval = new UpdateResultsIntervalForm ( RelustsUpdateInterval) ;
                     if (updateResultsInterval.ShowDialog() == DialogResult.OK)
                     {    RelustsUpdateInterval = updateResultsInterval.GetInerval;    }   // Hold value for results update interval
                     // The dialog is disposed whether or not OK was pressed, since ShowDialog does
                     // not dispose it.
                     updateResultsInterval.Dispose();
                }
            }           
        }
    }
}

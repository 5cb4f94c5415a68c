/*
 * Handles the settings window's events for the task list, SMTP e-mail options and test,
 * notification options, scheduler and SMS recipients. List edits are mirrored into
 * DS_ServiceSettings: the table at index 3 holds Task rows and the one at index 4 holds Address
 * rows, so the ListView and its table stay in step. Edits set flagChangedServiceSettings (or
 * flagChangedMonitorSettings) to record that something changed. The e-mail test, test SMS sends
 * and balance query all go through _client. The balance query runs on backgroundWorker1 and hands
 * its text to label18 through the smsBalance field. Check and radio handlers enable only the
 * controls that belong to the chosen mode.
 */
namespace PingAssist
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Windows.Forms;

  public partial class SettingsForm : Form
  {
    /// <summary>
    /// Adds the file picked in FileDialogForm as a new task. The row goes into the table before the
    /// list item is created, so a rejected row leaves the list untouched. The new item then becomes
    /// the only selected and focused one.
    /// </summary>
    private void btnAddTask_Click(object sender, EventArgs e)
    {
      try
      {
        // The dialog is given the client and service address, so it browses through them rather
        // than through the local file system.
        FileDialogForm fDialog = new FileDialogForm(_client, _ServiceAddress);
        if (fDialog.ShowDialog() == DialogResult.OK)
        {
          try
          {
            DataRow dr = DS_ServiceSettings.Tables[3].NewRow();
            dr["Task"] = fDialog.GetFileName;
            // Rows.Add throws ConstraintException when the table's constraints reject the row, for
            // example a repeated Task if that column is unique; the catch below then shows a
            // message and skips the list update.
            DS_ServiceSettings.Tables[3].Rows.Add(dr);
            listTasks.Items.Add(fDialog.GetFileName);
            // Clears any earlier selection first, so the new last item ends up as the only
            // selected one.
            if (listTasks.SelectedItems.Count > 0)
            {
              foreach (ListViewItem item in listTasks.SelectedItems)
              {
                item.Focused = false;
                item.Selected = false;
              }
            }
            listTasks.Items[listTasks.Items.Count - 1].Selected = true;
            listTasks.Items[listTasks.Items.Count - 1].Focused = true;
            btnDeleteTask.Enabled = true;
            listTasks.Focus();
            // Moving needs at least two items, so the up and down buttons are enabled only from
            // the second task on.
            if (listTasks.Items.Count > 1)
            {
              btnDownTask.Enabled = true;
              btnUpTask.Enabled = true;
            }
            flagChangedServiceSettings = true;
          }
          catch (ConstraintException)
          {
            MessageBox.Show(Properties.Resources.SettingForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          catch
          {
          }
        }

        fDialog.Dispose();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Removes the first selected task from both the table and the list. The list item is removed
    /// only when a matching row was found, which keeps the two collections alike. The delete button
    /// is disabled afterwards until listTasks_ItemSelectionChanged enables it again.
    /// </summary>
    private void btnDeleteTask_Click(object sender, EventArgs e)
    {
      try
      {
        string s = "";
        if (listTasks.SelectedItems.Count > 0)
        {
          ListViewItem item = listTasks.SelectedItems[0];
          // Quotes in the task text are doubled because DataTable.Select expressions use
          // single-quoted string literals.
          s = s + "'" + item.Text.Replace("'", "''") + "', ";
          DataRow[] dr = DS_ServiceSettings.Tables[3].Select("Task IN (" + s + ")");
          if (dr.Length > 0)
          {
            DataRow drow = dr[0];
            drow.Delete();
            item.Remove();
            flagChangedServiceSettings = true;
          }

          btnDeleteTask.Enabled = false;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Moves the selected task one place down. A clone is inserted two slots ahead and the original
    /// is then removed. Example with [A,B,C] and A selected: ind is 2, inserting gives [A,B,A',C],
    /// and removing A leaves [B,A',C]. For the last item ind equals Count+1, the test fails and
    /// nothing moves.
    /// </summary>
    private void btnDownTask_Click(object sender, EventArgs e)
    {
      try
      {
        if (listTasks.SelectedItems.Count > 0)
        {
          ListViewItem item = listTasks.SelectedItems[0];
          object i = item.Clone();
          int ind = item.Index + 2;
          if (ind < listTasks.Items.Count + 1)
          {
            listTasks.Items.Insert(ind, (ListViewItem)i);
            // Selection is set on the clone before the original is removed; it stays on the clone
            // object as the indexes shift.
            listTasks.Items[ind].Selected = true;
            listTasks.Items[ind].Focused = true;
            item.Remove();
          }

          listTasks.Focus();
          // update datatable
          string s;
          // Rebuilds the table order from the list. For each item, the first matching current row
          // is deleted and a fresh row is appended, so the appended rows come out in list order.
          // DataRow.Delete drops an Added row outright and only marks an Unchanged row as Deleted.
          // Select skips deleted rows by default.
          foreach (ListViewItem listItem in listTasks.Items)
          {
            s = listItem.Text;
            DataRow[] drs = DS_ServiceSettings.Tables[3].Select("Task IN ('" + s.Replace("'", "''") + "')");
            if (drs.Length > 0)
            {
              drs[0].Delete();
            }

            DataRow drow = DS_ServiceSettings.Tables[3].NewRow();
            drow["Task"] = listItem.Text;
            DS_ServiceSettings.Tables[3].Rows.Add(drow);
          }
          flagChangedServiceSettings = true;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Mirror of btnDownTask_Click. The clone goes in at Index-1, which pushes the original to
    /// Index+1, and the original is then removed. Example with [A,B,C] and C selected: ind is 1,
    /// giving [A,C',B,C] and then [A,C',B]. The top item gives ind -1 and stays put.
    /// </summary>
    private void btnUpTask_Click(object sender, EventArgs e)
    {
      try
      {
        if (listTasks.SelectedItems.Count > 0)
        {
          ListViewItem item = listTasks.SelectedItems[0];
          object i = item.Clone();
          int ind = item.Index - 1;
          if (ind > -1)
          {
            listTasks.Items.Insert(ind, (ListViewItem)i);
            listTasks.Items[ind].Selected = true;
            listTasks.Items[ind].Focused = true;
            item.Remove();
          }

          listTasks.Focus();
          // update datatable
          string s;
          // Same rebuild as in the move-down handler: delete each task's row, then append a new
          // one in list order.
          foreach (ListViewItem listItem in listTasks.Items)
          {
            s = listItem.Text;
            DataRow[] drs = DS_ServiceSettings.Tables[3].Select("Task IN ('" + s.Replace("'", "''") + "')");
            if (drs.Length > 0)
            {
              drs[0].Delete();
            }

            DataRow drow = DS_ServiceSettings.Tables[3].NewRow();
            drow["Task"] = listItem.Text;
            DS_ServiceSettings.Tables[3].Rows.Add(drow);
          }
          flagChangedServiceSettings = true;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Only ever enables buttons, whether an item was selected or deselected. Disabling is left to
    /// the delete handlers. Up and down need two or more items.
    /// </summary>
    private void listTasks_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      try
      {
        if (listTasks.Items.Count > 0)
        {
          btnDeleteTask.Enabled = true;
        }

        if (listTasks.Items.Count > 1)
        {
          btnDownTask.Enabled = true;
          btnUpTask.Enabled = true;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Handler with the plain EventHandler signature that only marks the service settings as
    /// edited; it can be attached to any control event of that shape.
    /// </summary>
    private void changed_service_settings(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
    }

    private void changed_monitor_settings(object sender, EventArgs e)
    {
      flagChangedMonitorSettings = true;
    }

    /// <summary>
    /// Validates the SMTP fields in a fixed order and stops at the first failure with its own
    /// message. The user name and password are checked only when authentication is on.
    /// </summary>
    private void btnEmailTest_Click(object sender, EventArgs e)
    {
      if (txtSmtpServer.Text.Length == 0)
      {
        MessageBox.Show(Properties.Resources.SettingForm_MessageBox5, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      if (numSmtpPort.Value == 0)
      {
        MessageBox.Show(Properties.Resources.SettingForm_MessageBox6, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      if (txtSmtpEmail.Text.Length == 0)
      {
        MessageBox.Show(Properties.Resources.SettingForm_MessageBox7, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      if (chkSmtpAuthentication.Checked == true)
      {
        if (txtSmtpUser.Text.Length == 0)
        {
          MessageBox.Show(Properties.Resources.SettingForm_MessageBox8, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        if (txtSmtpPassword.Text.Length == 0)
        {
          MessageBox.Show(Properties.Resources.SettingForm_MessageBox9, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }
      }

      // With no recipients, the form jumps to the recipients page. The tree's top-level layout
      // depends on indexSettings, so the same page sits under Nodes[1] when it is 0 and under
      // Nodes[0] otherwise.
      if (listEmailRecipients.Items.Count == 0)
      {
        MessageBox.Show(Properties.Resources.SettingForm_MessageBox11, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
        TabControl1.SelectedTab = TabControl1.TabPages[3];
        if (indexSettings == 0)
        {
          treeView1.SelectedNode = treeView1.Nodes[1].Nodes[0].Nodes[0];
        }
        else
        {
          treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0].Nodes[0];
        }

        return;
      }

      // The command arguments are positional: subject, body, server, port, sender, the auth flag
      // as "True" or "False", user, password, the security keyword and then one entry per
      // recipient.
      List<string> args = new List<string>();
      args.Add(Properties.Resources.SettingForm_EmailTestSubject);
      args.Add(Properties.Resources.SettingForm_EmailTestBody);
      args.Add(txtSmtpServer.Text);
      args.Add(numSmtpPort.Value.ToString());
      args.Add(txtSmtpEmail.Text);
      args.Add(chkSmtpAuthentication.Checked.ToString());
      args.Add(txtSmtpUser.Text);
      args.Add(txtSmtpPassword.Text);
      // These two checks are independent. Exactly one keyword is added only when exactly one of
      // the two radio buttons is checked.
      if (rbnNoSecure.Checked == true)
      {
        args.Add("No");
      }

      if (rbnSllSecure.Checked == true)
      {
        args.Add("Ssl");
      }

      foreach (ListViewItem item in listEmailRecipients.Items)
      {
        args.Add(item.Text);
      }

      this.Cursor = Cursors.WaitCursor;
      try
      {
        // Any exception from the send is reported with its message. The wait cursor is then
        // restored after either outcome.
        _client.SendCommand(ServerClient.Command.EmailTest, args, string.Empty, 0);
        MessageBox.Show(Properties.Resources.SettingForm_EmailTestOk, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception ex)
      {
        MessageBox.Show(Properties.Resources.SettingForm_MessageBox10 + "\r\n" + ex.Message, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Only direct children of groupBox7 are visited, so check boxes inside nested containers are
    /// left as they were. The other check-all and uncheck-all handlers work the same way on their
    /// own group boxes.
    /// </summary>
    private void btnCheckAllEmail_Click(object sender, EventArgs e)
    {
      foreach (Control c in groupBox7.Controls)
      {
        if (c is CheckBox)
        {
          ((CheckBox)c).Checked = true;
        }
      }
    }

    private void btnUnCheckAllEmail_Click(object sender, EventArgs e)
    {
      foreach (Control c in groupBox7.Controls)
      {
        if (c is CheckBox)
        {
          ((CheckBox)c).Checked = false;
        }
      }
    }

    private void btnCheckAllNet_Click(object sender, EventArgs e)
    {
      foreach (Control c in groupBox9.Controls)
      {
        if (c is CheckBox)
        {
          ((CheckBox)c).Checked = true;
        }
      }
    }

    private void btnUnCheckAllNet_Click(object sender, EventArgs e)
    {
      foreach (Control c in groupBox9.Controls)
      {
        if (c is CheckBox)
        {
          ((CheckBox)c).Checked = false;
        }
      }
    }

    /// <summary>
    /// XORs each UTF-16 code unit of str with code, so applying it twice with the same code gives
    /// the input back. Example: 'A' (65) with code 5 gives 68, 'D'. ConvertFromUtf32 throws when a
    /// result falls in the surrogate range or above 0x10FFFF.
    /// </summary>
    private string XorText(string str, int code)
    {
      string result = string.Empty;

      for (int i = 0; i < str.Length; i++)
      {
        int buff = Convert.ToInt32(str[i]);
        buff ^= code;
        result += char.ConvertFromUtf32(buff);
      }

      return result;
    }

    private void btnDbDirectory_Click(object sender, EventArgs e)
    {
      try
      {
        // Same pattern as the task picker: the directory is chosen through the client and service
        // address, and only an OK result writes txtDbPath.
        DirectoryDialogForm fDialog = new DirectoryDialogForm(_client, _ServiceAddress);
        if (fDialog.ShowDialog() == DialogResult.OK)
        {
          try
          {
            txtDbPath.Text = fDialog.GetDirectoryName;
          }
          catch
          {
          }
        }

        fDialog.Dispose();
      }
      catch
      {
      }
    }

    private void groupGeneral_Enter(object sender, EventArgs e)
    {
    }

    private void tabPage3_Click(object sender, EventArgs e)
    {
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
    }

    private void groupBox1_Enter(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Only the hint label changes, to the usual SMTP port for plain mail (25) or SMTP over SSL
    /// (465); numSmtpPort keeps its value.
    /// </summary>
    private void rbnNoSecure_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (rbnNoSecure.Checked == true)
      {
        lbldefaultPort.Text = "25";
      }
    }

    private void rbnSllSecure_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (rbnSllSecure.Checked == true)
      {
        lbldefaultPort.Text = "465";
      }
    }

    /// <summary>
    /// The user name and password fields and their labels follow the authentication check box in
    /// both directions.
    /// </summary>
    private void chkSmtpAuthentication_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (chkSmtpAuthentication.Checked == true)
      {
        label13.Enabled = true;
        label14.Enabled = true;
        txtSmtpUser.Enabled = true;
        txtSmtpPassword.Enabled = true;
      }
      else
      {
        label13.Enabled = false;
        label14.Enabled = false;
        txtSmtpUser.Enabled = false;
        txtSmtpPassword.Enabled = false;
      }
    }

    /// <summary>
    /// Two levels decide which fields are enabled. The master check box gates everything, and
    /// rbtnSendBody chooses between the single body field and the subject fields with their insert
    /// combo boxes. Turning the master off disables both groups, including the radio buttons.
    /// </summary>
    private void chkEmailAlarmNotifications_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (chkEmailAlarmNotifications.Checked == true)
      {
        rbtnSendBody.Enabled = true;
        rbtnSendSubject.Enabled = true;
        if (rbtnSendBody.Checked == true)
        {
          label7.Enabled = true;
          txtEmailAlarmNotifications.Enabled = true;
          label5.Enabled = false;
          label5_1.Enabled = false;
          txtEmailAlarmNotifications1.Enabled = false;
          txtEmailAlarmNotifications1_1.Enabled = false;
          label5_2.Enabled = false;
          label5_3.Enabled = false;
          txtEmailAlarmNotifications2.Enabled = false;
          txtEmailAlarmNotifications2_1.Enabled = false;
          comboBox1.Enabled = false;
          comboBox2.Enabled = false;
          comboBox3.Enabled = false;
          comboBox4.Enabled = false;
        }
        else
        {
          label7.Enabled = false;
          txtEmailAlarmNotifications.Enabled = false;
          label5.Enabled = true;
          label5_1.Enabled = true;
          txtEmailAlarmNotifications1.Enabled = true;
          txtEmailAlarmNotifications1_1.Enabled = true;
          label5_2.Enabled = true;
          label5_3.Enabled = true;
          txtEmailAlarmNotifications2.Enabled = true;
          txtEmailAlarmNotifications2_1.Enabled = true;
          comboBox1.Enabled = true;
          comboBox2.Enabled = true;
          comboBox3.Enabled = true;
          comboBox4.Enabled = true;
        }
      }
      else
      {
        rbtnSendBody.Enabled = false;
        rbtnSendSubject.Enabled = false;
        label7.Enabled = false;
        txtEmailAlarmNotifications.Enabled = false;
        label5.Enabled = false;
        label5_1.Enabled = false;
        txtEmailAlarmNotifications1.Enabled = false;
        txtEmailAlarmNotifications1_1.Enabled = false;
        label5_2.Enabled = false;
        label5_3.Enabled = false;
        txtEmailAlarmNotifications2.Enabled = false;
        txtEmailAlarmNotifications2_1.Enabled = false;
        comboBox1.Enabled = false;
        comboBox2.Enabled = false;
        comboBox3.Enabled = false;
        comboBox4.Enabled = false;
      }
    }

    private void chkEmailStatusNotifications_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (chkEmailStatusNotifications.Checked == true)
      {
        label9.Enabled = true;
        txtEmailStatusNotifications.Enabled = true;
        groupBox7.Enabled = true;
      }
      else
      {
        label9.Enabled = false;
        txtEmailStatusNotifications.Enabled = false;
        groupBox7.Enabled = false;
      }
    }

    private void chkNetworkStatusNotifications_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (chkNetworkStatusNotifications.Checked == true)
      {
        groupBox9.Enabled = true;
      }
      else
      {
        groupBox9.Enabled = false;
      }
    }

    /// <summary>
    /// Radio buttons in a group raise CheckedChanged on both the old and the new choice. Only the
    /// one becoming checked acts, and only while alarm notifications are on, so these handlers
    /// never re-enable fields the master check box turned off.
    /// </summary>
    private void rbtnSendBody_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (rbtnSendBody.Checked == true)
      {
        if (chkEmailAlarmNotifications.Checked == true)
        {
          label7.Enabled = true;
          txtEmailAlarmNotifications.Enabled = true;
          label5.Enabled = false;
          label5_1.Enabled = false;
          txtEmailAlarmNotifications1.Enabled = false;
          txtEmailAlarmNotifications1_1.Enabled = false;
          label5_2.Enabled = false;
          label5_3.Enabled = false;
          txtEmailAlarmNotifications2.Enabled = false;
          txtEmailAlarmNotifications2_1.Enabled = false;
          comboBox1.Enabled = false;
          comboBox2.Enabled = false;
          comboBox3.Enabled = false;
          comboBox4.Enabled = false;
        }
      }
    }

    private void rbtnSendSubject_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (rbtnSendSubject.Checked == true)
      {
        if (chkEmailAlarmNotifications.Checked == true)
        {
          label7.Enabled = false;
          txtEmailAlarmNotifications.Enabled = false;
          label5.Enabled = true;
          label5_1.Enabled = true;
          txtEmailAlarmNotifications1.Enabled = true;
          txtEmailAlarmNotifications1_1.Enabled = true;
          label5_2.Enabled = true;
          label5_3.Enabled = true;
          txtEmailAlarmNotifications2.Enabled = true;
          txtEmailAlarmNotifications2_1.Enabled = true;
          comboBox1.Enabled = true;
          comboBox2.Enabled = true;
          comboBox3.Enabled = true;
          comboBox4.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Inserts the chosen combo text into the matching text box at its caret position. The three
    /// handlers below do the same for their own pairs.
    /// </summary>
    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      txtEmailAlarmNotifications1.Text = txtEmailAlarmNotifications1.Text.Insert(txtEmailAlarmNotifications1.SelectionStart, comboBox1.Text);
    }

    private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
    {
      txtEmailAlarmNotifications1_1.Text = txtEmailAlarmNotifications1_1.Text.Insert(txtEmailAlarmNotifications1_1.SelectionStart, comboBox2.Text);
    }

    private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
    {
      txtEmailAlarmNotifications2.Text = txtEmailAlarmNotifications2.Text.Insert(txtEmailAlarmNotifications2.SelectionStart, comboBox3.Text);
    }

    private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
    {
      txtEmailAlarmNotifications2_1.Text = txtEmailAlarmNotifications2_1.Text.Insert(txtEmailAlarmNotifications2_1.SelectionStart, comboBox4.Text);
    }

    /// <summary>
    /// Copies the day flags and time ranges into SchedulerForm and reads them back only on OK, so
    /// Cancel leaves every field as it was. Range 1 has no use flag, while ranges 2 to 6 each have
    /// one.
    /// </summary>
    private void btnScheduler_Click(object sender, EventArgs e)
    {
      SchedulerForm dlg = new SchedulerForm();
      dlg.GetSunday = statusSunday;
      dlg.GetMonday = statusMonday;
      dlg.GetTuesday = statusTuesday;
      dlg.GetWednesday = statusWednesday;
      dlg.GetThursday = statusThursday;
      dlg.GetFriday = statusFriday;
      dlg.GetSaturday = statusSaturday;
      dlg.GetRange1_1 = rang1_1;
      dlg.GetRange1_2 = rang1_2;
      dlg.GetRange2_1 = rang2_1;
      dlg.GetRange2_2 = rang2_2;
      dlg.GetRange3_1 = rang3_1;
      dlg.GetRange3_2 = rang3_2;
      dlg.GetRange4_1 = rang4_1;
      dlg.GetRange4_2 = rang4_2;
      dlg.GetRange5_1 = rang5_1;
      dlg.GetRange5_2 = rang5_2;
      dlg.GetRange6_1 = rang6_1;
      dlg.GetRange6_2 = rang6_2;
      dlg.GetRange2 = useRange2;
      dlg.GetRange3 = useRange3;
      dlg.GetRange4 = useRange4;
      dlg.GetRange5 = useRange5;
      dlg.GetRange6 = useRange6;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        statusSunday = dlg.GetSunday;
        statusMonday = dlg.GetMonday;
        statusTuesday = dlg.GetTuesday;
        statusWednesday = dlg.GetWednesday;
        statusThursday = dlg.GetThursday;
        statusFriday = dlg.GetFriday;
        statusSaturday = dlg.GetSaturday;
        rang1_1 = dlg.GetRange1_1;
        rang1_2 = dlg.GetRange1_2;
        rang2_1 = dlg.GetRange2_1;
        rang2_2 = dlg.GetRange2_2;
        rang3_1 = dlg.GetRange3_1;
        rang3_2 = dlg.GetRange3_2;
        rang4_1 = dlg.GetRange4_1;
        rang4_2 = dlg.GetRange4_2;
        rang5_1 = dlg.GetRange5_1;
        rang5_2 = dlg.GetRange5_2;
        rang6_1 = dlg.GetRange6_1;
        rang6_2 = dlg.GetRange6_2;
        useRange2 = dlg.GetRange2;
        useRange3 = dlg.GetRange3;
        useRange4 = dlg.GetRange4;
        useRange5 = dlg.GetRange5;
        useRange6 = dlg.GetRange6;
        flagChangedServiceSettings = true;
      }

      dlg.Dispose();
    }

    private void chkUseScheduler_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (chkUseScheduler.Checked == true)
      {
        btnScheduler.Enabled = true;
      }
      else
      {
        btnScheduler.Enabled = false;
      }
    }

    private void chkStartPinging_CheckedChanged(object sender, EventArgs e)
    {
      flagChangedServiceSettings = true;
      if (chkStartPinging.Checked == true)
      {
        label6.Enabled = true;
        numDelayPinging.Enabled = true;
      }
      else
      {
        label6.Enabled = false;
        numDelayPinging.Enabled = false;
      }
    }

    /// <summary>
    /// Compares the page's TabIndex property, not its position. The balance is fetched only on the
    /// first visit with a key in textBox5, because label18 stays non-empty afterwards; button2
    /// refreshes it on demand.
    /// </summary>
    private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (TabControl1.SelectedTab.TabIndex == 8)
      {
        if (label18.Text.Length == 0 && textBox5.Text.Length > 0)
        {
          label18.Text = Properties.Resources.SettingForm_SmsBalance;
          backgroundWorker1.RunWorkerAsync();
        }
      }
    }

    private void tabPage10_Click(object sender, EventArgs e)
    {
    }

    private void button6_Click(object sender, EventArgs e)
    {
      foreach (Control c in groupBox19.Controls)
      {
        if (c is CheckBox)
        {
          ((CheckBox)c).Checked = true;
        }
      }
    }

    private void button5_Click(object sender, EventArgs e)
    {
      foreach (Control c in groupBox19.Controls)
      {
        if (c is CheckBox)
        {
          ((CheckBox)c).Checked = false;
        }
      }
    }

    /// <summary>
    /// Adds textBox1's text as an SMS recipient. The row is added first, so a ConstraintException
    /// leaves the list and text box unchanged. Clearing textBox1 after a success makes
    /// textBox1_TextChanged disable the add button.
    /// </summary>
    private void button4_Click(object sender, EventArgs e)
    {
      try
      {
        DataRow dr = DS_ServiceSettings.Tables[4].NewRow();
        dr["Address"] = textBox1.Text;
        DS_ServiceSettings.Tables[4].Rows.Add(dr);
        listSmsRecipients.Items.Add(textBox1.Text);
        textBox1.Text = "";
        if (listSmsRecipients.SelectedItems.Count > 0)
        {
          foreach (ListViewItem item in listSmsRecipients.SelectedItems)
          {
            item.Selected = false;
            item.Focused = false;
          }
        }
        listSmsRecipients.Items[listSmsRecipients.Items.Count - 1].Selected = true;
        listSmsRecipients.Items[listSmsRecipients.Items.Count - 1].Focused = true;
        listSmsRecipients.Focus();
        btnDeleteSms.Enabled = true;
        flagChangedServiceSettings = true;
      }
      catch (ConstraintException)
      {
        MessageBox.Show(Properties.Resources.SettingForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Works like btnDeleteTask_Click, on the Address column of the table at index 4: the list item
    /// goes only when a row matched, and the delete button is disabled until a new selection.
    /// </summary>
    private void btnDeleteSms_Click(object sender, EventArgs e)
    {
      string s = "";
      try
      {
        if (listSmsRecipients.SelectedItems.Count > 0)
        {
          ListViewItem item = listSmsRecipients.SelectedItems[0];
          s = s + "'" + item.Text.Replace("'", "''") + "', ";
          DataRow[] drs = DS_ServiceSettings.Tables[4].Select("Address IN (" + s + ")");
          if (drs.Length > 0)
          {
            DataRow drow = drs[0];
            drow.Delete();
            item.Remove();
            flagChangedServiceSettings = true;
          }

          btnDeleteSms.Enabled = false;
        }
      }
      catch
      {
      }
    }

    private void textBox1_TextChanged(object sender, EventArgs e)
    {
      if (textBox1.Text.Length > 0)
      {
        btnAddSms.Enabled = true;
      }
      else
      {
        btnAddSms.Enabled = false;
      }
    }

    private void listSmsRecipients_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      if (listSmsRecipients.SelectedItems.Count > 0)
      {
        btnDeleteSms.Enabled = true;
      }
    }

    private void chkSmsStatusNotifications_CheckedChanged(object sender, EventArgs e)
    {
      groupBox19.Enabled = chkSmsStatusNotifications.Checked;
      flagChangedServiceSettings = true;
    }

    /// <summary>
    /// Balance lookup needs only textBox5, so it enables button2. Test sends also need textBox2, so
    /// they enable button3. Any edit marks the service settings as changed.
    /// </summary>
    private void textBox5_TextChanged(object sender, EventArgs e)
    {
      if (textBox5.Text.Length > 0 && textBox2.Text.Length > 0)
      {
        button2.Enabled = true;
        button3.Enabled = true;
      }
      else
      {
        if (textBox5.Text.Length > 0)
        {
          button2.Enabled = true;
        }
        else
        {
          button2.Enabled = false;
        }

        button3.Enabled = false;
      }

      flagChangedServiceSettings = true;
    }

    /// <summary>
    /// Sends one test SMS per recipient and reports each result. Errors that affect the whole
    /// account (API key, sender, funds) stop the loop. An invalid destination is reported and the
    /// loop moves on to the next recipient. An error response matching none of these shows nothing.
    /// An exception ends the loop.
    /// </summary>
    private void button3_Click(object sender, EventArgs e)
    {
      if (listSmsRecipients.Items.Count == 0)
      {
        MessageBox.Show(Properties.Resources.Sms_Message1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
        TabControl1.SelectedTab = TabControl1.TabPages[9];
        if (indexSettings == 0)
        {
          treeView1.SelectedNode = treeView1.Nodes[1].Nodes[2].Nodes[0];
        }
        else
        {
          treeView1.SelectedNode = treeView1.Nodes[0].Nodes[2].Nodes[0];
        }

        return;
      }

      foreach (ListViewItem item in listSmsRecipients.Items)
      {
        this.Cursor = Cursors.WaitCursor;
        try
        {
          string res = _client.SendTestSms(textBox5.Text, textBox2.Text, item.Text, Properties.Resources.SettingForm_SmsTest);
          if (res.Contains("error"))
          {
            if (res.Contains("invalid_api_key"))
            {
              MessageBox.Show(Properties.Resources.Sms_Message2, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              break;
            }
            else if (res.Contains("src_invalid"))
            {
              MessageBox.Show(Properties.Resources.Sms_Message3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              break;
            }
            else if (res.Contains("dest_invalid"))
            {
              MessageBox.Show(item.Text + " - " + Properties.Resources.Sms_Message4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              continue;
            }
            else if (res.Contains("not_enough_money"))
            {
              MessageBox.Show(Properties.Resources.Sms_Message5, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              break;
            }
          }
          else if (res.Contains("sms_id"))
          {
            // The raw success response is copied to the clipboard. The price and currency are then
            // taken from its comma-separated parts by fixed character offsets.
            Clipboard.SetText(res);
            string currency = "";
            string price = "";
            char[] ch = new char[1];
            ch[0] = Convert.ToChar(",");
            string[] split = res.Split(ch);
            if (split.Length > 0)
            {
              foreach (string s in split)
              {
                if (s.Contains("currency"))
                {
                  // Mechanically this keeps the characters from index 23 onward and drops the last
                  // one. A shorter part makes Substring throw, and the catch below then stops the
                  // loop.
                  currency = s.Substring(23, s.Length - 24);
                }

                if (s.Contains("price"))
                {
                  price = s.Substring(9, s.Length - 10);
                }
              }
            }

            // The resource text carries %price% and %currency% placeholders, which are replaced
            // with the parsed values.
            string message = Properties.Resources.Sms_Message6;
            message = message.Replace("%price%", price);
            message = message.Replace("%currency%", currency);
            message += "\r\n" + Properties.Resources.Sms_Message6_1;
            MessageBox.Show(item.Text + " - " + message, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          else
          {
            MessageBox.Show(res, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(Properties.Resources.SettingForm_MessageBox10 + "\r\n" + ex.Message, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          break;
        }
      }

      // Refreshes the balance after the sends. RunWorkerAsync throws while the worker is already
      // busy, and the catch lets the cursor reset still run.
      try
      {
        label18.Text = Properties.Resources.SettingForm_SmsBalance;
        backgroundWorker1.RunWorkerAsync();
      }
      catch
      {
      }

      this.Cursor = Cursors.Default;
    }

    private void button2_Click(object sender, EventArgs e)
    {
      // Checks IsBusy first, because starting a busy BackgroundWorker throws
      // InvalidOperationException.
      if (!backgroundWorker1.IsBusy)
      {
        label18.Text = Properties.Resources.SettingForm_SmsBalance;
        backgroundWorker1.RunWorkerAsync();
      }
    }

    /// <summary>
    /// Runs on the worker thread and passes its result out only through smsBalance, which
    /// RunWorkerCompleted then shows. Any response containing "error", or any exception, gives the
    /// text "error".
    /// </summary>
    private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      try
      {
        string res = _client.GetSmsBalance(textBox5.Text);
        char[] ch = new char[1];
        ch[0] = Convert.ToChar(",");
        string[] split = res.Split(ch);
        string balance = "";
        string currency = "";
        if (split.Length > 0)
        {
          if (res.Contains("error"))
          {
            smsBalance = "error";
            return;
          }

          foreach (string s in split)
          {
            if (s.Contains("balance"))
            {
              // The balance is the rest of the part from index 10. The currency keeps the
              // characters from index 12 and drops the last one. The two are joined with a space.
              balance = s.Substring(10, s.Length - 10);
            }

            if (s.Contains("currency"))
            {
              currency = s.Substring(12, s.Length - 13);
            }
          }

          smsBalance = balance + " " + currency;
        }
        else
        {
          smsBalance = "error";
        }
      }
      catch
      {
        smsBalance = "error";
      }
    }

    /// <summary>
    /// Runs after DoWork has finished, so smsBalance already holds the new text when it is copied
    /// to the label.
    /// </summary>
    private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      label18.Text = smsBalance;
      label18.Refresh();
    }

    private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Opens the help file set on helpProvider1 at its keyword index entry "SMS_Notification".
      Help.ShowHelp(this, helpProvider1.HelpNamespace, HelpNavigator.KeywordIndex, "SMS_Notification");
    }

    private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      try
      {
        // Opens the pricing page with the shell's default handler. A failure to start it is
        // ignored.
        System.Diagnostics.Process.Start("http://sms-gateway.example/prices/tariff_sms");
      }
      catch
      {
      }
    }
  }
}

/*
 * Handles a set of main-window actions: revealing the working layout from the start panel,
 * exporting and importing the main dataset as XML, copying event lines, fitting ribbon panel
 * captions, printing hosts, switching SMS notifications, editing service settings, and running
 * external tools on a host. The server-side steps all go through _client, and each result is
 * copied back into the shared form state (DS_Main, DS_ServiceSettings, notification flags). The
 * SMS and service-settings handlers first check MonitorSettings_StatusCode and then the User
 * permissions, and they contact the server only if both checks pass. The ribbon caption handler
 * does nothing until the full captions have been stored in ribbonPanel7Text and its siblings. The
 * external-commands submenu is rebuilt on every opening, which also gives its items fresh Tag
 * arrays for menuItem_Click to read.
 */
using System;
using System.IO;
using System.Net;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using ServerClient;
using PingAssist.Properties;

namespace PingAssist
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void splitContainer2_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Stores the container's total width, not its SplitterDistance, each time the splitter
            // is dragged.
            Splitter2Width = splitContainer2.Width;
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void ribbon1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces the start panel with the working layout. The form stays hidden while the panels
        /// and ribbon are shown and enabled, and it is shown again only in the last step.
        /// </summary>
        private void linkLblStart_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            panelNagScreen.Visible = false;
            splitContainer2.Visible = true;
            // The events panel is expanded only when the ShowEvents setting is on; otherwise its
            // collapsed state stays as it was.
            if (MonitorSettings_ShowEvents)
            {
                splitContainer1.Panel2Collapsed = false;
            }
            ribbon1.Visible = true;

            // ribbonPanel1 is enabled only while the left side of splitContainer2 is visible.
            // Panels 5, 16 and 17 are not touched by this handler.
            if (!splitContainer2.Panel1Collapsed)
            {
                ribbonPanel1.Enabled = true;
            }
            ribbonPanel2.Enabled = true;
            ribbonPanel3.Enabled = true;
            ribbonPanel4.Enabled = true;
            ribbonPanel6.Enabled = true;
            ribbonPanel7.Enabled = true;
            ribbonPanel8.Enabled = true;
            ribbonPanel9.Enabled = true;
            ribbonPanel10.Enabled = true;
            ribbonPanel11.Enabled = true;
            ribbonPanel12.Enabled = true;
            ribbonPanel13.Enabled = true;
            ribbonPanel14.Enabled = true;
            ribbonPanel15.Enabled = true;
            ribbonPanel18.Enabled = true;
            this.Visible = true;
        }

        private void toolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            // The warning appears before the dialog opens, so it is shown even if the user then
            // cancels. It says that only the group and host lists are exported, and that logs and
            // statistics are lost on import.
            System.Windows.Forms.MessageBox.Show("Внимание! Экспорту подлежат только списки групп и хостов. При обратном импорте данных логи и статистика будут полностью утрачены.", "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

            System.Windows.Forms.SaveFileDialog sf = new System.Windows.Forms.SaveFileDialog();
            sf.Filter = "XML File|*.xml";
            sf.Title = "Save an Image File";
            // The dialog result is not checked; a cancel leaves FileName empty, and the test below
            // skips writing in that case.
            sf.ShowDialog();
            if (sf.FileName != "")
            {
                // WriteSchema puts the schema into the file, so the import handler can read it
                // back with ReadSchema and get the same tables and column types.
                DS_Main.WriteXml(sf.FileName, System.Data.XmlWriteMode.WriteSchema);
            }
        }

        private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog of = new System.Windows.Forms.OpenFileDialog();
            of.Filter = "XML File|*.xml";
            of.Title = "Save an Image File";
            of.ShowDialog();

            if (of.FileName != "")
            {
                System.Data.DataSet t1 = new System.Data.DataSet();
                try
                {
                    // ReadSchema rebuilds the tables from the schema that the export wrote into
                    // the file.
                    t1.ReadXml(of.FileName, System.Data.XmlReadMode.ReadSchema);
                }
                catch
                {
                    // A file that can't be read holds no tables, so it is reported below as a
                    // wrong format, with nothing it may have read in part.
                    t1 = new System.Data.DataSet();
                }
                if (t1 != null)
                {
                    // A usable file must hold exactly two tables. Any other count, including zero
                    // after a failed read, gets the wrong-format message.
                    if (t1.Tables.Count == 2)
                    {
                        // Confirmation is asked only when the file carries data: any row in table
                        // 0, or more than one row in table 1. For example, an empty table 0 with a
                        // one-row table 1 is imported without asking.
                        if (t1.Tables[1].Rows.Count > 1 || t1.Tables[0].Rows.Count > 0)
                        {
                            if (System.Windows.Forms.MessageBox.Show("Внимание! Текущие данные будут полностью удалены без возможности восстановления. Продолжить?", "Ping Assist", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
                                return;
                        }

                        // The import itself is done through _client. In the returned array, slot 0
                        // holds the new DataSet and slot 1 the number stored in DS_Main_Number. A
                        // null result leaves the current data and lists as they were.
                        object[] res = new object[2];
                        res = _client.Import_DS_Main(t1);
                        if (res != null)
                        {
                            DS_Main = (System.Data.DataSet)res[0];
                            DS_Main_Number = (int)res[1];
                            // Rebuilds the on-screen lists from the DS_Main that was just
                            // replaced.
                            ReloadAllLists();
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Неправильный формат файла!", "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        private void CopyLog_Click(object sender, System.EventArgs e)
        {
            // Joins the first-column text of each selected event, each followed by CRLF, in
            // SelectedItems order. Two selections "a" and "b" give "a\r\nb\r\n". With no selection
            // the clipboard is left unchanged.
            this.Cursor = Cursors.WaitCursor;
            if (listVieweEvent.Items.Count > 0 && listVieweEvent.SelectedItems.Count > 0)
            {
                string text = "";
                foreach (ListViewItem lvi in listVieweEvent.SelectedItems)
                {
                    text = text + lvi.Text + "\r\n";
                }
                System.Windows.Forms.Clipboard.SetText(text);
            }
            this.Cursor = Cursors.Default;
        }

        private void ribbon1_SizeChanged(object sender, System.EventArgs e)
        {
            string[] ss = null;
            // Under Mono the ribbon is resized when the window is created, before MainForm_Shown stores
            // the full captions; until then there is nothing to restore or shorten.
            if (ribbonPanel7Text == null)
            {
                return;
            }

            // Each of panels 7, 8 and 13 takes its caption from the size mode of one of its
            // buttons. Medium shows the first space-separated word plus " ...", Compact shows
            // nothing, and any other mode restores the full stored caption.
            if (btnSoundNotifications.SizeMode == RibbonElementSizeMode.Medium)
            {
                ss = ribbonPanel7Text.Split(' ');
                // A word longer than 13 characters is cut to 12. A 14-character word therefore
                // shows as its first 12 characters plus " ...", while a 13-character word is kept
                // whole and gets " ..." added.
                if (ss[0].Length > 13)
                {
                    ribbonPanel7.Text = ss[0].Substring(0, 12) + " ...";
                }
                else
                {
                    ribbonPanel7.Text = ss[0] + " ...";
                }
            }
            else if (btnSoundNotifications.SizeMode == RibbonElementSizeMode.Compact)
            {
                ribbonPanel7.Text = "";
            }
            else
            {
                ribbonPanel7.Text = ribbonPanel7Text;
            }

            // Same rule as above, driven by the email button and applied to ribbonPanel8 with its
            // stored caption.
            if (btnEmailNotifications.SizeMode == RibbonElementSizeMode.Medium)
            {
                ss = ribbonPanel8Text.Split(' ');
                if (ss[0].Length > 13)
                {
                    ribbonPanel8.Text = ss[0].Substring(0, 12) + " ...";
                }
                else
                {
                    ribbonPanel8.Text = ss[0] + " ...";
                }
            }
            else if (btnEmailNotifications.SizeMode == RibbonElementSizeMode.Compact)
            {
                ribbonPanel8.Text = "";
            }
            else
            {
                ribbonPanel8.Text = ribbonPanel8Text;
            }


            // Same rule again, driven by the first alarm-log button and applied to ribbonPanel13.
            if (btnOpenAlarmLog1.SizeMode == RibbonElementSizeMode.Medium)
            {
                ss = ribbonPanel13Text.Split(' ');
                if (ss[0].Length > 13)
                {
                    ribbonPanel13.Text = ss[0].Substring(0, 12) + " ...";
                }
                else
                {
                    ribbonPanel13.Text = ss[0] + " ...";
                }
            }
            else if (btnOpenAlarmLog1.SizeMode == RibbonElementSizeMode.Compact)
            {
                ribbonPanel13.Text = "";
            }
            else
            {
                ribbonPanel13.Text = ribbonPanel13Text;
            }

        }

        private void cntLvhPrint_Click(object sender, EventArgs e)
        {
            if (listViewHost1.SelectedItems.Count > 0)
            {
                // The columns get plain names "1" to "8" because the header texts are passed to
                // PrintForm separately.
                System.Data.DataTable tt = new DataTable();
                tt.Columns.Add("1");
                tt.Columns.Add("2");
                tt.Columns.Add("3");
                tt.Columns.Add("4");
                tt.Columns.Add("5");
                tt.Columns.Add("6");
                tt.Columns.Add("7");
                tt.Columns.Add("8");
                foreach (ListViewItem lvi in listViewHost1.SelectedItems)
                {
                    // Column "2" takes SubItems[9]; columns "3" to "8" take SubItems[2] to [7].
                    // SubItems[1] and [8] are not printed, and every selected item needs at least
                    // ten subitems.
                    System.Data.DataRow tr = tt.NewRow();
                    tr["1"] = lvi.Text;
                    tr["2"] = lvi.SubItems[9].Text;
                    tr["3"] = lvi.SubItems[2].Text;
                    tr["4"] = lvi.SubItems[3].Text;
                    tr["5"] = lvi.SubItems[4].Text;
                    tr["6"] = lvi.SubItems[5].Text;
                    tr["7"] = lvi.SubItems[6].Text;
                    tr["8"] = lvi.SubItems[7].Text;
                    tt.Rows.Add(tr);
                }

                {
                    // Passes the header texts of list columns 0 to 7, in that order, along with
                    // the table. The print form opens modally; with no selection nothing opens.
                    PingAssist.PrintForm pf = new PingAssist.PrintForm(tt, listViewHost1.Columns[0].Text, listViewHost1.Columns[1].Text, listViewHost1.Columns[2].Text, listViewHost1.Columns[3].Text, listViewHost1.Columns[4].Text, listViewHost1.Columns[5].Text, listViewHost1.Columns[6].Text, listViewHost1.Columns[7].Text);
                    pf.ShowDialog();
                }
            }

        }

        private void btnSmsNotifications_Click(object sender, EventArgs args)
        {
            // The checks run in a fixed order: status code -2, status code -3, logged in, then
            // permission. Each failure shows its own resource message and returns before anything
            // is sent.
            timerToolTip.Stop();
            SetToolTipParameters(null);
            if (MonitorSettings_StatusCode == -2)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox17"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            else if (MonitorSettings_StatusCode == -3)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox19"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            if (!User.LoginStatus)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox3"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            else if (!User.EnableDisableServiceNotifications)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox4"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Identifies the sender as the machine's host name followed by the login text in
                // brackets, for example "PC01 (admin)".
                System.String name = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";//!n - login 
                // The command is sent first, and the local flags and icons are switched only after
                // it returns. If it throws, the catch shows the error and nothing local changes.
                _client.SendCommand(ServerClient.Command.SmsNotification, null, name, 0);
                //проверим статус
                if (MonitorSettings_EnableSmsNotification)
                {
                    MonitorSettings_EnableSmsNotification = false;
                    FlagStatusSmsNotification = false;

                    btnSmsNotifications.Image = LoadImage("smsntfoff32.png");
                    btnSmsNotifications.SmallImage = LoadImage("smsntfoff16.png");
                }
                else
                {
                    MonitorSettings_EnableSmsNotification = true;
                    FlagStatusSmsNotification = true;

                    btnSmsNotifications.Image = LoadImage("smsntfon32.png");
                    btnSmsNotifications.SmallImage = LoadImage("smsntfon16.png");
                }
            }
            catch (Exception e)
            {
                // Shows the resource message with the exception text appended in brackets.
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox14") + "\r\n(" + e.Message + ")", "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            this.Cursor = Cursors.Default;
        }

        private void btnServiceSettingsSms_Click(object sender, EventArgs args)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            if (MonitorSettings_StatusCode == -2)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox17"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            else if (MonitorSettings_StatusCode == -3)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox19"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            if (!User.LoginStatus)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox3"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            else if (!User.EditServiceSettings)
            {
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox4"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            DataSet DS_Changes = new DataSet();

            // The old database path comes from the local settings before they are refreshed from
            // the server, and the edited value is later compared with it. Rows.Find works only
            // because table 0 is keyed by setting name.
            String PreviosDatabasePath = "";
            DataRow dsr = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
            if (dsr != null) PreviosDatabasePath = dsr["Value"].ToString();

            this.Cursor = Cursors.WaitCursor;


            try
            {
                // Takes a fresh copy from the server before editing. If the fetch fails, the
                // cursor is reset and the handler returns without opening the form.
                DS_ServiceSettings = _client.Get_DS_ServiceSettings();
            }
            catch (System.Exception e)
            {
                this.Cursor = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox12") + "\r\n(" + e.Message + ")", "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            SettingsForm sf = new SettingsForm(null, DS_ServiceSettings, 6, _client, MonitorSettings_ServiceAddress);
            // Only OK with a reported change leads to saving. Cancel goes to the RejectChanges
            // branch below.
            if (sf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;

                if (sf.Get_ChangedServiceSettingsStatus)
                {
                    bool streamingstart = false;
                    try
                    {

                        //Провери есть ли изменения
                        DS_Changes = sf.Get_DS_ServiceSettings;
                        if (DS_Changes != null)
                        {
                            // GetChanges keeps only the edited rows and returns null when there
                            // are none. In that case nothing is saved and no command is sent.
                            DS_Changes = DS_Changes.GetChanges(); ;
                            if (DS_Changes != null)
                            {
                                DataRow dsch;
                                try
                                {
                                    dsch = DS_Changes.Tables[0].Rows.Find("DatabasePath");
                                    // The directory check runs only when both the old and the
                                    // edited sets have a DatabasePath row and the value has
                                    // changed.
                                    if (dsr != null && dsch != null)
                                        if (PreviosDatabasePath != dsch["Value"].ToString())
                                        {
                                            // If the server rejects the new directory, a message
                                            // shows it and the old path is put back into the
                                            // change set. The remaining changes are still saved.
                                            if (!_client.CheckStatisticsDirectory(dsch["Value"].ToString()))
                                            {

                                                System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox20").Replace("%%DirectoryName%%", dsch["Value"].ToString()), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                                // write previose values in settings storage

                                                dsch["Value"] = PreviosDatabasePath;
                                            }
                                            else
                                            {
                                                // Only an accepted new directory sets this flag,
                                                // which sends ReloadDbPath after saving.
                                                streamingstart = true;
                                            }
                                        }
                                }
                                catch (System.Exception e)
                                {
                                    // An error here returns before anything is saved or sent.
                                    DS_Changes = null; //ошибка
                                    System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("Common_MessageBox1") + "\r\n(" + e.Message + ")", "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    return;
                                }


                                try
                                {
                                    // The set returned by the save replaces DS_ServiceSettings. If
                                    // the save throws, DS_Changes becomes null and the local copy
                                    // instead drops its pending edits.
                                    DS_Changes = _client.Save_DS_ServiceSettings(DS_Changes);
                                }
                                catch (System.Exception e)
                                {
                                    DS_Changes = null; //ошибка
                                    System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("Common_MessageBox1") + "\r\n(" + e.Message + ")", "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                }

                                if (DS_Changes != null)
                                {
                                    DS_ServiceSettings = DS_Changes;             // Удачно
                                }
                                else
                                {
                                    DS_ServiceSettings.RejectChanges();
                                }

                                //send command1                                          
                                System.String name = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";//!n - login                        
                                try
                                {
                                    // The ServiceSettings command for IdHostForCmd goes out even
                                    // when the save failed, and any error from it is ignored.
                                    _client.SendCommand(ServerClient.Command.ServiceSettings, IdHostForCmd, name, 0);
                                }
                                catch { }
                                //send command2
                                if (streamingstart)
                                {
                                    try
                                    {
                                        // ReloadDbPath is sent only after an accepted directory
                                        // change, and it is sent after the save so that the new
                                        // path is already stored.
                                        _client.SendCommand(ServerClient.Command.ReloadDbPath, null, name, 0);
                                    }
                                    catch
                                    {
                                        System.Windows.Forms.MessageBox.Show(PingAssist.Properties.Resources.ResourceManager.GetString("MainForm_MessageBox21"), "Ping Assist", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    }
                                }
                            }
                        }

                    }
                    catch { }
                }
            }
            else
            {
                // Cancel discards the edits made in the form to the shared DataSet.
                DS_ServiceSettings.RejectChanges();
            }

            // Disposed on the OK and Cancel paths once handling has finished.
            sf.Dispose();
            this.Cursor = Cursors.Default;
        }

        private void cntLvh_Opening(object sender, CancelEventArgs e)
        {
            #region Menu external utilities
            // The submenu is rebuilt on every opening. After the fixed Netsend and Telnet entries,
            // it adds a separator and one entry per row of DS_MonitorSettings table 1, but only if
            // that table has rows.
            cntLvhExternalCommands.DropDownItems.Clear();

            ToolStripMenuItem menuItem1 = new ToolStripMenuItem("Netsend");
            menuItem1.Click += new EventHandler(cntLvhExternalCommandsNetsend_Click);
            cntLvhExternalCommands.DropDownItems.Add(menuItem1);
            ToolStripMenuItem menuItem2 = new ToolStripMenuItem("Telnet");
            menuItem2.Click += new EventHandler(cntLvhExternalCommandsTelnet_Click);
            cntLvhExternalCommands.DropDownItems.Add(menuItem2);
            try
            {
                if (DS_MonitorSettings.Tables[1].Rows.Count > 0)
                {
                    ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();
                    cntLvhExternalCommands.DropDownItems.Add(toolStripSeparator1);

                    foreach (DataRow row in DS_MonitorSettings.Tables[1].Rows)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(row["Name"].ToString());
                        item.Click += new EventHandler(menuItem_Click);
                        // The Tag holds the program path and its parameter template from the same
                        // row, and menuItem_Click reads them from there.
                        item.Tag = new string[] { row["Path"].ToString(), row["Parameters"].ToString() };
                        cntLvhExternalCommands.DropDownItems.Add(item);
                    }
                }
            }
            catch { }
            #endregion
        }

        /// <summary>
        /// Launches the tool stored in the clicked entry's Tag, using the first selected host only.
        /// Any error, including a failed start, is swallowed, and nothing happens when no host is
        /// selected.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            string t1 = ((ToolStripMenuItem)sender).Tag.ToString();
            string[] t2 = (string[])((ToolStripMenuItem)sender).Tag;

            try
            {
                if (listViewHost1.SelectedItems.Count > 0)
                {
                    ListViewItem lvi = listViewHost1.SelectedItems[0];

                    t2[1] = t2[1].Replace("%Host Name%", lvi.Text);
                    t2[1] = t2[1].Replace("%IP-addres or DNS-name%", lvi.SubItems[9].Text);

                    Process p = new Process();     //создаем новый процесс
                    p.StartInfo.FileName = t2[0];  //указываем приложение которое будем запускать
                    p.StartInfo.Arguments = t2[1]; //указываем параметры запуска приложения
                    p.Start();                     //запускаем процесс
                }
            }
            catch { }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the
            // finalizer. The base class is always called.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Saves the main window's layout and the monitor settings to XML files, and runs the four settings
 * buttons that open SettingsForm. Each button handler stops the tooltip, checks
 * MonitorSettings_StatusCode and, for service settings, the user's login and edit rights. Most
 * handlers then reload DS_ServiceSettings from the server through _client. After the modal dialog
 * returns OK, changed monitor settings are written to MonitorSettings_FileName and reloaded.
 * Changed service settings are reduced with GetChanges, have any new database path checked by the
 * server, are saved through _client and followed by ServiceSettings and ReloadDbPath commands.
 * DS_MonitorSettings and DS_ServiceSettings are shared fields that every handler replaces or rolls
 * back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using ServerClient;
using System.Net.Sockets;
namespace PingAssist
{
    public partial class MainForm : Form
    {
        //в параметры метода передается UserName текущего хоста
        #region SaveUserSettings
        private void Save_MonitorSizes(string UserName)
        {
            // Copies the splitter positions and list-view column widths into the matching rows of
            // DS_MonitorSizes, accepts them and writes the set to MonitorSizes_FileName. A key
            // with no row is skipped. Any exception, including a failed write, ends the method
            // with no message.
            try
            {
                DataRow r;
                // Rows.Find looks the row up by primary key, so the table must have a key on the
                // setting-name column; without one Find throws and the catch ends the save.
                r = DS_MonitorSizes.Tables[0].Rows.Find("Panel1Width");
                if (r != null)
                {
                    // The value is stored as a whole percent of Splitter1Height rather than in
                    // pixels. For example, a distance of 300 against a height of 800 gives 37.5,
                    // which Convert.ToInt32 rounds to the even value 38. A zero height yields
                    // infinity or NaN, which makes Convert.ToInt32 throw and skips the rest of the
                    // save.
                    r["Value"] = Convert.ToInt32((((Double)this.splitContainer1.SplitterDistance / (Double)this.Splitter1Height) * 100));
                }
                // Find overwrites r on each lookup, so a missed key still leaves r null and the
                // next guard skips that key.
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Panel2Width");
                if (r != null)
                {
                    // Same percentage rule, this time measured against Splitter2Width for the
                    // second splitter.
                    r["Value"] = Convert.ToInt32((((Double)this.splitContainer2.SplitterDistance / (Double)this.Splitter2Width) * 100));
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column1Width");
                if (r != null)
                {
                    // Column widths are stored in pixels as read from the list view.
                    r["Value"] = this.listViewHost1.Columns[0].Width;
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column2Width");
                if (r != null)
                {
                    // Column2Width through Column7Width take list-view columns 2 to 7, and column
                    // 1 is saved under Column8Width at the end, so keys and indexes do not match
                    // one to one. Any reordering of listViewHost1 columns has to keep this mapping
                    // and the loading side in step.
                    r["Value"] = this.listViewHost1.Columns[2].Width;
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column3Width");
                if (r != null)
                {
                    r["Value"] = this.listViewHost1.Columns[3].Width;
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column4Width");
                if (r != null)
                {
                    r["Value"] = this.listViewHost1.Columns[4].Width;
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column5Width");
                if (r != null)
                {
                    r["Value"] = this.listViewHost1.Columns[5].Width;
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column6Width");
                if (r != null)
                {
                    r["Value"] = this.listViewHost1.Columns[6].Width;
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column7Width");
                if (r != null)
                {
                    r["Value"] = this.listViewHost1.Columns[7].Width;
                }
                r = null;
                r = DS_MonitorSizes.Tables[0].Rows.Find("Column8Width");
                if (r != null)
                {
                    // Column8Width is filled from column 1, which completes the mapping described
                    // above.
                    r["Value"] = this.listViewHost1.Columns[1].Width;
                }
                // AcceptChanges marks the edited rows unchanged. WriteXml without a DiffGram mode
                // writes current values either way, so the file gets the new sizes.
                DS_MonitorSizes.AcceptChanges();
                //сохраняем DataSet в файл
                DS_MonitorSizes.WriteXml(MonitorSizes_FileName);
            }
            catch (System.Exception Exp)
            {
                return;
            }
        }
        #endregion
        /// <summary>
        /// Writes DS_MonitorSettings to MonitorSettings_FileName. If the write throws,
        /// RejectChanges discards edits not yet accepted, so the in-memory set returns to its last
        /// accepted values. The caller gets no error.
        /// </summary>
        private void Save_MonitorSettings()
        {
            try
            {
                DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                return;
            }
            catch
            {
                DS_MonitorSettings.RejectChanges();
                return;
            }
        }
        #region AllSettings
        /// <summary>
        /// Opens the combined settings dialog on both the monitor set and a fresh copy of the
        /// service set. On OK, each side is applied only when the form reports a change for it, and
        /// a reconnect request from the form then restarts the program. On cancel, both sets lose
        /// their pending edits.
        /// </summary>
        private void btnAllSettings_Click(object sender, EventArgs e)
        {
            // Tooltip updates are halted before any check, so they stay stopped whether the dialog
            // opens or a guard returns early.
            this.timerToolTip.Stop();
            SetToolTipParameters(null);

            // Status codes -2 and -3 each block the dialog with their own warning. They are
            // checked before the login and permission tests, so those states are reported first.
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Service settings need both a logged-in user and the EditServiceSettings right; if
            // either is missing, the click ends with its own warning.
            if (User.LoginStatus == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.EditServiceSettings == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The empty DataSet is only a starting value and is replaced from the form before it
            // is read.
            DataSet DS_ServiceSettings_Changed = new DataSet();
            // The baseline path comes from the cached set before the refresh below. With no
            // DatabasePath row, the baseline stays empty and DatabasePath stays null, which later
            // turns off the directory check.
            String DatabasePath_Old = "";
            DataRow DatabasePath = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
            if (DatabasePath != null)
            {
                DatabasePath_Old = DatabasePath["Value"].ToString();
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The server copy replaces the cached set, so the dialog shows current values; the
                // DatabasePath row found above still belongs to the old set. If the fetch fails,
                // the click ends with a message that includes the exception text.
                DS_ServiceSettings = _client.Get_DS_ServiceSettings();
            }
            catch (System.Exception Exp)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox12 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SettingsForm f;
            // A null reply from the server still opens the dialog, but 1 is passed as the third
            // argument instead of 0.
            if (DS_ServiceSettings == null)
            {
                f = new SettingsForm(DS_MonitorSettings, DS_ServiceSettings, 1, _client, MonitorSettings_ServiceAddress);
            }
            else
            {
                f = new SettingsForm(DS_MonitorSettings, DS_ServiceSettings, 0, _client, MonitorSettings_ServiceAddress);
            }
            // ShowDialog blocks until the form closes, and only an OK result applies anything.
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                if (f.Get_ChangedMonitorSettingsStatus == true)
                {
                    try
                    {
                        // The form's set replaces the field and is written before it is accepted.
                        // If the write throws, the edits are still pending, so the catch's
                        // RejectChanges can undo them.
                        DS_MonitorSettings = f.Get_DS_MonitorSettings;
                        DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                        DS_MonitorSettings.AcceptChanges();

                        // These two values are captured before Load_MonitorSettings runs, so the
                        // comparison below can tell whether the reload changed them and only then
                        // rebuild the host list.
                        Int32 MonitorSettings_ProgressbarMxmValue_Old = MonitorSettings_ProgressbarMxmValue;
                        Int32 MonitorSettings_HostListStyle_Old = MonitorSettings_HostListStyle;

                        Load_MonitorSettings();
                        // The interval setting is multiplied by 1000 for the timer's milliseconds,
                        // so 5 gives 5000.
                        this.tmrUpdateResults.Interval = 1000 * RelustsUpdateInterval;

                        if (MonitorSettings_ProgressbarMxmValue_Old != MonitorSettings_ProgressbarMxmValue || MonitorSettings_HostListStyle_Old != MonitorSettings_HostListStyle)
                        {
                            Load_ListViewHost1();
                            // Style 1 puts the graphical icons, large and small, on both view
                            // buttons; any other value uses the normal set.
                            if (MonitorSettings_HostListStyle == 1)
                            {
                                this.btnViewHostList.Image = LoadImage("graphical32.png");
                                this.btnViewHostList1.Image = LoadImage("graphical32.png");
                                this.btnViewHostList.SmallImage = LoadImage("graphical16.png");
                                this.btnViewHostList1.SmallImage = LoadImage("graphical16.png");
                            }
                            else
                            {
                                this.btnViewHostList.Image = LoadImage("normal32.png");
                                this.btnViewHostList1.Image = LoadImage("normal32.png");
                                this.btnViewHostList.SmallImage = LoadImage("normal16.png");
                                this.btnViewHostList1.SmallImage = LoadImage("normal16.png");
                            }
                        }
                    }
                    catch (System.Exception Exp)
                    {
                        // On failure the user sees the exception text, the monitor set is rolled
                        // back and the cursor is reset; the service part below still runs.
                        MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        DS_MonitorSettings.RejectChanges();
                        this.Cursor = Cursors.Default;
                    }
                }
                // The service part runs whether or not the monitor part succeeded.
                if (f.Get_ChangedServiceSettingsStatus == true)
                {
                    Boolean DatabasePathChanged = false;
                    try
                    {
                        DS_ServiceSettings_Changed = f.Get_DS_ServiceSettings;
                        if (DS_ServiceSettings_Changed != null)
                        {
                            // GetChanges keeps only added, modified or deleted rows and returns
                            // null when nothing changed. An OK with no real service edits
                            // therefore saves nothing and sends neither command.
                            DS_ServiceSettings_Changed = DS_ServiceSettings_Changed.GetChanges();
                            if (DS_ServiceSettings_Changed != null)
                            {
                                try
                                {
                                    // The changed row is compared with the pre-refresh baseline.
                                    // Both rows must exist; if either set has no DatabasePath row,
                                    // the change is saved without a directory check.
                                    DataRow DatabasePath_Changed = DS_ServiceSettings_Changed.Tables[0].Rows.Find("DatabasePath");
                                    if (DatabasePath != null && DatabasePath_Changed != null)
                                    {
                                        if (DatabasePath_Old != DatabasePath_Changed["Value"].ToString())
                                        {
                                            // The server is asked whether the new directory is
                                            // usable. If it is not, the warning shows the rejected
                                            // path in place of %%DirectoryName%% and the row is
                                            // set back to the baseline, so the other changes are
                                            // still saved. For example, with baseline D:\Stats and
                                            // a rejected E:\Stats, the row returns to D:\Stats,
                                            // DatabasePathChanged stays false and no ReloadDbPath
                                            // is sent.
                                            if (_client.CheckStatisticsDirectory(DatabasePath_Changed["Value"].ToString()) == false)
                                            {
                                                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox20.Replace("%%DirectoryName%%", DatabasePath_Changed["Value"].ToString()), "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                DatabasePath_Changed["Value"] = DatabasePath_Old;
                                            }
                                            else
                                            {
                                                // Only a path the server accepts sets the flag that
                                                // later sends ReloadDbPath.
                                                DatabasePathChanged = true;
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception Exp)
                                {
                                    // An error while checking the path cancels the save with a
                                    // message, before anything reaches the server.
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                try
                                {
                                    // Only the extracted changes are sent. If the call throws, the
                                    // result is cleared so the cached set is rolled back below.
                                    DS_ServiceSettings_Changed = _client.Save_DS_ServiceSettings(DS_ServiceSettings_Changed);
                                }
                                catch (System.Exception Exp)
                                {
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                // A non-null reply becomes the cached service set; otherwise the
                                // cached set drops its pending edits.
                                if (DS_ServiceSettings_Changed != null)
                                {
                                    DS_ServiceSettings = DS_ServiceSettings_Changed;
                                }
                                else
                                {
                                        DS_ServiceSettings.RejectChanges();
                                }
                                // The commands carry a sender label made of the host name and the
                                // user box text, for example WS01 (admin).
                                String UserName = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                                try
                                {
                                    // ServiceSettings tells the service to apply the new settings. It
                                    // is sent whether or not the save succeeded, and a failure
                                    // here is ignored.
                                    _client.SendCommand(Command.ServiceSettings, IdHostForCmd, UserName, 0);
                                }
                                catch 
                                {
                                }
                                // ReloadDbPath follows the ServiceSettings command and is sent
                                // only for an accepted new path. Unlike that command, a failure
                                // here is reported to the user.
                                if (DatabasePathChanged == true)
                                {
                                    try
                                    {
                                        _client.SendCommand(Command.ReloadDbPath, null, UserName, 0);
                                    }
                                    catch
                                    {
                                        MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox21, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                // Checked on every OK, whichever parts were applied. The restart flag is set
                // before Close, then PingMonitor.exe is started from the startup folder; any
                // failure in these steps is swallowed.
                if (f.reconnectStatus == true)
                {
                    try
                    {
                        MainForm.flagApplicationRestart = true;
                        Close();
                        System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                    }
                    catch { }
                }
            }
            else
            {
                // On cancel, pending edits in the cached sets are discarded. The service set is
                // checked for null because the server may have returned none.
                DS_MonitorSettings.RejectChanges();
                if (DS_ServiceSettings != null)
                {
                    DS_ServiceSettings.RejectChanges();
                }
            }
            // Releases the dialog and restores the normal cursor.
            f.Dispose();
            this.Cursor = Cursors.Default;
        }

        #endregion AllSettings

        #region MonitorSettings

        /// <summary>
        /// Opens the dialog on monitor settings only, with no login, permission or server step. It
        /// passes null for service settings and 1 as the third argument.
        /// </summary>
        private void btnMonitorSettings_Click(object sender, EventArgs e)
        {
            this.timerToolTip.Stop();
            SetToolTipParameters(null);

            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SettingsForm f = new SettingsForm(DS_MonitorSettings, null, 1, _client, MonitorSettings_ServiceAddress);
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Nothing is applied or written unless the form reports that monitor settings
                // changed.
                if (f.Get_ChangedMonitorSettingsStatus == true)
                {
                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        // Here AcceptChanges comes before WriteXml; the file still receives the
                        // current values.
                        DS_MonitorSettings = f.Get_DS_MonitorSettings;
                        DS_MonitorSettings.AcceptChanges();
                        DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                        // Captured before the reload so a change to either value triggers a
                        // rebuild of the host list and new icons.
                        Int32 MonitorSettings_ProgressbarMxmValue_Old = MonitorSettings_ProgressbarMxmValue;
                        Int32 MonitorSettings_HostListStyle_Old = MonitorSettings_HostListStyle;

                        Load_MonitorSettings();

                        // Same scaling as in the combined handler: the setting times 1000 gives
                        // the timer interval in milliseconds.
                        this.tmrUpdateResults.Interval = 1000 * RelustsUpdateInterval;
                        if (MonitorSettings_ProgressbarMxmValue_Old != MonitorSettings_ProgressbarMxmValue || MonitorSettings_HostListStyle_Old != MonitorSettings_HostListStyle)
                        {
                            Load_ListViewHost1();
                            if (MonitorSettings_HostListStyle == 1)
                            {
                                this.btnViewHostList.Image = LoadImage("graphical32.png");
                                this.btnViewHostList1.Image = LoadImage("graphical32.png");
                                this.btnViewHostList.SmallImage = LoadImage("graphical16.png");
                                this.btnViewHostList1.SmallImage = LoadImage("graphical16.png");
                            }
                            else
                            {
                                this.btnViewHostList.Image = LoadImage("normal32.png");
                                this.btnViewHostList1.Image = LoadImage("normal32.png");
                                this.btnViewHostList.SmallImage = LoadImage("normal16.png");
                                this.btnViewHostList1.SmallImage = LoadImage("normal16.png");
                            }
                        }
                        // The reconnect check sits inside the changed-settings branch, so an OK
                        // with no monitor change does not restart the program, unlike the combined
                        // handler.
                        if (f.reconnectStatus == true)
                        {
                            try
                            {
                                MainForm.flagApplicationRestart = true;
                                Close();
                                System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                            }
                            catch { }
                        }
                    }
                    catch (System.Exception Exp)
                    {
                        // Shows the exception text, rolls the monitor set back and resets the
                        // cursor.
                        MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        DS_MonitorSettings.RejectChanges();
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            else
            {
                // Cancel discards pending monitor edits.
                DS_MonitorSettings.RejectChanges();
            }
            f.Dispose();
            this.Cursor = Cursors.Default;
        }
        #endregion MonitorSettings

        #region ServiceSettings
        /// <summary>
        /// Opens the dialog on service settings only, passing null for monitor settings and 2 as
        /// the third argument. It uses the same guards, refresh and apply steps as the service part
        /// of the combined handler.
        /// </summary>
        private void btnServiceSettings_Click(object sender, EventArgs e)
        {
            this.timerToolTip.Stop();
            SetToolTipParameters(null);

            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.LoginStatus == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.EditServiceSettings == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataSet DS_ServiceSettings_Changed = new DataSet();
            String DatabasePath_Old = "";
            // The baseline path and its row come from the cached set before the refresh replaces
            // it.
            DataRow DatabasePath = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
            if (DatabasePath != null)
            {
                DatabasePath_Old = DatabasePath["Value"].ToString();
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The refreshed server copy is what the dialog edits. If the fetch fails, the
                // handler ends after a warning.
                DS_ServiceSettings = _client.Get_DS_ServiceSettings();
            }
            catch (System.Exception Exp)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox12 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SettingsForm f = new SettingsForm(null, DS_ServiceSettings, 2, _client, MonitorSettings_ServiceAddress);
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // Only service changes are handled here; the form gets no monitor set.
                if (f.Get_ChangedServiceSettingsStatus == true)
               {
                    Boolean DatabasePathChanged = false;
                    try
                    {
                        DS_ServiceSettings_Changed = f.Get_DS_ServiceSettings;
                        if (DS_ServiceSettings_Changed != null)
                        {
                            // A null result from GetChanges means nothing was edited, so no save
                            // and no commands follow.
                            DS_ServiceSettings_Changed = DS_ServiceSettings_Changed.GetChanges();
                            if (DS_ServiceSettings_Changed != null)
                            {
                                try
                                {
                                    DataRow DatabasePath_Changed = DS_ServiceSettings_Changed.Tables[0].Rows.Find("DatabasePath");
                                    if (DatabasePath != null && DatabasePath_Changed != null)
                                    {
                                        if (DatabasePath_Old != DatabasePath_Changed["Value"].ToString())
                                        {
                                            // The same directory check applies: a rejected path is
                                            // shown in the warning and reset to the baseline,
                                            // while the other changes still go to the server.
                                            if (_client.CheckStatisticsDirectory(DatabasePath_Changed["Value"].ToString()) == false)
                                            {
                                                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox20.Replace("%%DirectoryName%%", DatabasePath_Changed["Value"].ToString()), "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                DatabasePath_Changed["Value"] = DatabasePath_Old;
                                            }
                                            else
                                            {
                                                DatabasePathChanged = true;
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception Exp)
                                {
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // A failure during the path check ends the handler with a
                                    // message before the save.
                                    return;
                                }
                                try
                                {
                                    // Sends only the changed rows to the server; if the call
                                    // throws, the result is cleared so the cache is rolled back
                                    // below.
                                    DS_ServiceSettings_Changed = _client.Save_DS_ServiceSettings(DS_ServiceSettings_Changed);
                                }
                                catch (System.Exception Exp)
                                {
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                // The server's reply replaces the cached set when present;
                                // otherwise pending edits are discarded.
                                if (DS_ServiceSettings_Changed != null)
                                {
                                    DS_ServiceSettings = DS_ServiceSettings_Changed;
                                }
                                else
                                {
                                    DS_ServiceSettings.RejectChanges();
                                }
                                // Same host-and-user label as in the combined handler.
                                String UserName = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                                try
                                {
                                    // Same ServiceSettings notification as in the combined
                                    // handler, aimed at IdHostForCmd, with any error ignored.
                                    _client.SendCommand(Command.ServiceSettings, IdHostForCmd, UserName, 0);
                                }
                                catch 
                                {
                                }
                                // Sent only when the server accepted a new database path; a
                                // failure is reported to the user.
                                if (DatabasePathChanged == true)
                                {
                                    try
                                    {
                                        _client.SendCommand(Command.ReloadDbPath, null, UserName, 0);
                                    }
                                    catch
                                    {
                                        MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox21, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                // Cancel discards pending service edits, guarded against a null set from the
                // server.
                if (DS_ServiceSettings != null)
                {
                    DS_ServiceSettings.RejectChanges();
                }
            }
            f.Dispose();
            this.Cursor = Cursors.Default;
        }
        #endregion ServiceSettings

        #region ServiceSettingsEml
        /// <summary>
        /// Same flow as the service-only handler but passes 3 as the dialog's third argument. A
        /// failed refresh here shows the general Common_MessageBox1 text rather than
        /// MainForm_MessageBox12.
        /// </summary>
        private void btnServiceSettingsEml_Click(object sender, EventArgs e)
        {
            this.timerToolTip.Stop();
            SetToolTipParameters(null);

            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.LoginStatus == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.EditServiceSettings == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataSet DS_ServiceSettings_Changed = new DataSet();
            String DatabasePath_Old = "";
            // The baseline row is taken from the cached set before the refresh below.
            DataRow DatabasePath = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
            if (DatabasePath != null)
            {
                DatabasePath_Old = DatabasePath["Value"].ToString();
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // If the refresh fails, the handler shows the exception text and ends.
                DS_ServiceSettings = _client.Get_DS_ServiceSettings();
            }
            catch (System.Exception Exp)
            {
                MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Same dialog class, with no monitor set and 3 as the third argument.
            SettingsForm f = new SettingsForm(null, DS_ServiceSettings, 3, _client, MonitorSettings_ServiceAddress);
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                if (f.Get_ChangedServiceSettingsStatus == true)
                {
                    Boolean DatabasePathChanged = false;
                    try
                    {
                        DS_ServiceSettings_Changed = f.Get_DS_ServiceSettings;
                        if (DS_ServiceSettings_Changed != null)
                        {
                            // GetChanges reduces the set to edited rows; a null result skips the
                            // save and both commands.
                            DS_ServiceSettings_Changed = DS_ServiceSettings_Changed.GetChanges();
                            if (DS_ServiceSettings_Changed != null)
                            {
                                try
                                {
                                    DataRow DatabasePath_Changed = DS_ServiceSettings_Changed.Tables[0].Rows.Find("DatabasePath");
                                    if (DatabasePath != null && DatabasePath_Changed != null)
                                    {
                                        if (DatabasePath_Old != DatabasePath_Changed["Value"].ToString())
                                        {
                                            // A path the server rejects is reported and put back
                                            // to the baseline; an accepted one sets
                                            // DatabasePathChanged.
                                            if (_client.CheckStatisticsDirectory(DatabasePath_Changed["Value"].ToString()) == false)
                                            {
                                                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox20.Replace("%%DirectoryName%%", DatabasePath_Changed["Value"].ToString()), "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                DatabasePath_Changed["Value"] = DatabasePath_Old;
                                            }
                                            else
                                            {
                                                DatabasePathChanged = true;
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception Exp)
                                {
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                try
                                {
                                    // Sends only the changed rows; if the call throws, the result
                                    // is cleared and the cache is rolled back below.
                                    DS_ServiceSettings_Changed = _client.Save_DS_ServiceSettings(DS_ServiceSettings_Changed);
                                }
                                catch (System.Exception Exp)
                                {
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                // A non-null reply from the server replaces the cached service
                                // set; otherwise pending edits are discarded.
                                if (DS_ServiceSettings_Changed != null)
                                {
                                    DS_ServiceSettings = DS_ServiceSettings_Changed;
                                }
                                else
                                {
                                    DS_ServiceSettings.RejectChanges();
                                }
                                // The sender label is built from the host name and the user text
                                // box, as in the other handlers.
                                String UserName = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                                try
                                {
                                    // The settings notification goes to IdHostForCmd, and any
                                    // error from it is ignored.
                                    _client.SendCommand(Command.ServiceSettings, IdHostForCmd, UserName, 0);
                                }
                                catch 
                                {
                                }
                                // ReloadDbPath follows only an accepted path change, and a send
                                // failure is reported.
                                if (DatabasePathChanged == true)
                                {
                                    try
                                    {
                                        _client.SendCommand(Command.ReloadDbPath, null, UserName, 0);
                                    }
                                    catch
                                    {
                                        MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox21, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                // Cancel discards pending edits in the cached service set.
                DS_ServiceSettings.RejectChanges();
            }
            // Releases the dialog and restores the normal cursor.
            f.Dispose();
            this.Cursor = Cursors.Default;
        }
        #endregion ServiceSettingsEml
        #region ServiceSettingsNet
        /// <summary>
        /// Same flow as the service-only handler but passes 4 as the dialog's third argument.
        /// </summary>
        private void btnServiceSettingsNet_Click(object sender, EventArgs e)
        {
            this.timerToolTip.Stop();
            SetToolTipParameters(null);
            if (MonitorSettings_StatusCode == -2)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MonitorSettings_StatusCode == -3)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.LoginStatus == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (User.EditServiceSettings == false)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataSet DS_ServiceSettings_Changed = new DataSet();
            String DatabasePath_Old = "";
            // The baseline path is read before the refresh replaces the cached set.
            DataRow DatabasePath = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
            if (DatabasePath != null)
            {
                DatabasePath_Old = DatabasePath["Value"].ToString();
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                DS_ServiceSettings = _client.Get_DS_ServiceSettings();
            }
            catch (System.Exception Exp)
            {
                // A failed refresh here is shown with an information icon instead of a warning,
                // and the handler ends.
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox12 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Same dialog class, with no monitor set and 4 as the third argument.
            SettingsForm f = new SettingsForm(null, DS_ServiceSettings, 4, _client, MonitorSettings_ServiceAddress);
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                if (f.Get_ChangedServiceSettingsStatus == true)
                {
                    Boolean DatabasePathChanged = false;
                    try
                    {
                        DS_ServiceSettings_Changed = f.Get_DS_ServiceSettings;
                        if (DS_ServiceSettings_Changed != null)
                        {
                            // GetChanges leaves only edited rows; a null result skips the save and
                            // both commands.
                            DS_ServiceSettings_Changed = DS_ServiceSettings_Changed.GetChanges();
                            if (DS_ServiceSettings_Changed != null)
                            {
                                try
                                {
                                    DataRow DatabasePath_Changed = DS_ServiceSettings_Changed.Tables[0].Rows.Find("DatabasePath");
                                    if (DatabasePath != null && DatabasePath_Changed != null)
                                    {
                                        if (DatabasePath_Old != DatabasePath_Changed["Value"].ToString())
                                        {
                                            // The directory check matches the other handlers: on
                                            // rejection the row returns to the baseline and
                                            // DatabasePathChanged stays false.
                                            if (_client.CheckStatisticsDirectory(DatabasePath_Changed["Value"].ToString()) == false)
                                            {
                                                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox20.Replace("%%DirectoryName%%", DatabasePath_Changed["Value"].ToString()), "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                DatabasePath_Changed["Value"] = DatabasePath_Old;
                                            }
                                            else
                                            {
                                                DatabasePathChanged = true;
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception Exp)
                                {
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                try
                                {
                                    // Only the changes go to the server; if the call throws, the
                                    // result is cleared so the cache is rolled back below.
                                    DS_ServiceSettings_Changed = _client.Save_DS_ServiceSettings(DS_ServiceSettings_Changed);
                                }
                                catch (System.Exception Exp)
                                {
                                    DS_ServiceSettings_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + Exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                // The server's reply replaces the cached set when present;
                                // otherwise its pending edits are dropped.
                                if (DS_ServiceSettings_Changed != null)
                                {
                                    DS_ServiceSettings = DS_ServiceSettings_Changed;
                                }
                                else
                                {
                                    DS_ServiceSettings.RejectChanges();
                                }
                                // Same host-and-user sender label as the other handlers.
                                String UserName = System.Net.Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                                try
                                {
                                    // The settings notification is sent to IdHostForCmd, and any
                                    // error is ignored.
                                    _client.SendCommand(Command.ServiceSettings, IdHostForCmd, UserName, 0);
                                }
                                catch 
                                {
                                }
                                // The database path reload is requested only after an accepted
                                // path change; a failure is shown to the user.
                                if (DatabasePathChanged == true)
                                {
                                    try
                                    {
                                        _client.SendCommand(Command.ReloadDbPath, null, UserName, 0);
                                    }
                                    catch
                                    {
                                        MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox21, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                // Cancel discards pending edits in the cached service set.
                DS_ServiceSettings.RejectChanges();
            }
            // Releases the dialog and restores the normal cursor.
            f.Dispose();
            this.Cursor = Cursors.Default;
        }
        #endregion ServiceSettingsNet
    }

}

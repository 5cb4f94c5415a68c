/*
 * Handles the settings and link actions of the main monitoring form: switching the interface
 * language, opening web and mail links, help, tracing, the about and registration dialogs, tray
 * menu items, and keyboard shortcuts for the host list. Each language handler follows the same
 * path: edit the "Language" row of the service settings DataSet, save it through _client, adopt
 * the DataSet the save returns, refresh the menu and button visuals, switch the UI culture of the
 * current thread, notify through SendCommand, and offer a restart. Edits to DS_ServiceSettings and
 * DS_MonitorSettings are made before saving, so a failed save leaves pending changes that
 * RejectChanges rolls back. A restart sets flagApplicationRestart before Close() and then starts
 * PingMonitor.exe from the startup folder. The key handler dispatches shortcuts and then
 * recomputes which host-list buttons and context items are enabled from the current selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data;
using ServerClient;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;
using System.Diagnostics;
using System.Net;
using System.Threading;

namespace PingAssist
{
    public partial class MainForm : Form
    {
        #region Обработка событий

        #region Выбор языка программного обеспечения

        /// <summary>
        /// Sets the language to cs-CZ; the four handlers below repeat this flow, each with its own
        /// culture name, flag image and caption.
        /// </summary>
        private void csCZlanguage_Click(object sender, EventArgs e)
        {
            // Rows.Find looks up by primary key, so table 0 must have one; if no "Language" row
            // exists the handler does nothing at all, not even the cursor change.
            DataRow rows = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (rows != null)
            {
                Cursor = Cursors.WaitCursor;
                // The edit happens before the save so the DataSet sent to the service already
                // carries it; if the save throws, the catch below reverts it with RejectChanges.
                rows["Value"] = "cs-CZ";
                try
                {
                    // The service returns a DataSet that replaces the local one only after the
                    // menu visuals are updated, so the edited local copy is dropped on success.
                    DataSet ds = _client.Save_DS_ServiceSettings(DS_ServiceSettings);

                    // The drop-down item of the chosen language supplies the image and caption
                    // shown on the languages menu.
                    languages.Image = csCZlanguage.Image;
                    languages.Text = csCZlanguage.Text;

                    // From here on DS_ServiceSettings is the returned DataSet; an exception after
                    // this point makes the outer catch call RejectChanges on that new object.
                    DS_ServiceSettings = ds;

                    btnLanguages.Image = LoadImage("Flags\\cz32.png");
                    btnLanguages.Text = "Česky (Česko)";

                    // Only the current thread's UI culture changes; resource strings read later on
                    // this thread, including the message box below, use the new culture.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("cs-CZ");

                    // Builds a label such as "PC01 (admin)" from the DNS host name and the user
                    // text box.
                    string computerName = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        // The command is sent only when IdHostForCmd has entries; a failure here
                        // is swallowed so the language change still completes.
                        if (IdHostForCmd.Count > 0)
                        {
                            _client.SendCommand(Command.ChangeLanguage, null, computerName, 0);
                        }
                    }
                    catch
                    {
                        // Игнорируем ошибку
                    }

                    // OK restarts the program; Cancel keeps the current window, with the new
                    // culture applying only to text read from now on.
                    if (MessageBox.Show(Properties.Resources.MainForm_MessageBox15,
                    "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // Установка признака рестарта Exit-and-Start Application
                        flagApplicationRestart = true;

                        // Close() runs first, with the restart flag already set, and then a new
                        // process is started from PingMonitor.exe in the startup folder; errors
                        // from either call are ignored.
                        try
                        {
                            Close();
                            Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                        }
                        catch
                        {
                            /* Игнорируем ошибку*/
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Shows the generic error text with the exception message in parentheses on
                    // its own line.
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")",
                    "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    // Восстановление состояния DataSet до первоначального, перед последними изменениями.
                    DS_ServiceSettings.RejectChanges();
                }
                // Reached both after success and after a handled failure, so the wait cursor is
                // always cleared once the row was found.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same flow as the cs-CZ handler, with de-DE and the German flag and caption.
        /// </summary>
        private void deDElanguage_Click(object sender, EventArgs e)
        {
            DataRow rows = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (rows != null)
            {
                Cursor = Cursors.WaitCursor;
                // Value stored for the service; the same name is used below for CultureInfo.
                rows["Value"] = "de-DE";
                try
                {
                    // Save happens before any visual change, so a failed save leaves the menu
                    // showing the previous language.
                    DataSet ds = _client.Save_DS_ServiceSettings(DS_ServiceSettings);

                    languages.Image = deDElanguage.Image;
                    languages.Text = deDElanguage.Text;

                    DS_ServiceSettings = ds;

                    btnLanguages.Image = LoadImage("Flags\\de32.png");
                    btnLanguages.Text = "Deutsch (Deutschland)";

                    // A de-DE culture also makes btnContents_Click open the German help file.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");

                    string computerName = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        if (IdHostForCmd.Count > 0)
                        {
                            // Same optional notification as above; exceptions are discarded.
                            _client.SendCommand(Command.ChangeLanguage, null, computerName, 0);
                        }
                    }
                    catch
                    {
                        // Игнорируем ошибку
                    }

                    // The restart prompt text is read after the culture switch, so it appears in
                    // German when a German resource exists.
                    if (MessageBox.Show(Properties.Resources.MainForm_MessageBox15,
                    "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // Установка признака рестарта Exit-and-Start Application
                        flagApplicationRestart = true;

                        try
                        {
                            Close();
                            Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                        }
                        catch
                        {
                            /* Игнорируем ошибку*/
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The pending Value edit is rolled back right after this message.
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")",
                    "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    // Восстановление состояния DataSet до первоначального, перед последними изменениями.
                    DS_ServiceSettings.RejectChanges();
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same flow with ru-RU; this handler sets the flag image of btnLanguages but leaves its
        /// caption unchanged.
        /// </summary>
        private void ruRUlanguage_Click(object sender, EventArgs e)
        {
            DataRow rows = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (rows != null)
            {
                Cursor = Cursors.WaitCursor;
                // Pending edit, reverted by RejectChanges if the save or a later step throws.
                rows["Value"] = "ru-RU";
                try
                {
                    // The returned DataSet becomes the current settings a few lines below.
                    DataSet ds = _client.Save_DS_ServiceSettings(DS_ServiceSettings);

                    languages.Image = ruRUlanguage.Image;
                    languages.Text = ruRUlanguage.Text;

                    DS_ServiceSettings = ds;

                    btnLanguages.Image = LoadImage("Flags\\ru32.png");

                    // Switches resource lookup on this thread to ru-RU.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");

                    string computerName = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        if (IdHostForCmd.Count > 0)
                        {
                            // Notification to the hosts in IdHostForCmd, skipped when the list is
                            // empty.
                            _client.SendCommand(Command.ChangeLanguage, null, computerName, 0);
                        }
                    }
                    catch
                    {
                        // Игнорируем ошибку
                    }

                    // OK sets the restart flag, closes the form and starts a new process.
                    if (MessageBox.Show(Properties.Resources.MainForm_MessageBox15,
                    "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // Установка признака рестарта Exit-and-Start Application
                        flagApplicationRestart = true;

                        try
                        {
                            Close();
                            Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                        }
                        catch
                        {
                            /* Игнорируем ошибку*/
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Error message box for this handler, followed by the rollback.
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")",
                    "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    // Восстановление состояния DataSet до первоначального, перед последними изменениями.
                    DS_ServiceSettings.RejectChanges();
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same flow with the zh-CHS culture name, its flag image and caption.
        /// </summary>
        private void zhCHSlanguage_Click(object sender, EventArgs e)
        {
            DataRow rows = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (rows != null)
            {
                Cursor = Cursors.WaitCursor;
                rows["Value"] = "zh-CHS";
                try
                {
                    // A save failure jumps straight to the catch, so no visuals or culture change
                    // are applied.
                    DataSet ds = _client.Save_DS_ServiceSettings(DS_ServiceSettings);

                    languages.Image = zhCHSlanguage.Image;
                    languages.Text = zhCHSlanguage.Text;

                    DS_ServiceSettings = ds;

                    btnLanguages.Image = LoadImage("Flags\\zh-chs32.png");
                    btnLanguages.Text = "zh-CHS – 簡體中文";

                    // zh-CHS is passed to CultureInfo as it stands; if construction throws, the
                    // outer catch reports it and rolls back.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHS");

                    string computerName = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        if (IdHostForCmd.Count > 0)
                        {
                            // Ignored on failure, like the other handlers.
                            _client.SendCommand(Command.ChangeLanguage, null, computerName, 0);
                        }
                    }
                    catch
                    {
                        // Игнорируем ошибку
                    }

                    // Restart offer, same as above.
                    if (MessageBox.Show(Properties.Resources.MainForm_MessageBox15,
                    "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // Установка признака рестарта Exit-and-Start Application
                        flagApplicationRestart = true;

                        try
                        {
                            Close();
                            Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                        }
                        catch
                        {
                            /* Игнорируем ошибку*/
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rolls back through the catch exactly as the other handlers do.
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")",
                    "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    // Восстановление состояния DataSet до первоначального, перед последними изменениями.
                    DS_ServiceSettings.RejectChanges();
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same flow with the zh-CHT culture name, its flag image and caption.
        /// </summary>
        private void zhCHTlanguage_Click(object sender, EventArgs e)
        {
            DataRow rows = DS_ServiceSettings.Tables[0].Rows.Find("Language");
            if (rows != null)
            {
                Cursor = Cursors.WaitCursor;
                rows["Value"] = "zh-CHT";
                try
                {
                    // Sends the edited settings; the returned DataSet replaces DS_ServiceSettings.
                    DataSet ds = _client.Save_DS_ServiceSettings(DS_ServiceSettings);

                    languages.Image = zhCHTlanguage.Image;
                    languages.Text = zhCHTlanguage.Text;

                    DS_ServiceSettings = ds;

                    btnLanguages.Image = LoadImage("Flags\\zh-cht32.png");
                    btnLanguages.Text = "繁體中文";

                    // Switches resource lookup on this thread to zh-CHT.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHT");

                    string computerName = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";

                    try
                    {
                        if (IdHostForCmd.Count > 0)
                        {
                            // Optional notification; exceptions are discarded.
                            _client.SendCommand(Command.ChangeLanguage, null, computerName, 0);
                        }
                    }
                    catch
                    {
                        // Игнорируем ошибку
                    }

                    // Restart prompt in the newly selected culture where resources exist.
                    if (MessageBox.Show(Properties.Resources.MainForm_MessageBox15,
                    "Ping Assist", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // Установка признака рестарта Exit-and-Start Application
                        flagApplicationRestart = true;

                        try
                        {
                            Close();
                            Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                        }
                        catch
                        {
                            /* Игнорируем ошибку*/
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reports the failure before reverting the pending change.
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")",
                    "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    // Восстановление состояния DataSet до первоначального, перед последними изменениями.
                    DS_ServiceSettings.RejectChanges();
                }
                // Restores the normal cursor in both the success and failure paths.
                Cursor = Cursors.Default;
            }
        }

        #endregion

        #region Выбор ресурсов

        /// <summary>
        /// Обработка события перехода на Web-страницу Ping Assist
        /// </summary>
        private void btnHomePage_Click(object sender, EventArgs e)
        {
            // Stopping the tooltip timer and clearing tooltip parameters first keeps a pending
            // tooltip from appearing while the browser opens; the two link handlers below do the
            // same.
            timerToolTip.Stop();
            SetToolTipParameters(null);
            try
            {
                // The resource string is passed to the shell by Process.Start; any launch failure
                // is silently ignored.
                Process.Start(Properties.Resources.HomePage);
            }
            catch { }
        }

        /// <summary>
        /// Обработка события перехода на Web-страницу покупки Ping Assist
        /// </summary>
        private void btnBuy_Click(object sender, EventArgs e)
        {
            // Same tooltip reset as the home page handler.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            try
            {
                // Opens the purchase link from resources; errors are swallowed.
                Process.Start(Properties.Resources.BuyPage);
            }
            catch { }
        }

        /// <summary>
        /// Обработка события создания сообщения об ошибке
        /// </summary>
        private void btnBugReport_Click(object sender, EventArgs e)
        {
            // Same tooltip reset before launching the mail resource.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            try
            {
                // Process.Start hands the resource to the shell, so a mail handler must be
                // registered for it to open; failures are ignored.
                Process.Start(Properties.Resources.SupportEmail);
            }
            catch { }
        }
        #endregion

        #region Индикация мониторинга компьютеров

        /// <summary>
        /// Обработка события Trace
        /// </summary>
        private void traceStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the first selected item is traced, even when several are selected.
            if (listViewHost1.SelectedItems.Count > 0)
            {
                // The text of sub-item index 9 of that item is passed with the client to
                // TraceForm; the list must have at least ten columns or this indexer throws.
                TraceForm tf = new TraceForm(_client, listViewHost1.SelectedItems[0].SubItems[9].Text);
                // Modal dialog; it blocks until closed, then is disposed because a form shown with
                // ShowDialog is not disposed on close.
                tf.ShowDialog();
                tf.Dispose();
            }
        }
        #endregion

        #region Контекстные меню

        #region Главное меню

        #region Агрегированные действия
        /// <summary>
        /// Обработка события вызова разделов руководства пользователя
        /// </summary>
        private void btnContents_Click(object sender, EventArgs e)
        {
            // Clears any pending tooltip before the help window takes focus.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            // Exact string match on the culture name: only de-DE opens the German file, and every
            // other language, including cs-CZ, ru-RU and both Chinese variants, falls back to
            // English.
            if (Thread.CurrentThread.CurrentUICulture.ToString() == "de-DE")
            {
                // The path is built by concatenation, so it assumes StartupPath has no trailing
                // backslash.
                Help.ShowHelp(this, Application.StartupPath + "\\Help\\German.chm");
            }
            else
            {
                Help.ShowHelp(this, Application.StartupPath + "\\Help\\English.chm");
            }
        }

        /// <summary>
        /// Обработка события выхода из программы
        /// </summary>
        private void trayContextMenu6_Click(object sender, EventArgs e)
        {
            // The exit prompt is considered only when btnStart is disabled; otherwise the program
            // closes without asking.
            if (btnStart.Enabled == false)
            {
                // Вывести запрос на сообщение о выходе
                if (AppSettings.Default.ShowExitMessage == true)
                {
                    // Shown only when ShowExitMessage is true; any result other than OK leaves the
                    // form open and flagMenuExit unchanged.
                    ExitMessageForm emf = new ExitMessageForm();
                    if (emf.ShowDialog() == DialogResult.OK)
                    {
                        // The flag is set before Close() so it is already true while the form is
                        // closing.
                        flagMenuExit = true;
                        Close();
                    }
                }
                else
                {
                    // Prompt turned off in settings: exit immediately.
                    flagMenuExit = true;
                    Close();
                }
            }
            else
            {
                // btnStart enabled: exit without a prompt.
                flagMenuExit = true;
                Close();
            }
        }

        /// <summary>
        /// Обработка события вывода окна "Основные параметры" на передний план
        /// </summary>
        private void trayContextMenu1_Click(object sender, EventArgs e)
        {
            // ShowWindow is called before Activate so the window is visible before it is brought
            // to the foreground.
            ShowWindow();
            Activate();
        }

        /// <summary>
        /// Обработка события свертывания окна "Основные параметры" в панель задач
        /// </summary>
        private void trayContextMenu2_Click(object sender, EventArgs e)
        {
            // Minimizes the form; the tray menu then offers Restore instead of Minimize the next
            // time it opens.
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Подготовка элементов команды к отображению
        /// </summary>
        private void trayContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Подготовка основного меню
            if (this.WindowState == FormWindowState.Minimized)
            {
                // Exactly one of Restore and Minimize is visible, chosen by the window state at
                // the moment the menu opens.
                trayContextMenuRestore.Visible = true;
                trayContextMenuMinimize.Visible = false;
            }
            else
            {
                trayContextMenuRestore.Visible = false;
                trayContextMenuMinimize.Visible = true;
            }
        }
        #endregion

        #endregion

        #region Контекстное меню полей списка
        /// <summary>
        /// Обработка события нажатия клавиши клавиатуры ListViewHost
        /// </summary>
        private void listViewHost1_KeyUp(object sender, KeyEventArgs e)
        {
            // Branches are tested in order and only the first match runs; Ctrl+Shift+S, for
            // example, sets both e.Shift and e.Control, so it reaches the Shift+S branch and calls
            // btnSoundNotifications_Click, never btnServiceSettings_Click.
            if (e.KeyCode == Keys.Insert)
            {
                // Insert adds a host, Return edits and Delete removes, by calling the toolbar
                // click handlers directly with this key event as the argument.
                btnAddHost_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Return)
            {
                btnEditHost_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Delete)
            {
                btnDeleteHost_Click(sender, e);
            }
            else if (e.KeyCode == Keys.S && e.Shift == true)
            {
                // Shift+S, T, E and N toggle sound, tray, e-mail and network notifications in that
                // order.
                btnSoundNotifications_Click(sender, e);
            }
            else if (e.KeyCode == Keys.T && e.Shift == true)
            {
                btnTrayNotifications_Click(sender, e);
            }
            else if (e.KeyCode == Keys.E && e.Shift == true)
            {
                btnEmailNotifications_Click(sender, e);
            }
            else if (e.KeyCode == Keys.N && e.Shift == true)
            {
                btnNetNotifications_Click(sender, e);
            }
            else if (e.KeyCode == Keys.A && e.Control == true)
            {
                // Ctrl+A opens all settings here rather than selecting all list items.
                btnAllSettings_Click(sender, e);
            }
            else if (e.KeyCode == Keys.M && e.Control == true)
            {
                btnMonitorSettings_Click(sender, e);
            }
            else if (e.KeyCode == Keys.S && e.Control == true)
            {
                btnServiceSettings_Click(sender, e);
            }
            else if (e.KeyCode == Keys.P && e.Shift == true)
            {
                // Shift+P toggles monitoring, using the enabled state of btnStart to decide
                // whether to start or stop.
                if (btnStart.Enabled == true)
                {
                    btnStart_Click(sender, e);
                }
                else
                {
                    btnStop_Click(sender, e);
                }
            }
            else if (e.KeyCode == Keys.F1)
            {
                // F1 opens help with the same culture rule as the help button.
                btnContents_Click(sender, e);
            }
            else if (e.KeyCode == Keys.X && e.Control == true)
            {
                // Ctrl+X, Ctrl+C and Ctrl+V cut, copy and paste hosts through their button
                // handlers.
                btnCutHost_Click(sender, e);
            }
            else if (e.KeyCode == Keys.C && e.Control == true)
            {
                btnCopyHost_Click(sender, e);
            }
            else if (e.KeyCode == Keys.V && e.Control == true)
            {
                btnPasteHost_Click(sender, e);
            }

            // Подготовка меню операций с объектами в списке мониторинга
            if (listViewHost1.SelectedItems.Count > 0)
            {
                // Any selection enables the edit, delete, cut, copy and batch-change commands on
                // both the toolbar and the list context menu.
                btnDeleteHost.Enabled = true;
                btnEditHost.Enabled = true;
                btnSelectAll.Enabled = true;
                btnCutHost.Enabled = true;
                btnCopyHost.Enabled = true;
                cntLvhEditHost.Enabled = true;
                cntLvhDeleteHost.Enabled = true;
                cntLvhSelectAll.Enabled = true;
                cntLvhCutHost.Enabled = true;
                cntLvhCopyHost.Enabled = true;
                cntLvhChangeAlarmNotifications.Enabled = true;
                cntLvhChangePingOptions.Enabled = true;
                cntLvhChangeLogStatisticsOptions.Enabled = true;
                // These two are set again in the inner branch, which decides their final state:
                // with two or more items selected, Trace and External commands end up disabled.
                cntLvhTrace.Enabled = true;
                cntLvhExternalCommands.Enabled = true;

                // Commands that act on the logs or statistics of one host are enabled only when
                // exactly one item is selected.
                if (listViewHost1.SelectedItems.Count == 1)
                {
                    btnOpenAlarmLog.Enabled = true;
                    btnOpenPingLog.Enabled = true;
                    btnOpenPingStatistics.Enabled = true;

                    btnOpenAlarmLog1.Enabled = true;
                    btnOpenPingLog1.Enabled = true;
                    btnOpenPingStatistics1.Enabled = true;

                    btnClearAlarmLog.Enabled = true;
                    btnClearAllPingLog.Enabled = true;
                    btnClearPingStatistics.Enabled = true;

                    cntLvhAlarmLog.Enabled = true;
                    cntLvhPingLog.Enabled = true;
                    cntLvhPingStatistics.Enabled = true;
                    cntLvhTrace.Enabled = true;
                    cntLvhExternalCommands.Enabled = true;
                }
                else
                {
                    // Multiple selection: per-host log and statistics commands are turned off.
                    btnOpenAlarmLog.Enabled = false;
                    btnOpenPingLog.Enabled = false;
                    btnOpenPingStatistics.Enabled = false;

                    btnOpenAlarmLog1.Enabled = false;
                    btnOpenPingLog1.Enabled = false;
                    btnOpenPingStatistics1.Enabled = false;

                    btnClearAlarmLog.Enabled = false;
                    btnClearAllPingLog.Enabled = false;
                    btnClearPingStatistics.Enabled = false;

                    cntLvhAlarmLog.Enabled = false;
                    cntLvhPingLog.Enabled = false;
                    cntLvhPingStatistics.Enabled = false;
                    cntLvhTrace.Enabled = false;
                    cntLvhExternalCommands.Enabled = false;
                }
                // Export is available for any non-empty selection, single or multiple.
                cntLvhExport.Enabled = true;
            }
            else
            {
                // Empty selection: every item-specific command is disabled, with the three Clear
                // buttons below as the exception that is set to true.
                btnDeleteHost.Enabled = false;
                btnEditHost.Enabled = false;
                btnSelectAll.Enabled = false;
                btnCutHost.Enabled = false;
                btnCopyHost.Enabled = false;
                cntLvhEditHost.Enabled = false;
                cntLvhDeleteHost.Enabled = false;
                cntLvhSelectAll.Enabled = false;
                cntLvhCutHost.Enabled = false;
                cntLvhCopyHost.Enabled = false;
                cntLvhChangeAlarmNotifications.Enabled = false;
                cntLvhChangePingOptions.Enabled = false;
                cntLvhChangeLogStatisticsOptions.Enabled = false;

                btnOpenAlarmLog.Enabled = false;
                btnOpenPingLog.Enabled = false;
                btnOpenPingStatistics.Enabled = false;

                btnOpenAlarmLog1.Enabled = false;
                btnOpenPingLog1.Enabled = false;
                btnOpenPingStatistics1.Enabled = false;

                btnClearAlarmLog.Enabled = true;
                btnClearAllPingLog.Enabled = true;
                btnClearPingStatistics.Enabled = true;

                cntLvhAlarmLog.Enabled = false;
                cntLvhPingLog.Enabled = false;
                cntLvhPingStatistics.Enabled = false;
                cntLvhTrace.Enabled = false;
                cntLvhExternalCommands.Enabled = false;
                // Export needs at least one selected item.
                cntLvhExport.Enabled = false;
            }
        }
        #endregion
        #endregion

        #region Обработка событий основного окна
        /// <summary>
        /// Обработка события "О программе"
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            // Clears any pending tooltip before the modal dialog opens.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            // The dialog receives the monitor settings status code and the client, and is disposed
            // after closing.
            AboutForm af = new AboutForm(MonitorSettings_StatusCode, _client);
            af.ShowDialog();
            af.Dispose();
        }

        /// <summary>
        /// Обработка события назначения регистрационного ключа
        /// </summary>
        private void btnKey_Click(object sender, EventArgs e)
        {
            // Same tooltip reset as the other toolbar handlers.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            Cursor = Cursors.WaitCursor;
            try
            {
                // Fetches fresh service settings before the registration dialog so it works with
                // the current server values rather than the cached DataSet.
                DS_ServiceSettings = _client.Get_DS_ServiceSettings();
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box, and the method returns without
                // opening the dialog.
                Cursor = Cursors.Default;
                MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")",
                "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The dialog receives the client and both settings DataSets; on OK its edited monitor
            // settings are read back.
            RegForm rf = new RegForm(_client, this.DS_MonitorSettings, DS_ServiceSettings);

            if (rf.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                try
                {
                    // The dialog's DataSet replaces the current one, written to the XML file and
                    // then marked accepted.
                    DS_MonitorSettings = rf.Get_DS_MonitorSettings;
                    DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                    // AcceptChanges runs only after WriteXml succeeds, so a write failure leaves
                    // the changes pending for RejectChanges in the catch.
                    DS_MonitorSettings.AcceptChanges();

                    // A successful registration always restarts: the flag is set, the message is
                    // shown with no option to cancel, then Close() and a new process.
                    flagApplicationRestart = true;

                    MessageBox.Show(Properties.Resources.MainForm_MessageBox18,
                    "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        Close();
                        Process.Start(System.IO.Path.Combine(Application.StartupPath, "PingMonitor.exe"));
                    }
                    catch
                    {
                        /* Игнорируем ошибку*/
                    }
                }
                catch (Exception ex)
                {
                    // Reports the failure to apply or save the new monitor settings.
                    MessageBox.Show(Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")",
                    "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    // Восстановление состояния DataSet до первоначального, перед последними изменениями.
                    DS_MonitorSettings.RejectChanges();
                    Cursor = Cursors.Default;
                }
                Cursor = Cursors.Default;
            }
            // Disposed in every path that reaches this point, whether the dialog returned OK or
            // not.
            rf.Dispose();
            Cursor = Cursors.Default;
        }
        #endregion

        #region Вспомогательные методы

        /// <summary>
        /// Возвращает MD5-хэш указанной строки
        /// </summary>
        /// <param name="input">Строка, для которой необходимо вычислить MD5-хэш</param>
        /// <returns>MD5-хэш указанной строки</returns>
        static string getMd5Hash(string input)
        {
            // Вычисляем хэш-представление в байтах
            MD5 md5Hasher = MD5.Create();
            // Encoding.Default is the system ANSI code page, so a string with non-ASCII characters
            // can hash differently on machines with different code pages; the 16-byte digest
            // becomes a 32-character string below, each byte written as two lowercase hex digits
            // ("x2"), for example 10 as "0a".
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Создаем новый StringBuilder для сбора байтов и создания строки
            StringBuilder r1 = new StringBuilder();

            // Проходим по каждому байту хэш-данных
            for (int i = 0; i < data.Length; i++)
            {
                // Форматируем его как шестнадцатеричную строку и добавляем к StringBuilder
                r1.Append(data[i].ToString("x2"));
            }
            // Возвращаем представление в виде строки в шестнадцатеричном формате
            return r1.ToString();
        }
        #endregion

        #endregion
    }
}

/*
 * Prepares the main window when it first loads, but only after the service connection flag is set;
 * otherwise it closes the form at once. It sets tooltip titles with keyboard hints and loads every
 * button and menu image from files under the startup folder. It picks the language flag, label and
 * help file from the current UI culture. It then mirrors the service client's reported state onto
 * the controls: whether pinging runs, which notification channels are on, and whether
 * panelNagScreen replaces the main view. Last, it fills the user drop-down from the service's user
 * table and can log a single password-less user in with full rights.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Net.Mime;
using System.Data;
using System.Text.RegularExpressions;

namespace PingAssist
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs as the form's Load handler. The order of its blocks matters. The culture branches
        /// reuse flag images loaded just before them. The notification status blocks overwrite the
        /// default "on" images set earlier. The StatusTrnProcess block overrides the start/stop
        /// states chosen by the StatusPingProcess block.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Raises the priority of the thread running this handler, which for a Load event is
            // the UI thread. The setting stays on that thread after the method returns.
            Thread.CurrentThread.Priority = ThreadPriority.Highest;
            // The panel starts hidden and is docked to fill its container. If the StatusTrnProcess
            // block below shows it, it then covers the whole area in place of splitContainer2.
            panelNagScreen.Visible = false;
            panelNagScreen.Dock = DockStyle.Fill;
            splitContainer2.Dock = DockStyle.Fill;
            // connectToServiceStatus must be true for loading to go on. It is cleared as soon as
            // it is read, so a later check sees false until something sets it again.
            if (connectToServiceStatus)
            {
                connectToServiceStatus = false;
            }
            else
            {
                // flagMenuExit is set before Close() is called. The return keeps the rest of the
                // setup, including every call on _client, from running on a form that is closing.
                flagMenuExit = true;
                Close();
                return;
            }
            // Matches any run of one or more spaces, so each title below has such runs collapsed
            // to a single space. Example: a button text of "Add  Host" plus " (Ins)" becomes "Add
            // Host (Ins)". Only spaces are matched; tabs or line breaks in a text are kept as they
            // are.
            Regex regToolTipTitle = new Regex(@"\x20+");
            // Buttons with a keyboard shortcut get it appended in parentheses before collapsing;
            // buttons without one get only their cleaned text. Start and Stop both show Shift + P.
            btnStart.ToolTipTitle = regToolTipTitle.Replace(btnStart.Text + " (Shift + P)", " ");
            btnStop.ToolTipTitle = regToolTipTitle.Replace(btnStop.Text + " (Shift + P)", " ");
            btnAddHost.ToolTipTitle = regToolTipTitle.Replace(btnAddHost.Text + " (Ins)", " ");
            btnEditHost.ToolTipTitle = regToolTipTitle.Replace(btnEditHost.Text + " (Enter)", " ");
            btnDeleteHost.ToolTipTitle = regToolTipTitle.Replace(btnDeleteHost.Text + " (Del)", " ");
            btnGroups.ToolTipTitle = regToolTipTitle.Replace(btnGroups.Text, " ");
            btnGroups1.ToolTipTitle = regToolTipTitle.Replace(btnGroups1.Text, " ");
            // AltKey is set here only on btnGroups; btnGroups1 gets no AltKey in this method.
            btnGroups.AltKey = "V";
            btnViewEventLog.ToolTipTitle = regToolTipTitle.Replace(btnViewEventLog.Text, " ");
            btnViewEventLog1.ToolTipTitle = regToolTipTitle.Replace(btnViewEventLog1.Text, " ");
            btnViewHostList.ToolTipTitle = regToolTipTitle.Replace(btnViewHostList.Text, " ");
            btnViewHostList1.ToolTipTitle = regToolTipTitle.Replace(btnViewHostList1.Text, " ");
            btnOpenAlarmLog.ToolTipTitle = regToolTipTitle.Replace(btnOpenAlarmLog.Text, " ");
            btnOpenAlarmLog1.ToolTipTitle = regToolTipTitle.Replace(btnOpenAlarmLog1.Text, " ");
            btnOpenPingLog.ToolTipTitle = regToolTipTitle.Replace(btnOpenPingLog.Text, " ");
            btnOpenPingLog1.ToolTipTitle = regToolTipTitle.Replace(btnOpenPingLog1.Text, " ");
            btnOpenPingStatistics.ToolTipTitle = regToolTipTitle.Replace(btnOpenPingStatistics.Text, " ");
            btnOpenPingStatistics1.ToolTipTitle = regToolTipTitle.Replace(btnOpenPingStatistics1.Text, " ");
            btnSoundNotifications.ToolTipTitle = regToolTipTitle.Replace(btnSoundNotifications.Text + " (Shift + S)", " ");
            btnTrayNotifications.ToolTipTitle = regToolTipTitle.Replace(btnTrayNotifications.Text + " (Shift + T)", " ");
            btnEmailNotifications.ToolTipTitle = regToolTipTitle.Replace(btnEmailNotifications.Text + " (Shift + E)", " ");
            btnNetNotifications.ToolTipTitle = regToolTipTitle.Replace(btnNetNotifications.Text + " (Shift + N)", " ");
            btnSmsNotifications.ToolTipTitle = regToolTipTitle.Replace(btnSmsNotifications.Text, " ");
            btnUsers.ToolTipTitle = regToolTipTitle.Replace(btnUsers.Text, " ");
            btnAddGroup.ToolTipTitle = regToolTipTitle.Replace(btnAddGroup.Text, " ");
            btnEditGroup.ToolTipTitle = regToolTipTitle.Replace(btnEditGroup.Text, " ");
            btnDeleteGroup.ToolTipTitle = regToolTipTitle.Replace(btnDeleteGroup.Text, " ");
            btnCollapseGroup.ToolTipTitle = regToolTipTitle.Replace(btnCollapseGroup.Text, " ");
            btnExpandGroup.ToolTipTitle = regToolTipTitle.Replace(btnExpandGroup.Text, " ");
            btnSelectAll.ToolTipTitle = regToolTipTitle.Replace(btnSelectAll.Text, " ");
            btnCutHost.ToolTipTitle = regToolTipTitle.Replace(btnCutHost.Text + " (Ctrl + X)", " ");
            btnCopyHost.ToolTipTitle = regToolTipTitle.Replace(btnCopyHost.Text + " (Ctrl + C)", " ");
            btnPasteHost.ToolTipTitle = regToolTipTitle.Replace(btnPasteHost.Text + " (Ctrl + V)", " ");
            btnAllSettings.ToolTipTitle = regToolTipTitle.Replace(btnAllSettings.Text + " (Ctrl + A)", " ");
            btnMonitorSettings.ToolTipTitle = regToolTipTitle.Replace(btnMonitorSettings.Text + " (Ctrl + M)", " ");
            btnServiceSettings.ToolTipTitle = regToolTipTitle.Replace(btnServiceSettings.Text + " (Ctrl + S)", " ");
            btnServiceSettingsEml.ToolTipTitle = regToolTipTitle.Replace(btnServiceSettingsEml.Text, " ");
            btnServiceSettingsNet.ToolTipTitle = regToolTipTitle.Replace(btnServiceSettingsNet.Text, " ");
            btnServiceSettingsNet.ToolTipTitle = regToolTipTitle.Replace(btnServiceSettingsNet.Text, " ");
            btnServiceSettingsSms.ToolTipTitle = regToolTipTitle.Replace(btnServiceSettingsSms.Text, " ");
            btnServiceSettingsTasks.ToolTipTitle = regToolTipTitle.Replace(btnServiceSettingsTasks.Text, " ");
            btnClearAlarmLog.ToolTipTitle = regToolTipTitle.Replace(btnClearAlarmLog.Text, " ");
            btnClearAllAlarmLog.ToolTipTitle = regToolTipTitle.Replace(btnClearAllAlarmLog.Text, " ");
            btnClearPingLog.ToolTipTitle = regToolTipTitle.Replace(btnClearPingLog.Text, " ");
            btnClearAllPingLog.ToolTipTitle = regToolTipTitle.Replace(btnClearAllPingLog.Text, " ");
            btnClearPingStatistics.ToolTipTitle = regToolTipTitle.Replace(btnClearPingStatistics.Text, " ");
            btnClearAllPingStatistics.ToolTipTitle = regToolTipTitle.Replace(btnClearAllPingStatistics.Text, " ");
            btnClearEventLog.ToolTipTitle = regToolTipTitle.Replace(btnClearEventLog.Text, " ");
            btnGstart.ToolTipTitle = regToolTipTitle.Replace(btnGstart.Text, " ");
            btnContents.ToolTipTitle = regToolTipTitle.Replace(btnContents.Text + " (F1)", " ");
            btnHomePage.ToolTipTitle = regToolTipTitle.Replace(btnHomePage.Text, " ");
            btnBugReport.ToolTipTitle = regToolTipTitle.Replace(btnBugReport.Text, " ");
            btnAbout.ToolTipTitle = regToolTipTitle.Replace(btnAbout.Text, " ");
            btnBuy.ToolTipTitle = regToolTipTitle.Replace(btnBuy.Text, " ");
            btnKey.ToolTipTitle = regToolTipTitle.Replace(btnKey.Text, " ");
            // Every LoadImage call in this method throws if the file is missing under the
            // startup folder. No exception is caught here, so one missing image aborts the rest of
            // the load, including service state and users.
            enUSlanguage.Image = LoadImage("Flags\\us.png");
            // Each flag is loaded twice, once for the menu item's Image and once for the ribbon
            // button's SmallImage. The menu items' images are read back by the culture branches
            // below, so these lines must stay above them.
            btnLanguage_en_US.SmallImage = LoadImage("Flags\\us.png");
            ruRUlanguage.Image = LoadImage("Flags\\ru.png");
            btnLanguage_ru_RU.SmallImage = LoadImage("Flags\\ru.png");
            itITlanguage.Image = LoadImage("Flags\\it.png");
            btnLanguage_it_IT.SmallImage = LoadImage("Flags\\it.png");
            ptPTlanguage.Image = LoadImage("Flags\\pt.png");
            btnLanguage_pt_PT.SmallImage = LoadImage("Flags\\pt.png");
            deDElanguage.Image = LoadImage("Flags\\de.png");
            btnLanguage_de_DE.SmallImage = LoadImage("Flags\\de.png");
            csCZlanguage.Image = LoadImage("Flags\\cz.png");
            btnLanguage_cs_CZ.SmallImage = LoadImage("Flags\\cz.png");
            zhCHSlanguage.Image = LoadImage("Flags\\zh-chs.png");
            btnLanguage_zh_CHS.SmallImage = LoadImage("Flags\\zh-chs.png");
            zhCHTlanguage.Image = LoadImage("Flags\\zh-cht.png");
            btnLanguage_zh_CHT.SmallImage = LoadImage("Flags\\zh-cht.png");

            // Picks the current language by an exact match on the UI culture name. Names not
            // listed, such as a neutral "ru" or a regional "en-GB", fall through to the English
            // (US) branch at the end. Each branch copies the flag image and text from the matching
            // menu item and loads a separate 32-pixel flag for btnLanguages. It also sets a fixed
            // native-language label and login tooltip title, and points helpProvider1 at a .chm
            // file under Help in the startup folder.
            if (Thread.CurrentThread.CurrentUICulture.ToString() == "ru-RU")
			{
				languages.Image = ruRUlanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\ru32.png");
				languages.Text = ruRUlanguage.Text;
				btnLanguages.Text = "Русский (Россия)";
                btnLogin.ToolTipTitle = "Авторизация";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
			}
			else if (Thread.CurrentThread.CurrentUICulture.ToString() == "en-US")
			{
				languages.Image = enUSlanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\us32.png");
				languages.Text = enUSlanguage.Text;
				btnLanguages.Text = "English (US)";
                btnLogin.ToolTipTitle = "Authentication";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
			}
			else if (Thread.CurrentThread.CurrentUICulture.ToString() == "it-IT")
			{
				languages.Image = itITlanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\it32.png");
				languages.Text = itITlanguage.Text;
				btnLanguages.Text = "Italiano (Italia)";
                btnLogin.ToolTipTitle = "Autenticazione";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
			}
			else if (Thread.CurrentThread.CurrentUICulture.ToString() == "pt-PT")
			{
				languages.Image = ptPTlanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\pt32.png");
				languages.Text = ptPTlanguage.Text;
				btnLanguages.Text = "Português";
                btnLogin.ToolTipTitle = "Autenticação";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
			}
			else if (Thread.CurrentThread.CurrentUICulture.ToString() == "de-DE")
			{
				languages.Image = deDElanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\de32.png");
				languages.Text = deDElanguage.Text;
				btnLanguages.Text = "Deutsch (Deutschland)";
                btnLogin.ToolTipTitle = "Authentifikation";
                // de-DE is the only branch that selects German.chm; every other branch, including
                // the fallback, uses English.chm.
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\German.chm";
			}
            else if (Thread.CurrentThread.CurrentUICulture.ToString() == "cs-CZ")
            {
                languages.Image = csCZlanguage.Image;
                btnLanguages.Image = LoadImage("Flags\\cz32.png");
                languages.Text = csCZlanguage.Text;
                btnLanguages.Text = "Česky (Česko)";
                btnLogin.ToolTipTitle = "Ověření pravosti";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
            }
			else if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CHS")
			{
				languages.Image = zhCHSlanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\zh-chs32.png");
				languages.Text = zhCHSlanguage.Text;
				btnLanguages.Text = "簡體中文";
                btnLogin.ToolTipTitle = "权限";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
			}
			else if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CHT")
			{
				languages.Image = zhCHTlanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\zh-cht32.png");
				languages.Text = zhCHTlanguage.Text;
				btnLanguages.Text = "繁體中文";
                btnLogin.ToolTipTitle = "權限";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
			}
			else
			{
				// Fallback for any culture not matched above; it sets the same values as the en-US
				// branch.
				languages.Image = enUSlanguage.Image;
				btnLanguages.Image = LoadImage("Flags\\us32.png");
				languages.Text = enUSlanguage.Text;
				btnLanguages.Text = "English (US)";
                btnLogin.ToolTipTitle = "Authentication";
                helpProvider1.HelpNamespace = Application.StartupPath + "\\Help\\English.chm";
			}
			// The orb menu and several ribbon buttons load the same file through separate calls.
			// For example, start32.png is loaded once for the orb Start item and again for
			// btnStart.
			ribbon1.OrbImage = LoadImage("orb32.png");
			ribbonOrbMenuStart.Image = LoadImage("start32.png");
            ribbonOrbMenuStop.Image = LoadImage("stop32.png");
            ribbonOrbMenuSettings.Image = LoadImage("settingsall32.png");
            btnStart.Image = LoadImage("start32.png");
            btnStart.SmallImage = LoadImage("start16.gif");
            btnStop.Image = LoadImage("stop32.png");
            btnStop.SmallImage = LoadImage("stop16.gif");
            btnViewEventLog.Image = LoadImage("eventlogshow32.png");
            btnViewEventLog1.Image = LoadImage("eventlogshow32.png");
            btnViewEventLog.SmallImage = LoadImage("eventlogshow16.gif");
            btnViewEventLog1.SmallImage = LoadImage("eventlogshow16.gif");
            btnOpenAlarmLog.Image = LoadImage("alarmlogshow32.png");
            btnOpenAlarmLog1.Image = LoadImage("alarmlogshow32.png");
            btnOpenAlarmLog.SmallImage = LoadImage("alarmlogshow16.gif");
            btnOpenAlarmLog1.SmallImage = LoadImage("alarmlogshow16.gif");
            btnClearAlarmLog.Image = LoadImage("alarmlogclear32.png");
            btnClearAlarmLog.SmallImage = LoadImage("alarmlogclear16.gif");
            btnClearAllAlarmLog.Image = LoadImage("alarmlogclearall32.png");
            btnClearAllAlarmLog.SmallImage = LoadImage("alarmlogclearall16.gif");
            btnOpenPingLog.Image = LoadImage("pinglogshow32.png");
            btnOpenPingLog1.Image = LoadImage("pinglogshow32.png");
            btnOpenPingLog.SmallImage = LoadImage("pinglogshow16.gif");
            btnOpenPingLog1.SmallImage = LoadImage("pinglogshow16.gif");
            btnClearPingLog.Image = LoadImage("pinglogclear32.png");
            btnClearPingLog.SmallImage = LoadImage("pinglogclear16.gif");
            btnClearAllPingLog.Image = LoadImage("pinglogclearall32.png");
            btnClearAllPingLog.SmallImage = LoadImage("pinglogclearall16.gif");
            btnOpenPingStatistics.Image = LoadImage("pingstatisticsshow32.png");
            btnOpenPingStatistics1.Image = LoadImage("pingstatisticsshow32.png");
            btnOpenPingStatistics.SmallImage = LoadImage("pingstatisticsshow16.gif");
            btnOpenPingStatistics1.SmallImage = LoadImage("pingstatisticsshow16.gif");
            btnClearPingStatistics.Image = LoadImage("pingstatisticsclear32.png");
            btnClearPingStatistics.SmallImage = LoadImage("pingstatisticsclear16.gif");
            btnClearAllPingStatistics.Image = LoadImage("pingstatisticsclearall32.png");
            btnClearAllPingStatistics.SmallImage = LoadImage("pingstatisticsclearall16.gif");
            btnClearEventLog.Image = LoadImage("eventlogclear32.png");
            btnClearEventLog.SmallImage = LoadImage("eventlogclear16.gif");
            // All five notification buttons start with their "on" images here. Email, network and
            // SMS are overwritten further down from the service's reported status. Sound and tray
            // keep these images for the rest of this method.
            btnSoundNotifications.Image = LoadImage("soundntfon32.png");
            btnSoundNotifications.SmallImage = LoadImage("soundntfon16.gif");
            btnTrayNotifications.Image = LoadImage("trayntfon32.png");
            btnTrayNotifications.SmallImage = LoadImage("trayntfon16.gif");
            btnEmailNotifications.Image = LoadImage("emailntfon32.png");
            btnEmailNotifications.SmallImage = LoadImage("emailntfon16.gif");
            btnNetNotifications.Image = LoadImage("netntfon32.png");
            btnNetNotifications.SmallImage = LoadImage("netntfon16.gif");
            btnSmsNotifications.Image = LoadImage("smsntfon32.png");
            btnSmsNotifications.SmallImage = LoadImage("smsntfon16.png");
            // Collapse, expand, select-all, cut and copy use the same 16-pixel file for both Image
            // and SmallImage, so they have no separate large image.
            btnCollapseGroup.Image = LoadImage("collapse16.png");
            btnCollapseGroup.SmallImage = LoadImage("collapse16.png");
            btnExpandGroup.Image = LoadImage("expand16.png");
            btnExpandGroup.SmallImage = LoadImage("expand16.png");
            btnAddHost.Image = LoadImage("addhost32.png");
            btnAddHost.SmallImage = LoadImage("addhost16.gif");
            btnEditHost.Image = LoadImage("edithost32.png");
            btnEditHost.SmallImage = LoadImage("edithost16.gif");
            btnDeleteHost.Image = LoadImage("deletehost32.png");
            btnDeleteHost.SmallImage = LoadImage("deletehost16.gif");
            btnSelectAll.Image = LoadImage("select16.gif");
            btnSelectAll.SmallImage = LoadImage("select16.gif");
            btnCutHost.Image = LoadImage("cut16.gif");
            btnCutHost.SmallImage = LoadImage("cut16.gif");
            btnCopyHost.Image = LoadImage("copy16.gif");
            btnCopyHost.SmallImage = LoadImage("copy16.gif");
            btnPasteHost.Image = LoadImage("paste32.png");
            btnPasteHost.SmallImage = LoadImage("paste16.gif");
            btnGroups.Image = LoadImage("groupson-32.png");
            btnGroups1.Image = LoadImage("groupson-32.png");
            btnGroups.SmallImage = LoadImage("groupson-16.gif");
            btnGroups1.SmallImage = LoadImage("groupson-16.gif");
            btnAddGroup.Image = LoadImage("addgroup32.png");
            btnAddGroup.SmallImage = LoadImage("addgroup16.gif");
            btnDeleteGroup.Image = LoadImage("deletegroup32.png");
            btnDeleteGroup.SmallImage = LoadImage("deletegroup16.gif");
            btnEditGroup.Image = LoadImage("editgroup32.png");
            btnEditGroup.SmallImage = LoadImage("editgroup16.gif");
            btnGstart.Image = LoadImage("gstart32.png");
            btnGstart.SmallImage = LoadImage("gstart16.gif");
            btnContents.Image = LoadImage("contents32.png");
            btnContents.SmallImage = LoadImage("contents16.gif");
            btnHomePage.Image = LoadImage("homepage32.png");
            btnHomePage.SmallImage = LoadImage("homepage16.gif");
            btnBugReport.Image = LoadImage("bugreport32.png");
            btnBugReport.SmallImage = LoadImage("bugreport16.gif");
            btnAbout.Image = LoadImage("about32.png");
            btnAbout.SmallImage = LoadImage("about16.gif");
            btnBuy.Image = LoadImage("buy32.png");
            btnBuy.SmallImage = LoadImage("buy16.gif");
            btnKey.Image = LoadImage("key32.png");
            btnKey.SmallImage = LoadImage("key16.gif");

            // A value of exactly 1 selects the graphical icons for both view buttons. Any other
            // value, including 0 or an out-of-range number, selects the normal icons.
            if (MonitorSettings_HostListStyle == 1)
            {
                btnViewHostList.Image = LoadImage("graphical32.png");
                btnViewHostList1.Image = LoadImage("graphical32.png");
                btnViewHostList.SmallImage = LoadImage("graphical16.png");
                btnViewHostList1.SmallImage = LoadImage("graphical16.png");
            }
            else
            {
                btnViewHostList.Image = LoadImage("normal32.png");
                btnViewHostList1.Image = LoadImage("normal32.png");
                btnViewHostList.SmallImage = LoadImage("normal16.png");
                btnViewHostList1.SmallImage = LoadImage("normal16.png");
            }
            // These four buttons always get their own fixed icon, whatever
            // MonitorSettings_HostListStyle holds.
            btnViewHostListNormal.SmallImage = LoadImage("normal16.png");
            btnViewHostListNormal1.SmallImage = LoadImage("normal16.png");
            btnViewHostListGraphical.SmallImage = LoadImage("graphical16.png");
            btnViewHostListGraphical1.SmallImage = LoadImage("graphical16.png");

            btnLogin.Image = LoadImage("login32.png");
            btnLogin.SmallImage = LoadImage("login16.gif");
            btnUsers.Image = LoadImage("users32-1.png");
            btnUsers.SmallImage = LoadImage("users16.gif");
            // ribbonPanel9 reuses the same login32.png file as btnLogin for its panel image.
            ribbonPanel9.Image = LoadImage("login32.png");

            btnAllSettings.Image = LoadImage("settingsall32.png");
            btnAllSettings.SmallImage = LoadImage("settingsall16.gif");
            btnMonitorSettings.Image = LoadImage("monitorsettings32.png");
            btnMonitorSettings.SmallImage = LoadImage("monitorsettings16.gif");
            btnServiceSettings.Image = LoadImage("servicesettings32.png");
            btnServiceSettings.SmallImage = LoadImage("servicesettings16.gif");
            btnServiceSettingsEml.Image = LoadImage("serviceemailsettings32.png");
            btnServiceSettingsEml.SmallImage = LoadImage("serviceemailsettings16.gif");
            btnServiceSettingsNet.Image = LoadImage("servicenetsettings32.png");
            btnServiceSettingsNet.SmallImage = LoadImage("servicenetsettings16.gif");
            btnServiceSettingsSms.Image = LoadImage("servicesmssettings32.png");
            btnServiceSettingsSms.SmallImage = LoadImage("servicesmssettings16.png");
            btnServiceSettingsTasks.Image = LoadImage("servicesettingstasks32.png");
            btnServiceSettingsTasks.SmallImage = LoadImage("servicesettingstasks16.gif");

            // StatusPingProcess from the service client decides whether Start or Stop is usable.
            // Each enable state is applied in three places: the ribbon button, the tray context
            // menu item and the orb menu item. A change to one of these must be made on the other
            // two, or they fall out of step.
            if (_client.StatusPingProcess == true)
            {
                Random random = new Random();
                // Random.Next excludes its upper bound, so the interval falls between 7,200,000
                // and 14,399,999 milliseconds: from two hours to just under four hours. A new
                // Random is created on each load, so the interval is drawn anew every time.
                tmrRgn.Interval = random.Next(7200000, 14400000);
                tmrRgn.Start();
                btnStart.Enabled = false;
                trayContextMenuStart.Enabled = false;
                ribbonOrbMenuStart.Enabled = false;
                btnStop.Enabled = true;
                trayContextMenuStop.Enabled = true;
                ribbonOrbMenuStop.Enabled = true;
            }
            else
            {
                // tmrRgn is left stopped when the service reports no ping process.
                tmrRgn.Stop();
                btnStart.Enabled = true;
                trayContextMenuStart.Enabled = true;
                ribbonOrbMenuStart.Enabled = true;
                btnStop.Enabled = false;
                trayContextMenuStop.Enabled = false;
                ribbonOrbMenuStop.Enabled = false;
            }
            // For the email channel, the button images, FlagStatusEmailNotification and
            // MonitorSettings_EnableEmailNotification are all set from the service's value. The
            // local settings therefore follow the service rather than any value they held before.
            // The network and SMS blocks that follow use the same pattern.
            if (_client.StatusEmailNotification == true)
            {
                btnEmailNotifications.Image = LoadImage("emailntfon32.png");
                btnEmailNotifications.SmallImage = LoadImage("emailntfon16.gif");
                FlagStatusEmailNotification = true;
                MonitorSettings_EnableEmailNotification = true;
            }
            else
            {
                btnEmailNotifications.Image = LoadImage("emailntfoff32.png");
                btnEmailNotifications.SmallImage = LoadImage("emailntfoff16.gif");
                FlagStatusEmailNotification = false;
                MonitorSettings_EnableEmailNotification = false;
            }
            // Same pattern for the network channel: images, flag and setting follow
            // StatusNetworkNotification.
            if (_client.StatusNetworkNotification == true)
            {
                btnNetNotifications.Image = LoadImage("netntfon32.png");
                btnNetNotifications.SmallImage = LoadImage("netntfon16.gif");
                FlagStatusNetworkNotification = true;
                MonitorSettings_EnableNetworkNotification = true;
            }
            else
            {
                btnNetNotifications.Image = LoadImage("netntfoff32.png");
                btnNetNotifications.SmallImage = LoadImage("netntfoff16.gif");
                FlagStatusNetworkNotification = false;
                MonitorSettings_EnableNetworkNotification = false;
            }
            // Same pattern for the SMS channel; its small images are .png files, unlike the .gif
            // small images used for email and network.
            if (_client.StatusSmsNotification == true)
            {
                btnSmsNotifications.Image = LoadImage("smsntfon32.png");
                btnSmsNotifications.SmallImage = LoadImage("smsntfon16.png");
                FlagStatusSmsNotification = true;
                MonitorSettings_EnableSmsNotification = true;
            }
            else
            {
                btnSmsNotifications.Image = LoadImage("smsntfoff32.png");
                btnSmsNotifications.SmallImage = LoadImage("smsntfoff16.png");
                FlagStatusSmsNotification = false;
                MonitorSettings_EnableSmsNotification = false;
            }

            // StatusTrnProcess being true overrides the ping state set above. It stops tmrRgn
            // again, clears FlagStatusPingProcess, and enables Start with Stop disabled, even if
            // pinging was reported as running. It then swaps splitContainer2 for panelNagScreen,
            // hides the ribbon and disables the listed panels. This block must stay after the
            // StatusPingProcess block, or that block would undo these button states.
            if (_client.StatusTrnProcess == true)
            {
                tmrRgn.Stop();
                FlagStatusPingProcess = false;
                panelNagScreen.Visible = true;
                splitContainer2.Visible = false;
                // Panel2 of splitContainer1 is collapsed only when MonitorSettings_ShowEvents is
                // true; otherwise it keeps its current state.
                if (MonitorSettings_ShowEvents == true)
                {
                    splitContainer1.Panel2Collapsed = true;
                }
                // Repaints the form at once so the panel swap is drawn before the remaining
                // control changes run.
                this.Refresh();
                btnStart.Enabled = true;
                trayContextMenuStart.Enabled = true;
                ribbonOrbMenuStart.Enabled = true;
                btnStop.Enabled = false;
                trayContextMenuStop.Enabled = false;
                ribbonOrbMenuStop.Enabled = false;
                ribbon1.Visible = false;
                // The listed ribbon panels are disabled in addition to the ribbon being hidden.
                // Any panel not named in this list keeps its current enabled state.
                ribbonPanel1.Enabled = false;
                ribbonPanel2.Enabled = false;
                ribbonPanel3.Enabled = false;
                ribbonPanel4.Enabled = false;
                ribbonPanel1.Enabled = false;
                ribbonPanel6.Enabled = false;
                ribbonPanel7.Enabled = false;
                ribbonPanel8.Enabled = false;
                ribbonPanel9.Enabled = false;
                ribbonPanel10.Enabled = false;
                ribbonPanel11.Enabled = false;
                ribbonPanel12.Enabled = false;
                ribbonPanel13.Enabled = false;
                ribbonPanel14.Enabled = false;
                ribbonPanel15.Enabled = false;
                ribbonPanel18.Enabled = false;
            }
             
            // Only the user list is inside the try. Any exception goes to the catch below: one
            // from the service call, or one from reading the table, such as an empty Tables
            // collection or a missing Name, Id or Password column. The form stays open, with
            // whatever users were added before the failure.
            try
            {
                DS_Users = _client.Get_DS_Users();
                // A null data set skips user setup entirely: no drop-down items are added and no
                // login state changes.
                if (DS_Users != null)
                {
                    // Each row of the first table becomes one drop-down button. The button shows
                    // the Name column and keeps the Id column as a string in Tag.
                    foreach (DataRow dr in DS_Users.Tables[0].Rows)
                    {
                        RibbonItem ri = new RibbonButton();
                        ri.Text = dr["Name"].ToString();
                        ri.Tag = dr["Id"].ToString();
                        txtUser.DropDownItems.Add(ri);
                    }
                    // The decision counts drop-down items rather than rows, so any items already
                    // in txtUser before the loop are counted too. With zero items, neither branch
                    // runs.
                    if (txtUser.DropDownItems.Count == 1)
                    {
                        DataRow dr = DS_Users.Tables[0].Rows[0];
                        // With exactly one user whose Password column is empty, that user is
                        // logged in automatically: every User right is set to true and the name is
                        // shown. The login button also switches to the log-off text and both entry
                        // boxes are disabled. If that single user has a non-empty password,
                        // nothing is filled in here.
                        if (dr["Password"].ToString() == "")
                        {
                            User.AdminStatus = true;
                            User.LoginStatus = true;
                            User.StartStopPing = true;
                            User.EditHost = true;
                            User.EditMonitorSettings = true;
                            User.EditServiceSettings = true;
                            User.EnableDisableMonitorNotifications = true;
                            User.EnableDisableServiceNotifications = true;
                            User.ClearLogsAndStatistics = true;
                            txtUser.TextBoxText = txtUser.DropDownItems[0].Text;
                            btnLogin.Text = PingAssist.Properties.Resources.MainForm_btnLogoff;
                            txtUser.Enabled = false;
                            txtPassword.Enabled = false;
                        }
                    }
                    else if (txtUser.DropDownItems.Count > 1)
                    {
                        // With two or more users, the first one's name is preselected, but no
                        // rights are granted and no login state is set here.
                        txtUser.TextBoxText = txtUser.DropDownItems[0].Text;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended on a new line, in parentheses, after the
                // localized warning text.
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}

/*
 * Declares the state that the main monitor window shares across its partial class, and builds the
 * window in a fixed order. The constructor reads the monitor settings and asks the connect dialog
 * for a service address and client. It saves the address under the "Connect" key when it changed,
 * then picks a UI culture from the service's "Language" setting or, when that is missing, from the
 * regional culture. Only then does InitializeComponent create the controls declared here, after
 * which the constructor wires the update worker and timers. MainForm_Shown later relies on these
 * flags, captions and data fields to adjust the ribbon and fetch the main data set, while two
 * alarm timers run from construction, one on a pool thread and one on the UI thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Runtime.InteropServices;

using System.Security.Cryptography;
using ServerClient;
using Timer = System.Windows.Forms.Timer;

namespace PingAssist
{
    public partial class MainForm : Form
    {
        #region Fields
            #region Monitor Settings
                /// <summary>
                /// All three stay null until MainForm_Shown copies the designer captions into them,
                /// so code that runs earlier, such as the constructor, has no full caption to
                /// restore from.
                /// </summary>
                private string ribbonPanel7Text;
                private string ribbonPanel8Text;
                private string ribbonPanel13Text;
                private bool flagMenuExit = false;
                private bool flagGetDT_Results = true;
                private DataTable _DT_Results = new DataTable();
                private string currentTooltipTitle;     
                private object currentControl;		
                private string ToolTipText = "";
                private string ToolTipTitle = "";
                private Image ControlIm;
                private int ToolTipLeft;
                private int ToolTipTop = 135;
                private IWin32Window iWin32Ribbon;
                private bool MonitorSizes_HostFormDetailed = false;
                private bool MonitorSizes_GroupFormDetailed = false;
                /// <summary>
                /// Both settings files live in the common application data folder, so every user of
                /// the machine shares them.
                /// </summary>
                private string MonitorSettings_FileName = Application.CommonAppDataPath + @"\msetup.xml";
                private string MonitorSizes_FileName = Application.CommonAppDataPath + @"\msizes.xml";
                /// <summary>
                /// Tables[0] is used as a key/value table with "Key" and "Value" columns. The
                /// constructor finds or adds the "Connect" row in it and writes the whole set back
                /// to MonitorSettings_FileName.
                /// </summary>
                private DataSet DS_MonitorSettings = new DataSet();
                private DataSet DS_MonitorSizes = new DataSet();
                /// <summary>
                /// Replaced in the constructor, before InitializeComponent, with the copy returned
                /// by Get_DS_ServiceSettings. The constructor reads the stored "Language" value
                /// from its first table.
                /// </summary>
                private DataSet DS_ServiceSettings = new DataSet();
                private int Splitter1Height;
                private int Splitter2Width;
                /// <summary>
                /// Value in seconds. It is multiplied by 1000 when applied to tmrUpdateResults.
                /// </summary>
                private int RelustsUpdateInterval = 1;
                private string MonitorSettings_Code = "";
                private int MonitorSettings_StatusCode = -1;
                /// <summary>
                /// Default address, used until the settings file or the connect dialog supplies
                /// another. A changed address is saved under the "Connect" key.
                /// </summary>
                public string MonitorSettings_ServiceAddress = "localhost";
                private byte MonitorSettings_HostListStyle = 1;
                private string MonitorSettings_SoundAlarmOn = "";          
                private string MonitorSettings_SoundAlarmOff = "";
                /// <summary>
                /// Read in MainForm_Shown: when false, btnSoundNotifications gets its "off" icons
                /// in both sizes. The flag itself is not changed there, so the icon reflects the
                /// setting the form started with.
                /// </summary>
                private bool MonitorSettings_EnableSoundNotification = true;
                /// <summary>
                /// Gets the same treatment for btnTrayNotifications when false at show time; no
                /// panel is collapsed or disabled for this one.
                /// </summary>
                private bool MonitorSettings_EnableTrayNotification = true;
                private bool MonitorSettings_ConfirmSoundAlarm = false;
                /// <summary>
                /// Read once in MainForm_Shown. When false, both groups buttons take their "off"
                /// icons, splitContainer2.Panel1 is collapsed and ribbonPanel1 is disabled, making
                /// this the only one of these settings that disables a ribbon panel.
                /// </summary>
                private bool MonitorSettings_ShowGroups = true;
                /// <summary>
                /// When false at show time, splitContainer1.Panel2 is collapsed and both
                /// btnViewEventLog and btnViewEventLog1 show their hide icons in both sizes.
                /// </summary>
                private bool MonitorSettings_ShowEvents = true;
                private bool MonitorSettings_EnableEmailNotification = true;
                private bool MonitorSettings_EnableNetworkNotification = true;
                private bool MonitorSettings_EnableSmsNotification = true;
                private int MonitorSettings_ProgressbarMxmValue = 500;
                /// <summary>
                /// Set from ConnectForm.GetClientName only when the connect dialog returns OK; on
                /// any other result it keeps its initial value here.
                /// </summary>
                private string clientName = "";
                private bool FlagStatusPingProcess = false;
                private bool FlagStatusEmailNotification = false;
                private bool FlagStatusNetworkNotification = false;
                private bool FlagStatusSmsNotification = false;
                /// <summary>
                /// Native call into Netapi32 with Unicode marshalling, so the strings are passed as
                /// UTF-16.
                /// </summary>
                [DllImport("Netapi32", CharSet = CharSet.Unicode)]
                public extern static int NetMessageBufferSend(string servername, string msgname, string fromname, string buf, int buflen);
            #endregion

            #region Users
                // User account
                struct UserAccount
                {
                    public string Name;
                    public string Password;
                    public bool LoginStatus;
                    public bool AdminStatus;
                    public bool StartStopPing;
                    public bool EditHost;
                    public bool EditServiceSettings;
                    public bool EnableDisableServiceNotifications;
                    public bool EnableDisableMonitorNotifications;
                    public bool EditMonitorSettings;
                    public bool ClearLogsAndStatistics;
                }
                /// <summary>
                /// User is a struct value. new UserAccount() gives null strings and every flag
                /// false, and a copy read into a local is independent, so changes must be made on
                /// User itself to last.
                /// </summary>
                private UserAccount User = new UserAccount();
                private DataSet DS_Users = new DataSet();
            #endregion

            #region Commands
                /// <summary>
                /// Keeps the int default of 0 until MainForm_Shown receives a non-null data set, at
                /// which point it takes the number the service sent with it.
                /// </summary>
                private int DS_Main_Number;
                private int _DS_Main_Number = 0;
                private string DT_Results_Number = "";
                private List<int> IdHostForCmd = new List<int>();
            #endregion

            #region View
                private bool flagDisableItemCheckedlistViewHost1 = false;
                private bool flagDisableItemCheckedTreeView1 = false;
                private bool flagDisableLoadlistViewHost1 = false;
                private bool flagBlockedDS_UpdateReusts = false;  
                private TreeNode selectedNodeFofDragDrop = null;
                private TreeNode searchSelecteNodeForReloadTreeView = null;
                private int SortTypeColumn1 = 1;
            #endregion

            #region Cut, copy and delete 
                private ArrayList CutCopyDeleteList = new System.Collections.ArrayList();
            #endregion

            #region Etc
                /// <summary>
                /// A Windows Forms timer, so its Tick runs on the UI thread and its handler may
                /// touch controls directly, unlike timerAlarmNotifications.
                /// </summary>
                Timer timerScrolling = new Timer();
                /// <summary>
                /// Assigned only after a confirmed connect dialog and otherwise stays null.
                /// MainForm_Shown still calls _client.Get_DS_Main inside its try block, so in that
                /// case the call throws, the error box is shown and the tree is not filled.
                /// </summary>
                private Client _client;
                private ProgressODoom.ProgressBarEx TimeAnswerPgoressBar;
                private ProgressODoom.PlainBackgroundPainter plainBackgroundPainterTimeAnswerPgoressBar;
                private ProgressODoom.JavaProgressPainter javaProgressPainterTimeAnswerPgoressBar;
                private ProgressODoom.StyledBorderPainter styledBorderPainterTimeAnswerPgoressBar;        
                Timer timerExpand = new Timer();
                private bool IsCopy;
                private TreeNode dragNode;
                private TreeNode tempDropNode;
                /// <summary>
                /// Started from the constructor whether or not the connect dialog was confirmed, so
                /// its Elapsed handler runs every 3000 ms even when _client is null.
                /// </summary>
                System.Timers.Timer timerAlarmNotifications = new System.Timers.Timer();
                /// <summary>
                /// Also started in the constructor without any connection check. Being a Windows
                /// Forms timer, its ticks are delivered through the message loop, so none arrive
                /// until the form's loop is running.
                /// </summary>
                Timer timerAlarmSoundNotifications = new Timer();
                /// <summary>
                /// Lock object for the alarm notification state. The alarm timer fires off the UI
                /// thread, so that state can be reached from two threads.
                /// </summary>
                private object AlarmNotificationLocker = new object();
                /// <summary>
                /// Pending tray messages for alarms switching on, kept separate from those
                /// switching off.
                /// </summary>
                private List<string> TrayMessagesAlarmOn = new List<string>();
                /// <summary>
                /// List&lt;string&gt; is not safe for concurrent use, so code on the pool-thread
                /// alarm timer and on the UI thread that touches this list or TrayMessagesAlarmOn
                /// should hold the same lock.
                /// </summary>
                private List<string> TrayMessagesAlarmOff = new List<string>();
                Timer timerToolTip = new Timer();
                private bool TrayNotificationAlarmOn;
                private bool TrayNotificationAlarmOff;
                /// <summary>
                /// Set true by the constructor after a confirmed dialog and by MainForm_Shown once
                /// a data set arrives, and neither sets it back to false. A failed Get_DS_Main in
                /// MainForm_Shown therefore leaves it true whenever the dialog had been confirmed.
                /// </summary>
                private bool connectToServiceStatus = false;
                /// <summary>
                /// MainForm_Shown resets it to 0, together with setting connectToServiceStatus,
                /// only once the main data set has loaded.
                /// </summary>
                private byte _connectToServiceStatus = 0;
                private bool minimizedToTray = false;
                private System.Collections.Generic.List<string> UpdateResultsIdList = new System.Collections.Generic.List<string>();
                /// <summary>
                /// General lock object, kept separate from AlarmNotificationLocker.
                /// </summary>
                private object locker = new object();
            #endregion

            #region Components
                private IContainer components;
                private Ribbon ribbon1;
                private RibbonTab ribbonTab1;
                private RibbonTab ribbonTab2;
                private RibbonPanel ribbonPanel1;
                private RibbonButton btnAddGroup;
                private RibbonButton btnEditGroup;
                private RibbonButton btnDeleteGroup;
                private RibbonPanel ribbonPanel2;
                private RibbonButton btnAddHost;
                private RibbonButton btnEditHost;
                private RibbonButton btnDeleteHost;
                private SplitContainer splitContainer1;
                private SplitContainer splitContainer2;
                /// <summary>
                /// MainForm_Shown fills it through Load_TreeView1 only after Get_DS_Main returns a
                /// data set, then selects the first root node and expands every node.
                /// </summary>
                private TreeViewGroup treeView1;
                private ImageList imageListDrag;
                private ListViewHost listViewHost1;
                private ColumnHeader columnHost;
                private ColumnHeader columnTimeAnswer;
                private ColumnHeader columnMinTimeAnswer;
                private ColumnHeader columnAvTimeAnswer;
                private ColumnHeader columnMaxTimeAnswer;
                private ColumnHeader columnLoss;
                private RibbonPanel ribbonPanel3;
                private RibbonButton btnGroups1;
                private RibbonButton btnSelectAll;
                private RibbonButton btnCutHost;
                private RibbonButton btnCopyHost;
                private RibbonSeparator ribbonSeparator1;
                private RibbonPanel ribbonPanel4;
                private RibbonButton btnStart;
                private RibbonButton btnStop;
                /// <summary>
                /// Created by InitializeComponent, so it is null before that call. The constructor
                /// sets its Interval afterwards, and MainForm_Shown enables it whether or not the
                /// main data set loaded.
                /// </summary>
                private Timer tmrUpdateResults;
                private ColumnHeader columnDuration;
                /// <summary>
                /// Created by InitializeComponent. The constructor adds bkgUpdateResults_DoWork to
                /// it right after, and DoWork runs on a pool thread rather than the UI thread.
                /// </summary>
                private BackgroundWorker bkgUpdateResults;
                private BackgroundWorker bkgSound;
                private NotifyIcon trayIcon;
                private RibbonButton btnShowGroups;
                private RibbonButton btnViewEventLog1;
                private RibbonPanel ribbonPanel6;
                private RibbonButton btnGroups;
                private RibbonButton btnViewHostList;
                /// <summary>
                /// MainForm_Shown sets this caption from btnSoundNotifications' size mode, not from
                /// the panel's own size. With a medium button, a caption such as "Alarm sound"
                /// becomes "Alarm ...".
                /// </summary>
                private RibbonPanel ribbonPanel7;
                /// <summary>
                /// Its caption follows btnEmailNotifications' size mode in MainForm_Shown, and a
                /// compact button leaves this panel with an empty caption.
                /// </summary>
                private RibbonPanel ribbonPanel8;
                private RibbonButton btnSoundNotifications;
                private RibbonButton btnTrayNotifications;
                private RibbonButton btnEmailNotifications;
                private RibbonButton btnNetNotifications;
                private RibbonPanel ribbonPanel9;
                private RibbonComboBox txtUser;
                private RibbonTextBox txtPassword;
                private RibbonButton btnLogin;
                private RibbonButton ribbonButton13;
                private RibbonButton btnUsers;
                private RibbonTab ribbonTab3;
                private RibbonPanel ribbonPanel10;
                private RibbonButton btnAllSettings;
                private RibbonPanel ribbonPanel12;
                private RibbonButton btnServiceSettingsEml;
                private RibbonButton btnServiceSettingsNet;
                private RibbonOrbMenuItem ribbonOrbMenuStart;
                private RibbonOrbMenuItem ribbonOrbMenuStop;
                private RibbonSeparator ribbonSeparator2;
                private RibbonOrbMenuItem ribbonOrbMenuSettings;
                private RibbonButton btnPasteHost;
                /// <summary>
                /// Its caption is driven by btnOpenAlarmLog1's size mode in MainForm_Shown. At any
                /// size other than medium or compact, the full saved caption from ribbonPanel13Text
                /// is shown unchanged.
                /// </summary>
                private RibbonPanel ribbonPanel13;
                private RibbonButton btnOpenAlarmLog1;
                private RibbonButton btnOpenPingLog1;
                private RibbonTab ribbonTab4;
                private RibbonButton ribbonButton20;
                private RibbonButton btnServiceSettingsTasks;
                private RibbonButton btnMonitorSettings;
                private RibbonButton btnServiceSettings;
                private ToolTip toolTip1;
                private RibbonTab ribbonTab5;
                private RibbonPanel ribbonPanel11;
                private RibbonButton btnOpenAlarmLog;
                private RibbonButton btnClearAlarmLog;
                private RibbonSeparator ribbonSeparator3;
                private RibbonButton btnClearAllAlarmLog;
                private RibbonPanel ribbonPanel14;
                private RibbonButton btnOpenPingLog;
                private RibbonButton btnClearPingLog;
                private RibbonSeparator ribbonSeparator4;
                private RibbonButton btnClearAllPingLog;
                private RibbonPanel ribbonPanel15;
                private RibbonButton btnClearEventLog;
                private RibbonPanel ribbonPanel16;
                private RibbonButton btnGstart;
                private RibbonButton btnContents;
                private RibbonButton ribbonButton16;
                private RibbonButton btnHomePage;
                private RibbonPanel ribbonPanel17;
                private RibbonButton btnBuy;
                private RibbonButton btnKey;
                private RibbonButton btnBugReport;
                private RibbonButton btnAbout;
                private RibbonButton btnViewHostListNormal;
                private RibbonButton btnViewHostListGraphical;
                private RibbonButton btnViewEventLog;
                private RibbonButton btnCollapseGroup;
                private RibbonButton btnExpandGroup;
                private ListView listVieweEvent;
                private ColumnHeader columnHeader1;
                private RibbonButton btnViewHostList1;
                private RibbonButton btnViewHostListNormal1;
                private RibbonButton btnViewHostListGraphical1;
                private ImageList imageListTreeViewStatus;
                private StatusStrip statusStrip1;
                private ToolStripStatusLabel statusLabel2;
                private ToolStripStatusLabel statusLabel3;
                private ToolStripStatusLabel statusLabel4;
                private ContextMenuStrip cntLvh;
                private ToolStripMenuItem cntLvhAddHost;
                private ToolStripMenuItem cntLvhEditHost;
                private ToolStripMenuItem cntLvhDeleteHost;
                private ToolStripSeparator toolStripSeparator1;
                private ToolStripMenuItem cntLvhSelectAll;
                private ToolStripMenuItem cntLvhCutHost;
                private ToolStripMenuItem cntLvhCopyHost;
                private ToolStripMenuItem cntLvhPasteHost;
                private ContextMenuStrip cntTrv;
                private ToolStripMenuItem cntTrvAddGroup;
                private ToolStripMenuItem cntTrvEditGroup;
                private ToolStripSeparator toolStripSeparator2;
                private ToolStripMenuItem cntLvhChangeAlarmNotifications;
                private ToolStripMenuItem cntLvhChangePingOptions;
                private ToolStripMenuItem cntLvhChangeLogStatisticsOptions;
                private ToolStripSeparator toolStripSeparator3;
                private ToolStripMenuItem cntLvhAlarmLog;
                private ToolStripMenuItem cntLvhPingLog;
                private ToolStripMenuItem cntLvhPingStatistics;
                private ToolStripMenuItem cntTrvDeleteGroup;
                private ToolStripSeparator toolStripSeparator5;
                private ToolStripMenuItem cntTrvCollapseAll;
                private ToolStripMenuItem cntTrvExpandAll;
                /// <summary>
                /// The constructor recognizes the same eight culture names as the language menu
                /// items and ribbon buttons named after cultures here. A new language needs an
                /// item, a button and a branch in each of the constructor's three selection chains.
                /// </summary>
                private ToolStripSplitButton languages;
                private ToolStripMenuItem enUSlanguage;
                private ToolStripMenuItem ruRUlanguage;
                private ToolStripStatusLabel statusLabel1;
                private ToolStripStatusLabel toolStripStatusLabel1;
                private ToolStripSeparator toolStripSeparator4;
                private ToolStripMenuItem cntLvhTrace;
                private ContextMenuStrip trayContextMenu;
                private ToolStripMenuItem trayContextMenuRestore;
                private ToolStripMenuItem trayContextMenuMinimize;
                private ToolStripSeparator toolStripSeparator6;
                private ToolStripMenuItem trayContextMenuStart;
                private ToolStripMenuItem trayContextMenuStop;
                private ToolStripSeparator toolStripSeparator7;
                private ToolStripMenuItem trayContextMenuHelp;
                private ToolStripSeparator toolStripSeparator8;
                private ToolStripMenuItem trayContextMenuExit;
                private RibbonButton ribbonButton2;
                private RibbonButton btnOpenPingStatistics1;
                private RibbonPanel ribbonPanel18;
                private RibbonButton btnOpenPingStatistics;
                private RibbonButton btnClearPingStatistics;
                private RibbonSeparator ribbonSeparator5;
                private RibbonButton btnClearAllPingStatistics;
                private ContextMenuStrip cntLvEvent;
                private ToolStripMenuItem cntLvEventClearLog;
                private ToolStripSeparator toolStripSeparator9;
                private ToolStripMenuItem cntLvhExport;
                private ToolStripMenuItem cntLvhExternalCommands;
                private ToolStripMenuItem cntLvhExternalCommandsPing;
                private ToolStripMenuItem cntLvhExternalCommandsTracert;
                private ToolStripMenuItem cntLvhExternalCommandsNslookup;
                private ToolStripMenuItem cntLvhExternalCommandsTelnet;
                private ToolStripMenuItem cntLvhExternalCommandsNetsend;
                private RibbonSeparator ribbonSeparator6;
                private RibbonOrbMenuItem ribbonOrbMenuExit;
                private ToolStripMenuItem cntLvhScanerAdd;
                private Timer tmrRgn;
                private Panel panelNagScreen;
                private GroupBox groupBox1;
                private LinkLabel linkLblStart;
                private LinkLabel linkLblBuy;
                private Label labelNag;
                private PictureBox pictureNag;
                private LinkLabel linkLblRegistration;
                /// <summary>
                /// The constructor calls SetShowHelp on this provider right after
                /// InitializeComponent creates it; any earlier call would hit a null field.
                /// </summary>
                private HelpProvider helpProvider1;
                private ToolStripMenuItem itITlanguage;
                private RibbonPanel ribbonPanel5;
                private RibbonButton ribbonButton3;
                private RibbonButton btnLanguages;
                private RibbonButton btnLanguage_en_US;
                private RibbonButton btnLanguage_it_IT;
                private ToolStripMenuItem toolStripMenuItem1;
                private ToolStripMenuItem toolStripMenuItem2;
                private RibbonButton btnLanguage_ru_RU;
                private ToolStripMenuItem ptPTlanguage;
                private RibbonButton btnLanguage_pt_PT;
                private ToolStripMenuItem cntLvEventCopyLog;
                private ToolStripMenuItem deDElanguage;
                private RibbonButton btnLanguage_de_DE;
                private ToolStripMenuItem cntLvhPrint;
                private ImageList imageList1;
                private RibbonButton btnSmsNotifications;
                private RibbonButton btnServiceSettingsSms;
                private ColumnHeader columnIp;
                private ToolStripMenuItem csCZlanguage;
                private RibbonButton btnLanguage_cs_CZ;
                private ToolStripMenuItem zhCHSlanguage;
                private ToolStripMenuItem zhCHTlanguage;
                private RibbonButton btnLanguage_zh_CHS;
                private RibbonButton btnLanguage_zh_CHT;
            #endregion
        #endregion
        #region Constructor
            /// <summary>
            /// Order matters here. Settings are loaded first so the connect dialog can offer the
            /// saved address. The UI culture is set before InitializeComponent so that localized
            /// resources are read in the chosen language. Timers are configured after
            /// InitializeComponent because tmrUpdateResults is created there.
            /// </summary>
            public MainForm()
            {
                // Runs before InitializeComponent, while every designer control field is still
                // null, so it must work only with data such as DS_MonitorSettings and the
                // MonitorSettings_ fields.
                Load_MonitorSettings();

                // The dialog starts from MonitorSettings_ServiceAddress as it stands after
                // loading, which is "localhost" unless the settings supplied another value.
                ConnectForm ConnectForm = new ConnectForm(MonitorSettings_ServiceAddress);              
           
                #region Connect to service

                // Any result other than OK, such as Cancel, skips this whole block. _client stays
                // null, no server message handler is attached, and connectToServiceStatus stays
                // false, so the language block below is skipped as well.
                if (ConnectForm.ShowDialog() == DialogResult.OK)
                {
                    // The settings file is rewritten only when the user picked a different
                    // address. Confirming the same address leaves it untouched.
                    if (MonitorSettings_ServiceAddress != ConnectForm.GetServiceAddress)
                    {                    
                        MonitorSettings_ServiceAddress = ConnectForm.GetServiceAddress;

                        // Rows.Find requires DS_MonitorSettings.Tables[0] to have a primary key
                        // set by Load_MonitorSettings, or this lookup throws.
                        DataRow row = DS_MonitorSettings.Tables[0].Rows.Find("Connect");
                        // Find gives null when the table has no row keyed "Connect", for example
                        // in a settings file that never stored an address. That case adds a new
                        // row instead.
                        if (row != null)
                        {                       
                            row["Value"] = MonitorSettings_ServiceAddress;
                        }
                        else
                        {
                            // Reached only when Find returned null, so adding this row cannot
                            // duplicate the "Connect" key. NewRow gives a detached row with the
                            // table's columns, and Rows.Add attaches it.
                            DataRow newRow = DS_MonitorSettings.Tables[0].NewRow();
                            newRow["Key"] = "Connect";
                            newRow["Value"] = MonitorSettings_ServiceAddress;
                            DS_MonitorSettings.Tables[0].Rows.Add(newRow);
                        }
                        // Changes are committed before writing, so the XML holds plain current
                        // values rather than pending row states.
                        DS_MonitorSettings.AcceptChanges();
                        // WriteXml rewrites the whole file with every table and row of the set,
                        // not only the changed row. A write failure, such as a read-only folder,
                        // throws here and is not caught in the constructor.
                        DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                    }
                    // The client and client name come from the dialog, so they are read before the
                    // dialog is disposed.
                    _client = ConnectForm.GetClient;
                    clientName = ConnectForm.GetClientName;
                    // Server messages arrive through this handler for the lifetime of the form.
                    _client.OnServerToClient += new ServerClient.delOnServerToClient(_client_OnServerToClient);
                    ConnectForm.Dispose();
                    // This flag is true only after a confirmed dialog. It gates loading service
                    // settings and choosing the language.
                    connectToServiceStatus = true;
                }
                #endregion
                #region Set UI language

                // When the dialog was not confirmed, no culture is chosen here and the UI keeps
                // the thread's existing UI culture.
                if (connectToServiceStatus)
                {
                    // The try covers only the service call. Exceptions from the lookups and
                    // culture creation below are not caught and leave the constructor.
                    try
                    {
                        // Any failure is swallowed. DS_ServiceSettings then keeps its previous
                        // value, which is the DataSet created at field initialization, not null.
                        DS_ServiceSettings = _client.Get_DS_ServiceSettings();
                    }
                    catch
                    { }

                    // A null result, or a DataSet without tables, leads to the system-culture
                    // fallback below.
                    if (DS_ServiceSettings != null && DS_ServiceSettings.Tables.Count > 0)
                    {     
                        // Rows.Find works only when Tables[0] has a primary key, which is expected
                        // to be the "Key" column. Without one, Find throws instead of returning
                        // null.
                        DataRow row = DS_ServiceSettings.Tables[0].Rows.Find("Language");
                        // A null row means the settings have no "Language" key, and that case uses
                        // the regional culture below. A value that is present but not recognized
                        // goes straight to en-US instead.
                        if (row != null)
                        {
                            // The stored value must match a culture name exactly, including case.
                            // For example, "ru-ru" does not match and falls through to en-US.
                            if (row["Value"].ToString() == "ru-RU")
                            {
                                // Only CurrentUICulture changes here, so resources follow the
                                // chosen language while number and date formats still follow
                                // CurrentCulture.
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
                            }
                            else if (row["Value"].ToString() == "en-US")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                            }
                            else if (row["Value"].ToString() == "it-IT")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT");
                            }
                            else if (row["Value"].ToString() == "pt-PT")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT");
                            }
                            else if (row["Value"].ToString() == "de-DE")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
                            }
                            else if (row["Value"].ToString() == "cs-CZ")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("cs-CZ");
                            }
                            else if (row["Value"].ToString() == "zh-CHS")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHS");
                            }
                            else if (row["Value"].ToString() == "zh-CHT")
                            {
                                // The match is by exact name, so a stored value such as "zh-Hans",
                                // which names the same script as "zh-CHS", still fails every test
                                // and ends in en-US.
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHT");
                            }
                            else
                            {
                                // A language value outside the supported list falls back to en-US
                                // rather than to the system culture.
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                            }
                        }
                        else
                        {
                            // No language is stored in the service settings, so the choice follows
                            // the regional (format) culture, CurrentCulture, not the current UI
                            // culture.
                            if (Thread.CurrentThread.CurrentCulture.Name == "ru-RU")
                            {
                                // CurrentCulture.Name is usually a specific name, so a region set
                                // to "de-AT" or "en-GB" matches none of these branches, and the UI
                                // ends in en-US rather than in German or British English.
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
                            }
                            else if (Thread.CurrentThread.CurrentCulture.Name == "en-US")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                            }
                            else if (Thread.CurrentThread.CurrentCulture.Name == "it-IT")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT");
                            }
                            else if (Thread.CurrentThread.CurrentCulture.Name == "pt-PT")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT");
                            }
                            else if (Thread.CurrentThread.CurrentCulture.Name == "de-DE")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
                            }
                            else if (Thread.CurrentThread.CurrentCulture.Name == "cs-CZ")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("cs-CZ");
                            }
                            else if (Thread.CurrentThread.CurrentCulture.Name == "zh-CHS")
                            {
                                // A Chinese regional setting usually has a specific name such as
                                // "zh-CN" or "zh-TW", which differs from "zh-CHS" and "zh-CHT", so
                                // such a system also reaches the en-US branch.
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHS");
                            }
                            else if (Thread.CurrentThread.CurrentCulture.Name == "zh-CHT")
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHT");
                            }
                            else
                            {
                                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                            }
                        }
                    }
                    else
                    {
                        // Same selection as above, used when the service returned no settings at
                        // all.
                        if (Thread.CurrentThread.CurrentCulture.Name == "ru-RU")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
                        }
                        else if (Thread.CurrentThread.CurrentCulture.Name == "en-US")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                        }
                        else if (Thread.CurrentThread.CurrentCulture.Name == "it-IT")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT");
                        }
                        else if (Thread.CurrentThread.CurrentCulture.Name == "pt-PT")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT");
                        }
                        else if (Thread.CurrentThread.CurrentCulture.Name == "de-DE")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
                        }
                        else if (Thread.CurrentThread.CurrentCulture.Name == "cs-CZ")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("cs-CZ");
                        }
                        else if (Thread.CurrentThread.CurrentCulture.Name == "zh-CHS")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHS");
                        }
                        else if (Thread.CurrentThread.CurrentCulture.Name == "zh-CHT")
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHT");
                        }
                        else
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                        }
                    }

                }
                #endregion

                // Localized form resources are read here, so any change to CurrentUICulture after
                // this line does not affect controls that are already built.
                InitializeComponent(); // Creating all components 
            
                // RelustsUpdateInterval is in seconds, so the default of 1 gives a refresh every
                // 1000 ms. A Windows Forms Timer rejects an interval below 1, so the value must
                // stay at 1 or more.
                tmrUpdateResults.Interval = 1000 * RelustsUpdateInterval;			
                // The handler is added exactly once here; adding it again elsewhere would run
                // bkgUpdateResults_DoWork twice for each RunWorkerAsync. It runs on a pool thread,
                // so it must not touch controls directly.
                bkgUpdateResults.DoWork += new DoWorkEventHandler(bkgUpdateResults_DoWork);
                // The scrolling timer ticks every 200 ms. It is only configured here, not started.
                timerScrolling.Interval = 200;
                timerScrolling.Tick += new EventHandler(timerScrolling_Tick);
                // Expand ticks every 2000 ms. It is only configured here, not started.
                timerExpand.Interval = 2000;
                timerExpand.Tick += new EventHandler(timerExpand_Tick);
                // This is a System.Timers.Timer, so Elapsed runs on a thread-pool thread unless a
                // SynchronizingObject is set. Its handler must not touch controls directly.
                timerAlarmNotifications.Interval = 3000;
                timerAlarmNotifications.Enabled = true;
                // The handler is attached after Enabled is set, but the first Elapsed comes only
                // after 3000 ms, so no tick is lost between these two lines.
                timerAlarmNotifications.Elapsed += new System.Timers.ElapsedEventHandler(timerAlarmNotifications_Tick);
                timerAlarmNotifications.Start();
                // This Windows Forms timer ticks on the UI thread every 3000 ms, alongside the
                // pool-thread alarm timer above.
                timerAlarmSoundNotifications.Interval = 3000;
                timerAlarmSoundNotifications.Enabled = true;
                // This handler runs on the UI thread, so unlike the Elapsed handler above it may
                // touch controls without Invoke.
                timerAlarmSoundNotifications.Tick += new EventHandler(timerAlarmSoundNotifications_Tick);
                timerAlarmSoundNotifications.Start();
                // The tooltip timer is given a 1500 ms interval and a handler but is not started
                // here.
                timerToolTip.Interval = 1500;
                timerToolTip.Tick += new EventHandler(timerToolTip_Tick);

                // Enable help        
                helpProvider1.SetShowHelp(this, true);	
                        
            }
        #endregion
    }
}

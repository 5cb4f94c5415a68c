/*
 * Builds a settings dialog entirely in code, fills it from the stored configuration, and writes
 * every field back in one pass when saving. The constructor creates all controls first. It then
 * starts the asynchronous load, which copies config values into the controls and sets which ones
 * are enabled, and finally wires the buttons and a change-tracking flag. Saving, closing with
 * unsaved changes and each of the four channel tests all pass through SaveSettingsAsync, which
 * updates the single loaded ConfigData and hands it to the settings service. Node export and
 * import do not touch the config; they go through the node manager and the import/export service.
 */
using Microsoft.Extensions.DependencyInjection;
using PingMonitor.Core.Data;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.SMS;
using PingMonitor.Services;

namespace PingMonitor.WinForms.Forms
{
    /// <summary>
    /// Modal dialog for alert channel settings (email, Telegram, Bale, and SMS via Negar or
    /// Kavehnegar) and for exporting and importing the node list. Edits go into the ConfigData
    /// loaded in LoadSettings and are written back through ISettingsService on save.
    /// </summary>
    public class SettingsForm : Form
    {
        private readonly ISettingsService _settingsService;
        private readonly ILogService _logService;
        private readonly IEmailService _emailService;
        private readonly ILicenseService _licenseService;
        private readonly ITelegramService _telegramService;
        private readonly IBaleService _baleService;
        private readonly INodeManager _nodeManager;
        private readonly INodeImportExportService _nodeImportExportService;
        private readonly AppDbContext _context;
        /// <summary>
        /// Holds the one ConfigData instance returned by LoadConfigAsync. SaveSettingsAsync
        /// overwrites its properties in place and passes the same object back, so any section this
        /// dialog does not show keeps its loaded values. It stays null until the load finishes. A
        /// save attempted before then throws inside SaveSettingsAsync, where the catch shows the
        /// error.
        /// </summary>
        private ConfigData _config;
        /// <summary>
        /// Set by any edit to a text box or checkbox, and cleared after loading and after a
        /// successful save.
        /// </summary>
        private bool _isDirty = false;

        /// <summary>
        /// Disposed in Dispose. The controls built below are children of the form rather than
        /// members of this container, so base.Dispose is what releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabControl tabControl;
        private TabControl tabSmsControl;
        private TabPage tabEmail;
        private TabPage tabTelegram;
        private TabPage tabBale;
        private Button btnSave;
        private Button btnCancel;
        private Button btnTestEmail;
        private Button btnTestTelegram;
        private Button btnTestBale;
        private CheckBox chkEmailEnabled;
        private TextBox txtEmailSmtpServer;
        private TextBox txtEmailPort;
        private CheckBox chkEmailSsl;
        private TextBox txtEmailUsername;
        private TextBox txtEmailPassword;
        private TextBox txtEmailTestTo;
        private TextBox txtBaleBaseUrl;
        private CheckBox chkBaleEnabled;
        private TextBox txtBaleBotToken;
        private TextBox txtBaleChatId;
        private CheckBox chkBaleUseTemplate;
        private Label lblBaleParameters4Template;
        private TextBox txtBaleOnlineTemplate;
        private TextBox txtBaleOfflineTemplate;
        private CheckBox chkTelegramEnabled;
        private TextBox txtTelegramBotToken;
        private TextBox txtTelegramChatId;
        private CheckBox chkTelegramUseTemplate;
        private Label lblTelegramParameters4Template;
        private TextBox txtTelegramOnlineTemplate;
        private TextBox txtTelegramOfflineTemplate;
        private Panel panelMainSMS;
        private CheckBox chkSmsEnabled;
        private ComboBox cmbSmsProvider;
        private TextBox txtTestPhoneNumber;
        private Button btnTestSms;
        private Label lblTestStatus;
        private CheckBox chkNegarEnabled;
        private TextBox txtNegarBaseUrl;
        private TextBox txtNegarUsername;
        private TextBox txtNegarPassword;
        private TextBox txtNegarOriginator;
        private TextBox txtNegarSendToOneRoute;
        private TextBox txtNegarSendParameterizedRoute;
        private CheckBox chkNegarUseTemplate;
        private TextBox txtNegarOnlineTemplateId;
        private TextBox txtNegarOfflineTemplateId;
        private CheckBox chkKavehnegarEnabled;
        private TextBox txtKavehnegarBaseUrl;
        private TextBox txtKavehnegarApiKey;
        private TextBox txtKavehnegarGateway;
        private CheckBox chkKavehnegarUseTemplate;
        private TextBox txtKavehnegarOnlineTemplateName;
        private TextBox txtKavehnegarOfflineTemplateName;

        public SettingsForm(ISettingsService settingsService, ILogService logService, IEmailService emailService,
            ILicenseService licenseService, ITelegramService telegramService, IBaleService baleService,
            INodeManager nodeManager, INodeImportExportService nodeImportExportService, AppDbContext context)
        {
            // Each dependency is checked up front, so a missing registration fails when the form
            // is constructed rather than at first use.
            _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
            _logService = logService ?? throw new ArgumentNullException(nameof(logService));
            _emailService = emailService ?? throw new ArgumentNullException(nameof(emailService));
            _licenseService = licenseService ?? throw new ArgumentNullException(nameof(licenseService));
            _telegramService = telegramService ?? throw new ArgumentNullException(nameof(telegramService));
            _baleService = baleService ?? throw new ArgumentNullException(nameof(baleService));
            _nodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
            _nodeImportExportService = nodeImportExportService ?? throw new ArgumentNullException(nameof(nodeImportExportService));
            _context = context ?? throw new ArgumentNullException(nameof(context));
            // The controls must exist before LoadSettings writes to them.
            InitializeComponent();
            // LoadSettings returns at its first await that has not yet completed. SetupEvents may
            // therefore attach the dirty-tracking handlers either before or after the controls are
            // filled. In both orders LoadSettings resets the flag right after the fields are
            // written.
            LoadSettings();
            // Must run after InitializeComponent, because every handler below is attached to a
            // control field that would still be null before the controls are built.
            SetupEvents();
            // Replaces the plain title set in InitializeComponent.
            this.Text = "⚙️ Settings - Ping Monitor";
        }

        private void SetupEvents()
        {
            // The flag is forced true before saving and then serves as the result.
            // SaveSettingsAsync clears it only after SaveConfigAsync succeeds, so a failed save
            // leaves it true and the dialog stays open with its edits. Without forcing it first, a
            // failed save on an unedited form would find the flag already false and close.
            btnSave.Click += async (s, e) =>
            {
                _isDirty = true;
                await SaveSettingsAsync();
                if (!_isDirty)
                    this.Close();
            };
            // Cancel discards nothing by itself: Close raises FormClosing, and that handler asks
            // about saving whenever the flag is set.
            btnCancel.Click += (s, e) => this.Close();
            // These are async lambdas on events, so each returns to the message loop at its first
            // await. Only the SMS test disables its own button while running; the Telegram, Bale
            // and email buttons stay clickable during a send.
            btnTestTelegram.Click += async (s, e) => await TestTelegramAsync();
            btnTestBale.Click += async (s, e) => await TestBaleAsync();
            btnTestEmail.Click += async (s, e) => await TestEmailAsync();
            btnTestSms.Click += async (s, e) => await TestSmsAsync();

            // Each enable checkbox re-runs its toggle on every change, so after loading, the
            // enabled state of a channel's fields follows its checkbox.
            chkEmailEnabled.CheckedChanged += (s, e) => ToggleEmailFields();
            chkTelegramEnabled.CheckedChanged += (s, e) => ToggleTelegramFields();
            chkBaleEnabled.CheckedChanged += (s, e) => ToggleBaleFields();
            chkSmsEnabled.CheckedChanged += (s, e) => ToggleSmsFields();
            chkNegarUseTemplate.CheckedChanged += (s, e) => ToggleSmsTemplateFields();
            chkTelegramUseTemplate.CheckedChanged += (s, e) => ToggleTelegramTemplateFields();
            chkBaleUseTemplate.CheckedChanged += (s, e) => ToggleBaleTemplateFields();

            // Controls holds only direct children, so the recursive walk is needed to reach inputs
            // nested in tab pages, panels, group boxes and the inner SMS tab control.
            foreach (Control control in GetAllControls(this))
            {
                // The type test matches subclasses, so PlaceholderTextBox instances are tracked as
                // well. The read-only Negar route boxes are included too, but their Text changes
                // only when code assigns it.
                if (control is TextBox || control is CheckBox || control is NumericUpDown)
                {
                    // TextChanged fires for typing and also for any Text assignment made in code.
                    // That is why LoadSettings has to clear the flag after filling the boxes.
                    control.TextChanged += (s, e) => _isDirty = true;
                    // Ticking a checkbox does not change its Text, so CheckedChanged is hooked
                    // separately to mark the form dirty.
                    if (control is CheckBox chk)
                        chk.CheckedChanged += (s, e) => _isDirty = true;
                    if (control is NumericUpDown num)
                        num.ValueChanged += (s, e) => _isDirty = true;
                }
            }

            // Yes saves, Cancel keeps the dialog open, and No closes without saving. The question
            // is asked only when something changed since the last load or save.
            this.FormClosing += async (s, e) =>
            {
                // When the flag is clear, nothing is asked and the form closes normally.
                if (_isDirty)
                {
                    var result = MessageBox.Show("Settings have changed. Do you want to save?",
                        "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // This handler is async void, so WinForms reads e.Cancel as soon as the
                        // handler reaches its first await. Cancel must be set before
                        // SaveSettingsAsync is awaited, or the form would close while the save was
                        // still running. If the save fails, the flag stays set and the dialog
                        // remains open.
                        e.Cancel = true;
                        await SaveSettingsAsync();
                        // Closed once this closing has ended, so Close is not entered again from
                        // its own handler.
                        if (!_isDirty)
                            BeginInvoke(new Action(Close));
                    }
                    else if (result == DialogResult.Cancel)
                        e.Cancel = true;
                }
            };
        }

        /// <summary>
        /// Depth-first, so each control is yielded before its own children.
        /// </summary>
        private static IEnumerable<Control> GetAllControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                // Recursion depth equals the nesting depth of the control tree. For example,
                // txtNegarUsername is reached eight levels down: form, tabControl, SMS page,
                // panelMainSMS, provider group box, tabSmsControl, Negar page, and its panel.
                foreach (var child in GetAllControls(control))
                    yield return child;
            }
        }

        /// <summary>
        /// This is async void, so the constructor does not wait for it; the controls are filled
        /// once LoadConfigAsync completes.
        /// </summary>
        private async void LoadSettings()
        {
            // The await resumes on the UI thread through the WinForms synchronization context,
            // which is what allows the Load methods below to write to controls. An exception from
            // LoadConfigAsync is not caught in this method.
            _config = await _settingsService.LoadConfigAsync();
            // All values are written before any toggle runs, because each toggle reads the Checked
            // state that these Load methods have just set.
            LoadEmailSettings();
            LoadBaleSettings();
            LoadTelegramSettings();
            LoadSmsSettings();
            ToggleEmailFields();
            ToggleTelegramFields();
            // The template toggles run after their service toggles, so their settings for the
            // template boxes and the test buttons are the ones left in place after loading.
            ToggleTelegramTemplateFields();
            ToggleBaleFields();
            ToggleBaleTemplateFields();
            // Cleared after every field is written, so populating controls from the config does
            // not count as a user edit.
            _isDirty = false;

            // Without the SMS entitlement the checkbox is forced off and greyed out. A note docked
            // at the top of the SMS panel explains why.
            if (!_licenseService.GetLimitsChecker().IsSmsEnabled())
            {
                // A chained assignment is evaluated right to left. Checked is set to false first,
                // which raises CheckedChanged if it was on; only then is the box disabled, so the
                // user cannot tick it back on.
                chkSmsEnabled.Enabled = chkSmsEnabled.Checked = false;
                chkSmsEnabled.Text = "Enable SMS Service (Upgrade to Professional)";
                chkSmsEnabled.ForeColor = Color.Gray;

                var lblUpgradeSms = new Label
                {
                    Text = "⚠️ SMS service is not available in your current plan. Upgrade to Professional or Enterprise.",
                    ForeColor = Color.Orange,
                    Font = new Font("Segoe UI", 9, FontStyle.Italic),
                    Dock = DockStyle.Top,
                    Height = 30,
                    TextAlign = ContentAlignment.MiddleLeft
                };
                // The note is docked to the top, while the three group boxes keep their absolute
                // positions. It therefore fills space the groups already leave empty above y 50.
                panelMainSMS.Controls.Add(lblUpgradeSms);
            }

            // The SMS toggles run after the license check. A plan without SMS therefore leaves
            // tabSmsControl disabled even when the saved config had SMS switched on.
            ToggleSmsFields();
            ToggleSmsTemplateFields();
        }

        private void LoadSmsSettings()
        {
            // The Negar section is read here without a null check, unlike the Kavehnegar section
            // below, so this line requires a Negar section in the loaded config.
            chkSmsEnabled.Checked = _config.Sms.IsEnabled;

            // Any stored value other than "Kavehnegar", including null or an unknown name, shows
            // Negar. The strings must match the combo items exactly for the selection to take.
            cmbSmsProvider.SelectedItem = _config.Sms.ActiveProvider == "Kavehnegar" ? "Kavehnegar" : "Negar";

            chkNegarEnabled.Checked = _config.Sms.Negar.IsEnabled;
            txtNegarBaseUrl.Text = _config.Sms.Negar.BaseUrl;
            txtNegarUsername.Text = _config.Sms.Negar.Username;
            txtNegarPassword.Text = _config.Sms.Negar.Password;
            txtNegarOriginator.Text = _config.Sms.Negar.Originator;
            txtNegarSendToOneRoute.Text = _config.Sms.Negar.SendToOneRoute;
            txtNegarSendParameterizedRoute.Text = _config.Sms.Negar.SendParameterizedRoute;
            chkNegarUseTemplate.Checked = _config.Sms.Negar.UseTemplate;
            txtNegarOnlineTemplateId.Text = _config.Sms.Negar.OnlineTemplateId;
            txtNegarOfflineTemplateId.Text = _config.Sms.Negar.OfflineTemplateId;

            // The Kavehnegar section may be null in a loaded config; its fields then show as empty
            // and unchecked.
            chkKavehnegarEnabled.Checked = _config.Sms.Kavehnegar?.IsEnabled ?? false;
            txtKavehnegarBaseUrl.Text = _config.Sms.Kavehnegar?.BaseUrl ?? "";
            txtKavehnegarApiKey.Text = _config.Sms.Kavehnegar?.ApiKey ?? "";
            txtKavehnegarGateway.Text = _config.Sms.Kavehnegar?.Gateway ?? "";
            chkKavehnegarUseTemplate.Checked = _config.Sms.Kavehnegar?.UseTemplate ?? false;
            txtKavehnegarOnlineTemplateName.Text = _config.Sms.Kavehnegar?.OnlineTemplateName ?? "";
            txtKavehnegarOfflineTemplateName.Text = _config.Sms.Kavehnegar?.OfflineTemplateName ?? "";
        }

        private void LoadBaleSettings()
        {
            // Strings are assigned exactly as stored. A null string shows as an empty box, because
            // a TextBox treats a null Text as empty, so a null loaded here is saved back as an
            // empty string.
            chkBaleEnabled.Checked = _config.Bale.IsEnabled;
            txtBaleBaseUrl.Text = _config.Bale.BaseUrl;
            txtBaleBotToken.Text = _config.Bale.BotToken;
            txtBaleChatId.Text = _config.Bale.ChatId;
            chkBaleUseTemplate.Checked = _config.Bale.UseTemplateMessage;
            txtBaleOnlineTemplate.Text = _config.Bale.OnlineTemplateMessage;
            txtBaleOfflineTemplate.Text = _config.Bale.OfflineTemplateMessage;
        }

        private void LoadTelegramSettings()
        {
            chkTelegramEnabled.Checked = _config.Telegram.IsEnabled;
            txtTelegramBotToken.Text = _config.Telegram.BotToken;
            txtTelegramChatId.Text = _config.Telegram.ChatId;
            chkTelegramUseTemplate.Checked = _config.Telegram.UseTemplateMessage;
            txtTelegramOnlineTemplate.Text = _config.Telegram.OnlineTemplateMessage;
            txtTelegramOfflineTemplate.Text = _config.Telegram.OfflineTemplateMessage;
        }

        private void LoadEmailSettings()
        {
            chkEmailEnabled.Checked = _config.Email.IsEnabled;
            txtEmailSmtpServer.Text = _config.Email.SmtpServer;
            // A stored port of zero or less shows as 587.
            txtEmailPort.Text = _config.Email.SmtpPort > 0 ? _config.Email.SmtpPort.ToString() : "587";
            chkEmailSsl.Checked = _config.Email.SmtpSsl;
            txtEmailUsername.Text = _config.Email.Username;
            txtEmailPassword.Text = _config.Email.Password;
        }

        private void ToggleEmailFields()
        {
            // All six controls follow the one checkbox. The test recipient box is not in the list
            // and stays editable, but with the test button disabled no email test can start.
            bool enabled = chkEmailEnabled.Checked;
            txtEmailSmtpServer.Enabled = enabled;
            txtEmailPort.Enabled = enabled;
            chkEmailSsl.Enabled = enabled;
            txtEmailUsername.Enabled = enabled;
            txtEmailPassword.Enabled = enabled;
            btnTestEmail.Enabled = enabled;
        }

        private void ToggleTelegramFields()
        {
            bool enabled = chkTelegramEnabled.Checked;
            txtTelegramBotToken.Enabled = enabled;
            txtTelegramChatId.Enabled = enabled;
            chkTelegramUseTemplate.Enabled = enabled;
            // The template boxes need both the service and the template option switched on.
            bool enableTemplateControls = enabled && chkTelegramUseTemplate.Checked;
            txtTelegramOnlineTemplate.Enabled = enableTemplateControls;
            txtTelegramOfflineTemplate.Enabled = enableTemplateControls;
            // Here the button follows only the service flag. ToggleTelegramTemplateFields sets it
            // again afterwards with a wider condition, both during loading and when the template
            // box changes.
            btnTestTelegram.Enabled = enabled;
        }

        private void ToggleBaleFields()
        {
            // Mirrors ToggleTelegramFields. txtBaleBaseUrl is not in the list, so it stays
            // editable whatever the checkbox says.
            bool enabled = chkBaleEnabled.Checked;
            txtBaleBotToken.Enabled = enabled;
            txtBaleChatId.Enabled = enabled;
            chkBaleUseTemplate.Enabled = enabled;
            bool enableTemplateControls = enabled && chkBaleUseTemplate.Checked;
            txtBaleOnlineTemplate.Enabled = enableTemplateControls;
            txtBaleOfflineTemplate.Enabled = enableTemplateControls;
            btnTestBale.Enabled = enabled;
        }

        private void ToggleSmsFields()
        {
            // Disabling the inner tab control disables every control on both provider pages with
            // it. The general group and the test group stay usable.
            tabSmsControl.Enabled = chkSmsEnabled.Checked;
        }

        private void ToggleSmsTemplateFields()
        {
            // Only the Negar template checkbox is read here. The Kavehnegar template boxes are
            // switched by their own handler in BuildKavehnegarInnerTab.
            bool useTemplate = chkNegarUseTemplate.Checked;

            txtNegarOnlineTemplateId.Enabled = useTemplate;
            txtNegarOfflineTemplateId.Enabled = useTemplate;

            // For example, SMS off with the Negar template on gives an enabled button, while both
            // off gives a disabled one. TestSmsAsync itself does not check the SMS flag; it only
            // requires a phone number.
            btnTestSms.Enabled = chkSmsEnabled.Checked || useTemplate;
        }

        private void ToggleTelegramTemplateFields()
        {
            // Called on its own when the template box changes, and after ToggleTelegramFields
            // during loading. For example, with Telegram off and the template on, both template
            // boxes and the test button end up enabled. A click then reaches TestTelegramAsync,
            // which stops at its enabled check.
            bool useTemplate = chkTelegramUseTemplate.Checked;

            txtTelegramOnlineTemplate.Enabled = useTemplate;
            txtTelegramOfflineTemplate.Enabled = useTemplate;

            btnTestTelegram.Enabled = chkTelegramEnabled.Checked || useTemplate;
        }

        private void ToggleBaleTemplateFields()
        {
            // Same rule as the Telegram version. With Bale off and the template on, the test
            // button is enabled, and TestBaleAsync stops at its own enabled check.
            bool useTemplate = chkBaleUseTemplate.Checked;

            txtBaleOnlineTemplate.Enabled = useTemplate;
            txtBaleOfflineTemplate.Enabled = useTemplate;

            btnTestBale.Enabled = chkBaleEnabled.Checked || useTemplate;
        }

        /// <summary>
        /// Any format other than "json" is treated as CSV. The default file name follows
        /// pingmonitor_nodes_yyyyMMdd_HHmmss.&lt;format&gt; in local time. A cancelled dialog does
        /// nothing.
        /// </summary>
        private async Task ExportNodesAsync(string format)
        {
            // The comparison with "json" is exact and lower-case, and both callers pass "json" or
            // "csv". ToUpper affects only the title, so "csv" gives "Export Nodes as CSV".
            // DefaultExt is the format without a dot, as SaveFileDialog expects.
            using var saveFileDialog = new SaveFileDialog
            {
                Title = $"Export Nodes as {format.ToUpper()}",
                Filter = format == "json" ? "JSON files (*.json)|*.json" : "CSV files (*.csv)|*.csv",
                DefaultExt = format,
                FileName = $"pingmonitor_nodes_{DateTime.Now:yyyyMMdd_HHmmss}.{format}"
            };

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Nodes are read only after a file has been chosen.
                var nodes = await _nodeManager.GetAllNodesAsync();
                ImportExportResult result;

                if (format == "json")
                    result = await _nodeImportExportService.ExportToJsonAsync(saveFileDialog.FileName, nodes);
                else
                    result = await _nodeImportExportService.ExportToCsvAsync(saveFileDialog.FileName, nodes);

                // The service reports success or failure in its result object. An exception thrown
                // by GetAllNodesAsync or by the export call is not caught here and leaves the
                // click handler's async lambda.
                if (result.Success)
                {
                    MessageBox.Show(result.Message, "Export Successful",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(result.Message, "Export Failed",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private async Task ImportNodesAsync(string format, bool mergeWithExisting)
        {
            // No file name is preset, unlike the export dialog, so the user must pick an existing
            // file before the preview step.
            using var openFileDialog = new OpenFileDialog
            {
                Title = $"Import Nodes from {format.ToUpper()}",
                Filter = format == "json" ? "JSON files (*.json)|*.json" : "CSV files (*.csv)|*.csv",
                DefaultExt = format
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The preview is shown before anything is imported; answering No leaves the nodes
                // untouched.
                var preview = await _nodeImportExportService.PreviewImportAsync(openFileDialog.FileName);

                var confirmResult = MessageBox.Show(
                    $"Preview:\n{preview}\n\nDo you want to continue with import?",
                    "Confirm Import", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (confirmResult == DialogResult.Yes)
                {
                    ImportExportResult result;

                    if (format == "json")
                        result = await _nodeImportExportService.ImportFromJsonAsync(openFileDialog.FileName, mergeWithExisting);
                    else
                        result = await _nodeImportExportService.ImportFromCsvAsync(openFileDialog.FileName, mergeWithExisting);

                    // Any result that is not a success goes to the warning branch, including a
                    // partial import. At most five errors are listed after the service's summary
                    // message; with twelve errors, only the first five appear.
                    if (result.Success)
                    {
                        MessageBox.Show(result.Message, "Import Successful",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The main window is looked up by its Name among open forms. If none
                        // matches, the list is not refreshed.
                        var mainForm = Application.OpenForms["MainForm"] as MainForm;
                        // The returned task is not awaited, so this method finishes while the node
                        // list may still be refreshing.
                        mainForm?.RefreshNodeListAsync();
                    }
                    else
                    {
                        // Only the first five errors are listed.
                        MessageBox.Show(
                            $"{result.Message}\n\nErrors:\n{string.Join("\n", result.Errors.Take(5))}",
                            "Import Completed with Errors", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Copies every control back into _config in one pass, saves it, then confirms. Disabled
        /// controls still hold their text, so the template and provider fields of a switched-off
        /// channel are saved as they stand.
        /// </summary>
        private async Task SaveSettingsAsync()
        {
            try
            {
                // Fields are assigned in the order shown. If the port parse below throws, the two
                // email values set just before it have already changed in _config, but nothing is
                // saved. For example, "587" parses to 587, " 587" with spaces also parses, "5a"
                // throws FormatException, and a value above 2147483647 throws OverflowException.
                _config.Email.IsEnabled = chkEmailEnabled.Checked;
                _config.Email.SmtpServer = txtEmailSmtpServer.Text;
                // int.Parse throws on an empty or non-numeric port. The catch below reports it and
                // SaveConfigAsync is not reached.
                _config.Email.SmtpPort = int.Parse(txtEmailPort.Text);
                _config.Email.SmtpSsl = chkEmailSsl.Checked;
                _config.Email.Username = txtEmailUsername.Text;
                _config.Email.Password = txtEmailPassword.Text;
                // SMTP authentication follows the username: an empty username saves false, any
                // text saves true.
                _config.Email.SmtpCredential = !string.IsNullOrEmpty(txtEmailUsername.Text);

                // Telegram has no base URL here, unlike Bale below. Only the token, chat ID and
                // template settings are copied.
                _config.Telegram.IsEnabled = chkTelegramEnabled.Checked;
                _config.Telegram.BotToken = txtTelegramBotToken.Text;
                _config.Telegram.ChatId = txtTelegramChatId.Text;
                _config.Telegram.UseTemplateMessage = chkTelegramUseTemplate.Checked;
                _config.Telegram.OnlineTemplateMessage = txtTelegramOnlineTemplate.Text;
                _config.Telegram.OfflineTemplateMessage = txtTelegramOfflineTemplate.Text;

                _config.Bale.IsEnabled = chkBaleEnabled.Checked;
                _config.Bale.BaseUrl = txtBaleBaseUrl.Text;
                _config.Bale.BotToken = txtBaleBotToken.Text;
                _config.Bale.ChatId = txtBaleChatId.Text;
                _config.Bale.UseTemplateMessage = chkBaleUseTemplate.Checked;
                _config.Bale.OnlineTemplateMessage = txtBaleOnlineTemplate.Text;
                _config.Bale.OfflineTemplateMessage = txtBaleOfflineTemplate.Text;

                // This saves the checkbox state. LoadSettings forces that checkbox off when the
                // license lacks SMS, so a save under such a license stores SMS as disabled.
                _config.Sms.IsEnabled = chkSmsEnabled.Checked;

                // No selection, or anything other than "Kavehnegar", saves Negar, matching the
                // mapping used when loading.
                _config.Sms.ActiveProvider = cmbSmsProvider.SelectedItem?.ToString() == "Kavehnegar" ? "Kavehnegar" : "Negar";

                // Both provider sections are written whichever provider is selected, so switching
                // the combo box loses neither provider's values.
                _config.Sms.Negar.IsEnabled = chkNegarEnabled.Checked;
                _config.Sms.Negar.BaseUrl = txtNegarBaseUrl.Text;
                _config.Sms.Negar.Username = txtNegarUsername.Text;
                _config.Sms.Negar.Password = txtNegarPassword.Text;
                _config.Sms.Negar.Originator = txtNegarOriginator.Text;
                _config.Sms.Negar.SendToOneRoute = txtNegarSendToOneRoute.Text;
                _config.Sms.Negar.SendParameterizedRoute = txtNegarSendParameterizedRoute.Text;
                _config.Sms.Negar.UseTemplate = chkNegarUseTemplate.Checked;
                _config.Sms.Negar.OnlineTemplateId = txtNegarOnlineTemplateId.Text;
                _config.Sms.Negar.OfflineTemplateId = txtNegarOfflineTemplateId.Text;

                _config.Sms.Kavehnegar.IsEnabled = chkKavehnegarEnabled.Checked;
                _config.Sms.Kavehnegar.BaseUrl = txtKavehnegarBaseUrl.Text;
                _config.Sms.Kavehnegar.ApiKey = txtKavehnegarApiKey.Text;
                _config.Sms.Kavehnegar.Gateway = txtKavehnegarGateway.Text;
                _config.Sms.Kavehnegar.UseTemplate = chkKavehnegarUseTemplate.Checked;
                _config.Sms.Kavehnegar.OnlineTemplateName = txtKavehnegarOnlineTemplateName.Text;
                _config.Sms.Kavehnegar.OfflineTemplateName = txtKavehnegarOfflineTemplateName.Text;

                // Any exception from this call skips the flag reset and the success box and goes
                // to the catch, so the dialog keeps treating its edits as unsaved.
                await _settingsService.SaveConfigAsync(_config);
                // Cleared only once the config has been written, so a failed save still prompts on
                // close. It is also cleared before the dialog is closed, so the closing handler
                // does not ask again.
                _isDirty = false;
                // If logging throws after a successful save, the catch below shows a save failure,
                // even though the config was written and the flag was already cleared.
                await _logService.LogInformationAsync("Settings saved successfully");

                // This box also appears when a test button saves first. The user sees it before
                // the test's own result box.
                MessageBox.Show("Settings saved successfully!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The error is logged and shown but not rethrown. Callers can tell success from
                // failure only through _isDirty; the test methods do not check it and go on to
                // send.
                await _logService.LogErrorAsync(ex, "Failed to save settings");
                MessageBox.Show($"Failed to save settings: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks run in order: service enabled, server and username filled, recipient filled. The
        /// first failure shows a warning and returns before anything is saved or sent.
        /// </summary>
        private async Task TestEmailAsync()
        {
            if (!chkEmailEnabled.Checked)
            {
                MessageBox.Show("Email service is disabled. Enable it first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Server and username are required here; the password may be left empty.
            if (string.IsNullOrEmpty(txtEmailSmtpServer.Text) || string.IsNullOrEmpty(txtEmailUsername.Text))
            {
                MessageBox.Show("Please fill SMTP Server and Username first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(txtEmailTestTo.Text))
            {
                MessageBox.Show("Please fill To test mail.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The service sends with the saved settings, so the form is saved before the test. A
            // failed save is only reported, and the send still goes ahead.
            await SaveSettingsAsync();
            // Set again after saving, so closing the dialog after a test asks about saving even
            // when nothing else changed.
            _isDirty = true;

            // The first argument is the fixed text "Test mail", and the recipient is the box's
            // text as typed, without trimming. The returned bool decides which of the two boxes is
            // shown.
            if (await _emailService.SendEmailAsync("Test mail", txtEmailTestTo.Text))
            {
                MessageBox.Show("Email test will be sent. Check your inbox.", "Test Email", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Email test not sent.", "Failed Test Email", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same gatekeeping as the email test: the service must be on and both token and chat ID
        /// filled before anything is saved or sent.
        /// </summary>
        private async Task TestTelegramAsync()
        {
            if (!chkTelegramEnabled.Checked)
            {
                MessageBox.Show("Telegram service is disabled. Enable it first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(txtTelegramBotToken.Text) || string.IsNullOrEmpty(txtTelegramChatId.Text))
            {
                MessageBox.Show("Please fill Bot Token and Chat ID first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // As in the email test, the form is saved first and the flag is set again afterwards,
            // whatever the save's outcome.
            await SaveSettingsAsync();
            _isDirty = true;

            // Template mode sends two messages, online then offline, each built from its own box.
            // The non-template branch sends a single fixed message.
            if (chkTelegramUseTemplate.Checked)
            {
                string onlineMessage = txtTelegramOnlineTemplate.Text
                    .Replace("{name}", "TEST-NODE-ONLINE")
                    .Replace("{ip}", "192.168.1.100")
                    .Replace("{message}", "Node is back online (TEST)")
                    .Replace("{time}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // There is no try block in this method. If a send throws, the rest of the method,
                // including the second message and the confirmation, is skipped.
                await _telegramService.SendMessageAsync(onlineMessage);
                // One second separates the online and offline test messages.
                await Task.Delay(1000);

                string offlineMessage = txtTelegramOfflineTemplate.Text
                    .Replace("{name}", "TEST-NODE-OFFLINE")
                    .Replace("{ip}", "192.168.1.100")
                    .Replace("{message}", "Node is down (TEST)")
                    .Replace("{time}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                await _telegramService.SendMessageAsync(offlineMessage);

                // The confirmation appears whenever both awaits return without throwing; no result
                // from the sends is inspected.
                MessageBox.Show($"Test messages sent to Telegram using templates!\n\n✅ Online template message\n✅ Offline template message",
                    "Test Telegram", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Without templates a fixed message is sent, independent of what the template
                // boxes contain.
                string testMessage = $"🔔 Test message from Ping Monitor\n\n" +
                                   $"If you receive this message, your Telegram integration is working correctly.\n\n" +
                                   $"Time: {DateTime.Now:yyyy-MM-dd HH:mm:ss}";

                // The timestamp is local time in yyyy-MM-dd HH:mm:ss form, taken when the message
                // is built.
                await _telegramService.SendMessageAsync(testMessage);
                MessageBox.Show("Test message sent to Telegram!", "Test Telegram", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same gatekeeping as the Telegram test, for the Bale fields.
        /// </summary>
        private async Task TestBaleAsync()
        {
            if (!chkBaleEnabled.Checked)
            {
                MessageBox.Show("Bale service is disabled. Enable it first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(txtBaleBotToken.Text) || string.IsNullOrEmpty(txtBaleChatId.Text))
            {
                MessageBox.Show("Please fill Bot Token and Chat ID first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Saved and re-flagged in the same way as the Telegram test.
            await SaveSettingsAsync();
            _isDirty = true;

            if (chkBaleUseTemplate.Checked)
            {
                // Same substitution as the Telegram test, using the same four placeholders and the
                // same sample values.
                string onlineMessage = txtBaleOnlineTemplate.Text
                    .Replace("{name}", "TEST-NODE-ONLINE")
                    .Replace("{ip}", "192.168.1.100")
                    .Replace("{message}", "Node is back online (TEST)")
                    .Replace("{time}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                await _baleService.SendMessageAsync(onlineMessage);
                await Task.Delay(1000);

                // The offline message gets its own timestamp, taken after the one-second delay, so
                // the two times differ by about a second.
                string offlineMessage = txtBaleOfflineTemplate.Text
                    .Replace("{name}", "TEST-NODE-OFFLINE")
                    .Replace("{ip}", "192.168.1.100")
                    .Replace("{message}", "Node is down (TEST)")
                    .Replace("{time}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                await _baleService.SendMessageAsync(offlineMessage);

                // As with Telegram, this box is shown whenever both sends returned without
                // throwing.
                MessageBox.Show($"Test messages sent to Bale using templates!\n\n✅ Online template message\n✅ Offline template message",
                    "Test Bale", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string testMessage = $"🔔 Test message from Ping Monitor\n\n" +
                                   $"If you receive this message, your Bale integration is working correctly.\n\n" +
                                   $"Time: {DateTime.Now:yyyy-MM-dd HH:mm:ss}";

                await _baleService.SendMessageAsync(testMessage);
                MessageBox.Show("Test message sent to Bale!", "Test Bale", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Unlike the other tests, this does not check the SMS enabled flag; it needs only a phone
        /// number. It saves, builds a provider service from the saved config, sends, and reports
        /// the result in the status label, a message box and the log.
        /// </summary>
        private async Task TestSmsAsync()
        {
            // Trimmed first, so an entry of only spaces counts as empty.
            string testPhone = txtTestPhoneNumber.Text.Trim();

            if (string.IsNullOrEmpty(testPhone))
            {
                MessageBox.Show("Please enter the test number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            await SaveSettingsAsync();
            await _settingsService.SaveConfigAsync(_config);

            // The label and the button change only after the save's own message box has been
            // dismissed.
            lblTestStatus.Text = "Sending test message...";
            lblTestStatus.ForeColor = Color.Blue;
            // The button stays disabled while the send is in flight. The finally block re-enables
            // it after success, failure or an exception.
            btnTestSms.Enabled = false;

            try
            {
                // Declared outside the branches so both providers share the send and reporting
                // code below.
                ISmsService smsService;
                string providerName;

                // The provider is read from _config after the save, so it follows the combo box
                // selection at the time of the test.
                if (_config.Sms.ActiveProvider == "Kavehnegar")
                {
                    // The provider service is built here from the current config section rather
                    // than taken from the container.
                    smsService = new Services.SMS.KavehnegarService(_config.Sms.Kavehnegar, _logService);
                    providerName = "Kavehnegar";
                }
                else
                {
                    // Any value other than "Kavehnegar", including null, falls back to this
                    // provider, matching how the combo box selection is saved.
                    smsService = new Services.SMS.NegarService(_config.Sms.Negar, _logService);
                    providerName = "Negar (Armaghan)";
                }

                SendMessageResponseModel response;

                if (_config.Sms.Negar.UseTemplate && !string.IsNullOrEmpty(_config.Sms.Negar.OnlineTemplateId))
                {
                    response = await smsService.SendParameterizedMessageAsync(
                        _config.Sms.Negar.OnlineTemplateId, new List<string> { testPhone }, new List<string> { "Test node" });
                }
                else
                {
                    response = await smsService.SendMessageAsync("Test message from Ping Monitor software.", testPhone);
                }

                // IsSent alone decides the outcome. ReferenceId and ErrorMessage are shown as
                // returned; a null value appears as empty text in the interpolated strings.
                if (response.IsSent)
                {
                    lblTestStatus.Text = $"✅ Message sent successfully! ID: {response.ReferenceId} (Provider: {providerName})";
                    lblTestStatus.ForeColor = Color.Green;
                    MessageBox.Show($"Test message sent successfully.!\n\nProvider: {providerName}\nID: {response.ReferenceId}", "Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    await _logService.LogInformationAsync($"Test message sent successfully.! Provider: {providerName} ID: {response.ReferenceId}");
                }
                else
                {
                    lblTestStatus.Text = $"❌ Error sending: {response.ErrorMessage}";
                    lblTestStatus.ForeColor = Color.Red;
                    MessageBox.Show($"Error sending SMS: {response.ErrorMessage}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    await _logService.LogErrorAsync($"Error sending SMS: {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building the service or from the send land here. The message
                // goes to the label, a message box and the log.
                lblTestStatus.Text = $"❌ Error: {ex.Message}";
                lblTestStatus.ForeColor = Color.Red;
                MessageBox.Show($"Error: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                await _logService.LogErrorAsync($"Error: {ex.Message}");
            }
            finally
            {
                // Runs on every path, so the button is enabled again even after a failure. This
                // holds even when ToggleSmsTemplateFields had left it disabled before the test.
                btnTestSms.Enabled = true;
            }
        }

        /// <summary>
        /// components is disposed only on an explicit dispose. base.Dispose then disposes the form
        /// together with its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The SMS tab comes first because BuildSmsTab adds it to tabControl itself, before the
        /// AddRange of the other three. The fill-docked tabControl is added before the
        /// bottom-docked button panel. WinForms docks the later-added control first, so the buttons
        /// take the bottom 60 pixels and the tabs fill what is left.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ClientSize = new Size(650, 550);
            this.Text = "Settings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            tabControl = new TabControl { Dock = DockStyle.Fill };
            tabEmail = new TabPage("📧 Email");
            tabBale = new TabPage("💬 Bale");
            tabTelegram = new TabPage("📱 Telegram");

            var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 60, Padding = new Padding(10) };
            var buttonFlow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };

            btnSave = new Button
            {
                Text = "💾 Save",
                Size = new Size(90, 35),
                BackColor = Color.LightGreen,
                FlatStyle = FlatStyle.Flat
            };
            btnCancel = new Button
            {
                Text = "❌ Cancel",
                Size = new Size(90, 35),
                BackColor = Color.LightGray,
                FlatStyle = FlatStyle.Flat
            };

            buttonFlow.Controls.AddRange(new Control[] { btnSave, btnCancel });
            buttonPanel.Controls.Add(buttonFlow);

            BuildSmsTab();
            BuildEmailTab();
            BuildBaleTab();
            BuildTelegramTab();
            var tabImportExport = BuildImportExportTab();

            tabControl.Controls.AddRange(new Control[] { tabEmail, tabBale, tabTelegram, tabImportExport });

            this.Controls.Add(tabControl);
            this.Controls.Add(buttonPanel);
            this.ResumeLayout(false);
        }

        private void BuildEmailTab()
        {
            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(15), AutoScroll = true };
            // Traced positions: checkbox at 10, server 45, port 80, SSL 115, username 150,
            // password 185, recipient 230, and test button 275. The two steps of 45 leave extra
            // space before the recipient row and the button.
            int y = 10;

            chkEmailEnabled = new CheckBox
            {
                Text = "Enable Email Service",
                Location = new Point(10, y),
                Size = new Size(200, 25),
                Font = new Font("Segoe UI", 10, FontStyle.Bold)
            };
            panel.Controls.Add(chkEmailEnabled);
            y += 35;

            AddLabelAndControl(panel, "SMTP Server:", 10, y, out _, out txtEmailSmtpServer, 300, 25);
            // AddLabelAndControl puts the box at x + 100 = 110, flush against the 100-wide label;
            // moving it to 120 leaves a 10-pixel gap. Rows step by 35 for 25-pixel controls.
            txtEmailSmtpServer.Location = new Point(120, y);
            y += 35;

            AddLabelAndControl(panel, "Port:", 10, y, out _, out txtEmailPort, 80, 25);
            txtEmailPort.Location = new Point(120, y);
            y += 35;

            chkEmailSsl = new CheckBox { Text = "Enable SSL", Location = new Point(10, y), Size = new Size(120, 25) };
            panel.Controls.Add(chkEmailSsl);
            y += 35;

            AddLabelAndControl(panel, "Username:", 10, y, out _, out txtEmailUsername, 300, 25);
            txtEmailUsername.Location = new Point(120, y);
            y += 35;

            AddLabelAndControl(panel, "Password:", 10, y, out _, out txtEmailPassword, 300, 25);
            // PasswordChar masks only what is displayed. Text still returns the typed password,
            // and that is what SaveSettingsAsync stores.
            txtEmailPassword.PasswordChar = '*';
            txtEmailPassword.Location = new Point(120, y);
            y += 45;

            // This box is neither loaded from nor saved to the config, so it starts empty each
            // time the dialog is built. Only TestEmailAsync reads it.
            AddLabelAndControl(panel, "Send To:", 10, y, out _, out txtEmailTestTo, 300, 25);
            txtEmailTestTo.Location = new Point(120, y);
            y += 45;

            btnTestEmail = new Button { Text = "🔍 Test Email", Location = new Point(10, y), Size = new Size(120, 30) };
            panel.Controls.Add(btnTestEmail);

            // The panel fills the tab page, and its AutoScroll adds scrollbars only if the content
            // outgrows the page.
            tabEmail.Controls.Add(panel);
        }

        private void BuildBaleTab()
        {
            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(15), AutoScroll = true };
            // Traced positions: checkbox 10, base URL 45, token 85, chat ID 125, template checkbox
            // 170, variables label 205, online box 240 to 320, offline box 330 to 410, and test
            // button 420. The 30-high text rows step by 40.
            int y = 10;

            chkBaleEnabled = new CheckBox
            {
                Text = "Enable Bale Service",
                Location = new Point(10, y),
                Size = new Size(200, 30),
                Font = new Font("Segoe UI", 10, FontStyle.Bold)
            };
            panel.Controls.Add(chkBaleEnabled);
            y += 35;

            AddLabelAndControl(panel, "Base Url:", 10, y, out _, out txtBaleBaseUrl, 350, 30);
            txtBaleBaseUrl.Location = new Point(120, y);
            y += 40;

            AddLabelAndControl(panel, "Bot Token:", 10, y, out _, out txtBaleBotToken, 350, 30);
            txtBaleBotToken.Location = new Point(120, y);
            y += 40;

            AddLabelAndControl(panel, "Chat ID:", 10, y, out _, out txtBaleChatId, 200, 30);
            txtBaleChatId.Location = new Point(120, y);
            y += 45;

            chkBaleUseTemplate = new CheckBox
            {
                Text = "Use Custom Template",
                Location = new Point(10, y),
                Size = new Size(180, 25),
                Font = new Font("Segoe UI", 10, FontStyle.Bold)
            };
            panel.Controls.Add(chkBaleUseTemplate);
            y += 35;

            // The four names listed are exactly the placeholders that TestBaleAsync replaces. Any
            // other brace text in a template is sent unchanged.
            lblBaleParameters4Template = new Label
            {
                Text = "Variables that can be used in the template: [ {name}, {ip}, {message}, {time} ] ",
                Location = new Point(10, y),
                Size = new Size(400, 25),
                ForeColor = Color.Red
            };
            panel.Controls.Add(lblBaleParameters4Template);
            y += 35;

            // The 80-high multiline boxes are followed by a step of 90, keeping the same 10-pixel
            // gap between rows.
            AddLabelAndControl(panel, "Online:", 10, y, out _, out txtBaleOnlineTemplate, 400, 80);
            // ScrollBars has an effect only on a multiline box, so both settings are needed for a
            // scrollable template box.
            txtBaleOnlineTemplate.Multiline = true;
            txtBaleOnlineTemplate.ScrollBars = ScrollBars.Vertical;
            txtBaleOnlineTemplate.Location = new Point(120, y);
            y += 90;

            AddLabelAndControl(panel, "Offline:", 10, y, out _, out txtBaleOfflineTemplate, 400, 80);
            txtBaleOfflineTemplate.Multiline = true;
            txtBaleOfflineTemplate.ScrollBars = ScrollBars.Vertical;
            txtBaleOfflineTemplate.Location = new Point(120, y);
            y += 90;

            btnTestBale = new Button { Text = "🔍 Test Bale", Location = new Point(10, y), Size = new Size(120, 30) };
            panel.Controls.Add(btnTestBale);

            tabBale.Controls.Add(panel);
        }

        private void BuildTelegramTab()
        {
            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(15), AutoScroll = true };
            // Traced positions: checkbox 10, token 45, chat ID 80, template checkbox 115,
            // variables label 150, online box 185 to 265, offline box 275 to 355, and test button
            // 365.
            int y = 10;

            chkTelegramEnabled = new CheckBox
            {
                Text = "Enable Telegram Service",
                Location = new Point(10, y),
                Size = new Size(200, 25),
                Font = new Font("Segoe UI", 10, FontStyle.Bold)
            };
            panel.Controls.Add(chkTelegramEnabled);
            y += 35;

            AddLabelAndControl(panel, "Bot Token:", 10, y, out _, out txtTelegramBotToken, 400, 25);
            txtTelegramBotToken.Location = new Point(120, y);
            y += 35;

            AddLabelAndControl(panel, "Chat ID:", 10, y, out _, out txtTelegramChatId, 200, 25);
            txtTelegramChatId.Location = new Point(120, y);
            y += 35;

            chkTelegramUseTemplate = new CheckBox
            {
                Text = "Use Custom Template",
                Location = new Point(10, y),
                Size = new Size(180, 25),
                Font = new Font("Segoe UI", 10, FontStyle.Bold)
            };
            panel.Controls.Add(chkTelegramUseTemplate);
            y += 35;

            // The listed names match the placeholders TestTelegramAsync replaces, so the hint and
            // the test stay consistent only while both are edited together.
            lblTelegramParameters4Template = new Label
            {
                Text = "Variables that can be used in the template: [ {name}, {ip}, {message}, {time} ] ",
                Location = new Point(10, y),
                Size = new Size(400, 25),
                ForeColor = Color.Red
            };
            panel.Controls.Add(lblTelegramParameters4Template);
            y += 35;

            AddLabelAndControl(panel, "Online:", 10, y, out _, out txtTelegramOnlineTemplate, 400, 80);
            txtTelegramOnlineTemplate.Multiline = true;
            txtTelegramOnlineTemplate.ScrollBars = ScrollBars.Vertical;
            txtTelegramOnlineTemplate.Location = new Point(120, y);
            y += 90;

            AddLabelAndControl(panel, "Offline:", 10, y, out _, out txtTelegramOfflineTemplate, 400, 80);
            txtTelegramOfflineTemplate.Multiline = true;
            txtTelegramOfflineTemplate.ScrollBars = ScrollBars.Vertical;
            txtTelegramOfflineTemplate.Location = new Point(120, y);
            y += 90;

            btnTestTelegram = new Button { Text = "🔍 Test Telegram", Location = new Point(10, y), Size = new Size(120, 30) };
            panel.Controls.Add(btnTestTelegram);

            tabTelegram.Controls.Add(panel);
        }

        private void BuildSmsTab()
        {
            // The white background applies to this page only; the other pages keep the default
            // page color.
            var tabSms = new TabPage("📲 SMS") { BackColor = Color.White };

            panelMainSMS = new Panel { Dock = DockStyle.Fill, Padding = new Padding(15), AutoScroll = true };

            // Starting at y 50 keeps this group below the upgrade note that LoadSettings may dock
            // at the top: panel padding 15 plus note height 30 ends at 45. The three groups stack
            // without gaps: 50 + 100 = 150 fits under 160, 160 + 480 = 640, and 640 + 110 = 750.
            // That is taller than the 550 client height, so the panel's AutoScroll supplies the
            // scrollbar.
            var grpGeneral = new GroupBox
            {
                Text = "General SMS service settings",
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                Location = new Point(10, 50),
                Size = new Size(600, 100),
                Padding = new Padding(10)
            };

            // chkSmsEnabled sits in the general group, outside tabSmsControl, so disabling the
            // provider tabs never disables this checkbox.
            chkSmsEnabled = new CheckBox
            {
                Text = "Activate SMS service",
                Location = new Point(15, 30),
                Size = new Size(200, 30),
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                BackColor = Color.FromArgb(240, 248, 255)
            };

            var lblProvider = new Label
            {
                Text = "Default Provider:",
                Location = new Point(250, 35),
                Size = new Size(100, 25),
                TextAlign = ContentAlignment.MiddleRight
            };

            // DropDownList rules out free text, so SelectedItem is one of the two names, or null
            // with no selection. Index 0 makes Negar the default until settings load.
            cmbSmsProvider = new ComboBox
            {
                Location = new Point(360, 35),
                Size = new Size(200, 28),
                DropDownStyle = ComboBoxStyle.DropDownList,
                Font = new Font("Segoe UI", 10)
            };
            // These item strings are the exact values compared in LoadSmsSettings,
            // SaveSettingsAsync and TestSmsAsync. Renaming one without the others breaks the
            // mapping between the combo box and the config.
            cmbSmsProvider.Items.AddRange(new object[] { "Negar", "Kavehnegar" });
            cmbSmsProvider.SelectedIndex = 0;

            grpGeneral.Controls.Add(chkSmsEnabled);
            grpGeneral.Controls.Add(lblProvider);
            grpGeneral.Controls.Add(cmbSmsProvider);

            var grpProviders = new GroupBox
            {
                Text = "SMS provider configuration",
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                Location = new Point(10, 160),
                Size = new Size(600, 480),
                Padding = new Padding(10)
            };

            // Created before the provider tabs are built, since both builders add pages to it.
            tabSmsControl = new TabControl
            {
                Location = new Point(10, 25),
                Size = new Size(580, 450),
                Font = new Font("Segoe UI", 9)
            };

            // The Negar page is added first, so it is the page shown when the dialog opens. This
            // does not depend on the provider selected in the combo box.
            BuildNegarInnerTab(tabSmsControl);
            BuildKavehnegarInnerTab(tabSmsControl);
            grpProviders.Controls.Add(tabSmsControl);

            var grpTest = new GroupBox
            {
                Text = "SMS service test",
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                Location = new Point(10, 640),
                Size = new Size(600, 110),
                Padding = new Padding(10)
            };

            var lblTestPhone = new Label
            {
                Text = "Test number:",
                Location = new Point(15, 30),
                Size = new Size(80, 30),
                TextAlign = ContentAlignment.MiddleRight
            };

            // Declared as TextBox but created as PlaceholderTextBox. The hint is only drawn, so
            // Text stays empty and the empty check in TestSmsAsync still applies when nothing was
            // typed.
            txtTestPhoneNumber = new PlaceholderTextBox
            {
                Location = new Point(100, 30),
                Size = new Size(200, 30),
                PlaceholderText = "09123456789",
                Font = new Font("Segoe UI", 10)
            };

            btnTestSms = new Button
            {
                Text = "🔍 Send a test message",
                Location = new Point(320, 30),
                Size = new Size(150, 35),
                BackColor = Color.FromArgb(52, 152, 219),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 9, FontStyle.Bold),
                Cursor = Cursors.Hand,
                UseVisualStyleBackColor = false
            };

            // The label keeps the last test's text until the next test; nothing sets it back to
            // its initial text.
            lblTestStatus = new Label
            {
                Text = "Status: Ready",
                Location = new Point(15, 75),
                Size = new Size(500, 25),
                ForeColor = Color.Gray,
                Font = new Font("Segoe UI", 9)
            };

            grpTest.Controls.Add(lblTestPhone);
            grpTest.Controls.Add(txtTestPhoneNumber);
            grpTest.Controls.Add(btnTestSms);
            grpTest.Controls.Add(lblTestStatus);

            panelMainSMS.Controls.Add(grpGeneral);
            panelMainSMS.Controls.Add(grpProviders);
            panelMainSMS.Controls.Add(grpTest);

            tabSms.Controls.Add(panelMainSMS);
            tabControl.TabPages.Add(tabSms);
        }

        private void BuildNegarInnerTab(TabControl parent)
        {
            var tabNegar = new TabPage("📡 Negar (Armaghan)");
            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10), AutoScroll = true };
            // Traced positions: checkbox 5, base URL 45, username 83, password 121, originator
            // 159, one route 197, parameterized route 235, template checkbox 280, online 318,
            // offline 356, and note 394. Anything past the visible page is reached through the
            // panel's AutoScroll.
            int y = 5;

            chkNegarEnabled = new CheckBox
            {
                Text = "Activate the Negar service",
                Location = new Point(10, y),
                Size = new Size(200, 28),
                Font = new Font("Segoe UI", 9, FontStyle.Bold),
                BackColor = Color.FromArgb(240, 248, 255)
            };
            panel.Controls.Add(chkNegarEnabled);
            y += 40;

            // Labels are 80 wide from x 10, ending at 90, with the box starting at 100.
            var lblBaseUrl = new Label { Text = "Base URL:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtNegarBaseUrl = new PlaceholderTextBox
            {
                Location = new Point(100, y),
                Size = new Size(400, 28),
                Font = new Font("Consolas", 9),
                PlaceholderText = "BaseUrl received from the Negar panel"
            };
            panel.Controls.Add(lblBaseUrl);
            panel.Controls.Add(txtNegarBaseUrl);
            y += 38;

            var lblUsername = new Label { Text = "Username:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtNegarUsername = new TextBox { Location = new Point(100, y), Size = new Size(200, 28) };
            panel.Controls.Add(lblUsername);
            panel.Controls.Add(txtNegarUsername);
            y += 38;

            var lblPassword = new Label { Text = "Password:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtNegarPassword = new TextBox { Location = new Point(100, y), Size = new Size(200, 28), PasswordChar = '*' };
            panel.Controls.Add(lblPassword);
            panel.Controls.Add(txtNegarPassword);
            y += 38;

            var lblOriginator = new Label { Text = "Originator:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtNegarOriginator = new PlaceholderTextBox { Location = new Point(100, y), Size = new Size(150, 28), PlaceholderText = "3000xxxx" };
            panel.Controls.Add(lblOriginator);
            panel.Controls.Add(txtNegarOriginator);
            y += 38;

            var lblOneRoute = new Label { Text = "One Route:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            // Read-only, so route values come only from the config and are written back unchanged
            // on save.
            txtNegarSendToOneRoute = new TextBox { Location = new Point(100, y), Size = new Size(200, 28), ReadOnly = true };
            panel.Controls.Add(lblOneRoute);
            panel.Controls.Add(txtNegarSendToOneRoute);
            y += 38;

            var lblParameterizedRoute = new Label { Text = "Parameterized Route:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtNegarSendParameterizedRoute = new TextBox { Location = new Point(100, y), Size = new Size(200, 28), ReadOnly = true };
            panel.Controls.Add(lblParameterizedRoute);
            panel.Controls.Add(txtNegarSendParameterizedRoute);
            y += 45;

            chkNegarUseTemplate = new CheckBox
            {
                Text = "Using a template to send alerts",
                Location = new Point(15, y),
                Size = new Size(250, 30),
                Font = new Font("Segoe UI", 9)
            };
            panel.Controls.Add(chkNegarUseTemplate);
            y += 38;

            var lblOnline = new Label { Text = "Online:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            // Template IDs are free text, saved exactly as typed; nothing in this form checks
            // their format.
            txtNegarOnlineTemplateId = new TextBox { Location = new Point(100, y), Size = new Size(200, 28) };
            panel.Controls.Add(lblOnline);
            panel.Controls.Add(txtNegarOnlineTemplateId);
            y += 38;

            var lblOffline = new Label { Text = "Offline:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtNegarOfflineTemplateId = new TextBox { Location = new Point(100, y), Size = new Size(200, 28) };
            panel.Controls.Add(lblOffline);
            panel.Controls.Add(txtNegarOfflineTemplateId);
            y += 38;

            var lblRoutesNote = new Label
            {
                Text = "⚠️ API routes are set automatically",
                Location = new Point(10, y),
                Size = new Size(300, 25),
                ForeColor = Color.Gray,
                Font = new Font("Segoe UI", 8, FontStyle.Italic)
            };
            panel.Controls.Add(lblRoutesNote);
            y += 38;

            // Registered here, before SetupEvents adds ToggleSmsTemplateFields to the same event.
            // Both handlers set the same Enabled state on the ID boxes.
            chkNegarUseTemplate.CheckedChanged += (s, e) =>
            {
                txtNegarOnlineTemplateId.Enabled = chkNegarUseTemplate.Checked;
                txtNegarOfflineTemplateId.Enabled = chkNegarUseTemplate.Checked;
            };

            tabNegar.Controls.Add(panel);
            parent.TabPages.Add(tabNegar);
        }

        private void BuildKavehnegarInnerTab(TabControl parent)
        {
            var tabKavehnegar = new TabPage("📱 Kavehnegar");
            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10), AutoScroll = true };
            // Traced positions: checkbox 5, base URL 45, API key 83, gateway 121, template
            // checkbox 166, online name 204, offline name 242, and guide label 280.
            int y = 5;

            chkKavehnegarEnabled = new CheckBox
            {
                Text = "Activate the Kavehnegar service",
                Location = new Point(10, y),
                Size = new Size(220, 28),
                Font = new Font("Segoe UI", 9, FontStyle.Bold),
                BackColor = Color.FromArgb(240, 248, 255)
            };
            panel.Controls.Add(chkKavehnegarEnabled);
            y += 40;

            var lblBaseUrl = new Label { Text = "Base Url:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtKavehnegarBaseUrl = new PlaceholderTextBox
            {
                Location = new Point(100, y),
                Size = new Size(400, 28),
                Font = new Font("Consolas", 9),
                PlaceholderText = "BaseUrl received from the Kavehnegar panel"
            };
            panel.Controls.Add(lblBaseUrl);
            panel.Controls.Add(txtKavehnegarBaseUrl);
            y += 38;

            var lblApiKey = new Label { Text = "API Key:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtKavehnegarApiKey = new PlaceholderTextBox
            {
                Location = new Point(100, y),
                Size = new Size(400, 28),
                Font = new Font("Consolas", 9),
                PlaceholderText = "API Key received from the Kavehnegar panel"
            };
            panel.Controls.Add(lblApiKey);
            panel.Controls.Add(txtKavehnegarApiKey);
            y += 38;

            var lblGateway = new Label { Text = "Gateway:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtKavehnegarGateway = new PlaceholderTextBox { Location = new Point(100, y), Size = new Size(150, 28), PlaceholderText = "10004346" };
            panel.Controls.Add(lblGateway);
            panel.Controls.Add(txtKavehnegarGateway);
            y += 45;

            chkKavehnegarUseTemplate = new CheckBox
            {
                Text = "Using a template to send alerts",
                Location = new Point(15, y),
                Size = new Size(250, 30),
                Font = new Font("Segoe UI", 9)
            };
            panel.Controls.Add(chkKavehnegarUseTemplate);
            y += 38;

            var lblOnline = new Label { Text = "Online:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtKavehnegarOnlineTemplateName = new TextBox { Location = new Point(100, y), Size = new Size(200, 28) };
            panel.Controls.Add(lblOnline);
            panel.Controls.Add(txtKavehnegarOnlineTemplateName);
            y += 38;

            var lblOffline = new Label { Text = "Offline:", Location = new Point(10, y), Size = new Size(80, 28), TextAlign = ContentAlignment.MiddleRight };
            txtKavehnegarOfflineTemplateName = new TextBox { Location = new Point(100, y), Size = new Size(200, 28) };
            panel.Controls.Add(lblOffline);
            panel.Controls.Add(txtKavehnegarOfflineTemplateName);
            y += 38;

            var lblGuide = new Label
            {
                Text = "💡 Guide: Get API Key from Kavehnegar panel. Gateway number is optional.",
                Location = new Point(10, y),
                Size = new Size(550, 30),
                ForeColor = Color.FromArgb(52, 152, 219),
                Font = new Font("Segoe UI", 8),
                BackColor = Color.FromArgb(235, 245, 255)
            };
            panel.Controls.Add(lblGuide);

            // The Kavehnegar template boxes follow only this handler.
            chkKavehnegarUseTemplate.CheckedChanged += (s, e) =>
            {
                txtKavehnegarOnlineTemplateName.Enabled = chkKavehnegarUseTemplate.Checked;
                txtKavehnegarOfflineTemplateName.Enabled = chkKavehnegarUseTemplate.Checked;
            };

            tabKavehnegar.Controls.Add(panel);
            parent.TabPages.Add(tabKavehnegar);
        }

        /// <summary>
        /// Unlike the other builders, this returns its page instead of adding it. Its buttons and
        /// checkbox are locals captured by the click lambdas rather than fields, so the
        /// dirty-tracking walk still reaches the checkbox through the control tree.
        /// </summary>
        private TabPage BuildImportExportTab()
        {
            var tabImportExport = new TabPage("📦 Import/Export");
            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(15), AutoScroll = true };
            // Traced positions: export title 10, description 40, export buttons 70, import title
            // 120, description 150, import buttons 180, merge checkbox 230, sample label 270, and
            // the sample box from 295 to 415.
            int y = 10;

            var lblExportTitle = new Label
            {
                Text = "📤 Export Nodes",
                Location = new Point(10, y),
                Size = new Size(200, 25),
                Font = new Font("Segoe UI", 10, FontStyle.Bold)
            };
            y += 30;

            var lblExportDescription = new Label
            {
                Text = "Export all nodes to a file for backup or sharing",
                Location = new Point(10, y),
                Size = new Size(400, 20),
                ForeColor = Color.Gray
            };
            y += 30;

            var btnExportJson = new Button
            {
                Text = "📄 Export as JSON",
                Location = new Point(10, y),
                Size = new Size(150, 35),
                BackColor = Color.FromArgb(52, 152, 219),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat
            };

            var btnExportCsv = new Button
            {
                Text = "📊 Export as CSV",
                Location = new Point(170, y),
                Size = new Size(150, 35),
                BackColor = Color.FromArgb(46, 204, 113),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat
            };
            y += 50;

            var lblImportTitle = new Label
            {
                Text = "📥 Import Nodes",
                Location = new Point(10, y),
                Size = new Size(200, 25),
                Font = new Font("Segoe UI", 10, FontStyle.Bold)
            };
            y += 30;

            var lblImportDescription = new Label
            {
                Text = "Import nodes from a file",
                Location = new Point(10, y),
                Size = new Size(400, 20),
                ForeColor = Color.Gray
            };
            y += 30;

            var btnImportJson = new Button
            {
                Text = "📄 Import from JSON",
                Location = new Point(10, y),
                Size = new Size(150, 35),
                BackColor = Color.FromArgb(155, 89, 182),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat
            };

            var btnImportCsv = new Button
            {
                Text = "📊 Import from CSV",
                Location = new Point(170, y),
                Size = new Size(150, 35),
                BackColor = Color.FromArgb(155, 89, 182),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat
            };
            y += 50;

            // Starts unticked, so mergeWithExisting is false unless the user ticks the box before
            // clicking an import button. Because it is a CheckBox inside the form, ticking it also
            // marks the settings as changed.
            var chkMergeImport = new CheckBox
            {
                Text = "Merge with existing nodes (update by IP)",
                Location = new Point(10, y),
                Size = new Size(300, 25),
                Checked = false
            };
            y += 40;

            var lblSampleCsv = new Label
            {
                Text = "📋 Sample CSV Format:",
                Location = new Point(10, y),
                Size = new Size(200, 20),
                Font = new Font("Segoe UI", 9, FontStyle.Bold)
            };
            y += 25;

            // Each sample row has the same 15 fields as the header, and empty fields leave a
            // column unset. Several email recipients share one field, separated by semicolons,
            // because the comma separates columns.
            var txtSampleCsv = new TextBox
            {
                Location = new Point(10, y),
                Size = new Size(550, 120),
                Multiline = true,
                ReadOnly = true,
                Font = new Font("Consolas", 8),
                Text = "Id,Name,IP,PingInterval,PingTimeout,MaxConsecutiveTimeouts,OnlineMessage,OfflineMessage,EnableEmail,RecipientsEmail,EnableTelegram,EnableSms,GatewaySms,RecipientsSms,MuteUntil\r\n" +
                       "new-id,Google DNS,8.8.8.8,5000,1000,5,Back online,Host down,true,admin@example.com,true,true,,,2024-06-17 14:30:00\r\n" +
                       "new-id,Cloudflare,1.1.1.1,5000,1000,5,Back online,Host down,false,,true,false,,,\r\n" +
                       "new-id,Test Server,10.0.0.1,3000,2000,3,Server up,Server down,true,admin@example.com;backup@example.com,true,true,3000,,\r\n"
            };
            y += 130;

            // All controls are added in one call after their positions are set. Collection order
            // is also z-order, so earlier entries draw on top where controls overlap.
            panel.Controls.AddRange(new Control[]
            {
                lblExportTitle, lblExportDescription, btnExportJson, btnExportCsv,
                lblImportTitle, lblImportDescription, btnImportJson, btnImportCsv,
                chkMergeImport, lblSampleCsv, txtSampleCsv
            });

            // The format strings passed here are lower-case because ExportNodesAsync and
            // ImportNodesAsync compare them exactly with "json".
            btnExportJson.Click += async (s, e) => await ExportNodesAsync("json");
            btnExportCsv.Click += async (s, e) => await ExportNodesAsync("csv");
            // The merge checkbox is read when the button is clicked, not when the handler is
            // attached, so the current tick applies.
            btnImportJson.Click += async (s, e) => await ImportNodesAsync("json", chkMergeImport.Checked);
            btnImportCsv.Click += async (s, e) => await ImportNodesAsync("csv", chkMergeImport.Checked);

            tabImportExport.Controls.Add(panel);
            return tabImportExport;
        }

        /// <summary>
        /// The label has a fixed width of 100 and the box starts right after it at x + 100. Callers
        /// discard the label and usually move the box.
        /// </summary>
        private void AddLabelAndControl(Panel panel, string labelText, int x, int y, out Label label, out TextBox textBox, int textBoxWidth, int textBoxHeight)
        {
            // The label height is fixed at 25 whatever textBoxHeight is, so next to an 80-high
            // template box the label lines up with the top of the box only.
            label = new Label { Text = labelText, Location = new Point(x, y), Size = new Size(100, 25) };
            textBox = new TextBox { Location = new Point(x + 100, y), Size = new Size(textBoxWidth, textBoxHeight) };
            panel.Controls.Add(label);
            // Both controls are added to the panel here, so a caller that moves the box afterwards
            // changes only its Location; the box stays in the same panel.
            panel.Controls.Add(textBox);
        }
    }
}

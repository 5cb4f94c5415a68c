/*
 * Asks the user to either activate a license key or start a trial, both through the license
 * service. Activation trims the key, rejects empty input without calling the service, disables the
 * Activate button while waiting, then closes with DialogResult.OK on a valid result or shows the
 * service's message in red. The trial path creates and saves a trial license, then closes with OK
 * without any check. InitializeCustomComponent runs after InitializeComponent and replaces its
 * title and size.
 */
using System.ComponentModel;
using PingMonitor.Core.Models.License;
using PingMonitor.Services;

namespace PingMonitor.WinForms.Forms;

public class FirstRunForm : Form
{
    private readonly ILicenseService _licenseService;
    private TextBox txtLicenseKey;
    private Button btnActivate;
    private Button btnTrial;
    private Label lblMessage;
    private IContainer components;

    public FirstRunForm(ILicenseService licenseService)
    {
        _licenseService = licenseService;
        InitializeComponent();
        InitializeCustomComponent();
    }

    /// <summary>
    /// Sets up a fixed-size dialog with no maximize or minimize, lays out all controls at absolute
    /// positions, and wires both buttons to their async handlers.
    /// </summary>
    private void InitializeCustomComponent()
    {
        Text = "Ping Monitor - License Activation";
        Size = new Size(500, 350);
        StartPosition = FormStartPosition.CenterScreen;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;

        var lblTitle = new Label
        {
            Text = "🔑 Ping Monitor License Activation",
            Location = new Point(20, 20),
            Size = new Size(450, 30),
            Font = new Font("Segoe UI", 16, FontStyle.Bold),
            TextAlign = ContentAlignment.MiddleCenter
        };

        var lblInfo = new Label
        {
            Text = "Please enter your license key to activate the software.\nYou can also start a 30-day trial.",
            Location = new Point(20, 60),
            Size = new Size(450, 40),
            Font = new Font("Segoe UI", 9),
            TextAlign = ContentAlignment.MiddleCenter
        };

        var lblKey = new Label
        {
            Text = "License Key:",
            Location = new Point(50, 130),
            Size = new Size(100, 25)
        };

        txtLicenseKey = new TextBox
        {
            Location = new Point(160, 130),
            Size = new Size(280, 25),
            Font = new Font("Consolas", 10)
        };

        btnActivate = new Button
        {
            Text = "Activate",
            Location = new Point(160, 180),
            Size = new Size(130, 35),
            BackColor = Color.FromArgb(46, 204, 113),
            FlatStyle = FlatStyle.Flat
        };

        btnTrial = new Button
        {
            Text = "Start 30-Day Trial",
            Location = new Point(310, 180),
            Size = new Size(130, 35),
            BackColor = Color.FromArgb(52, 152, 219),
            FlatStyle = FlatStyle.Flat
        };

        // Empty until a handler writes to it; the handlers also switch its colour between red,
        // blue and green to match the state.
        lblMessage = new Label
        {
            Location = new Point(50, 240),
            Size = new Size(400, 50),
            ForeColor = Color.Red,
            TextAlign = ContentAlignment.MiddleCenter
        };

        btnActivate.Click += async (s, e) => await ActivateAsync();
        btnTrial.Click += async (s, e) => await TrialLicenseAsync();

        Controls.AddRange(new Control[] { lblTitle, lblInfo, lblKey, txtLicenseKey, btnActivate, btnTrial, lblMessage });
    }

    private async Task TrialLicenseAsync()
    {
        // The form closes only after the awaited save finishes, so a caller waiting on the dialog
        // sees OK once the trial license is stored.
        var trialInfo = _licenseService.CreateTrialLicense();
        await _licenseService.SaveLicenseAsync(trialInfo);
        DialogResult = DialogResult.OK;
        Close();
    }

    private async Task ActivateAsync()
    {
        // Trimming means input of only spaces counts as empty and is rejected locally.
        var key = txtLicenseKey.Text.Trim();
        if (string.IsNullOrEmpty(key))
        {
            lblMessage.Text = "Please enter a license key.";
            return;
        }

        // Disabled while the activation call is pending so the key cannot be submitted twice; it
        // is enabled again whatever the result.
        btnActivate.Enabled = false;
        lblMessage.Text = "Activating...";
        lblMessage.ForeColor = Color.Blue;

        var result = await _licenseService.ActivateLicenseAsync(key);

        btnActivate.Enabled = true;
        if (result.IsValid)
        {
            lblMessage.Text = "License activated successfully!";
            lblMessage.ForeColor = Color.Green;
            // OK tells a ShowDialog caller that activation succeeded; on failure the form stays
            // open so the user can correct the key and retry.
            DialogResult = DialogResult.OK;
            Close();
        }
        else
        {
            lblMessage.Text = result.Message;
            lblMessage.ForeColor = Color.Red;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Base designer setup; the title and size set here are overwritten by
    /// InitializeCustomComponent.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(800, 450);
        Text = "FirstRunForm";
    }
}

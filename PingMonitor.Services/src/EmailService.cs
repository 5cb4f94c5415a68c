/*
 * Sends alert text to one or more addresses over SMTP. Settings are read from IOptionsMonitor on
 * every call, so a changed configuration applies to the next message. Blank addresses are dropped
 * before sending. A disabled or incomplete e-mail setup, or an SMTP failure, is logged and
 * reported as false instead of thrown.
 */
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using Microsoft.Extensions.Options;
using System.Net;
using System.Net.Mail;

namespace PingMonitor.Services;

/// <summary>
/// Sends alerts over SMTP with the current e-mail settings; the username is the sender address.
/// </summary>
public class EmailService : IEmailService
{
    private readonly IOptionsMonitor<ConfigData> _configMonitor;
    private readonly ILogService _logService;

    public EmailService(IOptionsMonitor<ConfigData> configMonitor, ILogService logService)
    {
        _configMonitor = configMonitor;
        _logService = logService;
    }

    public Task<bool> SendEmailAsync(string message, string recipient)
    {
        // Wraps the single address in an array; a null or blank address ends in the "not sent"
        // warning.
        return SendEmailAsync(message, new[] { recipient });
    }

    public async Task<bool> SendEmailAsync(string message, IEnumerable<string> recipients)
    {
        var settings = _configMonitor.CurrentValue.Email;
        // A null recipient list becomes an empty one, which then takes the warning path below.
        var to = recipients?.Where(r => !string.IsNullOrWhiteSpace(r)).ToList() ?? new List<string>();

        if (!settings.IsEnabled || string.IsNullOrEmpty(settings.SmtpServer) || string.IsNullOrEmpty(settings.Username) || to.Count == 0)
        {
            await _logService.LogWarningAsync("E-mail not sent: the e-mail channel is disabled or incomplete.");
            return false;
        }

        try
        {
            // The body is treated as HTML when its first non-space character is '<'. Username
            // doubles as the From address, so it must parse as an e-mail address.
            using var mail = new MailMessage
            {
                From = new MailAddress(settings.Username),
                Subject = "Ping Monitor Alert",
                Body = message,
                IsBodyHtml = message.TrimStart().StartsWith("<")
            };
            // An address that MailAddress cannot parse throws here; the catch below turns that
            // into a false result.
            to.ForEach(mail.To.Add);

            // Credentials stay null when SmtpCredential is off, so the client connects without
            // logging in.
            using var client = new SmtpClient(settings.SmtpServer, settings.SmtpPort)
            {
                EnableSsl = settings.SmtpSsl,
                Credentials = settings.SmtpCredential ? new NetworkCredential(settings.Username, settings.Password) : null
            };
            await client.SendMailAsync(mail);

            await _logService.LogInformationAsync($"E-mail sent to {string.Join(", ", to)}");
            return true;
        }
        catch (Exception ex)
        {
            // Every exception from building or sending, including address format errors, is logged
            // with the full recipient list.
            await _logService.LogErrorAsync(ex, $"Failed to send e-mail to {string.Join(", ", to)}");
            return false;
        }
    }
}

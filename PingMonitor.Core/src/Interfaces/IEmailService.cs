/*
 * Contract for emailing a message to one or many recipients, returning success as a bool.
 */
namespace PingMonitor.Core.Interfaces
{
    public interface IEmailService
    {
        Task<bool> SendEmailAsync(string message, string recipient);
        Task<bool> SendEmailAsync(string message, IEnumerable<string> recipients);
    }
}

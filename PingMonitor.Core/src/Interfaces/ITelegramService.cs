/*
 * Contract for sending one text message through Telegram.
 */
namespace PingMonitor.Core.Interfaces
{
    public interface ITelegramService
    {
        Task SendMessageAsync(string message);
    }
}

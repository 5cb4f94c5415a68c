/*
 * Enumerates selectable SMS providers; nullable annotations are disabled here.
 */
#nullable disable
namespace PingMonitor.Core.Models.SMS
{
    public enum SmsProvider
    {
        Negar,
        Kavehnegar
    }
}

/*
 * Contract for sending SMS, either a free-text body to one number or a template by id with
 * parameter values to several destinations.
 */
namespace PingMonitor.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using PingMonitor.Core.Models.SMS;

    public interface ISmsService
    {
        Task<SendMessageResponseModel> SendMessageAsync(string body, string receiverNumber);
        Task<SendMessageResponseModel> SendParameterizedMessageAsync(string templateId, List<string> destinations, List<string> parameters);
    }
}

/*
 * Sends SMS through an HTTP provider API, either as one form-encoded message to a single number or
 * as a JSON template request with parameters for several destinations. Both send methods take the
 * same path: check the settings, POST, treat a non-success status as failure, parse the JSON reply
 * into NegarResponseModel, map any provider error code through HandleError, and otherwise return
 * the first reference id. Failures come back as a SendMessageResponseModel with IsSent false
 * instead of being thrown, and each step is logged through the injected ILogService.
 */
using Newtonsoft.Json;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models.SMS;
using PingMonitor.Core.Models.Settings;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace PingMonitor.Services.SMS
{
    public class NegarService : ISmsService
    {
        /// <summary>
        /// Static, so every NegarService instance reuses one client and its connections, including
        /// the new instance the factory builds on each Create call.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        private readonly NegarSettings _settings;
        private readonly ILogService _logger;

        public NegarService(NegarSettings settings, ILogService logService)
        {
            _settings = settings;
            // Only the logger is null-checked; settings is stored as given and read on every send.
            _logger = logService ?? throw new ArgumentNullException(nameof(logService));
        }

        /// <summary>
        /// Returns null when the response is null or HasError is not true, and callers read null or
        /// empty as success. For example, HasError true with ErrorCode -104 gives the balance
        /// message. An unlisted code or a null ErrorModel falls to the default arm, which appends
        /// ErrorMessage, or nothing if that is null.
        /// </summary>
        private static string HandleError(NegarResponseModel res)
        {
            if (res?.HasError != true) return null;

            return res.ErrorModel?.ErrorCode switch
            {
                -119 => "Web service is unavailable for your account type",
                -101 => "Authorization error: Invalid credentials",
                -103 => "Originate number is invalid or not configured",
                -104 => "Insufficient account balance",
                -105 => "Malformed request parameters",
                -107 => "One or more recipient numbers are invalid",
                -110 => "Your IP address is not authorized to access the service",
                -160 => "Template configuration error",
                -161 => "Parameter validation error for template",
                -201 => "Internal server error at SMS provider",
                _ => $"Unknown error: {res.ErrorModel?.ErrorMessage}"
            };
        }

        public async Task<SendMessageResponseModel> SendMessageAsync(string body, string receiverNumber)
        {
            // Checked before the try and before any logging, so a disabled or incompletely
            // configured provider returns this failure without a log entry; Originator and the
            // route are not checked.
            if (!_settings.IsEnabled || 
                string.IsNullOrEmpty(_settings.Username) || 
                string.IsNullOrEmpty(_settings.Password) ||
                string.IsNullOrEmpty(_settings.BaseUrl))
            {
                return new SendMessageResponseModel
                {
                    IsSent = false,
                    ErrorMessage = "Setting error."
                };
            }


            try
            {
                await _logger.LogInformationAsync($"Sending SMS to {receiverNumber} with body length {body.Length}");

                // BaseUrl and the route are joined with one added slash, and neither is trimmed.
                var url = $"{_settings.BaseUrl}/{_settings.SendToOneRoute}";

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", _settings.Username),
                    new KeyValuePair<string, string>("password", _settings.Password),
                    new KeyValuePair<string, string>("from", _settings.Originator),
                    new KeyValuePair<string, string>("to", receiverNumber),
                    new KeyValuePair<string, string>("message", body)
                });

                var response = await _httpClient.PostAsync(url, formContent);

                // The status is checked before the body is read, so an HTTP error reply is never
                // parsed as a provider response.
                if (!response.IsSuccessStatusCode)
                {
                    await _logger.LogWarningAsync($"SMS send failed for {receiverNumber}. Status code: {response.StatusCode}");
                    
                    return new SendMessageResponseModel
                    {
                        IsSent = false,
                        ErrorMessage = "Failed to send SMS through provider API"
                    };
                }

                var content = await response.Content.ReadAsStringAsync();
                // A malformed body throws a JsonException that the second catch handles. An empty
                // body deserializes to null, which HandleError reports as no error, so the send
                // counts as sent with an empty reference.
                var res = JsonConvert.DeserializeObject<NegarResponseModel>(content);

                var errorMessage = HandleError(res);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    await _logger.LogErrorAsync($"SMS send failed for {receiverNumber}: {errorMessage}");
                    
                    return new SendMessageResponseModel
                    {
                        IsSent = false,
                        ErrorMessage = errorMessage
                    };
                }

                // Only the first reference is kept; a missing or empty References list gives an
                // empty string instead of null.
                var referenceId = res?.References?.FirstOrDefault() ?? string.Empty;
                await _logger.LogInformationAsync($"SMS sent successfully to {receiverNumber}. Reference: {referenceId}");
                
                return new SendMessageResponseModel
                {
                    IsSent = true,
                    ErrorMessage = null,
                    ReferenceId = referenceId
                };
            }
            catch (HttpRequestException httpEx)
            {
                // A timeout from HttpClient surfaces as a TaskCanceledException rather than
                // HttpRequestException, so it reaches the general catch.
                await _logger.LogErrorAsync(httpEx, $"Network error while sending SMS to {receiverNumber}");
                return new SendMessageResponseModel
                {
                    IsSent = false,
                    ErrorMessage = "Network communication failed"
                };
            }
            catch (JsonException jsonEx)
            {
                await _logger.LogErrorAsync(jsonEx, $"JSON parsing error while sending SMS to {receiverNumber}");
                return new SendMessageResponseModel
                {
                    IsSent = false,
                    ErrorMessage = "Invalid response format from SMS provider"
                };
            }
            catch (Exception ex)
            {
                // Also catches the exception raised above when body is null and its Length is
                // read.
                await _logger.LogErrorAsync(ex, $"Unexpected error while sending SMS to {receiverNumber}");
                return new SendMessageResponseModel
                {
                    IsSent = false,
                    ErrorMessage = "An unexpected error occurred"
                };
            }
        }

        public async Task<SendMessageResponseModel> SendParameterizedMessageAsync(
            string templateId,
            List<string> destinations,
            List<string> parameters)
        {
            if (!_settings.IsEnabled || 
                string.IsNullOrEmpty(_settings.Username) || 
                string.IsNullOrEmpty(_settings.Password) ||
                string.IsNullOrEmpty(_settings.BaseUrl))
            {
                return new SendMessageResponseModel
                {
                    IsSent = false,
                    ErrorMessage = "Setting error."
                };
            }

            try
            {
                // Reading destinations.Count throws when destinations is null; that exception
                // reaches the single catch below.
                await _logger.LogInformationAsync($"Sending parameterized SMS using template {templateId} to {destinations.Count} recipients");
                
                var url = $"{_settings.BaseUrl}/{_settings.SendParameterizedRoute}";

                // Newtonsoft writes the anonymous members under these exact names, so the JSON
                // keys are username, password, templateId, parameters and destinations; a null
                // list is written as JSON null.
                var request = new
                {
                    username = _settings.Username,
                    password = _settings.Password,
                    templateId,
                    parameters,
                    destinations
                };

                var json = JsonConvert.SerializeObject(request);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var res = await _httpClient.PostAsync(url, content);
                if (!res.IsSuccessStatusCode)
                {
                    await _logger.LogWarningAsync($"Parameterized SMS send failed. Status code: {res.StatusCode}");
                    
                    return new SendMessageResponseModel
                    {
                        IsSent = false,
                        ErrorMessage = "Failed to send parameterized SMS through provider API"
                    };
                }

                var responseContent = await res.Content.ReadAsStringAsync();
                var response = JsonConvert.DeserializeObject<NegarResponseModel>(responseContent);

                // The same mapping as the single send, so template codes -160 and -161 come back
                // as readable messages here.
                var handleRes = HandleError(response);
                if (!string.IsNullOrEmpty(handleRes))
                {
                    await _logger.LogErrorAsync($"Parameterized SMS send failed: {handleRes}");
                    
                    return new SendMessageResponseModel
                    {
                        IsSent = false,
                        ErrorMessage = handleRes
                    };
                }

                var referenceId = response?.References?.FirstOrDefault() ?? string.Empty;
                await _logger.LogInformationAsync($"Parameterized SMS sent successfully. Reference: {referenceId}");
                
                return new SendMessageResponseModel
                {
                    IsSent = true,
                    ErrorMessage = null,
                    ReferenceId = referenceId
                };
            }
            catch (Exception ex)
            {
                // One catch covers network, parsing and other errors, and the raw exception
                // message becomes ErrorMessage instead of the fixed texts that SendMessageAsync
                // returns.
                await _logger.LogErrorAsync(ex, "Error in parameterized SMS sending");

                return new SendMessageResponseModel
                {
                    IsSent = false,
                    ErrorMessage = ex.Message
                };
            }
        }
    }
}

/*
 * Sends SMS messages through an HTTP gateway whose API key is embedded in each request path, and
 * queries delivery status. Both send methods check the enabled flag, base URL and key before any
 * network call, and return a result carrying only an error message if one is missing. Plain
 * messages go out as a JSON POST and template messages as a form POST with up to three sanitized
 * tokens; both keep the first "entries" element's messageid as the reference. Numbers are reduced
 * to digits and given the +98 prefix in two recognized shapes. Failed responses are translated
 * through the gateway's "return.status" code. One HttpClient with a 30-second timeout serves every
 * call made on an instance.
 */
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models.Settings;
using PingMonitor.Core.Models.SMS;
using System.Net.Http;
using System.Text.Json;

namespace PingMonitor.Services.SMS;

public class KavehnegarService : ISmsService
{
    private readonly KavehnegarSettings _settings;
    private readonly ILogService _logger;
    private readonly HttpClient _httpClient;

    public KavehnegarService(KavehnegarSettings settings, ILogService logger)
    {
        _settings = settings;
        _logger = logger;
        // Created once per instance and reused by all three request methods. A request that runs
        // past 30 seconds is cancelled with an OperationCanceledException, which the template
        // method reports as "Request was cancelled" and the plain send reports through its general
        // catch.
        _httpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(30)
        };
    }

    public async Task<SendMessageResponseModel> SendMessageAsync(string body, string receiverNumber)
    {
        var result = new SendMessageResponseModel();

        // Each check below returns early without touching IsSent or the network, so the caller
        // sees only ErrorMessage set. A null receiverNumber makes NormalizePhoneNumber throw, and
        // the catch turns that into an error result.
        try
        {
            // Validate settings first
            if (!_settings.IsEnabled)
            {
                result.ErrorMessage = "Kavehnegar service is disabled";
                return result;
            }

            if (string.IsNullOrEmpty(_settings.BaseUrl))
            {
                result.ErrorMessage = "Kavehnegar BaseUrl is empty";
                return result;
            }

            if (string.IsNullOrEmpty(_settings.ApiKey))
            {
                result.ErrorMessage = "Kavehnegar ApiKey is empty";
                return result;
            }

            // Normalize phone number
            var destination = NormalizePhoneNumber(receiverNumber);

            // The API key travels in the URL path rather than in a header or in the body.
            var url = $"{_settings.BaseUrl}/{_settings.ApiKey}/sms/send.json";

            // Property names serialize exactly as written, so the gateway receives the lowercase
            // keys receptor, sender and message.
            var request = new
            {
                receptor = destination,
                sender = _settings.Gateway,
                message = body
            };

            var content = new StringContent(
                JsonSerializer.Serialize(request),
                System.Text.Encoding.UTF8,
                "application/json");

            var response = await _httpClient.PostAsync(url, content);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                // Only the first entry's messageid is kept as ReferenceId; this is the value
                // IsMessageSentAsync later takes as its messageId.
                var jsonDoc = JsonDocument.Parse(responseContent);
                var entries = jsonDoc.RootElement.GetProperty("entries");
                var firstEntry = entries.EnumerateArray().FirstOrDefault();

                result.IsSent = true;
                result.ReferenceId = firstEntry.GetProperty("messageid").GetString();

                await _logger.LogInformationAsync($"Kavehnegar SMS sent to {receiverNumber}");
            }
            else
            {
                result.IsSent = false;
                // The raw body is turned into readable text; if it isn't the gateway's JSON error
                // shape, the body itself becomes ErrorMessage.
                result.ErrorMessage = ParseKavehnegarError(responseContent);
                await _logger.LogErrorAsync($"Kavehnegar SMS failed: {result.ErrorMessage}");
            }
        }
        catch (Exception ex)
        {
            result.IsSent = false;
            result.ErrorMessage = ex.Message;
            await _logger.LogErrorAsync(ex, "Kavehnegar SMS error");
        }

        return result;
    }

    public async Task<SendMessageResponseModel> SendParameterizedMessageAsync(
        string templateId,
        List<string> destinations,
        List<string> parameters)
    {
        var result = new SendMessageResponseModel();

        try
        {
            // Validate settings first
            if (!_settings.IsEnabled)
            {
                result.ErrorMessage = "Kavehnegar service is disabled";
                return result;
            }

            if (string.IsNullOrEmpty(_settings.BaseUrl))
            {
                result.ErrorMessage = "Kavehnegar BaseUrl is empty";
                return result;
            }

            if (string.IsNullOrEmpty(_settings.ApiKey))
            {
                result.ErrorMessage = "Kavehnegar ApiKey is empty";
                return result;
            }

            if (string.IsNullOrEmpty(templateId))
            {
                result.ErrorMessage = "Template ID is required";
                return result;
            }

            if (destinations == null || destinations.Count == 0)
            {
                result.ErrorMessage = "No destinations provided";
                return result;
            }

            // Normalize and validate destinations
            var normalizedDestinations = destinations
                .Where(d => !string.IsNullOrWhiteSpace(d))
                .Select(NormalizePhoneNumber)
                .ToList();

            // Blank and whitespace-only entries were dropped before normalization, so a list like
            // ["", " "] passes the earlier count check but stops here.
            if (normalizedDestinations.Count == 0)
            {
                result.ErrorMessage = "No valid destinations provided";
                return result;
            }

            // Several receivers travel in one receptor field separated by commas, e.g.
            // "+989123456789,+989351112233".
            var destinationsString = string.Join(",", normalizedDestinations);

            // Kavehnegar Lookup API (Pattern SMS)
            var url = $"{_settings.BaseUrl}/{_settings.ApiKey}/verify/lookup.json";
            
            // Build URL parameters
            var urlParams = new List<string>
            {
                $"receptor={destinationsString}",
                $"template={templateId}"
            };

            // Add token parameters
            for (int i = 0; i < parameters.Count && i < 3; i++)
            {
                // Only the first three parameters are sent, named token, token2 and token3. Extra
                // entries are ignored and null entries become empty tokens.
                var tokenName = i == 0 ? "token" : $"token{i + 1}";
                var tokenValue = parameters[i] ?? "";
                
                // Clean and validate token value
                var cleanedToken = CleanToken(tokenValue);
                urlParams.Add($"{tokenName}={Uri.EscapeDataString(cleanedToken)}");
            }

            // Add optional sender if provided
            if (!string.IsNullOrEmpty(_settings.Gateway))
            {
                // The sender field is included only when a gateway number is configured; otherwise
                // the form carries no sender at all.
                urlParams.Add($"sender={_settings.Gateway}");
            }

            // Create form content with all parameters
            var formData = urlParams.ToDictionary(
                kvp => kvp.Split('=')[0],
                kvp => Uri.UnescapeDataString(kvp.Split('=')[1]));

            // Each "name=value" string was split at '=' and its value unescaped again, so
            // FormUrlEncodedContent performs the actual encoding once. The parameter names are all
            // distinct, so building the dictionary cannot hit a duplicate key.
            var content = new FormUrlEncodedContent(formData);

            var response = await _httpClient.PostAsync(url, content);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var jsonDoc = JsonDocument.Parse(responseContent);
                var entries = jsonDoc.RootElement.GetProperty("entries");
                var firstEntry = entries.EnumerateArray().First();

                result.IsSent = true;
                result.ReferenceId = firstEntry.GetProperty("messageid").GetString();
                // On success ErrorMessage carries an informational count of the returned entries
                // rather than an error, and ReferenceId holds only the first recipient's message
                // id.
                result.ErrorMessage = $"Template SMS sent to {entries.EnumerateArray().Count()} recipients";

                await _logger.LogInformationAsync($"Kavehnegar template SMS sent to {entries.EnumerateArray().Count()} numbers using template {templateId}");
            }
            else
            {
                result.IsSent = false;
                result.ErrorMessage = ParseKavehnegarError(responseContent);
                await _logger.LogErrorAsync($"Kavehnegar template SMS failed: {result.ErrorMessage}");
            }
        }
        catch (OperationCanceledException)
        {
            // Cancellation, network and JSON failures each get their own message prefix; any other
            // exception falls through to the general catch and reports the raw exception text.
            result.IsSent = false;
            result.ErrorMessage = "Request was cancelled";
            await _logger.LogWarningAsync("Kavehnegar template SMS request cancelled");
        }
        catch (HttpRequestException ex)
        {
            result.IsSent = false;
            result.ErrorMessage = $"Network error: {ex.Message}";
            await _logger.LogErrorAsync(ex, "Kavehnegar template SMS network error");
        }
        catch (JsonException ex)
        {
            result.IsSent = false;
            result.ErrorMessage = $"Invalid JSON response: {ex.Message}";
            await _logger.LogErrorAsync(ex, "Kavehnegar template SMS JSON error");
        }
        catch (Exception ex)
        {
            result.IsSent = false;
            result.ErrorMessage = ex.Message;
            await _logger.LogErrorAsync(ex, "Kavehnegar template SMS error");
        }

        return result;
    }

    public async Task<CheckStatusResponseModel> IsMessageSentAsync(string messageId)
    {
        var result = new CheckStatusResponseModel();

        try
        {
            // Unlike the send methods, this request skips the settings checks, and messageId is
            // appended to the query as given.
            var url = $"{_settings.BaseUrl}/{_settings.ApiKey}/sms/status.json?messageid={messageId}";

            var response = await _httpClient.GetAsync(url);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var jsonDoc = JsonDocument.Parse(responseContent);
                var entries = jsonDoc.RootElement.GetProperty("entries");
                var firstEntry = entries.EnumerateArray().FirstOrDefault();

                // Only status 4 counts as delivered. A non-success HTTP status or any exception
                // leaves IsDelivered at the model's default, and only the exception case is
                // logged.
                var status = firstEntry.GetProperty("status").GetInt32();
                result.IsDelivered = (status == 4); // 4 = Delivered
            }
        }
        catch (Exception ex)
        {
            await _logger.LogErrorAsync(ex, "Kavehnegar status check error");
        }

        return result;
    }

    /// <summary>
    /// Produces a token holding only letters and digits, which the final filter enforces whatever
    /// the earlier replacements removed. For example "12:30 PM_x" becomes "1230PMx", and Persian
    /// letters survive because char.IsLetterOrDigit accepts them. An empty input is returned
    /// unchanged, and a token made only of punctuation ends up empty yet is still sent.
    /// </summary>
    private string CleanToken(string token)
    {
        if (string.IsNullOrEmpty(token)) return token;
        
        // Character-by-character sanitization based on Kavehnegar API requirements:
        // - No newline (\n or \r)
        // - No space  
        // - No underscore
        
        // Remove all spaces
        token = token.Replace(" ", "");
        
        // Remove newlines
        token = token.Replace("\n", "").Replace("\r", "");
        
        // Remove underscores
        token = token.Replace("_", "");
        
        // Remove dashes and other common separators
        token = token.Replace("-", "").Replace(",", "").Replace(";", "");
        
        // Keep only letters and digits
        token = new string(token.Where(c => char.IsLetterOrDigit(c)).ToArray());
        
        return token;
    }

    /// <summary>
    /// Strips everything but digits, then adds +98 in two shapes. "0912-345-6789" gives
    /// "09123456789", which is 11 digits with a leading 0, so the result is "+989123456789". "912
    /// 345 6789" gives ten digits starting with 9 and the same result. Any other shape comes back
    /// as bare digits, so "+98 912 345 6789" becomes "989123456789" without a plus.
    /// </summary>
    private string NormalizePhoneNumber(string phone)
    {
        // Remove all non-numeric characters
        var digits = new string(phone.Where(char.IsDigit).ToArray());

        // Convert 09123456789 to +989123456789
        if (digits.StartsWith("0") && digits.Length == 11)
        {
            return $"+98{digits.Substring(1)}";
        }

        // Add +98 if starts with 9
        if (digits.StartsWith("9") && digits.Length == 10)
        {
            return $"+98{digits}";
        }

        return digits;
    }

    /// <summary>
    /// Reads return.status from the body and maps known gateway codes to text, reporting unlisted
    /// codes as "Unknown error (code: N)". If the body isn't JSON, lacks "return", or its status
    /// isn't an integer, the exception is swallowed and the raw body is returned.
    /// </summary>
    private static string ParseKavehnegarError(string response)
    {
        try
        {
            var jsonDoc = JsonDocument.Parse(response);

            if (jsonDoc.RootElement.TryGetProperty("return", out var returnElement))
            {
                var status = returnElement.GetProperty("status").GetInt32();

                return status switch
                {
                    200 => "Success",
                    400 => "Bad request",
                    403 => "Authentication failed (invalid API key)",
                    404 => "API key not found",
                    406 => "Insufficient credit",
                    410 => "Blocked number",
                    411 => "Invalid sender number",
                    412 => "Invalid receptor (phone number)",
                    413 => "Message is empty",
                    414 => "Message is too long",
                    417 => "Invalid send date or date has passed",
                    418 => "Insufficient account balance",
                    422 => "Invalid characters in data",
                    424 => "Template not found or not approved",
                    426 => "Advanced service required",
                    428 => "Voice call sending not available (token must contain only numbers)",
                    431 => "Invalid token format (contains newline, space, underscore, or separator)",
                    432 => "Token parameter not found in message template",
                    500 => "Internal server error",
                    607 => "Invalid tag name selected",
                    _ => $"Unknown error (code: {status})"
                };
            }
        }
        catch { }

        return response;
    }
}

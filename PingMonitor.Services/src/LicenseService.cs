/*
 * Loads, validates, activates and removes the application's software license, and caches the
 * current license in memory. GetCurrentLicense loads the license lazily from the encrypted file at
 * AppPaths.License. Every check, and every limit query (node count, SMS, support level, history
 * days), goes through that cached instance. Validation runs local expiry and machine-binding
 * checks first. It contacts the validation endpoint only when the last successful validation is at
 * least seven days old. Activation and file import build a new LicenseInfo, encrypt it to the
 * license file through SaveLicenseAsync, and replace the cache.
 */
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models.License;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace PingMonitor.Services;

/// <summary>
/// سرویس مدیریت لایسنس نرم‌افزار
/// </summary>
public class LicenseService : ILicenseService
{
    /// <summary>
    /// Used both for diagnostics and to record failures.
    /// </summary>
    private readonly ILogService _logService;
    /// <summary>
    /// Records license activation and deactivation as audit events. Ordinary diagnostics go to
    /// _logService instead.
    /// </summary>
    private readonly IAuditLogService _auditLogService;
    private readonly string _licenseFilePath;
    /// <summary>
    /// Null until the first GetCurrentLicense call. After that, every read returns this same
    /// object, so changes made to it are visible to all callers.
    /// </summary>
    private LicenseInfo? _cachedLicense;
    /// <summary>
    /// One client is shared by activation and online validation. Its 10-second timeout surfaces as
    /// an exception, which each caller catches and turns into a failed or offline result.
    /// </summary>
    private readonly HttpClient _httpClient;

    // آدرس سرور لایسنس
    private const string ValidationServerUrl = "https://api.license-host.example/api/license/validate";
    /// <summary>
    /// Activation sends the key plus this machine's identity. Validation uses its own endpoint and
    /// sends only the key and machine id.
    /// </summary>
    private const string ActivationServerUrl = "https://api.license-host.example/api/license/activate";

    public LicenseService(ILogService logService, IAuditLogService auditLogService)
    {
        _logService = logService;
        _auditLogService = auditLogService;
        // With this timeout, a hung server delays activation or validation by at most about ten
        // seconds before the catch blocks take over.
        _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        _licenseFilePath = AppPaths.License;
    }

    /// <summary>
    /// دریافت لایسنس فعلی
    /// </summary>
    public LicenseInfo? GetCurrentLicense()
    {
        // The file is read only once per service lifetime unless the cache is cleared, as
        // deactivation does.
        if (_cachedLicense != null)
            return _cachedLicense;

        _cachedLicense = LoadLicenseFromFile();
        return _cachedLicense;
    }

    /// <summary>
    /// بررسی اعتبار لایسنس
    /// </summary>
    public async Task<LicenseValidationResult> ValidateLicenseAsync()
    {
        var license = GetCurrentLicense();

        // Expiry is checked before machine binding, so an expired license bound to another device
        // reports Expired rather than WrongMachine.
        if (license == null || license.IsExpired)
        {
            return new LicenseValidationResult
            {
                IsValid = false,
                Message = "Your license has expired. Please renew.",
                ErrorCode = ValidationErrorCode.Expired,
                License = license
            };
        }

        // بررسی Hardware Lock
        var currentMachineId = LicenseHelper.GetMachineId();
        // An empty or null MachineId means the license is not bound, and it passes this check on
        // any machine.
        if (!string.IsNullOrEmpty(license.MachineId) &&
            license.MachineId != currentMachineId)
        {
            return new LicenseValidationResult
            {
                IsValid = false,
                Message = "License is bound to another device.",
                ErrorCode = ValidationErrorCode.WrongMachine,
                License = license
            };
        }

        // بررسی آنلاین (هر 7 روز یک‌بار)
        var lastValidation = license.LastValidation;
        // Example: a license last validated 8 days ago gives 8 >= 7, so the online path runs. One
        // validated 6.5 days ago stays local. A default LastValidation makes the difference huge,
        // so the online check runs every time.
        if ((DateTime.Now - lastValidation).TotalDays >= 7)
        {
            // The online path reloads the license through GetCurrentLicense and returns its own
            // result, including its offline-mode fallback.
            return await ValidateOnlineAsync();
        }

        return new LicenseValidationResult
        {
            IsValid = true,
            Message = "License is valid",
            License = license
        };
    }

    /// <summary>
    /// فعال‌سازی لایسنس جدید
    /// </summary>
    public async Task<LicenseValidationResult> ActivateLicenseAsync(string licenseKey)
    {
        // Any exception in this block produces a NetworkError result, including a timeout, a DNS
        // failure or malformed JSON from the server.
        try
        {
            // در این بخش با سرور لایسنس ارتباط برقرار می‌شود
            var request = new
            {
                LicenseKey = licenseKey,
                MachineId = LicenseHelper.GetMachineId(),
                MachineName = Environment.MachineName
            };

            // The anonymous object is serialized with System.Text.Json defaults, so the JSON keys
            // keep the PascalCase property names.
            var content = new StringContent(
                JsonSerializer.Serialize(request),
                Encoding.UTF8,
                "application/json");

            var response = await _httpClient.PostAsync(ActivationServerUrl, content);

            // A non-2xx status is reported as ServerError before the body is read. Only a 2xx
            // response can produce InvalidKey or success.
            if (!response.IsSuccessStatusCode)
            {
                await _logService.LogErrorAsync($"License activation failed: {response.StatusCode}");
                return new LicenseValidationResult
                {
                    IsValid = false,
                    Message = "Failed to activate license. Please check your internet connection.",
                    ErrorCode = ValidationErrorCode.ServerError
                };
            }

            var responseContent = await response.Content.ReadAsStringAsync();
            // Default System.Text.Json options match property names case-sensitively, so the
            // server's JSON keys must match ServerLicenseResponse exactly or the fields stay at
            // their defaults.
            var serverResponse = JsonSerializer.Deserialize<ServerLicenseResponse>(responseContent);

            // A null body or Success=false becomes InvalidKey. The server's own message is shown
            // when it sends one.
            if (serverResponse == null || !serverResponse.Success)
            {
                return new LicenseValidationResult
                {
                    IsValid = false,
                    Message = serverResponse?.Message ?? "Invalid license key",
                    ErrorCode = ValidationErrorCode.InvalidKey
                };
            }

            // ساخت لایسنس جدید
            var license = new LicenseInfo
            {
                LicenseKey = licenseKey,
                CustomerName = serverResponse.CustomerName ?? "",
                CustomerEmail = serverResponse.CustomerEmail ?? "",
                IssueDate = serverResponse.IssueDate,
                ExpiryDate = serverResponse.ExpiryDate,
                MaxNodes = serverResponse.MaxNodes,
                Type = serverResponse.LicenseType,
                IsActive = true,
                MachineId = LicenseHelper.GetMachineId(),
                LastValidation = DateTime.Now
            };

            // SaveLicenseAsync logs write failures and does not rethrow them, so the cache is
            // still replaced and success is returned even if the file was not written.
            await SaveLicenseAsync(license);
            _cachedLicense = license;

            // The audit entry and the user message format the expiry date differently: dashes
            // here, slashes in the returned message.
            await _auditLogService.LogLicenseChangedAsync("Activate", $"License activated for {license.CustomerEmail} - Valid until {license.ExpiryDate:yyyy-MM-dd}");
            await _logService.LogInformationAsync($"License activated for {license.CustomerEmail}");

            return new LicenseValidationResult
            {
                IsValid = true,
                Message = $"License activated successfully! Valid until {license.ExpiryDate:yyyy/MM/dd}",
                License = license
            };
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "License activation failed");
            return new LicenseValidationResult
            {
                IsValid = false,
                Message = "Activation failed: " + ex.Message,
                ErrorCode = ValidationErrorCode.NetworkError
            };
        }
    }

    /// <summary>
    /// غیرفعال کردن لایسنس
    /// </summary>
    public async Task<bool> DeactivateLicenseAsync()
    {
        // Returns false without touching the file when no license is loaded.
        var license = GetCurrentLicense();
        if (license == null)
            return false;

        try
        {
            // A missing file is not an error, so deactivation still succeeds and clears the cache.
            if (File.Exists(_licenseFilePath))
            {
                File.Delete(_licenseFilePath);
            }

            _cachedLicense = null;

            await _auditLogService.LogLicenseChangedAsync("Deactivate", $"License deactivated for {license.CustomerEmail}");
            await _logService.LogInformationAsync("License deactivated");
            return true;
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "License deactivation failed");
            // The cache is cleared on failure too, so the next GetCurrentLicense rereads whatever
            // is left on disk.
            _cachedLicense = null;
            return false;
        }
    }

    /// <summary>
    /// بررسی مجوز افزودن نود
    /// </summary>
    public bool CanAddNode(int currentNodeCount)
    {
        var license = GetCurrentLicense();
        if (license == null)
            return false;

        // Enterprise licenses ignore MaxNodes entirely.
        if (license.Type == LicenseType.Enterprise)
            return true;

        // A strict comparison: with MaxNodes = 3, a count of 2 allows adding a third node and a
        // count of 3 refuses it.
        return currentNodeCount < license.MaxNodes;
    }

    /// <summary>
    /// بررسی آنلاین لایسنس
    /// </summary>
    public async Task<LicenseValidationResult> ValidateOnlineAsync()
    {
        // Returns the cached object, so the updates made further down change the cache directly.
        var license = GetCurrentLicense();
        if (license == null)
            return await ValidateLicenseAsync();

        try
        {
            // در این بخش با سرور لایسنس برای بررسی اعتبار ارتباط برقرار می‌شود
            var request = new
            {
                LicenseKey = license.LicenseKey,
                MachineId = LicenseHelper.GetMachineId()
            };

            var content = new StringContent(
                JsonSerializer.Serialize(request),
                Encoding.UTF8,
                "application/json");

            var response = await _httpClient.PostAsync(ValidationServerUrl, content);

            // Unlike activation, a non-2xx status here keeps the license usable and leaves
            // LastValidation unchanged. The next validation therefore tries the server again.
            if (!response.IsSuccessStatusCode)
            {
                // اگر سرور در دسترس نبود، لایسنس را معتبر می‌دانیم
                return new LicenseValidationResult
                {
                    IsValid = true,
                    Message = "License is valid (offline mode)",
                    License = license
                };
            }

            var responseContent = await response.Content.ReadAsStringAsync();
            var serverResponse = JsonSerializer.Deserialize<ServerValidationResponse>(responseContent);

            // Only an explicit IsValid=false (or an empty body) from the server marks the license
            // as Deactivated. The stored license is not changed in that case.
            if (serverResponse == null || !serverResponse.IsValid)
            {
                return new LicenseValidationResult
                {
                    IsValid = false,
                    Message = serverResponse?.Message ?? "License is no longer valid",
                    ErrorCode = ValidationErrorCode.Deactivated,
                    License = license
                };
            }

            // بروزرسانی اطلاعات لایسنس
            license.ExpiryDate = serverResponse.ExpiryDate;
            // Only expiry, active flag and the validation timestamp are refreshed from the server.
            // The timestamp restarts the seven-day interval.
            license.IsActive = serverResponse.IsActive;
            license.LastValidation = DateTime.Now;
            await SaveLicenseAsync(license);

            return new LicenseValidationResult
            {
                IsValid = true,
                Message = "License is valid",
                License = license
            };
        }
        catch (Exception ex)
        {
            // Exceptions such as timeouts get the same offline-valid result as a non-2xx status,
            // but here they are also logged.
            await _logService.LogErrorAsync(ex, "Online validation failed");
            // در صورت خطا، لایسنس را معتبر می‌دانیم (Offline Mode)
            return new LicenseValidationResult
            {
                IsValid = true,
                Message = "License is valid (offline mode)",
                License = license
            };
        }
    }

    #region Helper Methods

    /// <summary>
    /// Decrypts and deserializes the file written by SaveLicenseAsync. Both methods must use the
    /// same EncryptionHelper scheme and the same LicenseInfo shape.
    /// </summary>
    private LicenseInfo? LoadLicenseFromFile()
    {
        // A missing file yields a fresh default LicenseInfo, not null. The license is then judged
        // by that object's default values.
        if (!File.Exists(_licenseFilePath))
            return new LicenseInfo();

        try
        {
            var encryptedData = File.ReadAllText(_licenseFilePath);
            var decryptedData = EncryptionHelper.Decrypt(encryptedData);
            var license = JsonSerializer.Deserialize<LicenseInfo>(decryptedData);
            return license;
        }
        catch (Exception ex)
        {
            // Blocks until the log call finishes, because this method is synchronous.
            _logService.LogErrorAsync(ex, "Failed to load license file").Wait();
            // A corrupt or undecryptable file falls back to a default LicenseInfo, the same as a
            // missing file.
            return new LicenseInfo();
        }
    }

    public async Task SaveLicenseAsync(LicenseInfo license)
    {
        try
        {
            var json = JsonSerializer.Serialize(license);
            var encryptedData = EncryptionHelper.Encrypt(json);
            // File writing runs on the thread pool so the caller's thread is not blocked. The
            // whole file is overwritten each time.
            await Task.Run(() => File.WriteAllText(_licenseFilePath, encryptedData));
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Failed to save license");
        }
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Builds a 30-day, 3-node trial bound to this machine. It does not save it or set the cache,
    /// so the caller must pass it to SaveLicenseAsync.
    /// </summary>
    public LicenseInfo CreateTrialLicense()
    {
        // The key is cut to 16 characters: "TRIAL-" (6) plus the first 10 hex digits of the GUID,
        // in upper case.
        return new LicenseInfo
        {
            LicenseKey = $"TRIAL-{Guid.NewGuid():N}".Substring(0, 16).ToUpper(),
            CustomerName = "Trial User",
            CustomerEmail = "trial@trial-user.example",
            IssueDate = DateTime.Now,
            ExpiryDate = DateTime.Now.AddDays(30),
            MaxNodes = 3,
            Type = LicenseType.Trial,
            IsActive = true,
            MachineId = LicenseHelper.GetMachineId(),
            LastValidation = DateTime.Now
        };
    }

    /// <summary>
    /// بارگذاری لایسنس از فایل
    /// </summary>
    public async Task<LicenseValidationResult> LoadLicenseFromFileAsync(string filePath)
    {
        try
        {
            // A missing path returns InvalidKey instead of throwing. Read errors later on are
            // caught below and reported with the exception message.
            if (!File.Exists(filePath))
            {
                return new LicenseValidationResult
                {
                    IsValid = false,
                    Message = "License file not found.",
                    ErrorCode = ValidationErrorCode.InvalidKey
                };
            }

            var licenseContent = await Task.Run(() => File.ReadAllText(filePath));
            // All parsing and checks are done in LoadLicenseFromContentAsync, so a file and pasted
            // text are treated the same way.
            return await LoadLicenseFromContentAsync(licenseContent);
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Failed to load license from file");
            return new LicenseValidationResult
            {
                IsValid = false,
                Message = "Failed to load license: " + ex.Message,
                ErrorCode = ValidationErrorCode.InvalidKey
            };
        }
    }

    /// <summary>
    /// بارگذاری لایسنس از محتوای متنی
    /// </summary>
    public async Task<LicenseValidationResult> LoadLicenseFromContentAsync(string licenseContent)
    {
        try
        {
            // استخراج داده رمزنگاری شده از فرمت لایسنس
            var encryptedData = ExtractEncryptedData(licenseContent);
            // Empty output means no BEGIN marker was found, or no data lines were between the
            // markers.
            if (string.IsNullOrEmpty(encryptedData))
            {
                return new LicenseValidationResult
                {
                    IsValid = false,
                    Message = "Invalid license format.",
                    ErrorCode = ValidationErrorCode.InvalidKey
                };
            }

            // رمزگشایی
            var decryptedData = EncryptionHelper.Decrypt(encryptedData);
            // Imported content is parsed as LicenseData, not as the stored LicenseInfo form, and
            // is mapped field by field below.
            var licenseData = JsonSerializer.Deserialize<LicenseData>(decryptedData);

            if (licenseData == null)
            {
                return new LicenseValidationResult
                {
                    IsValid = false,
                    Message = "Failed to parse license data.",
                    ErrorCode = ValidationErrorCode.InvalidKey
                };
            }

            // LastValidation is set to now, so an imported license skips the online check for the
            // next seven days.
            var license = new LicenseInfo
            {
                LicenseKey = licenseData.LicenseKey,
                CustomerName = licenseData.CustomerName,
                CustomerEmail = licenseData.CustomerEmail,
                IssueDate = licenseData.IssueDate,
                ExpiryDate = licenseData.ExpiryDate,
                MaxNodes = licenseData.MaxNodes,
                Type = licenseData.Type,
                MachineId = licenseData.MachineId,
                IsActive = licenseData.IsActive,
                LastValidation = DateTime.Now
            };

            // بررسی انقضا
            if (license.IsExpired)
            {
                return new LicenseValidationResult
                {
                    IsValid = false,
                    Message = "License has expired.",
                    ErrorCode = ValidationErrorCode.Expired,
                    License = license
                };
            }

            // بررسی MachineId
            if (!string.IsNullOrEmpty(license.MachineId))
            {
                // Rejects before saving, so a license bound to another machine never replaces the
                // current license file or the cache.
                var currentMachineId = LicenseHelper.GetMachineId();
                if (license.MachineId != currentMachineId)
                {
                    return new LicenseValidationResult
                    {
                        IsValid = false,
                        Message = "This license is bound to another machine.",
                        ErrorCode = ValidationErrorCode.WrongMachine,
                        License = license
                    };
                }
            }

            // ذخیره لایسنس
            await SaveLicenseAsync(license);
            // The imported license is re-encrypted into the license file and becomes the cached
            // license, replacing any previous one.
            _cachedLicense = license;

            await _logService.LogInformationAsync($"License loaded for {license.CustomerEmail}");

            return new LicenseValidationResult
            {
                IsValid = true,
                Message = $"License loaded successfully! Valid until {license.ExpiryDate:yyyy/MM/dd}",
                License = license
            };
        }
        catch (Exception ex)
        {
            await _logService.LogErrorAsync(ex, "Failed to load license from content");
            return new LicenseValidationResult
            {
                IsValid = false,
                Message = "Failed to load license: " + ex.Message,
                ErrorCode = ValidationErrorCode.InvalidKey
            };
        }
    }

    /// <summary>
    /// استخراج داده رمزنگاری شده از فرمت لایسنس
    /// </summary>
    /// <param name="licenseContent">محتوای فایل لایسنس</param>
    /// <returns>داده رمزنگاری شده</returns>
    private static string ExtractEncryptedData(string licenseContent)
    {
        // فرمت فایل لایسنس:
        // -----BEGIN PINGMONITOR LICENSE-----
        // (خطوط داده رمزنگاری شده Base64)
        // -----END PINGMONITOR LICENSE-----

        var lines = licenseContent.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        // Data lines are collected and joined without separators, so Base64 wrapped over several
        // lines becomes one string before decryption.
        var encryptedLines = new List<string>();
        bool inLicenseBlock = false;

        foreach (var line in lines)
        {
            // Contains, not equals, is used for the markers, so a marker line with surrounding
            // text still counts. Lines before the BEGIN marker are ignored.
            if (line.Contains("-----BEGIN PINGMONITOR LICENSE-----"))
            {
                inLicenseBlock = true;
                continue;
            }

            // Processing stops at the first END marker, and anything after it is ignored.
            if (line.Contains("-----END PINGMONITOR LICENSE-----"))
            {
                break;
            }

            // Lines are not trimmed, so a header line such as "Type:" is skipped only when it
            // starts exactly at the beginning of the line.
            if (inLicenseBlock && !line.StartsWith("Version:") &&
                !line.StartsWith("Type:") && !line.StartsWith("ValidUntil:") &&
                !line.StartsWith("MaxNodes:") && !line.StartsWith("Customer:") &&
                !string.IsNullOrWhiteSpace(line))
            {
                // این خط داده رمزنگاری شده Base64 است
                encryptedLines.Add(line);
            }
        }

        return string.Join("", encryptedLines);
    }

    /// <summary>
    /// بررسی اعتبار لایسنس
    /// </summary>
    public async Task<bool> HasValidLicense()
    {
        // Runs the full validation, so it may contact the server when the seven-day interval has
        // passed.
        var result = await ValidateLicenseAsync();
        return result.IsValid;
    }

    /// <summary>
    /// وضعیت لایسنس به صورت متن
    /// </summary>
    public string GetLicenseStatusText()
    {
        var license = GetCurrentLicense();
        if (license == null)
            return "No license installed";

        // The wording comes from LicenseHelper.GetStatusText.
        return LicenseHelper.GetStatusText(license);
    }

    /// <summary>
    /// دریافت چک‌کننده محدودیت‌های لایسنس
    /// </summary>
    public LicenseLimitsChecker GetLimitsChecker()
    {
        var license = GetCurrentLicense();
        // A new checker is built on every call from the current cached license, so each call sees
        // the latest license.
        return new LicenseLimitsChecker(license);
    }

    /// <summary>
    /// بررسی مجوز ارسال SMS
    /// </summary>
    public bool IsSmsAllowed()
    {
        return GetLimitsChecker().IsSmsEnabled();
    }

    /// <summary>
    /// بررسی پشتیبانی اولویت‌دار
    /// </summary>
    public bool IsPrioritySupport()
    {
        return GetLimitsChecker().IsPrioritySupport();
    }

    /// <summary>
    /// بررسی پشتیبانی 24-7
    /// </summary>
    public bool Is247Support()
    {
        return GetLimitsChecker().Is247Support();
    }

    /// <summary>
    /// دریافت تاریخ حداکثر گزارش‌گیری
    /// </summary>
    public int GetMaxHistoryDays()
    {
        return GetLimitsChecker().GetMaxHistoryDays();
    }

    #endregion

    #region Internal Classes

    /// <summary>
    /// Target for the activation response. Missing JSON fields stay at default values, such as
    /// DateTime.MinValue and 0 nodes.
    /// </summary>
    private class ServerLicenseResponse
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerEmail { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int MaxNodes { get; set; }
        public LicenseType LicenseType { get; set; }
    }

    /// <summary>
    /// Target for the validation response. Its ExpiryDate and IsActive overwrite the stored license
    /// when IsValid is true.
    /// </summary>
    private class ServerValidationResponse
    {
        public bool IsValid { get; set; }
        public string? Message { get; set; }
        public DateTime ExpiryDate { get; set; }
        public bool IsActive { get; set; }
    }

    #endregion
}

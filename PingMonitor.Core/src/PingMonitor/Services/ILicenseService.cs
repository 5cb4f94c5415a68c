/*
 * Contract for license handling: activating by key, loading from a file or raw content, validating
 * locally or online, deactivating, saving and creating trial licenses. The other members answer
 * limit and feature questions, such as whether another node fits given the current count, whether
 * SMS, priority or 24/7 support is allowed, and the maximum days of history kept.
 */
using PingMonitor.Core.Models.License;

namespace PingMonitor.Services
{
    public interface ILicenseService
    {
        Task<LicenseValidationResult> ValidateLicenseAsync();
        Task<LicenseValidationResult> ActivateLicenseAsync(string licenseKey);
        Task<LicenseValidationResult> LoadLicenseFromFileAsync(string filePath);
        Task<LicenseValidationResult> LoadLicenseFromContentAsync(string licenseContent);
        Task<bool> DeactivateLicenseAsync();
        /// <summary>
        /// GetCurrentLicense may return null, while CreateTrialLicense is declared non-nullable.
        /// </summary>
        LicenseInfo? GetCurrentLicense();
        LicenseInfo CreateTrialLicense();
        Task SaveLicenseAsync(LicenseInfo license);
        bool CanAddNode(int currentNodeCount);
        Task<LicenseValidationResult> ValidateOnlineAsync();
        Task<bool> HasValidLicense();
        string GetLicenseStatusText();
        Core.Helpers.LicenseLimitsChecker GetLimitsChecker();
        bool IsSmsAllowed();
        bool IsPrioritySupport();
        bool Is247Support();
        int GetMaxHistoryDays();
    }
}

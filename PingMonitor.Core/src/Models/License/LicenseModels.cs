/*
 * Enumerations for license tiers and for the error codes a license validation can report.
 */
namespace PingMonitor.Core.Models.License
{
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;

    /// <summary>
    /// انواع لایسنس
    /// </summary>
    public enum LicenseType
    {
        Trial,
        Basic,
        Professional,
        Enterprise
    }

    /// <summary>
    /// خطاهای اعتبارسنجی لایسنس
    /// </summary>
    public enum ValidationErrorCode
    {
        /// <summary>
        /// None is the first member, so it is the default value of ValidationErrorCode.
        /// </summary>
        None,
        InvalidKey,
        Expired,
        Deactivated,
        WrongMachine,
        MaxNodesExceeded,
        NetworkError,
        ServerError
    }
}

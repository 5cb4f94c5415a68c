/*
 * Data shapes for licensing: the stored license with a computed expiry flag, the content of an
 * issued license file, the outcome of a validation, and a summary for logs.
 */
namespace PingMonitor.Core.Models.License
{
    /// <summary>
    /// The installed license as stored (encrypted) in the license file.
    /// </summary>
    public class LicenseInfo
    {
        public string LicenseKey { get; set; } = string.Empty;
        public string CustomerName { get; set; } = string.Empty;
        public string CustomerEmail { get; set; } = string.Empty;
        public DateTime IssueDate { get; set; }
        /// <summary>
        /// IsExpired compares this with the full local date and time, not just the date.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
        public int MaxNodes { get; set; }
        public LicenseType Type { get; set; }
        public bool IsActive { get; set; }
        public string MachineId { get; set; } = string.Empty;
        public DateTime LastValidation { get; set; }

        /// <summary>
        /// Computed from the local clock on every read and left out of JSON, so it is never stored
        /// and turns true once ExpiryDate has passed.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public bool IsExpired => ExpiryDate < DateTime.Now;
    }

    /// <summary>
    /// The content of a license file issued for a customer.
    /// </summary>
    public class LicenseData
    {
        /// <summary>
        /// Matches LicenseInfo field for field, except that LastValidation and IsExpired are
        /// absent.
        /// </summary>
        public string LicenseKey { get; set; } = string.Empty;
        public string CustomerName { get; set; } = string.Empty;
        public string CustomerEmail { get; set; } = string.Empty;
        public DateTime IssueDate { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int MaxNodes { get; set; }
        public LicenseType Type { get; set; }
        public string MachineId { get; set; } = string.Empty;
        public bool IsActive { get; set; }
    }

    public class LicenseValidationResult
    {
        public bool IsValid { get; set; }
        public string Message { get; set; } = string.Empty;
        public ValidationErrorCode ErrorCode { get; set; }
        public LicenseInfo License { get; set; }
    }

    public class LicenseLogInfo
    {
        public string Status { get; set; }
        public LicenseType Type { get; set; }
        /// <summary>
        /// Nullable, unlike LicenseInfo.ExpiryDate, so it can hold no date at all.
        /// </summary>
        public DateTime? ExpireDate { get; set; }
        public string LicensedTo { get; set; }
        public bool MachineValid { get; set; }
    }
}

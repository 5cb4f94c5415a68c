/*
 * Shared helpers for file locations, facts about the running process, machine-bound AES
 * encryption, license status and limits, and formatting. EncryptionHelper derives its key from
 * LicenseHelper.GetMachineId, so text it encrypts can be decrypted only where that id stays the
 * same. GetStatusText and LicenseLimitsChecker both decide expiry through LicenseInfo.IsExpired
 * and the local clock.
 */
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using PingMonitor.Core.Models.License;

namespace PingMonitor.Core.Helpers
{
    /// <summary>
    /// Where the program keeps its files: one folder under the user's local application data.
    /// </summary>
    public static class AppPaths
    {
        /// <summary>
        /// Every read calls Directory.CreateDirectory, which does nothing if the folder already
        /// exists, so any path built on BaseFolder can be used without checking first; the files
        /// themselves are not created.
        /// </summary>
        public static string BaseFolder => Ensure(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PingMonitor"));
        public static string Database => Path.Combine(BaseFolder, "PingMonitor.db");
        public static string License => Path.Combine(BaseFolder, "license.lic");
        public static string State => Path.Combine(BaseFolder, "session.json");
        public static string Config => Path.Combine(BaseFolder, "config.json");
        public static string LogsFolder => Ensure(Path.Combine(BaseFolder, "Logs"));
        public static string CrashReportsFolder => Ensure(Path.Combine(BaseFolder, "CrashReports"));

        /// <summary>
        /// One log file per day.
        /// </summary>
        public static string DailyLog => Path.Combine(LogsFolder, $"PingMonitor_{DateTime.Now:yyyy-MM-dd}.log");

        private static string Ensure(string folder)
        {
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// Facts about this program and this run.
    /// </summary>
    public static class AppInfo
    {
        public static string Name => "PingMonitor";
        public static string Version => typeof(AppInfo).Assembly.GetName().Version.ToString();
        /// <summary>
        /// Created once per process, so every read in one run returns the same id.
        /// </summary>
        public static Guid SessionId { get; } = Guid.NewGuid();
        /// <summary>
        /// The first 8 of the 32 hex digits of the id in N format, used as a short tag for this
        /// run.
        /// </summary>
        public static string Session => SessionId.ToString("N").Substring(0, 8);
        public static DateTime StartedAt { get; } = DateTime.Now;
        public static TimeSpan RunningTime => DateTime.Now - StartedAt;
        /// <summary>
        /// Whole days, then the hours, minutes and seconds of the remainder; a run of 1 day 2 h 3
        /// min 4 s reads 1d 02:03:04.
        /// </summary>
        public static string UptimeText => $"{(int)RunningTime.TotalDays}d {RunningTime.Hours:D2}:{RunningTime.Minutes:D2}:{RunningTime.Seconds:D2}";
        public static string MachineName => Environment.MachineName;
        public static string UserName => Environment.UserName;
        public static string OS => Environment.OSVersion.ToString();
        public static long Memory => Process.GetCurrentProcess().WorkingSet64;
    }

    /// <summary>
    /// Protects stored secrets (license file, passwords, tokens) with AES under a key bound to
    /// this machine; the random IV is kept in front of the cipher text.
    /// </summary>
    public static class EncryptionHelper
    {
        /// <summary>
        /// Recomputed on every access: SHA-256 of a fixed prefix plus the machine id gives 32
        /// bytes, so AES runs with a 256-bit key.
        /// </summary>
        private static byte[] Key
        {
            get
            {
                using var sha = SHA256.Create();
                return sha.ComputeHash(Encoding.UTF8.GetBytes("PingMonitor|" + LicenseHelper.GetMachineId()));
            }
        }

        public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText)) return plainText;

            using var aes = Aes.Create();
            aes.Key = Key;
            aes.GenerateIV();
            using var encryptor = aes.CreateEncryptor();
            var plain = Encoding.UTF8.GetBytes(plainText);
            var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            // The IV and the cipher text go out as one Base64 string; with the default CBC mode
            // and PKCS7 padding, a 5-byte text gives 16 + 16 bytes, which is 44 characters.
            return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
        }

        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText)) return cipherText;

            // Input that is not Base64 throws here; a different machine id yields a different key,
            // and decryption then fails or returns wrong text.
            var data = Convert.FromBase64String(cipherText);
            using var aes = Aes.Create();
            aes.Key = Key;
            // The first 16 bytes are the IV that Encrypt put in front; data shorter than that
            // can't form an IV, and assigning it fails.
            aes.IV = data.Take(16).ToArray();
            using var decryptor = aes.CreateDecryptor();
            var plain = decryptor.TransformFinalBlock(data, 16, data.Length - 16);
            return Encoding.UTF8.GetString(plain);
        }
    }

    public static class LicenseHelper
    {
        /// <summary>
        /// A stable id of this machine: a hash of its name, processor count and OS platform.
        /// </summary>
        public static string GetMachineId()
        {
            using var sha = SHA256.Create();
            var hash = sha.ComputeHash(Encoding.UTF8.GetBytes($"{Environment.MachineName}|{Environment.ProcessorCount}|{Environment.OSVersion.Platform}"));
            // Only the first 16 of the 32 hash bytes are used, as 32 uppercase hex digits with the
            // dashes removed; machines alike in all three values share an id.
            return BitConverter.ToString(hash, 0, 16).Replace("-", "");
        }

        public static string GetStatusText(LicenseInfo license)
        {
            // A null license throws here, because nothing checks for null before this line.
            if (license.IsExpired)
                return $"{license.Type} license expired on {license.ExpiryDate:yyyy-MM-dd}";

            // Counts calendar days, so an expiry later today that has not yet passed shows 0 days
            // left.
            var daysLeft = (license.ExpiryDate.Date - DateTime.Today).Days;
            return $"{license.Type} license - {daysLeft} days left (until {license.ExpiryDate:yyyy-MM-dd})";
        }
    }

    /// <summary>
    /// What the installed license allows: SMS and priority support from Professional up, 24/7
    /// support and unlimited nodes with Enterprise.
    /// </summary>
    public class LicenseLimitsChecker
    {
        private readonly LicenseInfo _license;

        public LicenseLimitsChecker(LicenseInfo license)
        {
            _license = license;
        }

        /// <summary>
        /// A null or expired license gets the lowest limits in the four methods that use this.
        /// </summary>
        private bool IsUsable => _license != null && !_license.IsExpired;

        /// <summary>
        /// The &gt;= compares LicenseType values by number, so any type declared with a value at or
        /// above Professional qualifies.
        /// </summary>
        public bool IsSmsEnabled() => IsUsable && _license.Type >= LicenseType.Professional;

        public bool IsPrioritySupport() => IsUsable && _license.Type >= LicenseType.Professional;

        public bool Is247Support() => IsUsable && _license.Type == LicenseType.Enterprise;

        public int GetMaxHistoryDays()
        {
            // 7 days is the fallback both when there is no usable license and for any type the
            // switch doesn't name.
            if (!IsUsable) return 7;
            return _license.Type switch
            {
                LicenseType.Basic => 30,
                LicenseType.Professional => 90,
                LicenseType.Enterprise => 365,
                _ => 7
            };
        }

        public string GetLimitsDescription()
        {
            // Unlike the checks above, a missing license and an expired one give different texts.
            if (_license == null) return "No license";
            if (_license.IsExpired) return $"🔑 {_license.Type}: expired";

            var nodes = _license.Type == LicenseType.Enterprise ? "unlimited nodes" : $"max {_license.MaxNodes} nodes";
            return $"🔑 {_license.Type}: {nodes}, until {_license.ExpiryDate:yyyy-MM-dd}";
        }
    }

    public static class CommonHelper
    {
        public static string FormatBytes(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = bytes;
            int unit = 0;
            // Divides by 1024 until the value is below 1024 or the unit is TB; 1536 gives 1.5 KB,
            // 1048576 gives 1 MB, and negative values stay in B.
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return $"{size:0.#} {units[unit]}";
        }
    }

    public static class DateTimeHelper
    {
        public static string FormatForStatusBar(DateTime time) => time.ToString("yyyy-MM-dd HH:mm:ss");
    }
}

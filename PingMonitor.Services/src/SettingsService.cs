/*
 * Keeps the application configuration in a JSON file and hands out one cached ConfigData object.
 * The first load either reads and deserializes the file, decrypting six secret fields in place, or
 * builds a default configuration and writes it out. Later loads return the cached object without
 * touching the disk. Saves make the plaintext object the cache, then serialize a copy whose secret
 * fields are encrypted, so the file holds ciphertext while callers see plain values. A single
 * semaphore serializes file access for the sync and async paths, and the update and lookup helpers
 * reach settings properties by name through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Helpers;
using PingMonitor.Core.Models.Settings;

namespace PingMonitor.Services
{
    /// <summary>
    /// سرویس مدیریت تنظیمات با فایل JSON (با پشتیبانی از async)
    /// </summary>
    public class SettingsService : ISettingsService
    {
        private readonly string _filePath;
        /// <summary>
        /// Output is indented, property names match case-insensitively on read, and properties
        /// whose value is null are left out of the file on write.
        /// </summary>
        private readonly JsonSerializerOptions _jsonOptions;
        /// <summary>
        /// One semaphore guards the file for both the async and sync paths. The sync paths take its
        /// count with a blocking wait.
        /// </summary>
        private readonly SemaphoreSlim _fileLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Holds the plaintext configuration from the first load or save onward. Loads return this
        /// same object, so a change a caller makes to it is seen by later loads even before any
        /// save.
        /// </summary>
        private ConfigData? _cachedConfig;
        /// <summary>
        /// Optional; when null, the async save runs without logging.
        /// </summary>
        private readonly ILogService? _logService;

        public SettingsService(ILogService? logService = null)
        {
            _logService = logService;
            // The file location is read from AppPaths.Config once, at construction.
            _filePath = AppPaths.Config;

            _jsonOptions = new JsonSerializerOptions
            {
                WriteIndented = true,
                PropertyNameCaseInsensitive = true,
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
            };
        }

        // ────────────────────────────────────────────────
        //   بارگذاری تنظیمات
        // ────────────────────────────────────────────────

        /// <summary>
        /// بارگذاری تنظیمات به صورت async
        /// </summary>
        public async Task<ConfigData> LoadConfigAsync()
        {
            // A cached object takes priority over the file, so changes made on disk after the
            // first load are not picked up by this instance.
            if (_cachedConfig != null)
                return _cachedConfig;

            // The missing-file branch saves before _fileLock is taken. SemaphoreSlim is not
            // reentrant, so calling SaveConfigAsync while this method held the lock would wait
            // forever.
            if (!File.Exists(_filePath))
            {
                _cachedConfig = CreateDefaultConfig();
                await SaveConfigAsync(_cachedConfig);
                return _cachedConfig;
            }

            await _fileLock.WaitAsync();
            try
            {
                using var stream = File.OpenRead(_filePath);
                var config = await JsonSerializer.DeserializeAsync<ConfigData>(stream, _jsonOptions);

                // Deserialization returns null when the file holds the JSON literal null. The
                // default is cached in that case but, unlike the missing-file case, it is not
                // written back.
                if (config == null)
                {
                    _cachedConfig = CreateDefaultConfig();
                    return _cachedConfig;
                }

                // Decrypting in place before caching means the cache, and every caller, holds the
                // secrets in plaintext.
                DecryptSensitiveData(config);
                _cachedConfig = config;
                return _cachedConfig;
            }
            finally
            {
                _fileLock.Release();
            }
        }

        /// <summary>
        /// بارگذاری تنظیمات به صورت همزمان (sync) – نسخه backward compatible
        /// </summary>
        public ConfigData LoadConfig()
        {
            // Follows the same steps as LoadConfigAsync with blocking calls. Both loaders share
            // the cache, so whichever runs first fills it for both.
            if (_cachedConfig != null)
                return _cachedConfig;

            if (!File.Exists(_filePath))
            {
                _cachedConfig = CreateDefaultConfig();
                SaveConfig(_cachedConfig);
                return _cachedConfig;
            }

            // Blocks the calling thread until any sync or async file operation has released the
            // semaphore.
            _fileLock.Wait();
            try
            {
                var json = File.ReadAllText(_filePath);
                var config = JsonSerializer.Deserialize<ConfigData>(json, _jsonOptions);

                if (config == null)
                {
                    _cachedConfig = CreateDefaultConfig();
                    return _cachedConfig;
                }

                DecryptSensitiveData(config);
                _cachedConfig = config;
                return _cachedConfig;
            }
            finally
            {
                _fileLock.Release();
            }
        }

        // ────────────────────────────────────────────────
        //   ذخیره‌سازی تنظیمات
        // ────────────────────────────────────────────────

        public async Task SaveConfigAsync(ConfigData config)
        {
            // The plaintext object becomes the cache before the write, so it stays cached even if
            // writing the file throws.
            _cachedConfig = config;
            // Encryption goes into a copy, so the object just cached, which callers also hold,
            // keeps its plaintext secrets.
            var encryptedConfig = CloneConfigForEncryption(config);

            await _fileLock.WaitAsync();
            try
            {
                // File.Create truncates an existing file, so each save rewrites the whole
                // configuration.
                using var stream = File.Create(_filePath);
                await JsonSerializer.SerializeAsync(stream, encryptedConfig, _jsonOptions);

                if (_logService != null)
                {
                    await _logService.LogInformationAsync("Configuration saved successfully (sensitive data encrypted)");
                }
            }
            catch (Exception ex)
            {
                if (_logService != null)
                {
                    await _logService.LogErrorAsync(ex, "Failed to save configuration");
                }
                // The failure is logged and then rethrown, so callers still see it.
                throw;
            }
            finally
            {
                _fileLock.Release();
            }
        }

        /// <summary>
        /// Blocking twin of SaveConfigAsync: it makes the same cache update and encrypted copy, but
        /// logs neither success nor failure.
        /// </summary>
        public void SaveConfig(ConfigData config)
        {
            _cachedConfig = config;
            var encryptedConfig = CloneConfigForEncryption(config);

            _fileLock.Wait();
            try
            {
                var json = JsonSerializer.Serialize(encryptedConfig, _jsonOptions);
                File.WriteAllText(_filePath, json);
            }
            finally
            {
                _fileLock.Release();
            }
        }

        /// <summary>
        /// Builds a new ConfigData whose sections are fresh objects with six secret fields
        /// encrypted: the email password, both bot tokens, the Negar username and password, and the
        /// Kavehnegar API key. Pingers is assigned by reference, so the copy and the original share
        /// one dictionary. Any ConfigData or section property not set here is saved with the copy's
        /// default value rather than the original's.
        /// </summary>
        private static ConfigData CloneConfigForEncryption(ConfigData original)
        {
            return new ConfigData
            {
                Pingers = original.Pingers,
                Email = new EmailSettings
                {
                    IsEnabled     = original.Email.IsEnabled,
                    SmtpServer    = original.Email.SmtpServer,
                    SmtpPort      = original.Email.SmtpPort,
                    SmtpSsl       = original.Email.SmtpSsl,
                    SmtpCredential= original.Email.SmtpCredential,
                    Username      = original.Email.Username,
                    Password      = EncryptionHelper.Encrypt(original.Email.Password)
                },
                Telegram = new TelegramSettings
                {
                    IsEnabled             = original.Telegram.IsEnabled,
                    BotToken              = EncryptionHelper.Encrypt(original.Telegram.BotToken),
                    ChatId                = original.Telegram.ChatId,
                    UseTemplateMessage    = original.Telegram.UseTemplateMessage,
                    OnlineTemplateMessage = original.Telegram.OnlineTemplateMessage,
                    OfflineTemplateMessage= original.Telegram.OfflineTemplateMessage
                },
                Bale = new BaleSettings
                {
                    IsEnabled             = original.Bale.IsEnabled,
                    BaseUrl               = original.Bale.BaseUrl,
                    BotToken              = EncryptionHelper.Encrypt(original.Bale.BotToken),
                    ChatId                = original.Bale.ChatId,
                    UseTemplateMessage    = original.Bale.UseTemplateMessage,
                    OnlineTemplateMessage = original.Bale.OnlineTemplateMessage,
                    OfflineTemplateMessage= original.Bale.OfflineTemplateMessage
                },
                Sms = new SmsSettings
                {
                    IsEnabled     = original.Sms.IsEnabled,
                    ActiveProvider= original.Sms.ActiveProvider,
                    Negar = new NegarSettings
                    {
                        IsEnabled             = original.Sms.Negar.IsEnabled,
                        BaseUrl               = original.Sms.Negar.BaseUrl,
                        Username              = EncryptionHelper.Encrypt(original.Sms.Negar.Username),
                        Password              = EncryptionHelper.Encrypt(original.Sms.Negar.Password),
                        Originator            = original.Sms.Negar.Originator,
                        SendToOneRoute        = original.Sms.Negar.SendToOneRoute,
                        SendParameterizedRoute= original.Sms.Negar.SendParameterizedRoute,
                        UseTemplate           = original.Sms.Negar.UseTemplate,
                        OnlineTemplateId      = original.Sms.Negar.OnlineTemplateId,
                        OfflineTemplateId     = original.Sms.Negar.OfflineTemplateId
                    },
                    Kavehnegar = new KavehnegarSettings
                    {
                        IsEnabled             = original.Sms.Kavehnegar.IsEnabled,
                        BaseUrl               = original.Sms.Kavehnegar.BaseUrl,
                        ApiKey                = EncryptionHelper.Encrypt(original.Sms.Kavehnegar.ApiKey),
                        Gateway               = original.Sms.Kavehnegar.Gateway,
                        UseTemplate           = original.Sms.Kavehnegar.UseTemplate,
                        OnlineTemplateName    = original.Sms.Kavehnegar.OnlineTemplateName,
                        OfflineTemplateName   = original.Sms.Kavehnegar.OfflineTemplateName
                    }
                }
            };
        }

        /// <summary>
        /// Reverses the encryption from CloneConfigForEncryption for the same six fields and
        /// replaces each value in place. Empty or null values are skipped, so a field that was
        /// never set stays empty and is not passed to Decrypt.
        /// </summary>
        private static void DecryptSensitiveData(ConfigData config)
        {
            if (config.Email != null && !string.IsNullOrEmpty(config.Email.Password))
                config.Email.Password = EncryptionHelper.Decrypt(config.Email.Password);

            if (config.Telegram != null && !string.IsNullOrEmpty(config.Telegram.BotToken))
                config.Telegram.BotToken = EncryptionHelper.Decrypt(config.Telegram.BotToken);

            if (config.Bale != null && !string.IsNullOrEmpty(config.Bale.BotToken))
                config.Bale.BotToken = EncryptionHelper.Decrypt(config.Bale.BotToken);

            if (config.Sms != null)
            {
                if (!string.IsNullOrEmpty(config.Sms.Negar.Username))
                    config.Sms.Negar.Username = EncryptionHelper.Decrypt(config.Sms.Negar.Username);

                if (!string.IsNullOrEmpty(config.Sms.Negar.Password))
                    config.Sms.Negar.Password = EncryptionHelper.Decrypt(config.Sms.Negar.Password);

                if (!string.IsNullOrEmpty(config.Sms.Kavehnegar.ApiKey))
                    config.Sms.Kavehnegar.ApiKey = EncryptionHelper.Decrypt(config.Sms.Kavehnegar.ApiKey);
            }
        }

        // ────────────────────────────────────────────────
        //   بروزرسانی تنظیمات
        // ────────────────────────────────────────────────

        public async Task UpdateAppSettingAsync(string section, string key, object value)
        {
            // Goes through LoadConfigAsync, so it edits the cached object itself. The change is
            // visible to other callers even before the save finishes.
            var config = await LoadConfigAsync();

            // Section names match case-insensitively through ToLower. An unrecognized section
            // changes nothing, but the configuration is still saved.
            switch (section.ToLower())
            {
                case "email":
                    if (config.Email != null)
                    {
                        // GetProperty(string) matches a public property by exact, case-sensitive
                        // name. An unknown key yields null and the ?. skips the write, while a
                        // value of the wrong type makes SetValue throw.
                        var prop = typeof(EmailSettings).GetProperty(key);
                        prop?.SetValue(config.Email, value);
                    }
                    break;

                case "bale":
                    if (config.Bale != null)
                    {
                        var prop = typeof(BaleSettings).GetProperty(key);
                        prop?.SetValue(config.Bale, value);
                    }
                    break;

                case "telegram":
                    if (config.Telegram != null)
                    {
                        var prop = typeof(TelegramSettings).GetProperty(key);
                        prop?.SetValue(config.Telegram, value);
                    }
                    break;

                // The sms section reaches only the Negar provider's settings; Kavehnegar
                // properties cannot be set through this method.
                case "sms":
                    if (config.Sms?.Negar != null)
                    {
                        var prop = typeof(NegarSettings).GetProperty(key);
                        prop?.SetValue(config.Sms.Negar, value);
                    }
                    break;
            }

            // Saving encrypts secrets only in the written copy, so a secret property set here
            // lands on disk encrypted and stays plaintext in the cache.
            await SaveConfigAsync(config);
        }

        /// <summary>
        /// Reads one property by name from the cached configuration through the sync loader, so the
        /// first call may block on file access. For example, GetSetting&lt;string&gt;("Email",
        /// "Username") returns config.Email.Username. An unrecognized section returns default, and
        /// a value of another type makes the cast throw.
        /// </summary>
        public T? GetSetting<T>(string section, string key)
        {
            var config = LoadConfig();

            return section.ToLower() switch
            {
                "email"    => config.Email == null ? default : (T?)typeof(EmailSettings).GetProperty(key)?.GetValue(config.Email),
                "telegram" => config.Telegram == null ? default : (T?)typeof(TelegramSettings).GetProperty(key)?.GetValue(config.Telegram),
                "bale"     => config.Bale == null ? default : (T?)typeof(BaleSettings).GetProperty(key)?.GetValue(config.Bale),
                "sms"      => config.Sms?.Negar == null ? default : (T?)typeof(NegarSettings).GetProperty(key)?.GetValue(config.Sms.Negar),
                _          => default
            };
        }

        /// <summary>
        /// Builds the fallback configuration: two sample pingers keyed by their own Id strings,
        /// empty email and Telegram sections, base URLs and routes filled in for Bale and both SMS
        /// providers, and Negar set as the active provider.
        /// </summary>
        private ConfigData CreateDefaultConfig()
        {
            var config = new ConfigData
            {
                Pingers = new Dictionary<string, Pinger>()
            };

            var google = new Pinger
            {
                Id                   = Guid.NewGuid(),
                Name                 = "Google DNS",
                IP                   = "8.8.8.8",
                PingInterval         = 5000,
                PingTimeout          = 1000,
                MaxConsecutiveTimeouts = 5,
                OnlineMessage        = "✅ Google DNS is back online",
                OfflineMessage       = "❌ Google DNS is down"
            };

            var cloudflare = new Pinger
            {
                Id                   = Guid.NewGuid(),
                Name                 = "Cloudflare DNS",
                IP                   = "1.1.1.1",
                PingInterval         = 7000,
                PingTimeout          = 1000,
                MaxConsecutiveTimeouts = 5,
                OnlineMessage        = "✅ Cloudflare DNS is back online",
                OfflineMessage       = "❌ Cloudflare DNS is down"
            };

            // Using the Id string as the key keeps keys and Ids in agreement. Add throws on a
            // duplicate key, and fresh Guids keep the two keys distinct.
            config.Pingers.Add(google.Id.ToString(),      google);
            config.Pingers.Add(cloudflare.Id.ToString(),  cloudflare);

            config.Email    = new EmailSettings();
            config.Telegram = new TelegramSettings();
            config.Bale     = new BaleSettings { BaseUrl = "https://tapi.bale.ai/bot" };

            config.Sms = new SmsSettings
            {
                ActiveProvider = "Negar",
                Negar = new NegarSettings
                {
                    BaseUrl              = "https://negar.armaghan.net/webservice/rest",
                    SendToOneRoute       = "sendOneToOne",
                    SendParameterizedRoute= "sendParameterizedMessage"
                },
                Kavehnegar = new KavehnegarSettings
                {
                    BaseUrl = "https://api.kavenegar.com/v1"
                }
            };

            return config;
        }
    }
}

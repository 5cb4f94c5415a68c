/*
 * Keeps the monitoring configuration in the database and caches it in memory. Each monitored node
 * is a row in the Nodes table, and the email, Telegram, Bale and SMS sections are stored together
 * as one JSON value under the "GeneralSettings" key in the Settings table. LoadConfigAsync builds
 * a ConfigData from both tables once and keeps it in the cache. SaveConfigAsync replaces the
 * cache, deletes node rows whose ids are no longer present, inserts or updates the rest, and then
 * rewrites the JSON. UpdateAppSettingAsync and GetSetting sit on top of those two and set or read
 * one section property by reflection; a one-slot semaphore keeps a load and a save from running at
 * the same time.
 */
using Microsoft.EntityFrameworkCore;
using PingMonitor.Core.Data;
using PingMonitor.Core.Entities;
using PingMonitor.Core.Interfaces;
using PingMonitor.Core.Models;
using PingMonitor.Core.Models.Settings;
using System.Text.Json;

namespace PingMonitor.Services
{
    /// <summary>
    /// سرویس تنظیمات جدید
    /// </summary>
    public class NewSettingsService : ISettingsService
    {
        private readonly IDatabaseService _database;
        private readonly ILogService _logService;
        private readonly IAuditLogService _auditLogService;
        /// <summary>
        /// Null until the first load or save. After that, LoadConfigAsync hands out this same
        /// instance to every caller, so changes made to the returned object are visible to all of
        /// them.
        /// </summary>
        private ConfigData? _cachedConfig;
        /// <summary>
        /// One slot, and it is not reentrant, so neither LoadConfigAsync nor SaveConfigAsync may
        /// call the other while holding it. UpdateAppSettingAsync calls them one after the other,
        /// so each takes and releases the lock in turn.
        /// </summary>
        private readonly SemaphoreSlim _lock = new(1, 1);

        public NewSettingsService(
            IDatabaseService database,
            ILogService logService,
            IAuditLogService auditLogService)
        {
            _database = database;
            _logService = logService;
            _auditLogService = auditLogService;
        }

        public async Task<ConfigData> LoadConfigAsync()
        {
            // The cache is checked before the lock is taken, so repeat calls return at once
            // without touching the database.
            if (_cachedConfig != null) return _cachedConfig;

            await _lock.WaitAsync();
            try
            {
                // بارگذاری نودها از دیتابیس
                var nodeEntities = await _database.ExecuteAsync(async db =>
                    await db.Nodes.ToListAsync());

                // Keyed by each node's Id in its ToString form. ToDictionary throws if two rows
                // produce the same key.
                var pingers = nodeEntities.ToDictionary(
                    n => n.Id.ToString(),
                    n => ConvertToPinger(n));

                // بارگذاری تنظیمات سطحی
                var settingsJson = await _database.ExecuteAsync(async db =>
                    await db.Settings
                        .Where(s => s.Key == "GeneralSettings")
                        .Select(s => s.ValueJson)
                        .FirstOrDefaultAsync());

                ConfigData? settings;
                // If the row is missing or its value is empty, all four sections start as fresh
                // default objects.
                if (string.IsNullOrEmpty(settingsJson))
                {
                    // تنظیمات پیش‌فرض
                    settings = new ConfigData
                    {
                        Email = new EmailSettings(),
                        Telegram = new TelegramSettings(),
                        Sms = new SmsSettings(),
                        Bale = new BaleSettings()
                    };
                }
                else
                {
                    // The JSON literal "null" deserializes to null and falls back to an empty
                    // ConfigData, whose sections are then defaulted below. The stored JSON carries
                    // no pingers, because SaveConfigAsync writes only the four sections.
                    settings = JsonSerializer.Deserialize<ConfigData>(settingsJson) ?? new ConfigData();
                }

                // Nodes always come from the Nodes table and sections from the JSON. Any section
                // that is missing from the JSON is replaced with a default instance.
                _cachedConfig = new ConfigData
                {
                    Pingers = pingers,
                    Email = settings.Email ?? new EmailSettings(),
                    Telegram = settings.Telegram ?? new TelegramSettings(),
                    Bale = settings.Bale ?? new BaleSettings(),
                    Sms = settings.Sms ?? new SmsSettings()
                };

                await _logService.LogInformationAsync($"Loaded {_cachedConfig.Pingers.Count} nodes from database");
                return _cachedConfig;
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task SaveConfigAsync(ConfigData config)
        {
            await _lock.WaitAsync();
            try
            {
                // ثبت تغییرات در لاگ
                var oldConfigJson = JsonSerializer.Serialize(_cachedConfig);
                var newConfigJson = JsonSerializer.Serialize(config);
                
                if (_cachedConfig != null)
                {
                    await _auditLogService.LogSettingsChangedAsync("GeneralSettings", oldConfigJson, newConfigJson);
                }

                // The cache is replaced before any database write, so if a write throws, the cache
                // still holds the new config.
                _cachedConfig = config;

                // ذخیره نودها
                var existingNodeIds = await _database.ExecuteAsync(async db =>
                    await db.Nodes.Select(n => n.Id).ToListAsync());

                // Ids are taken from the Pinger values, not from the dictionary keys.
                var currentIds = config.Pingers.Values.Select(p => p.Id).ToList();
                // Every row whose Id is absent from the incoming config is treated as removed. For
                // example, table ids {1,2,3} and config ids {1,3} give {2}.
                var idsToDelete = existingNodeIds.Except(currentIds).ToList();
                
                if (idsToDelete.Any())
                {
                    // This callback and the per-node callbacks only stage changes. The one
                    // explicit SaveChangesAsync in this method is in the settings callback.
                    await _database.ExecuteAsync(async db =>
                    {
                        var toDelete = await db.Nodes.Where(n => idsToDelete.Contains(n.Id)).ToListAsync();
                        db.Nodes.RemoveRange(toDelete);
                    });
                }

                // Makes one database call per node: it looks the node up by Id, then either adds a
                // new entity or copies the fields onto the existing one.
                foreach (var pinger in config.Pingers.Values)
                {
                    await _database.ExecuteAsync(async db =>
                    {
                        var entity = await db.Nodes.FirstOrDefaultAsync(n => n.Id == pinger.Id);
                        if (entity == null)
                        {
                            entity = ConvertToEntity(pinger);
                            db.Nodes.Add(entity);
                        }
                        else
                        {
                            UpdateEntity(entity, pinger);
                            db.Nodes.Update(entity);
                        }
                    });
                }

                // ذخیره تنظیمات سطحی
                await _database.ExecuteAsync(async db =>
                {
                    var settings = await db.Settings
                        .FirstOrDefaultAsync(s => s.Key == "GeneralSettings");

                    // An anonymous object holding just the four sections, so the stored JSON has
                    // no pingers. Its property names match ConfigData, which lets LoadConfigAsync
                    // deserialize it back.
                    var settingsJson = JsonSerializer.Serialize(new
                    {
                        config.Email,
                        config.Telegram,
                        config.Bale,
                        config.Sms
                    });

                    if (settings == null)
                    {
                        settings = new SettingsEntity
                        {
                            Key = "GeneralSettings",
                            ValueJson = settingsJson,
                            UpdatedAt = DateTime.Now
                        };
                        db.Settings.Add(settings);
                    }
                    else
                    {
                        settings.ValueJson = settingsJson;
                        settings.UpdatedAt = DateTime.Now;
                        db.Settings.Update(settings);
                    }

                    await db.SaveChangesAsync();
                });

                await _logService.LogInformationAsync($"Saved {config.Pingers.Count} nodes to database");
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// The recipient lists are stored as JSON arrays. A stored "null" becomes an empty array,
        /// so the Pinger never holds a null list.
        /// </summary>
        private static Pinger ConvertToPinger(NodeEntity entity)
        {
            return new Pinger
            {
                Id = entity.Id,
                Name = entity.Name,
                IP = entity.IP,
                PingTimeout = entity.PingTimeout,
                PingInterval = entity.PingInterval,
                MaxConsecutiveTimeouts = entity.MaxConsecutiveTimeouts,
                OnlineMessage = entity.OnlineMessage,
                OfflineMessage = entity.OfflineMessage,
                IsPaused = entity.IsPaused,
                MuteUntil = entity.MuteUntil,
                EnableEmail = entity.EnableEmail,
                RecipientsEmail = JsonSerializer.Deserialize<string[]>(entity.RecipientsEmailJson) ?? Array.Empty<string>(),
                EnableTelegram = entity.EnableTelegram,
                EnableBale = entity.EnableBale,
                EnableSms = entity.EnableSms,
                GatewaySms = entity.GatewaySms,
                RecipientsSms = JsonSerializer.Deserialize<string[]>(entity.RecipientsSmsJson) ?? Array.Empty<string>()
            };
        }

        /// <summary>
        /// The reverse of ConvertToPinger. Null recipient arrays are stored as "[]" and a null SMS
        /// gateway as an empty string. UpdatedAt is not set here, unlike in UpdateEntity.
        /// </summary>
        internal static NodeEntity ConvertToEntity(Pinger pinger)
        {
            return new NodeEntity
            {
                Id = pinger.Id,
                Name = pinger.Name,
                IP = pinger.IP,
                PingTimeout = pinger.PingTimeout,
                PingInterval = pinger.PingInterval,
                MaxConsecutiveTimeouts = pinger.MaxConsecutiveTimeouts,
                OnlineMessage = pinger.OnlineMessage,
                OfflineMessage = pinger.OfflineMessage,
                IsPaused = pinger.IsPaused,
                MuteUntil = pinger.MuteUntil,
                EnableEmail = pinger.EnableEmail,
                RecipientsEmailJson = JsonSerializer.Serialize(pinger.RecipientsEmail ?? Array.Empty<string>()),
                EnableTelegram = pinger.EnableTelegram,
                EnableBale = pinger.EnableBale,
                EnableSms = pinger.EnableSms,
                GatewaySms = pinger.GatewaySms ?? string.Empty,
                RecipientsSmsJson = JsonSerializer.Serialize(pinger.RecipientsSms ?? Array.Empty<string>())
            };
        }

        /// <summary>
        /// Id is left unchanged because it is the lookup key used by SaveConfigAsync. Every other
        /// mapped field is overwritten, and UpdatedAt is stamped.
        /// </summary>
        internal static void UpdateEntity(NodeEntity entity, Pinger pinger)
        {
            entity.Name = pinger.Name;
            entity.IP = pinger.IP;
            entity.PingTimeout = pinger.PingTimeout;
            entity.PingInterval = pinger.PingInterval;
            entity.MaxConsecutiveTimeouts = pinger.MaxConsecutiveTimeouts;
            entity.OnlineMessage = pinger.OnlineMessage;
            entity.OfflineMessage = pinger.OfflineMessage;
            entity.IsPaused = pinger.IsPaused;
            entity.MuteUntil = pinger.MuteUntil;
            entity.EnableEmail = pinger.EnableEmail;
            entity.RecipientsEmailJson = JsonSerializer.Serialize(pinger.RecipientsEmail ?? Array.Empty<string>());
            entity.EnableTelegram = pinger.EnableTelegram;
            entity.EnableBale = pinger.EnableBale;
            entity.EnableSms = pinger.EnableSms;
            entity.GatewaySms = pinger.GatewaySms ?? string.Empty;
            entity.RecipientsSmsJson = JsonSerializer.Serialize(pinger.RecipientsSms ?? Array.Empty<string>());
            entity.UpdatedAt = DateTime.Now;
        }

        public async Task UpdateAppSettingAsync(string section, string key, object value)
        {
            var cached = await LoadConfigAsync();
            // The sections are deep-copied so that the reflection write below does not change the
            // shared cached object. That keeps the audit's "before" JSON in SaveConfigAsync
            // different from the new config. The Pingers dictionary itself is shared by reference.
            var config = new ConfigData
            {
                Pingers = cached.Pingers,
                Email = CloneSection(cached.Email),
                Telegram = CloneSection(cached.Telegram),
                Bale = CloneSection(cached.Bale),
                Sms = CloneSection(cached.Sms)
            };

            // آپدیت تنظیمات البته فقط برای تنظیمات سطحی
            switch (section.ToLower())
            {
                // The section name is matched case-insensitively through ToLower. An unknown
                // section changes nothing, yet the config is still saved below.
                case "email":
                    if (config.Email != null)
                    {
                        // GetProperty finds public properties by exact, case-sensitive name. An
                        // unknown key gives null and nothing is set. SetValue throws
                        // ArgumentException if the value's type cannot be assigned to the
                        // property.
                        var prop = typeof(EmailSettings).GetProperty(key);
                        prop?.SetValue(config.Email, value);
                    }
                    break;
                case "telegram":
                    if (config.Telegram != null)
                    {
                        var prop = typeof(TelegramSettings).GetProperty(key);
                        prop?.SetValue(config.Telegram, value);
                    }
                    break;
                case "bale":
                    if (config.Bale != null)
                    {
                        var prop = typeof(BaleSettings).GetProperty(key);
                        prop?.SetValue(config.Bale, value);
                    }
                    break;
                case "sms":
                    if (config.Sms != null)
                    {
                        var prop = typeof(SmsSettings).GetProperty(key);
                        prop?.SetValue(config.Sms, value);
                    }
                    break;
            }

            // Saves even when nothing changed. The save goes through the lock, replaces the cache
            // and writes every node and section.
            await SaveConfigAsync(config);
        }

        private static T? CloneSection<T>(T? value) where T : class
        {
            // A JSON round trip, so the copy holds only what System.Text.Json serializes. By
            // default that means public readable properties.
            return value == null ? null : JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value));
        }

        public T GetSetting<T>(string section, string key)
        {
            // Blocks the calling thread on the async load. Once the cache is filled, the load
            // returns synchronously.
            var config = LoadConfigAsync().GetAwaiter().GetResult();
            
            // A missing property or a null value falls back to default. The (T) cast unboxes, so T
            // must match the property's runtime type exactly; for example, an int property read as
            // long throws InvalidCastException.
            return section.ToLower() switch
            {
                "email" => config.Email != null ? (T)(typeof(EmailSettings).GetProperty(key)?.GetValue(config.Email) ?? default) : default,
                "telegram" => config.Telegram != null ? (T)(typeof(TelegramSettings).GetProperty(key)?.GetValue(config.Telegram) ?? default) : default,
                "bale" => config.Bale != null ? (T)(typeof(BaleSettings).GetProperty(key)?.GetValue(config.Bale) ?? default) : default,
                "sms" => config.Sms != null ? (T)(typeof(SmsSettings).GetProperty(key)?.GetValue(config.Sms) ?? default) : default,
                _ => default
            };
        }
    }
}

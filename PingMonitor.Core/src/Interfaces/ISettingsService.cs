/*
 * Contract for loading and saving the whole ConfigData, updating one setting by section and key,
 * and reading a typed setting.
 */
namespace PingMonitor.Core.Interfaces
{
    using System.Threading.Tasks;
    using PingMonitor.Core.Models;

    public interface ISettingsService
    {
        // مدیریت تنظیمات کانفیگ
        Task SaveConfigAsync(ConfigData newConfig);
        Task UpdateAppSettingAsync(string section, string key, object value);

        // دسترسی به تنظیمات
        T GetSetting<T>(string section, string key);
        Task<ConfigData?> LoadConfigAsync();
    }
}

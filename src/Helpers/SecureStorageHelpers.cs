using System.Threading.Tasks;
using Plugin.Settings;

namespace Elvirix.Helpers
{
    /// <summary>
    /// Keeps values in the device's settings store.
    /// </summary>
    public static class SecureStorageHelpers
    {
        public static Task SetValue(string key, string value)
        {
            CrossSettings.Current.AddOrUpdateValue(key, value);
            return Task.CompletedTask;
        }
    }
}

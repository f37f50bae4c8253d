// Stands in for Plugin.DeviceInfo: the device's id, made once and kept in the settings store.
using System;
using Plugin.Settings;

namespace Plugin.DeviceInfo
{
    public class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        const string IdKey = "DeviceInfoId";

        public string Id
        {
            get
            {
                var id = CrossSettings.Current.GetValueOrDefault(IdKey, string.Empty);
                if (id.Length == 0)
                    CrossSettings.Current.AddOrUpdateValue(IdKey, id = Guid.NewGuid().ToString("N"));
                return id;
            }
        }
    }
}

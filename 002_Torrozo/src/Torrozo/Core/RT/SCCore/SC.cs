using System;
using System.Globalization;

namespace Torrozo.Core.RT.SCCore
{
    /// <summary>
    /// Access to the settings by path name, through SystemConfigManager.
    /// </summary>
    public static class SC
    {
        public static bool ContainsItem(string name)
        {
            return SystemConfigManager.Instance.GetConfigItem(name) != null;
        }

        public static SCConfigItem GetConfigItem(string name)
        {
            return SystemConfigManager.Instance.GetConfigItem(name);
        }

        /// <summary>
        /// The value converted to T; default(T) when the item is missing.
        /// </summary>
        public static T GetValue<T>(string name)
        {
            return GetValue(name, default(T));
        }

        public static T GetValue<T>(string name, T defaultValue)
        {
            var item = SystemConfigManager.Instance.GetConfigItem(name);
            if (item == null)
                return defaultValue;
            return (T)Convert.ChangeType(item.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// As GetValue, but the default also stands for a value that does not convert to T.
        /// </summary>
        public static T SafeGetValue<T>(string name, T defaultValue = default(T))
        {
            try
            {
                return GetValue(name, defaultValue);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static string GetStringValue(string name)
        {
            return SystemConfigManager.Instance.GetConfigItem(name)?.ValueText;
        }

        public static string SafeGetStringValue(string name, string defaultValue)
        {
            return GetStringValue(name) ?? defaultValue;
        }

        public static bool SetItemValue(string name, object value)
        {
            return SetItemValueFromString(name, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static bool SetItemValueFromString(string name, string value)
        {
            return SystemConfigManager.Instance.SetItemValueFromString(name, value);
        }

        /// <summary>
        /// The callback gets each new value boxed in the item's own type.
        /// </summary>
        public static void RegisterValueChangedCallback(string name, Action<object> callback)
        {
            SystemConfigManager.Instance.RegisterValueChangedCallback(name, callback);
        }
    }
}

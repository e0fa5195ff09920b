using System;
using System.Configuration;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Changes an appSettings value of the running tests: writes it to Tests.dll.config and makes
    /// ConfigurationManager read the file again. Under Mono 6.8 two things stand in the way, and
    /// both are undone here: RefreshSection does not reload a section once read (the cached
    /// ClientConfigurationSystem.cfg is dropped instead), and once System.Web is in use it swaps
    /// in its HttpConfigurationSystem, which does not read Tests.dll.config at all (a new
    /// ClientConfigurationSystem is put back).
    /// </summary>
    public static class TestSettings
    {
        public static void Set(string key, string value)
        {
            // Lets System.Web install its configuration system now, so that it is replaced below.
            System.Web.HttpUtility.UrlEncode(" ");
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            if (value != null)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            if (field != null && client != null)
            {
                field.SetValue(null, Activator.CreateInstance(client, true));
            }
        }
    }
}

using System;
using System.Configuration;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// System.Web outside a web host: Mono's System.Web reads its configuration (HttpCookie,
    /// JavaScriptSerializer, HttpUtility) only when the application has a virtual path and a
    /// physical path, so the test domain gets "/" and its own folder when Tests.dll loads.
    /// Changes an appSettings value of the running tests: writes it to Tests.dll.config and makes
    /// ConfigurationManager read the file again. Under Mono 6.8 two things stand in the way, and
    /// both are undone here: RefreshSection does not reload a section once read (the cached
    /// ClientConfigurationSystem.cfg is dropped instead), and once System.Web is in use it swaps
    /// in its HttpConfigurationSystem, which does not read Tests.dll.config at all (a new
    /// ClientConfigurationSystem is put back).
    /// </summary>
    public static class TestSettings
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void HostSystemWeb()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        }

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

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks a method the runtime calls when the assembly is loaded (not in net48's reference assemblies).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Test settings. System.Web outside a web host: Mono's System.Web reads its configuration
    /// (HttpCookie, JavaScriptSerializer, HttpUtility) only when the application has a virtual
    /// and a physical path, so the test domain gets "/" and its own folder when Tests.dll loads.
    /// Set changes an appSettings value for the running tests, in memory (several test runs may
    /// share Tests.dll.config). Under Mono 6.8, once System.Web is in use it swaps in its
    /// HttpConfigurationSystem, which does not read Tests.dll.config, so the client one is put
    /// back; its loaded AppSettingsSection is then changed, and ConfigurationManager.AppSettings
    /// is built from it on every read.
    /// </summary>
    public static class TestSettings
    {
        static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        static readonly Type ClientSystem = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");

        /// <summary>The checkout's root folder (where tuan.sln is).</summary>
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "tuan.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            return root;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void HostSystemWeb()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        }

        public static void Set(string key, string value)
        {
            lock (ConfigSystem)
            {
                // Lets System.Web install its configuration system now, so that it is replaced below.
                System.Web.HttpUtility.UrlEncode(" ");
                if (ConfigSystem.GetValue(null).GetType() != ClientSystem)
                {
                    ConfigSystem.SetValue(null, Activator.CreateInstance(ClientSystem, true));
                }
                object loaded = ConfigurationManager.AppSettings;
                object system = ConfigSystem.GetValue(null);
                Configuration config = (Configuration)ClientSystem.GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
                config.AppSettings.Settings.Remove(key);
                if (value != null)
                {
                    config.AppSettings.Settings.Add(key, value);
                }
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

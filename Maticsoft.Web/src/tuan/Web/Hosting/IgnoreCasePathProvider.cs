using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

[assembly: PreApplicationStartMethod(typeof(tuan.Web.Hosting.IgnoreCasePathProvider), "Register")]

namespace tuan.Web.Hosting
{
    /// <summary>
    /// The pages link, redirect to and execute their pages with any letter case, as on Windows
    /// (/account/Login.aspx, ~/webpage/...); on Linux's case-sensitive file system this provider
    /// finds the file or folder whose name matches ignoring case.
    /// </summary>
    public class IgnoreCasePathProvider : VirtualPathProvider
    {
        /// <summary>
        /// PreApplicationStartMethod calls this before Application_Start; the new provider sits in
        /// front of the earlier one, reached through Previous.
        /// </summary>
        public static void Register()
        {
            HostingEnvironment.RegisterVirtualPathProvider(new IgnoreCasePathProvider());
        }

        /// <summary>
        /// The virtual path with each part spelt as on disk; the path itself where a part is not found.
        /// </summary>
        public static string Resolve(string virtualPath)
        {
            // ToAbsolute turns "~/..." into an app-rooted path; root is trimmed so an app at "/"
            // becomes "" and the Substring keeps every part.
            string path = VirtualPathUtility.ToAbsolute(virtualPath);
            string root = HostingEnvironment.ApplicationVirtualPath.TrimEnd('/');
            string dir = HostingEnvironment.ApplicationPhysicalPath;
            string[] parts = path.Substring(root.Length).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string resolved = root;
            foreach (string part in parts)
            {
                // The exact spelling is tried first, so the directory scan happens only on a miss.
                string found = Path.Combine(dir, part);
                if (!File.Exists(found) && !Directory.Exists(found))
                {
                    found = null;
                    if (Directory.Exists(dir))
                    {
                        foreach (string entry in Directory.GetFileSystemEntries(dir))
                        {
                            // The first entry equal ignoring case wins; when names differ only in
                            // case, enumeration order decides.
                            if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase))
                            {
                                found = entry;
                                break;
                            }
                        }
                    }
                    if (found == null)
                    {
                        // On any missing part the original path is returned unchanged, so Previous
                        // reports it as not found.
                        return virtualPath;
                    }
                }
                dir = found;
                resolved += "/" + Path.GetFileName(found);
            }
            // A trailing slash is kept for directory paths. E.g. "~/WebPage/Login.aspx" with
            // "webpage/login.aspx" on disk gives "/webpage/login.aspx".
            return path.EndsWith("/") ? resolved + "/" : resolved;
        }

        public override bool FileExists(string virtualPath)
        {
            return Previous.FileExists(Resolve(virtualPath));
        }

        public override VirtualFile GetFile(string virtualPath)
        {
            return Previous.GetFile(Resolve(virtualPath));
        }

        public override bool DirectoryExists(string virtualDir)
        {
            return Previous.DirectoryExists(Resolve(virtualDir));
        }

        public override VirtualDirectory GetDirectory(string virtualDir)
        {
            return Previous.GetDirectory(Resolve(virtualDir));
        }

        public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
        {
            ArrayList dependencies = new ArrayList();
            // Dependencies are resolved too, so the cache watches the files actually on disk.
            foreach (string dependency in virtualPathDependencies)
            {
                dependencies.Add(Resolve(dependency));
            }
            return Previous.GetCacheDependency(Resolve(virtualPath), dependencies, utcStart);
        }
    }
}

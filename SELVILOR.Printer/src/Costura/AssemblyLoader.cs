/*
 * Resolves assemblies the runtime cannot find by loading them from resources embedded in the
 * executing assembly. Attach hooks ResolveAssembly to the AppDomain's AssemblyResolve event once.
 * Each request then checks a cache of names already known to fail, then assemblies loaded in the
 * domain, then the resource tables filled by the static constructor. Resources ending in
 * ".compressed" are inflated with Deflate into memory before Assembly.Load, and a matching symbol
 * resource is passed along when one is listed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Runtime.CompilerServices;
using System.IO.Compression;

namespace Costura
{
    static class AssemblyLoader
    {
        /// <summary>
        /// Guards nullCache, since resolve requests can arrive on different threads.
        /// </summary>
        static object nullCacheLock = new object();
        /// <summary>
        /// Keyed by the full requested name, such as one including version and culture, so a
        /// different version of the same name is tried afresh.
        /// </summary>
        static Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        /// <summary>
        /// Keys are lowercase simple names, prefixed with the culture name for satellite
        /// assemblies, and values are manifest resource names.
        /// </summary>
        static Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        static Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        static AssemblyLoader()
        {
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            assemblyNames.Add("newtonsoft.json", "costura.newtonsoft.json.dll.compressed");
            symbolNames.Add("newtonsoft.json", "costura.newtonsoft.json.pdb.compressed");
            assemblyNames.Add("objectlistview", "costura.objectlistview.dll.compressed");
            symbolNames.Add("objectlistview", "costura.objectlistview.pdb.compressed");
            assemblyNames.Add("wf.sdk.common", "costura.wf.sdk.common.dll.compressed");
            assemblyNames.Add("wf.sdk.fax", "costura.wf.sdk.fax.dll.compressed");
            assemblyNames.Add("wf.sdk.mgt", "costura.wf.sdk.mgt.dll.compressed");
        }

        /// <summary>
        /// Maps a null culture to "" so it compares equal to the invariant culture's empty name.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null) return "";
            return culture.Name;
        }

        /// <summary>
        /// Matches on simple name and culture only, ignoring case and version, so an already loaded
        /// copy is reused rather than loaded twice.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var assemblyName = assembly.GetName();
                
                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && 
                    string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }
 
        static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int read;

            while ((read = source.Read(buffer, 0, buffer.Length)) != 0) destination.Write(buffer, 0, read);
        }
 
        /// <summary>
        /// A compressed resource is fully inflated into a MemoryStream, rewound to position 0, and
        /// returned for the caller to dispose. The resource and Deflate streams are closed here.
        /// </summary>
        static Stream LoadStream(string fullName)
        {
            var thisAssembly = Assembly.GetExecutingAssembly();

            if (fullName.EndsWith(".compressed"))
            {
                using (var input = thisAssembly.GetManifestResourceStream(fullName))
                using (var decompressStream = new DeflateStream(input, CompressionMode.Decompress))
                {
                    var output = new MemoryStream();

                    CopyTo(decompressStream, output);

                    output.Position = 0;

                    return output; 
                }
            }

            return thisAssembly.GetManifestResourceStream(fullName);
        }
 
        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;

            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        /// <summary>
        /// Sizes the buffer from Length, so the stream must report its length. Memory streams from
        /// LoadStream do.
        /// </summary>
        static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            
            stream.Read(buffer, 0, buffer.Length);

            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // A request for "Newtonsoft.Json, Culture=neutral" becomes "newtonsoft.json". With
            // culture "de" it becomes "de.newtonsoft.json"; a neutral culture has an empty name
            // and adds no prefix.
            var name = requestedAssemblyName.Name.ToLowerInvariant();

            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                name = requestedAssemblyName.CultureInfo.Name + "." + name;
            }

            byte[] assemblyData;

            using (var stream = LoadStream(assemblyNames, name))
            {
                // A name missing from the table yields null here, which ResolveAssembly records as
                // a failure.
                if (stream == null) return null;

                assemblyData = ReadStream(stream);
            }

            using (var stream = LoadStream(symbolNames, name))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    
                    return Assembly.Load(assemblyData, symbolData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            lock (nullCacheLock)
            {
                // Returns early for names that already failed, skipping the domain scan and
                // resource lookups.
                if (nullCache.ContainsKey(e.Name)) return null;
            }

            var requestedAssemblyName = new AssemblyName(e.Name);

            var existing = ReadExistingAssembly(requestedAssemblyName);
            if (existing != null)
            {
                return existing;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);
            
            if (assembly == null)
            {
                lock (nullCacheLock)
                {
                    // The failure is cached before the retargetable fallback, so later requests
                    // for this name return null at once.
                    nullCache[e.Name] = true;
                }

                // Only names flagged Retargetable get one more attempt through the normal loader.
                if ((requestedAssemblyName.Flags & AssemblyNameFlags.Retargetable) != 0)
                {
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }
            return assembly;
        }

        static int isAttached;

        public static void Attach()
        {
            // Exchange sets the flag and returns its old value, so only the first caller adds the
            // handler, even across threads.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
            {
                return;
            }

            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
    }
}

/*
 * Resolves assembly load requests from manifest resources embedded in the running assembly. Attach
 * hooks ResolveAssembly into the current AppDomain's AssemblyResolve event once. On each request
 * the handler returns null at once for names already known to be missing, then reuses an assembly
 * already loaded in the domain. Otherwise it looks the lowercased, culture-prefixed name up in
 * tables filled by the static constructor, inflates Deflate-compressed resources into memory, and
 * loads the bytes together with any symbol file. Names that still cannot be found are recorded in
 * nullCache under nullCacheLock, because AssemblyResolve can be raised on several threads.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Threading;
#pragma warning restore 1591

namespace Costura
{
    [CompilerGenerated]
    static class AssemblyLoader
    {
        /// <summary>
        /// Guards nullCache, since the resolve handler may run on several threads at the same time.
        /// </summary>
        static object nullCacheLock;
        /// <summary>
        /// Keyed by the full requested name string from the event; only presence matters, and the
        /// value is always true.
        /// </summary>
        static Dictionary<string, bool> nullCache;
        /// <summary>
        /// Maps a lowercased simple name, prefixed with the culture name for satellite assemblies,
        /// to its manifest resource name.
        /// </summary>
        static Dictionary<string, string> assemblyNames;
        /// <summary>
        /// Same keys as assemblyNames, but pointing to symbol resources; a name missing here loads
        /// without symbols.
        /// </summary>
        static Dictionary<string, string> symbolNames;
        /// <summary>
        /// 0 until Attach first runs, then 1; changed only through Interlocked so two concurrent
        /// calls cannot both subscribe.
        /// </summary>
        static int isAttached;

        /// <summary>
        /// A null culture maps to the empty string, so a null culture and the invariant culture
        /// compare equal below.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }

            return culture.Name;
        }

        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();

                // Matches on simple name and culture only, case-insensitively, ignoring version
                // and public key; the first match in domain order wins.
                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        static void CopyTo(Stream source, Stream destination)
        {
            // The loop stops when Read returns 0, which marks the end of the source stream.
            var buffer = new byte[81920];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, read);
            }
        }

        static Stream LoadStream(string fullName)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            // The ".compressed" suffix marks raw Deflate data; it is fully inflated into a
            // MemoryStream so the resource and Deflate streams can be disposed while the returned
            // copy stays readable from position 0.
            if (fullName.EndsWith(".compressed"))
            {
                using (var stream = executingAssembly.GetManifestResourceStream(fullName))
                using (var compressStream = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    var memStream = new MemoryStream();
                    CopyTo(compressStream, memStream);
                    memStream.Position = 0;
                    return memStream;
                }
            }
            return executingAssembly.GetManifestResourceStream(fullName);
        }


        /// <summary>
        /// Returns null when the name has no table entry, which callers treat as "not embedded".
        /// </summary>
        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        static byte[] ReadStream(Stream stream)
        {
            // Sizes the buffer from Length, so the stream must be seekable; a MemoryStream or a
            // manifest resource stream is passed here.
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Example: "Foo, Culture=de" gives the key "de.foo", while a neutral "Foo" gives
            // "foo".
            var name = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                name = requestedAssemblyName.CultureInfo.Name + "." + name;
            }
            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, name))
            {
                if (stream == null)
                {
                    return null;
                }
                assemblyData = ReadStream(stream);
            }

            // Symbols are optional; when a symbol resource exists, it is loaded with the assembly
            // so debug information is available.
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
            // Known misses return at once; the lock is released before the slower lookup and load
            // so other threads are not blocked.
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }

            var requestedAssemblyName = new AssemblyName(e.Name);
            // Checking loaded assemblies first avoids loading a second copy of one already in the
            // domain.
            var assembly = ReadExistingAssembly(requestedAssemblyName);
            if (assembly != null)
            {
                return assembly;
            }

            assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);

            if (assembly == null)
            {
                lock (nullCacheLock)
                {
                    // The miss is recorded before the fallback below, so if that Load raises
                    // AssemblyResolve again for the same name, the handler returns null instead of
                    // recursing.
                    nullCache[e.Name] = true;
                }
                // Only names flagged Retargetable get a last attempt through the normal loader.
                if ((requestedAssemblyName.Flags & AssemblyNameFlags.Retargetable) != 0)
                {
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }
            return assembly;
        }

        /// <summary>
        /// Runs before the class is first used, so the tables are filled before Attach can
        /// subscribe the handler.
        /// </summary>
        static AssemblyLoader()
        {
            nullCacheLock = new object();
            nullCache = new Dictionary<string, bool>();
            assemblyNames = new Dictionary<string, string>();
            symbolNames = new Dictionary<string, string>();
            assemblyNames.Add("bouncycastle.crypto", "costura.bouncycastle.crypto.dll.compressed");
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            assemblyNames.Add("crypto", "costura.crypto.dll.compressed");
            assemblyNames.Add("de.pdfsharp.charting.resources", "costura.de.pdfsharp.charting.resources.dll.compressed");
            assemblyNames.Add("de.pdfsharp.resources", "costura.de.pdfsharp.resources.dll.compressed");
            assemblyNames.Add("itextsharp", "costura.itextsharp.dll.compressed");
            assemblyNames.Add("log4net", "costura.log4net.dll.compressed");
            assemblyNames.Add("memorymappedfilemanager", "costura.memorymappedfilemanager.dll.compressed");
            assemblyNames.Add("nlog", "costura.nlog.dll.compressed");
            assemblyNames.Add("pdfsharp.charting", "costura.pdfsharp.charting.dll.compressed");
            assemblyNames.Add("pdfsharp", "costura.pdfsharp.dll.compressed");
            assemblyNames.Add("pkcs11interop", "costura.pkcs11interop.dll.compressed");
            assemblyNames.Add("secure.logic.client.api", "costura.secure.logic.client.api.dll.compressed");
            // The only entry with a symbol resource.
            symbolNames.Add("secure.logic.client.api", "costura.secure.logic.client.api.pdb.compressed");
            assemblyNames.Add("secure.logic.signer.core", "costura.secure.logic.signer.core.dll.compressed");
            assemblyNames.Add("secure.logic.utils", "costura.secure.logic.utils.dll.compressed");
            assemblyNames.Add("xfinium.pdf.win", "costura.xfinium.pdf.win.dll.compressed");

        }

        public static void Attach()
        {
            // Exchange returns the previous value, so only the first caller sees 0 and subscribes;
            // later or concurrent calls return.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
            {
                return;
            }
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
    }
}

#pragma warning restore 1591

// Stands in for Windows' tar.exe (bsdtar) as Lanrolin's "Save Backup" starts it:
//   tar.exe -caf "<archive>.zip" -C "<folder>" "Settings.ini" "Template\*"
// -c creates, -a picks the format by the archive's extension (only .zip here), -f names the archive, -C sets the
// folder the following members are read from. Members may use \ and end in a wildcard (* or ?); folders are added
// with everything in them. Writes the zip with System.IO.Compression; exit code 0 on success, 1 on error.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace WinTools
{
    internal static class Tar
    {
        private static int Main(string[] args)
        {
            try
            {
                bool create = false;
                string archive = null;
                string folder = Directory.GetCurrentDirectory();
                var members = new List<(string Folder, string Name)>();
                for (int i = 0; i < args.Length; i++)
                {
                    string arg = args[i].Trim('"');
                    if (arg == "-C")
                        folder = Path.GetFullPath(Path.Combine(folder, Clean(args[++i])));
                    else if (arg.StartsWith("-") && arg.Length > 1)
                    {
                        foreach (char option in arg.Substring(1))
                        {
                            if (option == 'c') create = true;
                            else if (option == 'f') archive = Path.GetFullPath(Clean(args[++i]));
                            else if (option != 'a' && option != 'v') throw new ArgumentException("tar: option -" + option + " is not supported.");
                        }
                    }
                    else if (arg != string.Empty)
                        members.Add((folder, Clean(arg)));
                }
                if (!create || archive == null) throw new ArgumentException("tar: only creating an archive (-c -f) is supported.");
                if (!archive.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("tar: only .zip archives are supported.");

                if (File.Exists(archive)) File.Delete(archive);
                using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create))
                {
                    foreach (var member in members)
                        foreach (string path in Expand(member.Folder, member.Name))
                            Add(zip, member.Folder, path);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        private static string Clean(string arg) => arg.Trim('"').Replace('\\', '/');

        /// <summary>
        /// The files and folders a member names; a wildcard in its last part matches within its folder.
        /// </summary>
        private static IEnumerable<string> Expand(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            string last = Path.GetFileName(path);
            if (last.IndexOfAny(new[] { '*', '?' }) < 0)
            {
                if (!File.Exists(path) && !Directory.Exists(path)) throw new FileNotFoundException("tar: " + name + ": Cannot stat: No such file or directory");
                return new[] { path };
            }
            string parent = Path.GetDirectoryName(path);
            return Directory.Exists(parent) ? Directory.GetFileSystemEntries(parent, last).OrderBy(p => p, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }

        private static void Add(ZipArchive zip, string folder, string path)
        {
            string entry = path.Substring(folder.TrimEnd('/').Length + 1);
            if (Directory.Exists(path))
            {
                zip.CreateEntry(entry + "/");
                foreach (string inner in Directory.GetFileSystemEntries(path).OrderBy(p => p, StringComparer.Ordinal))
                    Add(zip, folder, inner);
            }
            else
                zip.CreateEntryFromFile(path, entry);
        }
    }
}

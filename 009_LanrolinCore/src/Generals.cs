using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Renci.SshNet;

namespace Lanrolin.Core.Generals
{
    /// <summary>
    /// A place files are read from or written to: a local (or mounted) folder, or a remote
    /// storage container of Settings.RemoteStorageContainers, named in a path as "&lt;name&gt;:&lt;path&gt;".
    /// </summary>
    public abstract class StorageProvider
    {
        public class StorageFileInfo
        {
            public string FileName { get; set; }
            public long Length { get; set; }
        }

        public static StorageProvider GetStorageProvider(string path, out string relativePath)
        {
            int colon = path.IndexOf(':');
            // A colon at index 0 or 1 never names a container, so "C:\in" stays a local drive
            // path, while "box:in/a.xml" looks up a container named "box".
            if (colon > 1)
            {
                string name = path.Substring(0, colon);
                // Names match case-insensitively. A name that is no container falls through to the
                // local provider with the path unchanged, prefix included.
                var container = Settings.RemoteStorageContainers.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
                if (container != null)
                {
                    // Remote paths use '/' only: "box:in\a.xml" gives "in/a.xml".
                    relativePath = path.Substring(colon + 1).Replace('\\', '/');
                    return new SftpStorageProvider(container.Options);
                }
            }
            relativePath = path;
            return new LocalStorageProvider();
        }

        public abstract bool FileExists(string path);

        public abstract void UploadFile(string localFile, string path);

        public abstract void DownloadFile(string path, string localFile, bool overwrite);

        public abstract IEnumerable<string> ListFiles(string path, string mask, bool recursive);

        public abstract StorageFileInfo GetFileInfo(string path);

        /// <summary>
        /// The folder of <paramref name="file"/> relative to <paramref name="root"/>, '/'-separated.
        /// </summary>
        public string DirectoryPath(string file, string root)
        {
            // Example: file "C:\root\a\b\f.txt" with root "C:\root\" gives "a/b". A file with no
            // separator has folder "", and a file outside root keeps its whole folder, trimmed of
            // '/'.
            string directory = file.Replace('\\', '/');
            directory = directory.Substring(0, Math.Max(0, directory.LastIndexOf('/')));
            string start = root.Replace('\\', '/').TrimEnd('/');
            return directory.StartsWith(start) ? directory.Substring(start.Length).Trim('/') : directory.Trim('/');
        }
    }

    public class LocalStorageProvider : StorageProvider
    {
        public override bool FileExists(string path) => File.Exists(path);

        public override void UploadFile(string localFile, string path)
        {
            // The target folder is created first so a copy into a new folder does not fail; an
            // existing target file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.Copy(localFile, path, true);
        }

        public override void DownloadFile(string path, string localFile, bool overwrite)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localFile)));
            // File.Move refuses an existing destination, so that file is removed first when
            // overwriting. Like the SFTP provider, this moves: the source file is gone afterwards.
            if (overwrite && File.Exists(localFile))
                File.Delete(localFile);
            File.Move(path, localFile);
        }

        public override IEnumerable<string> ListFiles(string path, string mask, bool recursive)
        {
            return Directory.GetFiles(path, mask, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }

        public override StorageFileInfo GetFileInfo(string path)
        {
            var info = new FileInfo(path);
            return new StorageFileInfo { FileName = info.Name, Length = info.Length };
        }
    }

    /// <summary>
    /// An SFTP container. Its Options are a connection string:
    /// "Host=...;Port=22;Username=...;Password=...".
    /// </summary>
    public class SftpStorageProvider : StorageProvider
    {
        private readonly string host;
        private readonly int port;
        private readonly string username;
        private readonly string password;

        public SftpStorageProvider(string options)
        {
            // DbConnectionStringBuilder keys are case-insensitive; null options leave every value
            // at its default.
            var builder = new DbConnectionStringBuilder { ConnectionString = options ?? "" };
            host = builder.ContainsKey("Host") ? (string)builder["Host"] : "";
            // A Port that is not an integer makes int.Parse throw here, at construction.
            port = builder.ContainsKey("Port") ? int.Parse((string)builder["Port"]) : 22;
            username = builder.ContainsKey("Username") ? (string)builder["Username"] : "";
            password = builder.ContainsKey("Password") ? (string)builder["Password"] : "";
        }

        private T Use<T>(Func<SftpClient, T> action)
        {
            // Every call opens and disposes its own connection, so action must finish all its
            // work, lists included, before it returns.
            using (var client = new SftpClient(host, port, username, password))
            {
                client.Connect();
                return action(client);
            }
        }

        public override bool FileExists(string path) => Use(c => c.Exists(path));

        public override void UploadFile(string localFile, string path)
        {
            Use(c =>
            {
                using (var stream = File.OpenRead(localFile))
                    c.UploadFile(stream, path, true);
                return true;
            });
        }

        public override void DownloadFile(string path, string localFile, bool overwrite)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localFile)));
            Use(c =>
            {
                // Without overwrite, CreateNew throws on an existing local file before anything is
                // downloaded.
                using (var stream = new FileStream(localFile, overwrite ? FileMode.Create : FileMode.CreateNew))
                    c.DownloadFile(path, stream);
                // The remote file is deleted only after the download has been written and the
                // stream closed; a failed download leaves it in place.
                c.DeleteFile(path);
                return true;
            });
        }

        public override IEnumerable<string> ListFiles(string path, string mask, bool recursive)
        {
            // Only * and ? are wildcards: Escape turns them into \* and \?, which become .* and .,
            // so "*.xml" becomes ^.*\.xml$, matched ignoring case.
            var pattern = new System.Text.RegularExpressions.Regex("^" + System.Text.RegularExpressions.Regex.Escape(mask).Replace("\\*", ".*").Replace("\\?", ".") + "$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return Use(c =>
            {
                var files = new List<string>();
                var folders = new Stack<string>();
                folders.Push(path);
                while (folders.Count > 0)
                {
                    foreach (var entry in c.ListDirectory(folders.Pop()))
                    {
                        // Skipping "." and ".." keeps a recursive walk from pushing the same
                        // folders again forever.
                        if (entry.Name == "." || entry.Name == "..") continue;
                        if (entry.IsDirectory) { if (recursive) folders.Push(entry.FullName); }
                        else if (pattern.IsMatch(entry.Name)) files.Add(entry.FullName);
                    }
                }
                return files;
            });
        }

        public override StorageFileInfo GetFileInfo(string path)
        {
            return Use(c =>
            {
                var attributes = c.GetAttributes(path);
                // The name is the part after the last '/'; a path without '/' is its own name.
                return new StorageFileInfo { FileName = path.Substring(path.LastIndexOf('/') + 1), Length = attributes.Size };
            });
        }
    }

    public static class ExecuteCmd
    {
        /// <summary>
        /// Runs a command line in <paramref name="workingDirectory"/> and waits for it to end.
        /// </summary>
        public static void ExecuteSync(string commandLine, string workingDirectory)
        {
            string file = commandLine.Trim();
            string arguments = "";
            // A quoted program may contain spaces: "\"C:\Tools\my app.exe\" -x" runs C:\Tools\my
            // app.exe with "-x".
            if (file.StartsWith("\""))
            {
                int end = file.IndexOf('"', 1);
                arguments = file.Substring(end + 1).Trim();
                file = file.Substring(1, end - 1);
            }
            else if (file.Contains(" "))
            {
                // Otherwise the program ends at the first space: "tool.exe a b" runs tool.exe with
                // "a b".
                arguments = file.Substring(file.IndexOf(' ') + 1);
                file = file.Substring(0, file.IndexOf(' '));
            }
            // Without the shell the file must be an executable. The call blocks until the process
            // ends.
            using (var process = Process.Start(new ProcessStartInfo(file, arguments) { WorkingDirectory = workingDirectory, UseShellExecute = false }))
                process.WaitForExit();
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Lanrolin.Core
{
    /// <summary>
    /// Extension methods shared by the job objects, the helpers and the iTaxer.
    /// </summary>
    public static class Extentions
    {
        /// <summary>
        /// Keeps only the characters of <paramref name="text"/> that are in <paramref name="characters"/>.
        /// </summary>
        public static string FilterIn(this string text, string characters)
        {
            if (text == null) return null;
            return new string(text.Where(c => characters.IndexOf(c) >= 0).ToArray());
        }

        /// <summary>
        /// Removes the characters of <paramref name="characters"/> from <paramref name="text"/>.
        /// </summary>
        public static string FilterOut(this string text, string characters)
        {
            if (text == null) return null;
            return new string(text.Where(c => characters.IndexOf(c) < 0).ToArray());
        }

        /// <summary>
        /// Deletes every file in the directory, leaving its sub-directories.
        /// </summary>
        public static void ClearFiles(this DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
                file.Delete();
        }

        /// <summary>
        /// Decodes a string of hex pairs ("41 42" or "4142") in the given encoding.
        /// </summary>
        public static string HexToString(Encoding encoding, string hex)
        {
            hex = hex.Replace(" ", "");
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return encoding.GetString(bytes);
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
                action(item);
        }
    }
}

namespace Lanrolin.Core.Extensions
{
    /// <summary>
    /// Errors that the iTaxer's controllers return.
    /// </summary>
    public static class Error
    {
        public static Exception UnrecognizedUser(string userId, string applicationName)
        {
            return new LanrolinException("Unrecognized user \"" + userId + "\" for application \"" + applicationName + "\".", LogFile.MessageType.calveMex);
        }
    }
}

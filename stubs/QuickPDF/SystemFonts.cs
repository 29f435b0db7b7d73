// Stands in for the font handling of the native Quick PDF Library (AddTrueTypeFont, AddTrueTypeFontFromFile):
// a PDFsharp font resolver over the TrueType files installed on the machine (fontconfig folders or the Windows font folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Fonts;

namespace QuickPDFDLL
{
    /// <summary>
    /// Finds TrueType fonts by scanning known font folders once and reading each file's family and
    /// subfamily from its name table, keeping one face per family and bold/italic style; PDFsharp
    /// then asks it, through the IFontResolver members, for a face key and for that face's bytes. A
    /// requested family is resolved through the alias table, then the fallback list, then the
    /// alphabetically first family found. Instance builds and scans the single shared object under
    /// a lock, and installs it as PDFsharp's global resolver only when none is set yet. Faces found
    /// in folders keep only their path, and their bytes are loaded when GetFont first asks for
    /// them.
    /// </summary>
    internal sealed class SystemFonts : IFontResolver
    {
        private sealed class Face
        {
            public string Key;
            public string Family;
            public bool Bold;
            public bool Italic;
            public string Path;
            public byte[] Data;
            public bool Plain;
        }

        private static bool IsPlainStyle(string subfamily)
        {
            var plain = new[] { "", "regular", "normal", "book", "roman", "bold", "italic", "oblique", "bold italic", "bold oblique", "bolditalic", "boldoblique" };
            return plain.Contains(subfamily.Trim());
        }

        private static readonly object sync = new object();
        private static SystemFonts instance;
        private readonly Dictionary<string, Face> faces = new Dictionary<string, Face>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<Face>> families = new Dictionary<string, List<Face>>(StringComparer.OrdinalIgnoreCase);
        private int added;

        // Families the templates name (Windows fonts, PDF base fonts) mapped to look-alikes a Linux machine has.
        private static readonly Dictionary<string, string[]> aliases = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Arial", new[] { "Liberation Sans", "Arimo", "DejaVu Sans" } },
            { "Helvetica", new[] { "Arial", "Liberation Sans", "Arimo", "DejaVu Sans" } },
            { "Default", new[] { "Arial", "Liberation Sans", "Arimo", "DejaVu Sans" } },
            { "Times New Roman", new[] { "Liberation Serif", "Tinos", "DejaVu Serif" } },
            { "Times", new[] { "Times New Roman", "Liberation Serif", "Tinos", "DejaVu Serif" } },
            { "TimesNewRoman", new[] { "Times New Roman", "Liberation Serif", "DejaVu Serif" } },
            { "Courier New", new[] { "Liberation Mono", "Cousine", "DejaVu Sans Mono" } },
            { "Courier", new[] { "Courier New", "Liberation Mono", "Cousine", "DejaVu Sans Mono" } },
            { "CourierNew", new[] { "Courier New", "Liberation Mono", "DejaVu Sans Mono" } },
        };

        private static readonly string[] fallbacks = { "Arial", "Liberation Sans", "DejaVu Sans", "Noto Sans", "FreeSans", "Segoe WP" };

        public static SystemFonts Instance
        {
            get
            {
                lock (sync)
                {
                    if (instance == null)
                    {
                        instance = new SystemFonts();
                        instance.Scan();
                        try
                        {
                            if (GlobalFontSettings.FontResolver == null)
                            {
                                GlobalFontSettings.FontResolver = instance;
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // Another part of the process set a resolver first; it is used as it is.
                        }
                    }
                    return instance;
                }
            }
        }

        private void Scan()
        {
            var folders = new List<string>
            {
                "/usr/share/fonts", "/usr/local/share/fonts", "/Library/Fonts", "/System/Library/Fonts",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/fonts"),
            };
            var windir = Environment.GetEnvironmentVariable("WINDIR");
            if (!string.IsNullOrEmpty(windir))
            {
                folders.Add(Path.Combine(windir, "Fonts"));
            }
            foreach (var folder in folders.Where(Directory.Exists))
            {
                IEnumerable<string> files;
                try
                {
                    files = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
                        .Where(f => f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.Ordinal).ToList();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var file in files)
                {
                    try
                    {
                        var names = ReadNames(file);
                        if (names != null)
                        {
                            Register(names.Item1, names.Item2, file, null);
                        }
                    }
                    catch (Exception)
                    {
                        // Unreadable font files are skipped.
                    }
                }
            }
            if (families.Count == 0)
            {
                // A machine without any TrueType font still draws text with the fonts PDFsharp carries.
                Register("Segoe WP", "Regular", null, PdfSharp.WPFonts.FontDataHelper.SegoeWP);
                Register("Segoe WP", "Bold", null, PdfSharp.WPFonts.FontDataHelper.SegoeWPBold);
                aliases["Default"] = new[] { "Segoe WP" };
            }
        }

        private Face Register(string family, string subfamily, string path, byte[] data)
        {
            var sub = (subfamily ?? "").ToLowerInvariant();
            var face = new Face
            {
                Family = family,
                Bold = sub.Contains("bold") || sub.Contains("black") || sub.Contains("heavy"),
                Italic = sub.Contains("italic") || sub.Contains("oblique"),
                Path = path,
                Data = data,
            };
            // The key joins family, style letters and the path, or "mem" plus a counter for data
            // added from memory, so two in-memory fonts of the same family and style still get
            // different keys.
            face.Key = family + "|" + (face.Bold ? "B" : "") + (face.Italic ? "I" : "") + "|" + (path ?? ("mem" + (++added)));
            face.Plain = IsPlainStyle(sub);
            if (!families.TryGetValue(family, out var list))
            {
                list = new List<Face>();
                families[family] = list;
            }
            // One face per style (regular, bold, italic, bold italic) and family: plain weights (Regular, Bold, ...) win
            // over others (Light, Condensed, ...), and fonts added from files win over installed ones.
            var old = list.FirstOrDefault(f => f.Bold == face.Bold && f.Italic == face.Italic);
            if (old == null || data != null || (face.Plain && !old.Plain))
            {
                if (old != null)
                {
                    // The old face stays resolvable by key: PDFsharp may already have resolved it.
                    list.Remove(old);
                }
                list.Add(face);
                faces[face.Key] = face;
            }
            return face;
        }

        /// <summary>Registers a font file's bytes; returns its family name, or null if the data is no TrueType font.</summary>
        public string AddFile(byte[] data)
        {
            lock (sync)
            {
                var names = ReadNames(data);
                if (names == null)
                {
                    return null;
                }
                Register(names.Item1, names.Item2, null, data);
                return names.Item1;
            }
        }

        /// <summary>The installed family a requested family is drawn with (after aliases and fallbacks).</summary>
        public string ResolveFamily(string family)
        {
            lock (sync)
            {
                return FindFamily(family, 0) ?? fallbacks.Select(f => FindFamily(f, 0)).FirstOrDefault(f => f != null) ?? families.Keys.OrderBy(k => k).FirstOrDefault();
            }
        }

        public bool HasAnyFont
        {
            get
            {
                lock (sync)
                {
                    return families.Count > 0;
                }
            }
        }

        private string FindFamily(string family, int depth)
        {
            if (string.IsNullOrEmpty(family) || depth > 3)
            {
                return null;
            }
            if (families.ContainsKey(family))
            {
                return families.Keys.First(k => string.Equals(k, family, StringComparison.OrdinalIgnoreCase));
            }
            if (aliases.TryGetValue(family, out var alts))
            {
                foreach (var alt in alts)
                {
                    var found = FindFamily(alt, depth + 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            lock (sync)
            {
                var family = ResolveFamily(familyName);
                if (family == null)
                {
                    return null;
                }
                var list = families[family];
                var exact = list.FirstOrDefault(f => f.Bold == isBold && f.Italic == isItalic);
                if (exact != null)
                {
                    return new FontResolverInfo(exact.Key);
                }
                var plain = list.FirstOrDefault(f => !f.Bold && !f.Italic) ?? list[0];
                // When the family lacks the asked style, the regular face (else the first one
                // listed) is returned with flags telling PDFsharp to simulate only the bold or
                // italic that face lacks. For example, bold asked of a family with only a Regular
                // face gives the Regular key with bold simulation.
                return new FontResolverInfo(plain.Key, isBold && !plain.Bold, isItalic && !plain.Italic);
            }
        }

        public byte[] GetFont(string faceName)
        {
            lock (sync)
            {
                if (!faces.TryGetValue(faceName, out var face))
                {
                    return null;
                }
                return face.Data ?? (face.Data = File.ReadAllBytes(face.Path));
            }
        }

        private static Tuple<string, string> ReadNames(string path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return ReadNames((offset, count) =>
                {
                    if (offset < 0 || count < 0 || offset + count > fs.Length)
                    {
                        throw new InvalidDataException();
                    }
                    var buffer = new byte[count];
                    fs.Position = offset;
                    int read = 0;
                    while (read < count)
                    {
                        int n = fs.Read(buffer, read, count - read);
                        if (n <= 0)
                        {
                            throw new InvalidDataException();
                        }
                        read += n;
                    }
                    return buffer;
                });
            }
        }

        private static Tuple<string, string> ReadNames(byte[] data)
        {
            return ReadNames((offset, count) =>
            {
                if (offset < 0 || count < 0 || offset + count > data.Length)
                {
                    throw new InvalidDataException();
                }
                var buffer = new byte[count];
                Array.Copy(data, offset, buffer, 0, count);
                return buffer;
            });
        }

        /// <summary>Reads (family, subfamily) from the name table of a TrueType file; null if it is none (or has no glyf outlines).</summary>
        private static Tuple<string, string> ReadNames(Func<long, int, byte[]> read)
        {
            var head = read(0, 12);
            uint tag = U32(head, 0);
            if (tag != 0x00010000 && tag != 0x74727565)
            {
                return null;
            }
            int tables = U16(head, 4);
            var dir = read(12, tables * 16);
            long nameOffset = -1;
            int nameLength = 0;
            bool hasGlyf = false;
            for (int i = 0; i < tables; i++)
            {
                var t = Encoding.ASCII.GetString(dir, i * 16, 4);
                if (t == "name")
                {
                    nameOffset = U32(dir, i * 16 + 8);
                    nameLength = (int)U32(dir, i * 16 + 12);
                }
                if (t == "glyf")
                {
                    hasGlyf = true;
                }
            }
            if (nameOffset < 0 || !hasGlyf)
            {
                return null;
            }
            var b = read(nameOffset, nameLength);
            int count = U16(b, 2);
            int strings = U16(b, 4);
            var found = new Dictionary<int, string>();
            for (int i = 0; i < count; i++)
            {
                int rec = 6 + i * 12;
                int platform = U16(b, rec), encoding = U16(b, rec + 2), language = U16(b, rec + 4), nameId = U16(b, rec + 6);
                int length = U16(b, rec + 8), offset = U16(b, rec + 10);
                if ((nameId != 1 && nameId != 2 && nameId != 16 && nameId != 17) || strings + offset + length > b.Length)
                {
                    continue;
                }
                string value = null;
                if (platform == 3 && (encoding == 1 || encoding == 0) && (language == 0x409 || !found.ContainsKey(nameId)))
                {
                    value = Encoding.BigEndianUnicode.GetString(b, strings + offset, length);
                }
                else if (platform == 1 && encoding == 0 && !found.ContainsKey(nameId))
                {
                    value = Encoding.ASCII.GetString(b, strings + offset, length);
                }
                if (value != null)
                {
                    found[nameId] = value;
                }
            }
            var family = found.ContainsKey(16) ? found[16] : found.ContainsKey(1) ? found[1] : null;
            var sub = found.ContainsKey(17) ? found[17] : found.ContainsKey(2) ? found[2] : "Regular";
            return family == null ? null : Tuple.Create(family, sub);
        }

        private static int U16(byte[] b, int o) => (b[o] << 8) | b[o + 1];

        private static uint U32(byte[] b, int o) => ((uint)b[o] << 24) | ((uint)b[o + 1] << 16) | ((uint)b[o + 2] << 8) | b[o + 3];
    }
}

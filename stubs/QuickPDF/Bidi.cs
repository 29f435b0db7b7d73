// Stands in for the right-to-left text handling of the native Quick PDF Library's text drawing: Hebrew and Arabic
// text is put into visual order (a reduced Unicode bidirectional algorithm) before PDFsharp draws it left to right.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuickPDFDLL
{
    internal static class Bidi
    {
        private enum Kind { L, R, N, D }

        private static Kind KindOf(char ch)
        {
            if ((ch >= 0x0590 && ch <= 0x08FF) || (ch >= 0xFB1D && ch <= 0xFDFF) || (ch >= 0xFE70 && ch <= 0xFEFF))
            {
                return Kind.R;
            }
            if (char.IsDigit(ch))
            {
                return Kind.D;
            }
            return char.IsLetter(ch) ? Kind.L : Kind.N;
        }

        /// <summary>True when the first strong character is right-to-left.</summary>
        public static bool IsRtl(string text)
        {
            foreach (var ch in text ?? "")
            {
                var k = KindOf(ch);
                if (k == Kind.R) return true;
                if (k == Kind.L) return false;
            }
            return false;
        }

        /// <summary>The text in display order (left to right); text without right-to-left characters is returned as it is.</summary>
        public static string Visual(string text)
        {
            if (string.IsNullOrEmpty(text) || !text.Any(ch => KindOf(ch) == Kind.R))
            {
                return text;
            }
            bool baseRtl = IsRtl(text);
            int n = text.Length;
            var kinds = text.Select(KindOf).ToArray();
            var levels = new int[n];
            for (int i = 0; i < n; i++)
            {
                switch (kinds[i])
                {
                    case Kind.R:
                        levels[i] = 1;
                        break;
                    case Kind.L:
                    case Kind.D:
                        levels[i] = baseRtl ? 2 : 0;
                        break;
                    default:
                        // A neutral takes the direction of the strong (or digit) characters around it when both agree.
                        int before = i - 1, after = i + 1;
                        while (before >= 0 && kinds[before] == Kind.N) before--;
                        while (after < n && kinds[after] == Kind.N) after++;
                        bool rBefore = before < 0 ? baseRtl : kinds[before] == Kind.R;
                        bool rAfter = after >= n ? baseRtl : kinds[after] == Kind.R;
                        levels[i] = rBefore == rAfter ? (rBefore ? 1 : (baseRtl ? 2 : 0)) : (baseRtl ? 1 : 0);
                        break;
                }
            }
            var chars = text.ToCharArray();
            for (int level = levels.Max(); level >= 1; level--)
            {
                int i = 0;
                while (i < n)
                {
                    if (levels[i] < level)
                    {
                        i++;
                        continue;
                    }
                    int j = i;
                    while (j < n && levels[j] >= level) j++;
                    System.Array.Reverse(chars, i, j - i);
                    System.Array.Reverse(levels, i, j - i);
                    i = j;
                }
            }
            // Characters shown right-to-left use their mirrored form.
            var sb = new StringBuilder(n);
            for (int i = 0; i < n; i++)
            {
                char ch = chars[i];
                if (levels[i] % 2 == 1)
                {
                    switch (ch)
                    {
                        case '(': ch = ')'; break;
                        case ')': ch = '('; break;
                        case '[': ch = ']'; break;
                        case ']': ch = '['; break;
                        case '{': ch = '}'; break;
                        case '}': ch = '{'; break;
                        case '<': ch = '>'; break;
                        case '>': ch = '<'; break;
                    }
                }
                sb.Append(ch);
            }
            return sb.ToString();
        }
    }
}

using System.Text;
using System.Text.RegularExpressions;

namespace Lanrolin.Core
{
    /// <summary>
    /// Converts Hebrew text between logical and visual order (the conversion is its own inverse).
    /// A line that holds Hebrew is read right to left: the line is reversed, and each run of
    /// left-to-right text in it (Latin letters, digits and what joins them) keeps its own order.
    /// </summary>
    public static class Bidi
    {
        private static readonly Regex Hebrew = new Regex(@"[\u0590-\u05FF]");
        private static readonly Regex LeftToRightRun = new Regex(@"[A-Za-z0-9](?:[A-Za-z0-9.,:/\-]*[A-Za-z0-9])?");

        public static string Convert(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;

            var result = new StringBuilder();
            foreach (string line in text.Split('\n'))
            {
                if (result.Length > 0) result.Append('\n');
                bool cr = line.EndsWith("\r");
                string content = cr ? line.Substring(0, line.Length - 1) : line;
                if (Hebrew.IsMatch(content))
                {
                    char[] chars = content.ToCharArray();
                    System.Array.Reverse(chars);
                    content = LeftToRightRun.Replace(new string(chars), m =>
                    {
                        char[] run = m.Value.ToCharArray();
                        System.Array.Reverse(run);
                        return new string(run);
                    });
                    content = Mirror(content);
                }
                result.Append(content);
                if (cr) result.Append('\r');
            }
            return result.ToString();
        }

        private static string Mirror(string text)
        {
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '(': sb.Append(')'); break;
                    case ')': sb.Append('('); break;
                    case '[': sb.Append(']'); break;
                    case ']': sb.Append('['); break;
                    case '<': sb.Append('>'); break;
                    case '>': sb.Append('<'); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}

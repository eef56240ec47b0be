/*
 * Escapes text for XML content as a string extension: '<', '>' and '&' become entity references,
 * tab, newline and carriage return stay, and other control characters become '_'. Unescape
 * reverses only those three entities.
 */
using System;
using System.Linq;
using System.Text;

namespace Logging
{
    public static class XmlEscaping
    {
        public static string Escape(this string src)
        {
            // Null and empty input come back unchanged.
            if (StringExtensions.IsNullOrEmptyString(src)) return src;
            StringBuilder sb = new StringBuilder(src.Length + 256);
            foreach (char c in src)
            {
                switch (c)
                {
                    case '<':
                        sb.Append("&lt;"); continue;
                    case '>':
                        sb.Append("&gt;"); continue;
                    case '&':
                        sb.Append("&amp;"); continue;
                    case '\t':
                    case '\n':
                    case '\r':
                        sb.Append(c); continue;
                    default:
                        // Other characters below space become '_', which Unescape cannot reverse.
                        sb.Append(c < ' ' ? '_' : c); continue;
                }
            }
            return sb.ToString();
        }

        public static string Unescape(this string src)
        {
            // &amp; is replaced last, so "&amp;lt;" turns into "&lt;" and not "<".
            return src.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class TextTests
    {
        [Fact]
        public void PageRangesResolveLastAgainstTheMaximum()
        {
            // last stands for the maximum passed in, 8, so 5-last is 5 to 8.
            Assert.True(RangeParser.TryParseRanges("1,3,5-last", 8, out var ranges));
            Assert.Equal(new[] { Tuple.Create(1, 1), Tuple.Create(3, 3), Tuple.Create(5, 8) }, ranges);
            // lastN counts back from the maximum, so last2 is 8 - 2 = 6, and the reversed range is
            // put in order as 1 to 6.
            Assert.True(RangeParser.TryParseRanges("last2-1", 8, out ranges));
            Assert.Equal(Tuple.Create(1, 6), ranges.Single());
            // On failure ranges is null.
            Assert.False(RangeParser.TryParseRanges("1-x", 8, out ranges));
            Assert.Null(ranges);
            // Page 0 and last9 (8 - 9 is below 1) both fall outside 1 to 8.
            Assert.False(RangeParser.TryParseRanges("0", 8, out ranges));
            Assert.False(RangeParser.TryParseRanges("last9", 8, out ranges));
        }

        [Fact]
        public void TemplatesExpandKnownTokensAndKeepTheRest()
        {
            // The resolver returns null for unknown keys, which leaves the token as written; an
            // unclosed brace also stays.
            var expander = new TemplateExpander { resolver = (key, opt) => key == "name" ? "[" + opt + "]" : null };
            // The quoted option keeps its escaped quote, so it reaches the resolver as x "y.
            Assert.Equal("a [x \"y] {other} {broken", expander.Expand("a {name(\"x \\\"y\")} {other} {broken"));

            // Page 7 is padded to three digits because PageCount 120 has three.
            var context = new OutputContext { OutputFolder = Path.Combine("docs", "report 7.pdf"), PageCount = 120, PageNumber = 7, CustomText = "v2" };
            Assert.Equal("report 7-pdf007-v2-Portable Document Format", context.Expand("{srcfilename}-{srcfileext}{srcfilepageno}-{customtext}-{srcfiletype}"));
            // A regex option keeps the first capture group, here the trailing digits of "report
            // 7".
            Assert.Equal("7", context.Expand("{srcfilename(\"(\\d+)$\")}"));
            // The asterisk form replaces '/', which cannot appear in a file name, with '_'.
            Assert.Equal("a_b", new OutputContext { Subject = "a/b" }.Expand("{*msgsubject}"));
            var output = new OutputContext { Template = "{srcfilename}-{srcfilefoldername}.{dstfileext}" };
            // dstfileext follows the extension of the destination path.
            Assert.Equal("report-docs.jpg", output.ApplyOutputFile(Path.Combine("docs", "report.pdf"), Path.Combine("out", "report.jpg")));
            Assert.Equal("report-docs.png", output.ApplyOutputFile(Path.Combine("docs", "report.pdf"), Path.Combine("out", "report.png")));

            // Finds the Millisecond field among the picker groups; null entries are skipped.
            var millisecond = OutputContext.BuildFieldGroups().SelectMany(g => g.Item2).Single(f => f != null && f.Item2 == "Millisecond");
            Assert.True(TemplateExpander.TryParseToken("{" + millisecond.Item1 + "}", 0, out _, out string token, out string format));
            Assert.Equal("*time", token);
            // Its format string yields the milliseconds, 678.
            Assert.Equal("678", new DateTime(2024, 1, 2, 3, 4, 5, 678).ToString(format));
        }

        /// <summary>
        /// Builds a GNU .mo file in memory: a 28-byte header, two tables of (length, offset) pairs
        /// at 8 bytes each, then NUL-terminated strings.
        /// </summary>
        private static byte[] BuildMo(params string[] pairs)
        {
            int count = pairs.Length / 2;
            var strings = new MemoryStream();
            var originals = new List<int[]>();
            var translations = new List<int[]>();
            // Strings start after the header and both tables at 28 + count * 16, which is 60 for
            // two pairs.
            int start = 28 + count * 16;
            for (int i = 0; i < pairs.Length; i++)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(pairs[i]);
                (i % 2 == 0 ? originals : translations).Add(new[] { bytes.Length, start + (int)strings.Length });
                strings.Write(bytes, 0, bytes.Length);
                strings.WriteByte(0);
            }
            var file = new BinaryWriter(new MemoryStream());
            // Header fields are magic, revision 0, count, offset of the originals table, offset of
            // the translations table, then hash table size 0 and offset 0.
            foreach (uint value in new uint[] { 0x950412de, 0, (uint)count, 28, (uint)(28 + count * 8), 0, 0 })
                file.Write(value);
            foreach (var entry in originals.Concat(translations))
            {
                file.Write(entry[0]);
                file.Write(entry[1]);
            }
            file.Write(strings.ToArray());
            return ((MemoryStream)file.BaseStream).ToArray();
        }

        [Fact]
        public void MoTranslatorTranslatesWithAndWithoutContext()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mo");
            File.WriteAllBytes(path, BuildMo("Open", "Öffnen", "menu\u0004Open", "Aufmachen"));
            var translator = new MoTranslator();
            Assert.True(translator.Load(path));
            File.Delete(path);
            Assert.Equal("Öffnen", translator.Translate("Open", ""));
            Assert.Equal("Aufmachen", translator.Translate("Open", "menu"));
            // A message with no translation comes back unchanged.
            Assert.Equal("Close", translator.Translate("Close", ""));

            // A file of zero bytes is not a valid .mo file, so Load returns false.
            File.WriteAllBytes(path, new byte[32]);
            Assert.False(translator.Load(path));
            File.Delete(path);
        }

        [Fact]
        public void XmlTextIsEscapedAndFormatted()
        {
            // Control characters that XML cannot hold become '_'.
            Assert.Equal("a &lt;b&gt; &amp; _", XmlEscaping.Escape("a <b> & \u0001"));
            // Unescape decodes one level only, so &amp;lt; becomes &lt;.
            Assert.Equal("<b>&lt;", XmlEscaping.Unescape("&lt;b&gt;&amp;lt;"));

            string source = Path.GetTempFileName(), target = Path.GetTempFileName();
            File.WriteAllText(source, "<?xml version=\"1.0\" encoding=\"utf-8\"?><a><b>one</b><c><d>two</d><d>three</d></c></a>", new UTF8Encoding(true));
            Assert.True(XmlFileConverter.FormatXmlFile(source, target, out string error, Encoding.UTF8), error);
            // Only text nodes are written, deeper ones with more leading tabs; the expected string
            // is exact down to the trailing newlines.
            Assert.Equal("\t\t\tone\n\t\t\t\ttwo\n\t\t\t\tthree\n\n\n", File.ReadAllText(target));
            File.WriteAllText(source, "<?xml version=\"1.0\" encoding=\"utf-16\"?><a><b>one</b></a>", Encoding.Unicode);
            // A UTF-16 source with a matching declaration is read as well.
            Assert.True(XmlFileConverter.FormatXmlFile(source, target, out error, Encoding.UTF8), error);
            Assert.Equal("\t\t\tone\n", File.ReadAllText(target));
            File.WriteAllText(source, "<a>utf-8</a>");
            Assert.True(XmlFileConverter.SaveUnicodeFile(source, target, out error), error);
            // SaveUnicodeFile writes UTF-16 with a byte order mark.
            Assert.Equal("\uFEFF<a>utf-8</a>", Encoding.Unicode.GetString(File.ReadAllBytes(target)));
            File.WriteAllText(source, "<a>");
            // An unclosed element makes formatting fail and fills error.
            Assert.False(XmlFileConverter.FormatXmlFile(source, target, out error, Encoding.UTF8));
            Assert.NotEmpty(error);
            File.Delete(source);
            File.Delete(target);
        }
    }
}

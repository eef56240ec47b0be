/*
 * Holds constants and builds a one-page blank PDF byte by byte. BuildPdf writes three objects:
 * catalog, page tree and page. It records the byte offset of each object, then writes the
 * cross-reference table and trailer that point back to those offsets. DefaultPage builds a page
 * with the default size on first access and keeps it in a static field. Width and height are given
 * in inches.
 */
using System;
using System.Collections.Generic;

namespace Logging
{
    public static class PdfBlankPage
    {
        public const int BufferSize = 512;

        public const int PageBufferSize = 4096;

        public const int ErrorState = -3;

        public const string AllToken = "all";

        public const string DefaultToken = "*default*";

        public const string AllStarToken = "*all*";

        public const string SourcePasswordTemplate = "{*SrcPwd}";

        public const string FilenameTemplate = "{*SrcFilename}{*WorksheetName}{*SrcFileMPageNo}.{*DstFileExt}";

        public const int Origin = 0;

        public const int NotFound = -1;

        private static byte[] defaultPage;

        public const string TargetFrameworkName = ".NET 4.x";

        public static byte[] DefaultPage
        {
            get
            {
                // The cached array is shared by every caller, so changing its contents changes the
                // default page for all of them.
                return defaultPage ?? (defaultPage = BuildPdf());
            }
        }

        public static byte[] BuildPdf(decimal width = 8.27m, decimal height = 11.69m)
        {
            var bytes = new List<byte>();

            // Each char is cast to a single byte, so byte offsets equal character counts; this
            // holds only because all written text is ASCII.
            void Append(string text)
            {
                for (int index = 0; index < text.Length; index++)
                {
                    char character = text[index];
                    bytes.Add((byte)character);
                }
            }

            // Adding 0.5 before the int cast rounds a positive size to the nearest whole number.
            int widthPoints = (int)(UnitConverter.ConvertLength(72m, UnitConverter.MeasureUnit.Inch, width, UnitConverter.MeasureUnit.Pixel) + 0.5m);
            int heightPoints = (int)(UnitConverter.ConvertLength(72m, UnitConverter.MeasureUnit.Inch, height, UnitConverter.MeasureUnit.Pixel) + 0.5m);
            string mediaBox = string.Format("{0} {1}", widthPoints, heightPoints).Replace(',', '.');
            Append("%PDF-1.1\n");
            // Each offset is taken just before its "n 0 obj" line, which is the position the xref
            // entry must point to.
            int catalogOffset = bytes.Count;
            Append("1 0 obj\n");
            Append("<</Pages 2 0 R/Type/Catalog>>\n");
            Append("endobj\n");
            int pagesOffset = bytes.Count;
            Append("2 0 obj\n");
            Append("<</Kids [3 0 R]/Count 1/Type/Pages>>\n");
            Append("endobj\n");
            int pageOffset = bytes.Count;
            Append("3 0 obj\n");
            Append("<</Parent 2 0 R/MediaBox [0 0 " + mediaBox + "]/Type/Page>>\n");
            Append("endobj\n");
            int xrefOffset = bytes.Count;
            Append("xref\n");
            // The subsection starts at object 0 and holds 4 entries: the free head entry plus
            // objects 1 to 3. D10 pads each offset to the fixed ten digits an entry needs.
            Append("0 4\n");
            Append("0000000000 65535 f \n");
            Append(string.Format("{0:D10} 00000 n \n", catalogOffset));
            Append(string.Format("{0:D10} 00000 n \n", pagesOffset));
            Append(string.Format("{0:D10} 00000 n \n", pageOffset));
            Append("trailer\n");
            // Size 4 matches the number of xref entries.
            Append("<</Root 1 0 R/Size 4>>\n");
            Append("startxref\n");
            // startxref gives the byte offset where the "xref" keyword begins.
            Append(string.Format("{0}\n", xrefOffset));
            Append("%%EOF");
            return bytes.ToArray();
        }
    }
}

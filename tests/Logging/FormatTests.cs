using System.IO;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class FormatTests
    {
        [Fact]
        public void DetectorFindsFormatsByExtensionAndByContent()
        {
            var detector = new FormatDetector();
            // With false only the extension counts, case-insensitively, so .TIFF gives Tiff and
            // the folder part is ignored.
            Assert.Equal(ErrorCode.Ok, detector.DetectFormat(Path.Combine("x", "Scan.TIFF"), out FileSignature format, false));
            Assert.Equal(FileSignature.Tiff, format);
            // An unknown extension gives ItemNotFound, while no extension at all gives
            // BadFilename.
            Assert.Equal(ErrorCode.ItemNotFound, detector.DetectFormat("file.unknownext", out format, false));
            Assert.Equal(ErrorCode.BadFilename, detector.DetectFormat("noextension", out format, false));
            Assert.Equal("jpg", detector.GetExtension(FileSignature.Jpeg));

            string path = Path.GetTempFileName();
            // The first eight bytes are the PNG signature; with true the content is read, so the
            // .tmp extension does not matter.
            File.WriteAllBytes(path, new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0 });
            Assert.Equal(ErrorCode.Ok, detector.DetectFormat(path, out format, true));
            Assert.Equal(FileSignature.Png, format);
            File.WriteAllBytes(path, new byte[0]);
            // An empty file gives FileZeroLength, and a deleted one gives FileNotFound.
            Assert.Equal(ErrorCode.FileZeroLength, detector.DetectFormat(path, out format, true));
            File.Delete(path);
            Assert.Equal(ErrorCode.FileNotFound, detector.DetectFormat(path, out format, true));

            Assert.True(FormatDetector.IsArchive(FileSignature.SevenZip));
            Assert.True(FormatDetector.IsImageFormat(FileSignature.Heif));
            Assert.False(FormatDetector.IsImageFormat(FileSignature.Dcx));
            // Two-part extensions such as .tar.gz count as archives.
            Assert.True(FormatDetector.IsArchiveExtension("backup.tar.gz"));
        }

        [Fact]
        public void UnitConverterConvertsBetweenUnits()
        {
            // 25.4 mm is one inch, which at 96 dpi is 96 pixels.
            Assert.Equal(96m, UnitConverter.ConvertLength(96, UnitConverter.MeasureUnit.Millimeter, 25.4m, UnitConverter.MeasureUnit.Pixel));
            // 1 inch is 2.54 cm; dpi plays no part between physical units.
            Assert.Equal(2.54m, UnitConverter.ConvertLength(96, UnitConverter.MeasureUnit.Inch, 1, UnitConverter.MeasureUnit.Centimeter));
            var size = new UnitConverter { Unit = UnitConverter.MeasureUnit.Inch, Dpi = 300, Value = 2 };
            // ChangeUnit converts in place and switches Unit: 2 in at 300 dpi is 600 px.
            Assert.Equal(600m, size.ChangeUnit(UnitConverter.MeasureUnit.Pixel));
            Assert.Equal(UnitConverter.MeasureUnit.Pixel, size.Unit);
            // 600 px at 300 dpi is 2 in, which is 5.08 cm.
            Assert.Equal(5.08m, size.ValueInCentimeters());
            // 149.6 gives 150, so fractions are rounded, not cut off.
            Assert.Equal(150, size.PixelsFromValue(149.6m));

            var inch = new UnitConverter { Unit = UnitConverter.MeasureUnit.Inch, Dpi = 96, Value = 1 };
            Assert.Equal(96m, inch.ValueInPixels());
            Assert.Equal(25.4m, inch.ValueInMillimeters());
        }

        [Fact]
        public void ErrorCodesHaveDescriptionAndCategory()
        {
            Assert.Equal("Ok", ErrorCode.Ok.GetDescription());
            Assert.Equal(ResultSeverity.Success, ErrorCode.Ok.GetCategory());
            Assert.Equal(ResultSeverity.Info, ErrorCode.NothingToDo.GetCategory());
            // Undefined codes are described by their hex value and count as errors.
            Assert.Equal("Unknown error code: 0x00000005", ((ErrorCode)5).GetDescription());
            Assert.Equal(ResultSeverity.Error, ((ErrorCode)5).GetCategory());
            // PagesDetailed is Pages with the 128 bit added.
            Assert.Equal(ReportFlags.Pages, ReportFlags.PagesDetailed & ~(ReportFlags)128);
        }
    }
}

/*
 * Converts lengths between screen and print units, detects a file's format, and supplies the
 * stream and byte-order helpers that detection uses. UnitConverter keeps one value with its unit
 * and dpi and sends every conversion through the static ConvertLength table. FormatDetector fills
 * its entry list from the static Definitions array on first use. Detection by extension or by
 * content then walks that list in Definitions order and returns the first entry that matches.
 * Content detection compares a header buffer with byte or text signatures. Heif instead uses a
 * stream matcher that parses the leading ftyp box with StreamExtensions and NumericExtensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace Logging {

/// <summary>
/// Represents a size object with methods for unit conversion. This class implements essential methods for handling size-related information.
/// </summary>
public class UnitConverter {
/// <summary>
/// Percent and Unknown have no conversion rules, so ConvertLength returns values in those units
/// unchanged.
/// </summary>
public enum MeasureUnit {
Pixel = 0,
Percent = 1,
Inch = 2,
Millimeter = 3,
Centimeter = 4,
Point72 = 5,
Pica = 6,
Point100 = 7,
Unknown = -1
}

/// <summary>
/// The unit in which value is held. It starts as Inch, so a new converter treats Value as inches
/// until Unit or ChangeUnit changes it.
/// </summary>
MeasureUnit unit = MeasureUnit.Inch;

/// <summary>
/// Dots per inch, used only by conversions to or from Pixel; at 96, one inch equals 96 pixels.
/// </summary>
decimal dpi = 96;

/// <summary>
/// Stored in the current unit. Setting Unit alone relabels this number without converting it, while
/// ChangeUnit converts it.
/// </summary>
decimal value;

public MeasureUnit Unit
{
get { return this.unit; }
set { this.unit = value; }
}

public decimal Dpi
{
get { return this.dpi; }
set { this.dpi = value; }
}

public decimal Value
{
get { return this.value; }
set { this.value = value; }
}

/// <summary>
/// Converts the stored value from its current unit and leaves value and unit unchanged. With the
/// defaults, a Value of 2 inches at 96 dpi gives 192 pixels.
/// </summary>
public decimal ValueInPixels()
{
return UnitConverter.ConvertLength(this.dpi, this.unit, this.value, MeasureUnit.Pixel);
}

public decimal ValueInCentimeters()
{
return UnitConverter.ConvertLength(this.dpi, this.unit, this.value, MeasureUnit.Centimeter);
}

public decimal ValueInInches()
{
return UnitConverter.ConvertLength(this.dpi, this.unit, this.value, MeasureUnit.Inch);
}

public decimal ValueInMillimeters()
{
return UnitConverter.ConvertLength(this.dpi, this.unit, this.value, MeasureUnit.Millimeter);
}

/// <summary>
/// Converts the argument, taken in the current unit, rather than the stored value. Adding 0.5
/// before the int cast rounds halves up for non-negative results: 10 mm at 96 dpi is 37.795...,
/// plus 0.5 is 38.295..., which truncates to 38. The cast truncates toward zero.
/// </summary>
public int PixelsFromValue(decimal length)
{
return (int)(UnitConverter.ConvertLength(this.dpi, this.unit, length, MeasureUnit.Pixel) + 0.5m);
}

/// <summary>
/// Converts from millimetres into the current unit and stores the result, so Unit stays the same;
/// with unit Inch, SetMillimeters(25.4) stores 1.
/// </summary>
public void SetMillimeters(decimal millimeters)
{
value = ConvertLength(this.dpi, MeasureUnit.Millimeter, millimeters, unit);
}

public void SetCentimeters(decimal centimeters)
{
value = ConvertLength(this.dpi, MeasureUnit.Centimeter, centimeters, unit);
}

public void SetInches(decimal inches)
{
value = ConvertLength(this.dpi, MeasureUnit.Inch, inches, unit);
}

/// <summary>
/// With unit Centimeter and dpi 96, SetPixels(96) stores 2.54.
/// </summary>
public void SetPixels(decimal pixels)
{
value = ConvertLength(this.dpi, MeasureUnit.Pixel, pixels, unit);
}

/// <summary>
/// Set the unit type to the object and convert the value to the corresponding unit.
/// </summary>
/// <param name="dwUnit">要改变的单位类型。</param>
/// <returns>转换后的数值。</returns>
public decimal ChangeUnit(MeasureUnit dwUnit)
{
// The conversion must use the old unit before it is replaced. Swapping the two steps would convert
// from the new unit to itself and leave the number as it was.
value = ConvertLength(this.dpi, this.unit, value, dwUnit);
this.unit = dwUnit;
return value;
}

/// <summary>
/// Dispatches on the source unit, then on the target. Most branches divide by the source's units
/// per inch and multiply by the target's. Any pair with no case, such as the same unit on both
/// sides or Percent and Unknown, breaks out to the final return and gives v unchanged. A DPI of
/// zero makes conversions from Pixel throw DivideByZeroException.
/// </summary>
public static decimal ConvertLength(decimal DPI, MeasureUnit source, decimal v, MeasureUnit u)
{
switch (source)
{
// Point72 counts 72 per inch: 36 gives 0.5 inch, 12.7 mm, or 48 pixels at 96 dpi.
case MeasureUnit.Point72:
switch (u)
{
case MeasureUnit.Millimeter:
return v / 72 * 25.4m;
case MeasureUnit.Centimeter:
return v / 72 * 2.54m;
case MeasureUnit.Inch:
return v / 72;
case MeasureUnit.Pixel:
return v / 72 * DPI;
}
break;
// Pica counts 6 per inch, so 3 picas give 0.5 inch or 48 pixels at 96 dpi.
case MeasureUnit.Pica:
switch (u)
{
case MeasureUnit.Millimeter:
return v / 6 * 25.4m;
case MeasureUnit.Centimeter:
return v / 6 * 2.54m;
case MeasureUnit.Inch:
return v / 6;
case MeasureUnit.Pixel:
return v / 6 * DPI;
}
break;
// Point100 counts 100 per inch, so 50 gives 0.5 inch or 12.7 mm.
case MeasureUnit.Point100:
switch (u)
{
case MeasureUnit.Millimeter:
return v / (100) * 25.4m;
case MeasureUnit.Centimeter:
return v / (100) * 2.54m;
case MeasureUnit.Inch:
return v / (100);
case MeasureUnit.Pixel:
return v / (100) * DPI;
}
break;
case MeasureUnit.Millimeter:
switch (u)
{
case MeasureUnit.Centimeter:
return v / 10.0m;
case MeasureUnit.Inch:
return v / 25.4m;
case MeasureUnit.Pixel:
return v / 25.4m * DPI;
}
break;
case MeasureUnit.Centimeter:
switch (u)
{
case MeasureUnit.Millimeter:
return v * 10.0m;
case MeasureUnit.Inch:
return v / 2.54m;
case MeasureUnit.Pixel:
return v / 2.54m * DPI;
}
break;
case MeasureUnit.Inch:
switch (u)
{
case MeasureUnit.Millimeter:
return v * 25.4m;
case MeasureUnit.Centimeter:
return v * 2.54m;
case MeasureUnit.Pixel:
return v * DPI;
}
break;
// Conversions from Pixel divide by DPI first: 48 pixels at 96 dpi is 0.5 inch or 1.27 cm.
case MeasureUnit.Pixel:
switch (u)
{
case MeasureUnit.Millimeter:
return v / DPI * 25.4m;
case MeasureUnit.Centimeter:
return v / DPI * 2.54m;
case MeasureUnit.Inch:
return v / DPI;
}
break;
}
return v;
}

public string CurrentUnitSymbol()
{
return GetUnitSymbol(this.unit);
}

/// <summary>
/// Unknown and any value outside the listed cases give "?".
/// </summary>
public static string GetUnitSymbol(MeasureUnit unit)
{
switch (unit)
{
case MeasureUnit.Percent:
return "%";
case MeasureUnit.Inch:
return "inch";
case MeasureUnit.Millimeter:
return "mm";
case MeasureUnit.Centimeter:
return "cm";
case MeasureUnit.Pixel:
return "px";
case MeasureUnit.Point72:
return "pt72";
case MeasureUnit.Pica:
return "pica";
case MeasureUnit.Point100:
return "pt100";
}
return "?";
}
}

/// <summary>
/// Pairs a name with an optional description and position; Index is -1 when no position is given.
/// </summary>
public class NamedValue {
public string Name;
public string Description;
public int Index = -1;

public NamedValue(string name, string description = null, int index = -1)
{
this.Name = name;
Description = description;
Index = index;
}
}

public class FormatDetector {
/// <summary>
/// Empty until the first lookup. Each public lookup checks Count and calls LoadEntries, so the list
/// is filled once per instance and then reused.
/// </summary>
private List<FormatEntry> entries = new List<FormatEntry>();

/// <summary>
/// Returns the first entry whose Format equals the argument, or null when none does; GetExtension
/// turns null into its default.
/// </summary>
public FormatEntry FindEntry(FileSignature format)
{
if (this.entries.Count == 0)
{
LoadEntries();
}
int index = this.entries.FindIndex(e => e.Format == format);
if (index == -1)
{
return null;
}
return this.entries[index];
}

/// <summary>
/// format is set to Unknown before any check, so the out value is defined on every return. With
/// byContent the file's bytes decide; otherwise only the extension from the path is used. An empty
/// path gives ItemNotFound and an empty extension gives BadFilename.
/// </summary>
public ErrorCode DetectFormat(string path, out FileSignature format, bool byContent)
{
format = FileSignature.Unknown;
if (StringExtensions.IsNullOrEmptyString(path))
{
return ErrorCode.ItemNotFound;
}
if (this.entries.Count == 0)
{
LoadEntries();
}
if (byContent)
{
return DetectFromFile(path, ref format);
}
string extension = FileHelpers.ResolvePathLower(path);
if (StringExtensions.IsNullOrEmptyString(extension))
{
return ErrorCode.BadFilename;
}
// Entries store extensions as written in Definitions, in lower case with no dot, so the resolved
// extension must have that form to match. When two entries list the same extension, the one
// earlier in Definitions wins.
foreach (FormatEntry entry in this.entries)
{
if (entry.Extensions.Any(e => e == extension))
{
format = entry.Format;
return ErrorCode.Ok;
}
}
return ErrorCode.ItemNotFound;
}

/// <summary>
/// Only the case is normalised: "DOCX" finds Docx, but a leading dot is kept, so ".docx" gives
/// ItemNotFound.
/// </summary>
public ErrorCode DetectByExtension(string extension, out FileSignature format)
{
format = FileSignature.Unknown;
if (StringExtensions.IsNullOrEmptyString(extension))
{
return ErrorCode.ItemNotFound;
}
if (this.entries.Count == 0)
{
LoadEntries();
}
string lowered = extension.ToLowerInvariant();
foreach (FormatEntry entry in this.entries)
{
if (entry.Extensions.Any(e => e == lowered))
{
format = entry.Format;
return ErrorCode.Ok;
}
}
return ErrorCode.ItemNotFound;
}

/// <summary>
/// Every entry has at least one extension, because Split always returns at least one element, so
/// index 0 is the primary extension: Xlsx gives "xlsx". An unknown format makes FindEntry return
/// null, and the default is returned.
/// </summary>
public string GetExtension(FileSignature format, string defaultExtension = "ext")
{
return this.FindEntry(format)?.Extensions[0] ?? defaultExtension;
}

/// <summary>
/// Reads at most 256 bytes once and compares that buffer with each entry in order. Bytes past the
/// end of a short file stay zero. A zero-byte read returns FileZeroLength and no match returns
/// UnsupportedFileType. Any exception, including one from opening the file, is caught and reported
/// as FileAccessDenied.
/// </summary>
private ErrorCode DetectFromFile(string path, ref FileSignature format)
{
if (!FileHelper.Exists(path))
{
return ErrorCode.FileNotFound;
}
try
{
byte[] buffer = new byte[256];
using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
{
if (stream.Read(buffer, 0, buffer.Length) == 0)
{
return ErrorCode.FileZeroLength;
}
foreach (FormatEntry entry in this.entries)
{
// An entry with a ContentMatcher is judged by the matcher alone. The stream is rewound because the
// header read moved its position, and a miss skips the byte check for that entry.
if (entry.ContentMatcher != null)
{
stream.Position = 0L;
if (!entry.MatchesStream(stream))
{
continue;
}
format = entry.Format;
return ErrorCode.Ok;
}
if (entry.MatchesBytes(buffer))
{
format = entry.Format;
return ErrorCode.Ok;
}
}
}
return ErrorCode.UnsupportedFileType;
}
catch
{
}
return ErrorCode.FileAccessDenied;
}

/// <summary>
/// Uses byte and text signatures only, never a ContentMatcher, so Heif, which has only a matcher,
/// cannot be found this way. The data is compared from offset 0 as a file header.
/// </summary>
public ErrorCode DetectFromBytes(byte[] data, out FileSignature format)
{
format = FileSignature.Unknown;
if (this.entries.Count == 0)
{
LoadEntries();
}
foreach (FormatEntry entry in this.entries)
{
if (entry.MatchesBytes(data))
{
format = entry.Format;
return ErrorCode.Ok;
}
}
return ErrorCode.ItemNotFound;
}

/// <summary>
/// Clearing first lets a reload start fresh. The entry order copies Definitions order, which sets
/// precedence for every detection method.
/// </summary>
private void LoadEntries()
{
this.entries.Clear();
foreach (FormatDefinition definition in Definitions)
{
this.entries.Add(new FormatEntry(definition));
}
}

/// <summary>
/// Static and independent of any instance list. Returns the first extension of each definition in
/// Definitions order, for example "jpg" for Jpeg.
/// </summary>
public static List<string> GetPrimaryExtensions()
{
List<string> result = new List<string>();
foreach (FormatDefinition definition in Definitions)
{
string[] parts = definition.Extensions.Split(new char[] { ';' });
result.Add(parts[0]);
}
return result;
}

/// <summary>
/// The ErrorCode from DetectFormat is discarded, so true only means no exception escaped. A caller
/// checks whether format is still Unknown to learn whether a format was found. A new detector is
/// built for each call, so its entries are loaded each time.
/// </summary>
public static bool TryDetect(string path, out FileSignature format, bool byContent)
{
format = FileSignature.Unknown;
try
{
new FormatDetector().DetectFormat(path, out format, byContent);
return true;
}
catch
{
}
return false;
}

/// <summary>
/// The range test follows the numeric order of FileSignature members, so every value declared from
/// Zip through GZip counts as an archive.
/// </summary>
public static bool IsArchive(FileSignature format)
{
return format >= FileSignature.Zip && format <= FileSignature.GZip;
}

public static bool IsMailFormat(FileSignature format)
{
return format == FileSignature.Pst || format == FileSignature.Ost || format == FileSignature.P7m;
}

/// <summary>
/// Compares the upper-cased extension including its leading dot, so "a.Zip" and "b.GZIP" both
/// match.
/// </summary>
public static bool IsArchiveExtension(string path)
{
string extension = PathHelper.GetExtension(path).ToUpperInvariant();
if (extension == ".ZIP" || extension == ".RAR" || extension == ".7Z" || extension == ".TAR" || extension == ".GZ" || extension == ".GZIP")
{
return true;
}
return false;
}

public static bool IsDocumentFormat(FileSignature format)
{
switch (format)
{
case FileSignature.Doc:
case FileSignature.Xls:
case FileSignature.Msg:
case FileSignature.Eml:
case FileSignature.Xps:
case FileSignature.Oxps:
case FileSignature.Docx:
case FileSignature.Xlsx:
case FileSignature.Emlx:
case FileSignature.Odt:
case FileSignature.Pdf:
case FileSignature.Html:
case FileSignature.Xml:
case FileSignature.Mhtml:
case FileSignature.Rtf:
case FileSignature.Wpd:
case FileSignature.Txt:
case FileSignature.Csv:
case FileSignature.Epub:
return true;
default:
return false;
}
}

/// <summary>
/// Like IsArchive, this is a range over the FileSignature numbering, here from Jpeg to Heif.
/// </summary>
public static bool IsImageFormat(FileSignature format)
{
return format >= FileSignature.Jpeg && format <= FileSignature.Heif;
}

public static bool IsSupportedFormat(FileSignature format)
{
switch (format)
{
case FileSignature.Doc:
case FileSignature.Xls:
case FileSignature.Ppt:
case FileSignature.Pub:
case FileSignature.Vsd:
case FileSignature.Msg:
case FileSignature.Eml:
case FileSignature.Mpp:
case FileSignature.Reserved:
case FileSignature.Xps:
case FileSignature.Oxps:
case FileSignature.Ics:
case FileSignature.Docx:
case FileSignature.Xlsx:
case FileSignature.Pptx:
case FileSignature.Vsdx:
case FileSignature.Emlx:
case FileSignature.Odt:
case FileSignature.Ods:
case FileSignature.Odp:
case FileSignature.Odg:
case FileSignature.Odf:
case FileSignature.Pdf:
case FileSignature.Xml:
case FileSignature.Mhtml:
case FileSignature.Rtf:
case FileSignature.Wpd:
case FileSignature.Txt:
case FileSignature.Csv:
case FileSignature.Epub:
case FileSignature.Dwg:
case FileSignature.Dxf:
case FileSignature.Eprt:
case FileSignature.Eprtx:
case FileSignature.Easm:
case FileSignature.Easmx:
case FileSignature.Edrw:
case FileSignature.Edrwx:
case FileSignature.Sldprt:
case FileSignature.Sldasm:
case FileSignature.Slddrw:
case FileSignature.Prtdot:
case FileSignature.Asmdot:
case FileSignature.Drwdot:
case FileSignature.ThreeDXml:
case FileSignature.Stl:
case FileSignature.Cals:
case FileSignature.Prt:
case FileSignature.Xpr:
case FileSignature.Asm:
case FileSignature.Xas:
case FileSignature.Step:
case FileSignature.Cgm:
case FileSignature.PostScript:
case FileSignature.Pcl:
case FileSignature.Prn:
case FileSignature.Tiff:
case FileSignature.Gif:
case FileSignature.Dcx:
case FileSignature.Heif:
case FileSignature.Cdr:
case FileSignature.Swf:
case FileSignature.Zpl:
case FileSignature.Epl:
case FileSignature.Dft:
return true;
default:
return false;
}
}

/// <summary>
/// Decides by extension text alone, without opening the file; ".Pdf" matches because the extension
/// is upper-cased first.
/// </summary>
public static bool IsMailOrPdfFile(string path)
{
switch (Path.GetExtension(path).ToUpperInvariant())
{
case ".EML":
case ".MSG":
case ".PDF":
case ".PST":
case ".OST":
case ".P7M":
case ".EMLX":
return true;
default:
return false;
}
}

public static bool IsContainerFormat(FileSignature format)
{
switch (format)
{
case FileSignature.Msg:
case FileSignature.Eml:
case FileSignature.Emlx:
case FileSignature.Pdf:
case FileSignature.Pst:
case FileSignature.Ost:
case FileSignature.P7m:
return true;
default:
return false;
}
}

public static bool IsTextExtractable(FileSignature format)
{
switch (format)
{
case FileSignature.Msg:
case FileSignature.Eml:
case FileSignature.Pdf:
case FileSignature.Jpeg:
case FileSignature.Tiff:
case FileSignature.Heif:
return true;
default:
return false;
}
}

/// <summary>
/// Besides Xls and Xlsx, also accepts the numeric values 500 and 501, whichever members they name.
/// </summary>
public static bool IsSpreadsheetFormat(FileSignature format)
{
switch (format)
{
case FileSignature.Xls:
case FileSignature.Xlsx:
return true;
}
int number = (int)format;
return number >= 500 && number <= 501;
}

/// <summary>
/// Order matters, because extension and content detection both return the first matching entry. The
/// fourth argument holds signatures separated by ';', and an empty string means the entry can only
/// be found by extension. FormatDefinition turns each signature character into one byte, and Tiff
/// lists two alternatives. Heif uses the constructor that takes a stream matcher instead.
/// </summary>
private static FormatDefinition[] Definitions = new FormatDefinition[]
{
new FormatDefinition(FileSignature.Doc, "doc;dot", "Microsoft Office Word DOC", "", false),
new FormatDefinition(FileSignature.Docx, "docx;dotx;docm", "Microsoft Office Word DOCX", "", false),
new FormatDefinition(FileSignature.Xls, "xls;xlt", "Microsoft Office Excel XLS", "", false),
new FormatDefinition(FileSignature.Xlsx, "xlsx;xlsb;xlsm;xltx;xltm", "Microsoft Office Excel XLSX", "", false),
new FormatDefinition(FileSignature.Ppt, "ppt;pps", "Microsoft Office Power Point PPT", "", false),
new FormatDefinition(FileSignature.Pptx, "pptx;ppsx;pptm", "Microsoft Office Power Point PPTX", "", false),
new FormatDefinition(FileSignature.Vsd, "vsd", "Microsoft Office Visio VSD", "", false),
new FormatDefinition(FileSignature.Vsdx, "vsdx;vsdm", "Microsoft Office Visio VSDX", "", false),
new FormatDefinition(FileSignature.Pub, "pub", "Microsoft Office Publisher PUB", "", false),
new FormatDefinition(FileSignature.Msg, "msg", "Microsoft Office Outlook MSG", "", false),
new FormatDefinition(FileSignature.Eml, "eml", "Microsoft Office Outlook Express EML", "", false),
new FormatDefinition(FileSignature.Emlx, "emlx", "Apple Email macOS format", "", false),
new FormatDefinition(FileSignature.Ics, "ics", "Microsoft Outlook iCalendar", "", false),
new FormatDefinition(FileSignature.One, "one", "Microsoft OneNote Document", "", false),
new FormatDefinition(FileSignature.Mpp, "mpp", "Microsoft Project Document", "", false),
new FormatDefinition(FileSignature.Odt, "odt", "Open Office ODT", "", false),
new FormatDefinition(FileSignature.Ods, "ods", "Open Office ODS", "", false),
new FormatDefinition(FileSignature.Odp, "odp", "Open Office ODP", "", false),
new FormatDefinition(FileSignature.Odg, "odg", "Open Office ODG", "", false),
new FormatDefinition(FileSignature.Odf, "odf", "Open Office ODF", "", false),
new FormatDefinition(FileSignature.Xps, "xps", "Xps", "", false),
new FormatDefinition(FileSignature.Oxps, "oxps", "OXps", "", false),
new FormatDefinition(FileSignature.Pdf, "pdf", "Portable Document Format", "%PDF-", false),
new FormatDefinition(FileSignature.Html, "htm;html", "Html Document", "", false),
new FormatDefinition(FileSignature.Mhtml, "mht;mhtml", "Mhtml Document", "", false),
new FormatDefinition(FileSignature.Rtf, "rtf", "Rich Text Format", "{\\rtf", false),
new FormatDefinition(FileSignature.Wpd, "wpd", "Word Perfect Document", "ÿWPC", false),
new FormatDefinition(FileSignature.Txt, "txt;text", "Text file", "", false),
new FormatDefinition(FileSignature.Csv, "csv", "Comma-Separated Values", "", false),
new FormatDefinition(FileSignature.Epub, "epub", "E-book file format", "", false),
new FormatDefinition(FileSignature.Dwg, "dwg", "Autodesk AutoCAD DWG", "", false),
new FormatDefinition(FileSignature.Dxf, "dxf", "Autodesk AutoCAD DXF", "", false),
new FormatDefinition(FileSignature.Eprt, "eprt", "Solid Works EPRT", "", false),
new FormatDefinition(FileSignature.Eprtx, "eprtx", "Solid Works EPRTX", "", false),
new FormatDefinition(FileSignature.Easm, "easm", "Solid Works EASM", "", false),
new FormatDefinition(FileSignature.Easmx, "easmx", "Solid Works EASMX", "", false),
new FormatDefinition(FileSignature.Edrw, "edrw", "Solid Works EDRW", "", false),
new FormatDefinition(FileSignature.Edrwx, "edrwx", "Solid Works EDRWX", "", false),
new FormatDefinition(FileSignature.Sldprt, "sldprt", "Solid Works SLDPRT", "", false),
new FormatDefinition(FileSignature.Sldasm, "sldasm", "Solid Works SLDASM", "", false),
new FormatDefinition(FileSignature.Slddrw, "slddrw", "Solid Works SLDDRW", "", false),
new FormatDefinition(FileSignature.Prtdot, "prtdot", "Solid Works PRTDOT", "", false),
new FormatDefinition(FileSignature.Asmdot, "asmdot", "Solid Works ASMDOT", "", false),
new FormatDefinition(FileSignature.Drwdot, "drwdot", "Solid Works DRWDOT", "", false),
new FormatDefinition(FileSignature.ThreeDXml, "3dxml", "Solid Works 3DXML", "", false),
new FormatDefinition(FileSignature.Stl, "stl", "Solid Works STL", "", false),
new FormatDefinition(FileSignature.Cals, "cals", "Solid Works CALS", "", false),
new FormatDefinition(FileSignature.Prt, "prt", "Solid Works PRT", "", false),
new FormatDefinition(FileSignature.Xpr, "xpr", "Solid Works XPR", "", false),
new FormatDefinition(FileSignature.Asm, "asm", "Solid Works ASM", "", false),
new FormatDefinition(FileSignature.Xas, "xas", "Solid Works XAS", "", false),
new FormatDefinition(FileSignature.Step, "stp;step", "Solid Works STEP", "", false),
new FormatDefinition(FileSignature.Idw, "idw", "Autodesk Inventor IDW", "", false),
new FormatDefinition(FileSignature.Ipt, "ipt", "Autodesk Inventor IPT", "", false),
new FormatDefinition(FileSignature.Iam, "iam", "Autodesk Inventor IAM", "", false),
new FormatDefinition(FileSignature.Ipn, "ipn", "Autodesk Inventor IPN", "", false),
new FormatDefinition(FileSignature.Svg, "svg", "Scalable Vector Graphic", "", false),
new FormatDefinition(FileSignature.Svgz, "svgz", "Scalable Vector Graphic zipped", "", false),
new FormatDefinition(FileSignature.Jpeg, "jpg;jpeg;jls", "Jpeg Image", "ÿØ", false),
new FormatDefinition(FileSignature.Tiff, "tif;tiff;dng", "Tiff Image", "II*\0;MM\0*", false),
new FormatDefinition(FileSignature.Png, "png", "Png Image", "\u0089PNG\r\n\u001A\n", false),
new FormatDefinition(FileSignature.Gif, "gif", "Gif Image", "GIF8", false),
new FormatDefinition(FileSignature.Bmp, "bmp", "Bmp Image", "BM", false),
new FormatDefinition(FileSignature.Heif, "heif;heic", "High Efficiency Image File", MatchesHeif),
new FormatDefinition(FileSignature.Dcx, "dcx", "Dcx Image", "±hÞ:", false),
new FormatDefinition(FileSignature.Pcx, "pcx", "Pcx Image", "", false),
new FormatDefinition(FileSignature.Tga, "tga", "Tga Image", "", false),
new FormatDefinition(FileSignature.Psd, "psd", "Psd Image", "8BPS", false),
new FormatDefinition(FileSignature.Jbig, "jbg;jbig", "Jbig Image", "", false),
new FormatDefinition(FileSignature.Dicom, "dcm;dic", "Dicom Image", "", false),
new FormatDefinition(FileSignature.CalsRaster, "cal", "Cals raster", "", false),
new FormatDefinition(FileSignature.Wmf, "wmf;emf", "Wmf/Emf Image", "", false),
new FormatDefinition(FileSignature.Snp, "snp", "Ms Access SNAP Image", "", false),
new FormatDefinition(FileSignature.Pcl, "pcl;plt", "Printer Command Language", "", false),
new FormatDefinition(FileSignature.Prn, "prn", "Raw print file", "", false),
new FormatDefinition(FileSignature.Xml, "xml", "Xml", "", false),
new FormatDefinition(FileSignature.PostScript, "ps;eps", "Post Script", "", false),
new FormatDefinition(FileSignature.Cgm, "cgm", "Computer Graphics Metafile", "", false),
new FormatDefinition(FileSignature.Dwf, "dwf", "DesignReview", "", false),
new FormatDefinition(FileSignature.Dwfx, "dwfx", "DesignReview", "", false),
new FormatDefinition(FileSignature.Cdr, "cdr", "CorelDRAW", "", false),
new FormatDefinition(FileSignature.Swf, "swf", "Small Web Format", "", false),
new FormatDefinition(FileSignature.Hpgl, "hpgl", "Hewlett-Packard Graphics Language", "", false),
new FormatDefinition(FileSignature.Zpl, "zpl", "Zebra Print file", "", false),
new FormatDefinition(FileSignature.Epl, "epl", "Eltron Print Language", "", false),
new FormatDefinition(FileSignature.Mcdx, "mcdx", "MathCAD Prime", "", false),
new FormatDefinition(FileSignature.Mctx, "mctx", "MathCAD Prime", "", false),
new FormatDefinition(FileSignature.Xmcd, "xmcd;xmcdz", "MathCAD", "", false),
new FormatDefinition(FileSignature.Dft, "dft", "Solid Edge", "", false),
new FormatDefinition(FileSignature.Pst, "pst", "Microsoft Outlook", "", false),
new FormatDefinition(FileSignature.Ost, "ost", "Microsoft Outlook", "", false),
new FormatDefinition(FileSignature.InDesign, "indd;indp;idap;indt;indl;inx;idml;qxd;qxt;indb;joboptions", "Adobe InDesign", "", false),
new FormatDefinition(FileSignature.Cdw, "cdw", "KOMPAS-3D", "", false),
new FormatDefinition(FileSignature.Spw, "spw", "KOMPAS-3D", "", false),
new FormatDefinition(FileSignature.Kdw, "kdw", "KOMPAS-3D", "", false),
new FormatDefinition(FileSignature.Vcf, "vcf", "Virtual Card Format", "", false),
new FormatDefinition(FileSignature.Zip, "zip", "Zip", "", false),
new FormatDefinition(FileSignature.Rar, "rar", "Rar", "Rar!", false),
new FormatDefinition(FileSignature.SevenZip, "7z", "7zip", "7z¼¯'\u001C", false),
new FormatDefinition(FileSignature.Tar, "tar", "Tar", "", false),
new FormatDefinition(FileSignature.GZip, "gz", "GZip", "", false),
new FormatDefinition(FileSignature.P7m, "p7m", "P7m Encrypted Message", "", false)
};

internal static uint MakeFourCC(char a, char b, char c, char d)
{
// Packs four characters with the first in the lowest byte. This matches a little-endian uint read
// of those four bytes, so the tag read in MatchesHeif is compared without a swap.
return a | (uint)b << 8 | (uint)c << 16 | (uint)d << 24;
}

/// <summary>
/// Reads the first box from the stream's current position; DetectFromFile rewinds to 0 before
/// calling. At least 12 bytes must remain: a 4-byte size, the 4-byte tag and at least one 4-byte
/// brand. Any exception gives false.
/// </summary>
private static bool MatchesHeif(FileStream stream)
{
try
{
if (stream.Length - stream.Position < 12L)
{
return false;
}
uint size = 0u;
// TryReadUInt32 reads in machine byte order. On a little-endian machine the swap yields the
// big-endian box size stored in the file.
stream.TryReadUInt32(ref size);
size = size.SwapUInt32();
if (size < 12u)
{
return false;
}
uint tag = 0u;
stream.TryReadUInt32(ref tag);
if (tag != MakeFourCC('f', 't', 'y', 'p'))
{
return false;
}
// The words after size and tag are scanned as brands. A box size of 24 gives (24 - 8) / 4 = 4
// words: the major brand, a minor version and two compatible brands. The minor version is compared
// as well.
int count = (int)(size - 8u) / 4;
for (int n = 0; n < count; n++)
{
stream.TryReadUInt32(ref tag);
if (tag == MakeFourCC('m', 'i', 'f', '1') || tag == MakeFourCC('m', 's', 'f', '1') || tag == MakeFourCC('h', 'e', 'i', 'c') || tag == MakeFourCC('h', 'e', 'i', 'x') || tag == MakeFourCC('h', 'e', 'v', 'c') || tag == MakeFourCC('h', 'e', 'v', 'x'))
{
return true;
}
}
}
catch
{
}
return false;
}

/// <summary>
/// Holds one format's table row. The constructor turns the signature string into byte arrays or
/// keeps it as text, and FormatEntry then copies these fields.
/// </summary>
public class FormatDefinition {
public FileSignature Format;
public string Extensions;
public string Name;
public List<byte[]> Signatures;
public List<string> TextSignatures;
public Func<FileStream, bool> ContentMatcher;

public FormatDefinition(FileSignature format, string extensions, string name, string signatures = "", bool asText = false)
{
this.Format = format;
Extensions = extensions;
Name = name;
// Empty parts are dropped, so an entry with "" has no signature and is never matched by content.
List<string> parts = signatures.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
if (EnumerableExtensions.IsEmpty<string>(parts))
{
return;
}
// With asText the parts stay strings and are compared as UTF-8 text with a wildcard match in
// MatchesBytes, not byte for byte.
if (asText)
{
TextSignatures = parts;
return;
}
Signatures = new List<byte[]>();
foreach (string part in parts)
{
// Each char is narrowed to its low byte, which equals the character code for characters up to 255.
byte[] bytes = new byte[part.Length];
Signatures.Add(bytes);
for (int n = 0; n < part.Length; n++)
{
bytes[n] = (byte)part[n];
}
}
}

/// <summary>
/// Used for formats recognised by code rather than a fixed header. Signatures and TextSignatures
/// stay null, so MatchesBytes never matches such an entry.
/// </summary>
public FormatDefinition(FileSignature format, string extensions, string name, Func<FileStream, bool> contentMatcher)
{
this.Format = format;
Extensions = extensions;
Name = name;
ContentMatcher = contentMatcher;
}
}

/// <summary>
/// A part of a format's header or trailer layout. Nothing fills FormatEntry.HeaderParts or
/// TrailerParts yet, so it is only declared.
/// </summary>
public class StructurePart {
}

/// <summary>
/// A detector's working copy of a definition, with the extension string split into a list. Neither
/// constructor sets HeaderParts, TrailerParts or AlternateExtensions.
/// </summary>
public class FormatEntry {
public FileSignature Format;
public string Name;
public List<byte[]> Signatures;
public List<string> TextSignatures;
public Func<FileStream, bool> ContentMatcher;
public List<StructurePart> HeaderParts;
public List<StructurePart> TrailerParts;
public List<string> Extensions;
public List<string> AlternateExtensions;

public FormatEntry()
{
}

public FormatEntry(FormatDefinition definition)
{
Format = definition.Format;
Name = definition.Name;
// The lists are assigned by reference, so an entry shares its signature lists with its
// FormatDefinition in the static table.
Signatures = definition.Signatures;
TextSignatures = definition.TextSignatures;
ContentMatcher = definition.ContentMatcher;
// Split keeps empty parts, so "doc;dot" gives ["doc", "dot"] and a trailing ';' would add an empty
// extension.
this.Extensions = definition.Extensions.Split(new char[] { ';' }).ToList();
}

/// <summary>
/// When byte signatures are present, only they are checked; text signatures are tried only when
/// there are none. Both compare from the start of data.
/// </summary>
internal bool MatchesBytes(byte[] data)
{
if (!EnumerableExtensions.IsNullOrEmpty<byte[]>(Signatures))
{
foreach (byte[] signature in Signatures)
{
if (ByteArraySearch.AreEqual(data, 0, signature, 0, signature.Length))
{
return true;
}
}
}
else if (!EnumerableExtensions.IsNullOrEmpty<string>(TextSignatures))
{
foreach (string text in TextSignatures)
{
// Data shorter than the text is skipped, and any decoding or matching exception counts as no match
// for that text.
if (data.Length >= text.Length)
{
try
{
// Only the first text.Length bytes are decoded, so the pattern is matched against a prefix of the
// same length.
if (FileHelpers.IsWildcardMatch(Encoding.UTF8.GetString(data, 0, text.Length), text, false))
{
return true;
}
}
catch
{
}
}
}
}
return false;
}

/// <summary>
/// Returns false when the entry has no matcher, so callers need no null check.
/// </summary>
internal bool MatchesStream(FileStream stream)
{
return ContentMatcher?.Invoke(stream) ?? false;
}
}
}

public static class StreamExtensions {
/// <summary>
/// Only positions below Length are accepted, so seeking exactly to the end returns false. A
/// position the stream rejects, such as a negative one, is caught and also gives false.
/// </summary>
public static bool TrySeek(this Stream a, long position)
{
try
{
if (position < a.Length)
{
a.Position = position;
return true;
}
}
catch
{
}
return false;
}

/// <summary>
/// One Read call must return exactly length bytes. A shorter read gives null but still advances the
/// stream, and a negative length fails in the allocation and also gives null.
/// </summary>
public static string ReadString(this Stream a, int length)
{
try
{
byte[] buffer = new byte[length];
if (length == a.Read(buffer, 0, length))
{
return Encoding.UTF8.GetString(buffer, 0, length);
}
}
catch
{
}
return null;
}

/// <summary>
/// On success value holds the four bytes in machine byte order. On a short read or an exception it
/// keeps what the caller passed in.
/// </summary>
public static bool TryReadUInt32(this Stream a, ref uint value)
{
try
{
byte[] buffer = new byte[4];
if (4 == a.Read(buffer, 0, 4))
{
value = BitConverter.ToUInt32(buffer, 0);
return true;
}
}
catch
{
}
return false;
}

/// <summary>
/// Marshal.SizeOf gives the unmanaged size of T, which is the number of bytes requested. Bytes the
/// stream does not supply stay zero. The buffer is pinned so its address stays fixed while
/// PtrToStructure copies from it, and the finally frees the handle on every path. A marshalling
/// failure returns default(T).
/// </summary>
public static T ReadStruct<T>(this Stream a) where T : struct
{
int size = Marshal.SizeOf(typeof(T));
byte[] buffer = new byte[size];
a.Read(buffer, 0, size);
GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
try
{
return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
}
catch
{
return default(T);
}
finally
{
handle.Free();
}
}

/// <summary>
/// Pins a boxed copy of value and copies its raw bytes, so no marshalling conversions are applied.
/// Returns false if the copy or the write throws.
/// </summary>
public static bool WriteStruct<T>(this Stream a, T value) where T : struct
{
byte[] buffer = new byte[Marshal.SizeOf(typeof(T))];
GCHandle handle = GCHandle.Alloc(value, GCHandleType.Pinned);
try
{
Marshal.Copy(handle.AddrOfPinnedObject(), buffer, 0, buffer.Length);
a.Write(buffer, 0, buffer.Length);
}
catch
{
return false;
}
finally
{
handle.Free();
}
return true;
}

/// <summary>
/// Marshals value into unmanaged memory with StructureToPtr, which applies marshalling rules, then
/// writes those bytes. The block is freed in finally whenever it was allocated. StructureToPtr gets
/// false because the new block holds no earlier structure to release.
/// </summary>
public static bool WriteStructViaPointer<T>(this Stream a, T value) where T : struct
{
IntPtr pointer = IntPtr.Zero;
try
{
int size = Marshal.SizeOf(typeof(T));
pointer = Marshal.AllocHGlobal(size);
Marshal.StructureToPtr(value, pointer, false);
byte[] buffer = new byte[size];
Marshal.Copy(pointer, buffer, 0, size);
a.Write(buffer, 0, buffer.Length);
}
catch
{
return false;
}
finally
{
if (pointer != IntPtr.Zero)
{
Marshal.FreeHGlobal(pointer);
}
}
return true;
}
}

public static class NumericExtensions {
public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
{
// Values below min give min and values above max give max. If min is greater than max, values
// below min give min and all others give max.
if (value.CompareTo(min) < 0)
{
return min;
}
if (value.CompareTo(max) > 0)
{
return max;
}
return value;
}

/// <summary>
/// Swaps the two bytes: 0x1234 becomes 0x3412. The shifts run on int, and the cast drops bits above
/// 16. It is not an extension method, so it is called as NumericExtensions.SwapUInt16.
/// </summary>
public static ushort SwapUInt16(ushort value)
{
return (ushort)(value << 8 | value >> 8);
}

/// <summary>
/// Reverses all four bytes: 0x12345678 becomes 0x78563412. MatchesHeif uses it to turn a
/// little-endian read into a big-endian value.
/// </summary>
public static uint SwapUInt32(this uint value)
{
return value << 24 | (value & 0xFF00u) << 8 | (value & 0xFF0000u) >> 8 | value >> 24;
}

public static ulong SwapUInt64(this ulong value)
{
// Reverses the eight bytes by moving each masked byte to its mirrored position; for example, byte
// 1 shifts left 40 bits to byte 6.
return value << 56 | value >> 56 | (value & 0xFF00UL) << 40 | (value & 0xFF0000UL) << 24 | (value & 0xFF000000UL) << 8 | (value & 0xFF00000000UL) >> 8 | (value & 0xFF0000000000UL) >> 24 | (value & 0xFF000000000000UL) >> 40;
}
}
}

/*
 * Expands naming templates by replacing tokens with values about the source file, the destination,
 * pages, copies, list items, mail messages, custom texts and the local machine. Callers fill the
 * public fields directly or through ApplyOptions. ApplyOutputFile records a new source path,
 * extends ContainerName, takes the destination extension and then expands Template. Expand hands a
 * resolver to TemplateExpander, which calls it for each token with the token's prefix and option;
 * each case reads the fields, and unknown keys go to ExtraResolver. A '*' on a token switches the
 * tokens resolved after it in that call into compat mode, which changes default formats and
 * replaces characters not allowed in file names. BuildFieldGroups and ReadCustomTexts are static
 * helpers that list sample tokens and load numbered custom texts from an INI section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Documents;
using System.Text.RegularExpressions;


namespace Logging
{
    public class OutputContext
    {
        /// <summary>
        /// Token names as they appear in templates and as keys for ApplyOptions. Expand strips any
        /// leading '*' and lower-cases the key before matching, so '*SrcFileName' and 'srcfilename'
        /// resolve alike. ApplyOptions compares keys exactly, so there only these lowercase
        /// spellings without '*' take effect. Source, date, message and environment tokens cannot
        /// be set through ApplyOptions; they are read from fields or from the system.
        /// </summary>
        public const string SourceFullPathToken = "srcfilefullpath";
        public const string SourceFolderToken = "srcfilefolder";
        public const string SourceFolderNameToken = "srcfilefoldername";
        public const string SourceNameToken = "srcfilename";
        public const string SourceExtToken = "srcfileext";
        public const string SourceTypeToken = "srcfiletype";
        public const string SourceDateToken = "srcfiledate";
        public const string SourceTimeToken = "srcfiletime";
        public const string SourcePagesToken = "srcfilepages";
        public const string SourcePageNoToken = "srcfilepageno";
        public const string SourceMPageNoToken = "srcfilempageno";
        public const string DestNameToken = "dstfilename";
        public const string DestExtToken = "dstfileext";
        public const string WorksheetNameToken = "worksheetname";
        public const string ContainerNameToken = "containername";
        public const string TimeToken = "time";
        public const string DateToken = "date";
        public const string AuthorToken = "author";
        public const string CreatorToken = "creator";
        public const string CustomTextToken = "customtext";
        public const string CopiesToken = "copies";
        public const string CopyToken = "copy";
        public const string ListItemToken = "listitemno";
        public const string AttachmentToken = "attno";
        public const string SetToken = "setno";
        public const string PublicDocsToken = "pubdocs";
        public const string MyDocsToken = "mydocs";
        public const string MsgDeliveryTimeToken = "msgdeliverytime";
        public const string MsgFromAddressToken = "msgfromaddress";
        public const string MsgFromNameToken = "msgfromname";
        public const string MsgToAddressToken = "msgtoaddress";
        public const string MsgToNameToken = "msgtoname";
        public const string MsgSubjectToken = "msgsubject";
        public const string UserToken = "user";
        public const string ComputerToken = "computer";
        public const string TotalPagesToken = "totalpages";
        public const string ConsecutivePageNoToken = "consecutivepageno";


        /// <summary>
        /// Expand treats 0 as page 1 for srcfilepageno and consecutivepageno, but srcfilempageno
        /// prints it unchanged.
        /// </summary>
        public int PageNumber;                                  // Page #, 0 = no page number
        /// <summary>
        /// Expanded by ApplyOutputFile; Expand takes its template as an argument and does not read
        /// this field.
        /// </summary>
        public string Template;                                 // Original filter string
        /// <summary>
        /// Used as the path of the source file itself: the full-path, folder, name, extension,
        /// type, date and time tokens all derive from it, and ApplyOutputFile sets it to the full
        /// source path. When it is null or empty, those tokens resolve to null.
        /// </summary>
        public string OutputFolder;                             // Source file full path
        /// <summary>
        /// Returned unchanged by the dstfilename token, so it may resolve to null.
        /// </summary>
        public string DestName;                                 // Destination file name
        public string DestExt;                                  // Destination file extension
        /// <summary>
        /// The worksheetname token prints this with a leading '-' so it can be appended to a name,
        /// e.g. "-Sheet1", or empty text when it is unset.
        /// </summary>
        public string WorksheetName;                            // Worksheet name
        public string Author;                                   // Author
        public string Creator;                                  // Creator
        /// <summary>
        /// Fallback for customtext when no numbered entry from CustomTexts applies.
        /// </summary>
        public string CustomText;                               // Custom text
        /// <summary>
        /// A value of 0 or less, including the default -1, means no copy count, and the copies and
        /// copy tokens then resolve to null; a positive value enables both tokens.
        /// </summary>
        public int Copies = -1;                                 // Total copies
        /// <summary>
        /// Printed by the copy token only when Copies is positive; the default -1 prints as "?".
        /// </summary>
        public int CopyNumber = -1;                             // Current copy #
        /// <summary>
        /// Printed by srcfilepages. A value of 1 or less suppresses srcfilempageno. Its digit count
        /// sets the zero padding of page numbers, e.g. 120 pages pad to three digits.
        /// </summary>
        public int PageCount = 1;                               // No. of pages in source file
        /// <summary>
        /// Resolved by containername, with empty text when null; ApplyOutputFile appends each new
        /// source name to it.
        /// </summary>
        public string ContainerName;                            // Container name
        /// <summary>
        /// A negative value means not set, and listitemno then resolves to null.
        /// </summary>
        public int ListItemNo = -1;                             // Item index in list
        /// <summary>
        /// A negative value makes attno resolve to empty text rather than null.
        /// </summary>
        public int AttachmentNo = -1;                           // Attachment no
        /// <summary>
        /// A negative value makes setno resolve to null.
        /// </summary>
        public int SetNo = -1;                                  // Set no
        /// <summary>
        /// Expected to hold a decimal Int64 in the DateTime.ToBinary encoding; msgdeliverytime
        /// decodes it with DateTime.FromBinary and prints empty text when it does not parse.
        /// </summary>
        public string DeliveryTime;                             // MsgDeliveryTime
        public string FromAddress;                              // MsgFromAddress
        public string FromName;                                 // MsgFromName
        public string ToAddress;                                // MsgToAddress
        public string ToName;                                   // MsgToName
        public string Subject;                                  // MsgSubject
        /// <summary>
        /// Keyed by the number given as the option, e.g. customtext(3) picks entry 3;
        /// ReadCustomTexts builds such a table.
        /// </summary>
        public Dictionary<int, string> CustomTexts;             // Set of custom text for #1-#99
        /// <summary>
        /// Read by totalpages and consecutivepageno: PageNumberStep is printed as the total and
        /// sets the padding width, and PageNumberStart offsets the page number. Null makes both
        /// tokens resolve to empty text.
        /// </summary>
        public PageNumberingSettings PageInfo;                  // Consecutive page number
        /// <summary>
        /// Called with the original prefix, leading '*' included, and the option for any key the
        /// switch does not know; a null result leaves the token unresolved.
        /// </summary>
        public Func<string, string, string> ExtraResolver;      // Resolver for other fields


        /// <summary>
        /// The full path last passed to ApplyOutputFile; passing the same path again skips
        /// extending ContainerName.
        /// </summary>
        private string lastSourcePath;


        /// <summary>
        /// Make a copy of this object.
        /// </summary>
        /// <returns></returns>
        public OutputContext Clone()
        {
            // CustomTexts gets its own dictionary, or null when empty, so the copy's entries can
            // change on their own. PageInfo is assigned by reference, so changes to its properties
            // show in both instances. lastSourcePath is copied, so a clone given the same source
            // path does not extend ContainerName again.
            return new OutputContext
            {
                Template       = this.Template,
                OutputFolder   = this.OutputFolder,
                DestName       = this.DestName,
                DestExt        = this.DestExt,
                WorksheetName  = this.WorksheetName,
                PageCount      = this.PageCount,
                PageNumber     = this.PageNumber,
                ContainerName  = this.ContainerName,
                lastSourcePath = this.lastSourcePath,
                Author         = this.Author,
                Creator        = this.Creator,
                CustomText     = this.CustomText,
                CustomTexts    = EnumerableExtensions.IsNullOrEmpty(this.CustomTexts) ? null : new Dictionary<int, string>(this.CustomTexts),
                Copies         = this.Copies,
                CopyNumber     = this.CopyNumber,
                ListItemNo     = this.ListItemNo,
                AttachmentNo   = this.AttachmentNo,
                SetNo          = this.SetNo,
                DeliveryTime   = this.DeliveryTime,
                FromAddress    = this.FromAddress,
                FromName       = this.FromName,
                ToAddress      = this.ToAddress,
                ToName         = this.ToName,
                Subject        = this.Subject,
                PageInfo = PageInfo,
            };
        }

        /// <summary>
        /// Convert filter to regular string
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>The regular string</returns>
        public string Expand(string filter, string dateFormat = null, bool? lowerCase = null)
        {
            // compatMode picks the dot- and dash-separated default date and time formats. It also
            // replaces characters invalid in file names in message fields and ExtraResolver
            // results. A true lowerCase starts the whole call in that mode.
            bool compatMode = lowerCase.GetValueOrDefault();

            // Builds a zero-padding format from the decimal digit count of PageCount: 7 pages give
            // "D1" and 120 give "D3", so page 7 then prints "007". A PageCount of 0 or less gives
            // plain "D", with no padding.
            string TotalDigitsFormat()
            {
                int digits = 0;
                for (int n = PageCount; n > 0; n /= 10)
                {
                    digits++;
                }
                return digits != 0 ? string.Format("D{0}", digits) : "D";
            }

            // Counts digits the same way but over PageInfo.PageNumberStep, e.g. a step of 12 gives
            // "D2". Without PageInfo, or with a step of 0 or less, the format is plain "D".
            string NumberDigitsFormat()
            {
                if (PageInfo == null) return "D";
                int digits = 0;
                for (int n = PageInfo.PageNumberStep; n > 0; n /= 10)
                {
                    digits++;
                }
                return digits != 0 ? string.Format("D{0}", digits) : "D";
            }

            // TemplateExpander calls resolver for each token with its prefix and option text as
            // opt; dateFormat is passed on to it unchanged.
            return new TemplateExpander
            {
                resolver = (prefix, opt) =>
                    {
                        // Any exception while resolving, such as a bad format string or regular
                        // expression in opt, is swallowed, and the token falls through to the null
                        // return at the end.
                        try
                        {
                            // compatMode is captured by the lambda, so once a '*' token switches
                            // it on it stays on for every token resolved after it in this Expand
                            // call. A new call starts again from lowerCase.
                            compatMode = compatMode || prefix.StartsWith("*");
                            // Matching ignores case because the key is lower-cased and every token
                            // constant is lowercase.
                            string key = prefix.TrimStart('*').ToLowerInvariant();
                            switch (key)
                            {
                                // Source full path
                                case SourceFullPathToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    if (StringExtensions.IsNullOrEmptyString(opt)) return OutputFolder;
                                    else
                                    {
                                        int i;
                                        // opt is a 1-based index into the parts from
                                        // PathHelper.SplitPathParts: srcfilefullpath(2) decrements
                                        // to 1 and returns parts[1]. A non-number, 0, or an index
                                        // past the last part yields empty text, whereas an empty
                                        // path gave null above.
                                        if (int.TryParse(opt, out i))
                                        {
                                            string[] parts = PathHelper.SplitPathParts(OutputFolder);
                                            i--;
                                            if (i >= 0 && i < parts.Length)
                                            {
                                                return parts[i];
                                            }
                                        }
                                        return "";
                                    }

                                // Source folder
                                case SourceFolderToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    return PathHelper.GetSafeDirectoryName(OutputFolder);
                                case SourceFolderNameToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    // GetFileName is applied to the folder path, so only the
                                    // innermost folder's name is returned.
                                    return PathHelper.GetFileName(PathHelper.GetSafeDirectoryName(OutputFolder));
                                // Source file name (w/o path)
                                case SourceNameToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    // When given, opt is a regular expression, and ApplyRegex
                                    // replaces the name with captured groups 1 to 4 joined, e.g.
                                    // "123-report" with "^(\d+)" becomes "123". Without opt, or
                                    // without a match, the full name stays.
                                    string name = PathHelper.GetFileNameWithoutExtension(OutputFolder);
                                    ApplyRegex(ref name, opt);
                                    return name;
                                // Source file extension (w/o path)
                                case SourceExtToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    // Any leading dot is trimmed from the extension.
                                    return PathHelper.GetExtension(OutputFolder).TrimStart('.');
                                // Source type
                                case SourceTypeToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    // Runs FormatDetector on the source path and returns the name
                                    // of the detected format's entry; a failed detection or a
                                    // format with no entry gives null.
                                    var detector = new FormatDetector();
                                    if (detector.DetectFormat(OutputFolder, out var format, false) == ErrorCode.Ok)
                                    {
                                        FormatDetector.FormatEntry srcType = detector.FindEntry(format);
                                        if (srcType != null)
                                        {
                                            return srcType.Name;
                                        }
                                    }
                                    return null;

                                // Source file modification date
                                case SourceDateToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    // Default date format. Compat mode uses dashes in place of
                                    // slashes, since a '/' in a .NET custom format prints the
                                    // current culture's date separator.
                                    if (StringExtensions.IsNullOrEmptyString(opt)) opt = compatMode ? "MM-dd-yyyy" : "MM/dd/yyyy";
                                    DateTime modDt; FileHelper.TryGetWriteTime(OutputFolder, out modDt);
                                    // opt is a .NET custom date format string applied to the
                                    // source file's write time, e.g. srcfiledate(yyyy) prints only
                                    // the year.
                                    return modDt.ToString(opt);
                                // Source file modification time
                                case SourceTimeToken:
                                    if (StringExtensions.IsNullOrEmptyString(OutputFolder)) return null;
                                    // Escaped colons print as literal colons; compat mode uses
                                    // dots instead, which file names can hold.
                                    if (StringExtensions.IsNullOrEmptyString(opt)) opt = compatMode ? "HH.mm.ss" : "HH\\:mm\\:ss";
                                    DateTime modTime; FileHelper.TryGetWriteTime(OutputFolder, out modTime);
                                    return modTime.ToString(opt);
                                // Total pages in source file
                                case SourcePagesToken:
                                    // Printed without padding, whether or not a source path is
                                    // set.
                                    return PageCount.ToString();



                                // Current page # in source file
                                case SourcePageNoToken:
                                    // Page 0 counts as 1. opt may be a numeric format or a
                                    // composite format containing "{0", and in either "D*" stands
                                    // for the padding width from PageCount. With 250 pages and
                                    // page 7, "_{0:D*}" becomes "_{0:D3}" and prints "_007".
                                    int pageNo = PageNumber == 0 ? 1 : PageNumber;
                                    if (StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        return pageNo.ToString(TotalDigitsFormat());
                                    }
                                    if (opt.Contains("D*"))
                                        opt = opt.Replace("D*", TotalDigitsFormat());
                                    return opt.Contains("{0") ? string.Format(opt, pageNo) : pageNo.ToString(opt);
                                // Current page # in source file IF with Page Nos
                                case SourceMPageNoToken:
                                    // Single-page sources get nothing; otherwise the default is a
                                    // dash plus the padded page, e.g. page 3 of 12 gives "-03".
                                    if (PageCount <= 1)
                                        return "";
                                    if (StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        return string.Format("-{0:" + TotalDigitsFormat() + "}", PageNumber);
                                    }
                                    // The same D* and composite-format handling as srcfilepageno
                                    // applies here.
                                    if (opt.Contains("D*"))
                                        opt = opt.Replace("D*", TotalDigitsFormat());
                                    return opt.Contains("{0") ? string.Format(opt, PageNumber) : PageNumber.ToString(opt);
                                // No. of set pages
                                case TotalPagesToken:
                                    if (PageInfo != null)
                                    {
                                        // The step of the numbering settings is what this token
                                        // reports as the total page count.
                                        return PageInfo.PageNumberStep.ToString();
                                    }
                                    return "";
                                // Consequence page #
                                case ConsecutivePageNoToken:
                                    if (PageInfo != null)
                                    {
                                        // Offsets the page by the start number: start 101 and page
                                        // 3 give 103, and with a PageNumberStep of 500 the default
                                        // format "D3" prints "103".
                                        int consecutiveNo = PageNumber == 0 ? 1 : PageNumber;
                                        consecutiveNo += PageInfo.PageNumberStart - 1;
                                        if (StringExtensions.IsNullOrEmptyString(opt))
                                        {
                                            return consecutiveNo.ToString(NumberDigitsFormat());
                                        }
                                        if (opt.Contains("D*"))
                                            opt = opt.Replace("D*", NumberDigitsFormat());
                                        return opt.Contains("{0") ? string.Format(opt, consecutiveNo) : consecutiveNo.ToString(opt);
                                    }
                                    return "";


                                // File name of destination file
                                case DestNameToken:
                                    return DestName;
                                // File ext of destination file
                                case DestExtToken:
                                    return DestExt;
                                // Worksheet name of destination file
                                case WorksheetNameToken:
                                    return StringExtensions.IsNullOrEmptyString(WorksheetName) ? "" : "-" + WorksheetName;
                                // Container name
                                case ContainerNameToken:
                                    return StringExtensions.IsNullOrEmptyString(ContainerName) ? "" : ContainerName;
                                // Current time
                                case "time":
                                    // Current local time, with the same defaults as srcfiletime.
                                    if (StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        opt = compatMode ? "HH.mm.ss" : "HH\\:mm\\:ss";
                                    }
                                    DateTime dt = DateTime.Now;
                                    return dt.ToString(opt);

                                // Current date
                                case DateToken:
                                    if (StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        // Unlike time, the default date format is the same in both
                                        // modes.
                                        opt = "dd.MM.yyyy";
                                    }
                                    dt = DateTime.Now;
                                    return dt.ToString(opt);
                                // Document's author
                                case AuthorToken:
                                    return Author;

                                // Document's creator
                                case CreatorToken:
                                    return Creator;
                                // Prefix to paste custom text set by user
                                case CustomTextToken:
                                    int k;
                                    // Takes entry n from CustomTexts for customtext(n); a missing
                                    // or non-numeric option, no table, or no such key falls back
                                    // to CustomText.
                                    if (!StringExtensions.IsNullOrEmptyString(opt) && int.TryParse(opt, out k) && !EnumerableExtensions.IsNullOrEmpty(CustomTexts) && CustomTexts.TryGetValue(k, out string value))
                                        return value;
                                    return CustomText;
                                // Total copies
                                case CopiesToken:
                                    if (Copies > 0)
                                    {
                                        return Copies.ToString();
                                    }
                                    else
                                    {
                                        // The break leads to the null return, so copies stays
                                        // unresolved when no count is set.
                                        break;
                                    }
                                // Current copy #
                                case CopyToken:
                                    if (Copies > 0)
                                    {
                                        return CopyNumber == -1 ? "?" : CopyNumber.ToString();
                                    }
                                    else
                                    {
                                        break;
                                    }
                                case ListItemToken: // list item
                                    // An unset item number returns null here, while attno returns
                                    // empty text in the same state. opt is a numeric format only,
                                    // e.g. listitemno(D3) prints item 4 as "004".
                                    if (ListItemNo < 0) return null;
                                    if (!StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        return ListItemNo.ToString(opt);
                                    }
                                    else return ListItemNo.ToString();
                                case AttachmentToken: // attachment no
                                    if (AttachmentNo < 0) return "";
                                    if (!StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        // Unlike listitemno and setno, attno also accepts a
                                        // composite format such as "_{0:D2}".
                                        return opt.Contains("{0") ? string.Format(opt, AttachmentNo) : AttachmentNo.ToString(opt);
                                    }
                                    else return AttachmentNo.ToString();
                                case SetToken: // outlook message set no
                                    if (SetNo < 0) return null;
                                    if (!StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        return SetNo.ToString(opt);
                                    }
                                    else return SetNo.ToString();
                                case PublicDocsToken:
                                    // The shared documents folder for all users; mydocs gives the
                                    // current user's documents folder.
                                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                                case MyDocsToken:
                                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                                case MsgDeliveryTimeToken:
                                    if (StringExtensions.IsNullOrEmptyString(opt))
                                    {
                                        // The two defaults differ only in the time separator;
                                        // compat mode avoids the colon.
                                        opt = compatMode ? "dd.MM.yyyy HH.mm.ss" : "dd.MM.yyyy HH:mm:ss";
                                    }
                                    string s = DeliveryTime ?? "";
                                    try                              // Unsafe stuff related with conversion. compatMode is equal to safeMode (to not use unsafe symbols)
                                    {
                                        // A null or non-numeric DeliveryTime fails Int64.Parse,
                                        // and the catch turns it into empty text.
                                        DateTime dt2 = DateTime.FromBinary(Int64.Parse(s));
                                        s = dt2.ToString(opt);
                                    }
                                    catch
                                    {
                                        s = "";
                                    }
                                    // In compat mode, characters invalid in file names are swapped
                                    // for '_' after formatting.
                                    return compatMode ? FileHelpers.ReplaceInvalidFileNameChars(s, '_') : s;
                                case MsgFromAddressToken:
                                    // Each message field is null-coalesced to empty text; in
                                    // compat mode, characters invalid in file names become '_'.
                                    if (FromAddress != null && compatMode)
                                    {
                                        return FileHelpers.ReplaceInvalidFileNameChars(FromAddress, '_');
                                    }
                                    return FromAddress ?? "";
                                case MsgFromNameToken:
                                    if (FromName != null && compatMode)
                                    {
                                        return FileHelpers.ReplaceInvalidFileNameChars(FromName, '_');
                                    }
                                    return FromName ?? "";
                                case MsgToAddressToken:
                                    if (ToAddress != null && compatMode)
                                    {
                                        return FileHelpers.ReplaceInvalidFileNameChars(ToAddress, '_');
                                    }
                                    return ToAddress ?? "";
                                case MsgToNameToken:
                                    if (ToName != null && compatMode)
                                    {
                                        return FileHelpers.ReplaceInvalidFileNameChars(ToName, '_');
                                    }
                                    return ToName ?? "";
                                case MsgSubjectToken:
                                    string subject = Subject;
                                    if (subject != null && compatMode)
                                    {
                                        // The replacement runs before ApplyRegex, so a pattern
                                        // sees underscores in place of the replaced characters.
                                        subject = FileHelpers.ReplaceInvalidFileNameChars(subject, '_');
                                    }
                                    ApplyRegex(ref subject, opt);
                                    return subject ?? "";
                                // Current Windows user login
                                case UserToken:
                                    // Login name of the account running the process; computer
                                    // gives the machine name.
                                    return Environment.UserName;
                                // Current Windows user computer name
                                case ComputerToken:
                                    return Environment.MachineName;
                                default:
                                    // Unknown keys fall back to ExtraResolver, and its result also
                                    // gets the compat-mode file-name replacement.
                                    if (ExtraResolver != null)
                                    {
                                        string s1 = ExtraResolver(prefix, opt);
                                        if (s1 != null)
                                            return compatMode ? FileHelpers.ReplaceInvalidFileNameChars(s1, '_') : s1;
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                        }
                        // Reached by unknown keys, by copies and copy when no count is set, and
                        // after any swallowed exception.
                        return null; // Unknown
                    },
            }.Expand(filter, dateFormat);
        }


        /// <summary>
        /// Change the source file and extension and expand the template
        /// </summary>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        public string ApplyOutputFile(string srcPath, string dstPath)
        {
            // Only a source path that differs from the last one extends ContainerName, so repeated
            // calls for the same source keep it stable. Each new name is added without its
            // extension and closed with a dot: null plus "C:\in\a.pdf" gives "a.", then "b.docx"
            // gives "a..b.".
            if (lastSourcePath != srcPath)
            {
                lastSourcePath = srcPath;
                // From here srcPath holds only the bare name; the full path stays in
                // lastSourcePath.
                srcPath = Path.GetFileNameWithoutExtension(srcPath);
                if (ContainerName == null)
                {
                    ContainerName = srcPath + ".";
                }
                else
                {
                    ContainerName = ContainerName + "." + srcPath + ".";
                }
            }
            // The source tokens read the source file's full path.
            OutputFolder = lastSourcePath;
            // Taken from the destination path on every call, so it replaces any dstfileext value
            // set through ApplyOptions.
            DestExt = Path.GetExtension(dstPath).TrimStart('.');
            // Expands the stored Template with no date format and lowerCase unset, so compat mode
            // comes only from '*' tokens.
            return Expand(Template);
        }


        /// <summary>
        /// Set custom values
        /// </summary>
        /// <param name="src"></param>
        public void ApplyOptions(Dictionary<string, string> src)
        {
            // Null or empty input leaves everything unchanged; keys are matched exactly against
            // the token constants, and unknown keys are ignored.
            if (EnumerableExtensions.IsNullOrEmpty(src)) return;
            foreach (KeyValuePair<string, string> pair in src)
            {
                switch (pair.Key)
                {
                    case DestNameToken: DestName = src[pair.Key]; break;
                    case DestExtToken: DestExt = src[pair.Key]; break;
                    case WorksheetNameToken: WorksheetName = src[pair.Key]; break;
                    case ContainerNameToken: ContainerName = src[pair.Key]; break;
                    case AuthorToken: Author = src[pair.Key]; break;
                    case CreatorToken: Creator = src[pair.Key]; break;
                    case CustomTextToken: CustomText = src[pair.Key]; break;
                    // int.TryParse writes 0 on failure, so a non-numeric value sets the field to
                    // 0: copies then resolves to null, while listitemno prints "0".
                    case CopiesToken: int.TryParse(src[pair.Key], out Copies); break;
                    case CopyToken: int.TryParse(src[pair.Key], out CopyNumber); break;
                    case ListItemToken: int.TryParse(src[pair.Key], out ListItemNo); break;
                    case AttachmentToken: int.TryParse(src[pair.Key], out AttachmentNo); break;
                    case SetToken: int.TryParse(src[pair.Key], out SetNo); break;
                    // Unlike the fields above, an unparsable start number leaves PageInfo
                    // untouched; a parsable one creates PageInfo on first use.
                    case ConsecutivePageNoToken:
                        int v1;
                        if (!int.TryParse(src[pair.Key], out v1))
                        {
                            break;
                        }
                        if (PageInfo == null)
                        {
                            PageInfo = new PageNumberingSettings();
                        }
                        PageInfo.PageNumberStart = v1;
                        break;
                    // Creates PageInfo on demand in the same way; a newly created one keeps
                    // whatever start it was constructed with unless consecutivepageno is also
                    // given.
                    case TotalPagesToken:
                        int v2;
                        if (int.TryParse(src[pair.Key], out v2))
                        {
                            if (PageInfo == null)
                            {
                                PageInfo = new PageNumberingSettings();
                            }
                            PageInfo.PageNumberStep = v2;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Filter table
        /// </summary>
        /// <returns></returns>
        public static List<Tuple<string, Tuple<string, string>[]>> BuildFieldGroups()
        {
            // Returns the token menu as named groups of (template text, localized label) pairs,
            // with null entries placed between runs of items. Every template text carries the '*'
            // prefix, so inserting one turns on compat mode from that token onward.
            var ret = new List<Tuple<string, Tuple<string, string>[]>>();

            {
                string groupName = Localizer.Translate("Filename", "");
                ret.Add(new Tuple<string, Tuple<string, string>[]>
                (
                    groupName,
                    new Tuple<string, string>[]
                    {
                        new Tuple<string, string>("*srcfilename", Localizer.Translate("Source file name", "")),
                        new Tuple<string, string>("*srcfileext", Localizer.Translate("Source file extension", "")),
                        new Tuple<string, string>("*srcfilefullpath(1)", Localizer.Translate("Source file path 1-st part", "")),
                        new Tuple<string, string>("*srcfilefullpath(2)", Localizer.Translate("Source file path 2-nd part", "")),
                        new Tuple<string, string>("*srcfilefullpath(3)", Localizer.Translate("Source file path 3-rd part", "")),
                        new Tuple<string, string>("*srcfiletype", Localizer.Translate("Source file type", "")),
                        null,
                        new Tuple<string, string>("*dstfileext", Localizer.Translate("Destination file extension", "")),
                        new Tuple<string, string>("*worksheetname", Localizer.Translate("Worksheet name", "")),
                        null,
                        new Tuple<string, string>("*containername", Localizer.Translate("Container name", "")),
                    }
                ));
            }

            {
                // Each pattern feeds ApplyRegex, which joins captured groups 1 to 4. "(.*)quick
                // brown fox(.*)" keeps the text before and after the phrase and drops the phrase;
                // "^.{1}(.*?)$" drops the first character.
                string groupName = Localizer.Translate("Regular expression of source file name", "");
                ret.Add(new Tuple<string, Tuple<string, string>[]>
                (
                    groupName,
                    new Tuple<string, string>[]
                    {
                        new Tuple<string, string>("*srcfilename(\"^(\\d+)\")", Localizer.Translate("Take digits from the beginning", "")),
                        new Tuple<string, string>("*srcfilename(\"(\\d+)$\")", Localizer.Translate("Take digits from the end", "")),
                        new Tuple<string, string>("*srcfilename(\"^(.{1,10})\")", Localizer.Translate("Take any first 10 symbols", "Context: Any first 10 symbols")),
                        new Tuple<string, string>("*srcfilename(\"-(.*)\")", Localizer.Translate("Take any symbols after dash", "Context: Any symbols after dash")),
                        new Tuple<string, string>("*srcfilename(\"(.*)quick brown fox(.*)\")", Localizer.Translate("Cut \"quick brown fox\" from filename", "Context: Cut substring \"[custom text]\" https://en.wikipedia.org/wiki/The_quick_brown_fox_jumps_over_the_lazy_dog")),
                        new Tuple<string, string>("*srcfilename(\"^.{1}(.*?)$\")", Localizer.Translate("Cut one character", "")),
                    }
                ));
            }

            {
                // The options are .NET custom date and time format strings applied to the current
                // local time.
                string groupName = Localizer.Translate("Date/Time", "");
                ret.Add(new Tuple<string, Tuple<string, string>[]>
                (
                    groupName,
                    new Tuple<string, string>[]
                    {
                        new Tuple<string, string>("*date(dd.MM.yyyy)", Localizer.Translate("Date (DD.MM.YYYY)", "")),
                        new Tuple<string, string>("*date(yyyy)", Localizer.Translate("Year", "")),
                        new Tuple<string, string>("*date(MM)", Localizer.Translate("Month", "")),
                        new Tuple<string, string>("*date(dd)", Localizer.Translate("Day", "")),
                        null,
                        new Tuple<string, string>("*time(HH-mm-ss)", Localizer.Translate("Time (HH-MM-SS)", "")),
                        new Tuple<string, string>("*time(HH)", Localizer.Translate("Hour", "")),
                        new Tuple<string, string>("*time(mm)", Localizer.Translate("Minute", "")),
                        new Tuple<string, string>("*time(ss)", Localizer.Translate("Second", "")),
                        new Tuple<string, string>("*time(fff)", Localizer.Translate("Millisecond", "")),
                    }
                ));
            }

            {
                // The composite options print an underscore and the page padded to a fixed width,
                // e.g. "_{0:D2}" gives "_03" for page 3, and nothing for single-page sources.
                string groupName = Localizer.Translate("Miscellaneous", "");
                ret.Add(new Tuple<string, Tuple<string, string>[]>
                (
                    groupName,
                    new Tuple<string, string>[]
                    {
                        new Tuple<string, string>("*srcfilepages", Localizer.Translate("Source file pages", "")),
                        new Tuple<string, string>("*srcfilempageno", Localizer.Translate("Source file page number", "")),
                        new Tuple<string, string>("*srcfilempageno(_{0:D2})", Localizer.Translate("Source file page number, 2 digit number / 01", "")),
                        new Tuple<string, string>("*srcfilempageno(_{0:D3})", Localizer.Translate("Source file page number, 3 digit number / 001", "")),
                        new Tuple<string, string>("*srcfilempageno(_{0:D4})", Localizer.Translate("Source file page number, 4 digit number / 0001", "")),
                        new Tuple<string, string>("*srcfilempageno(_{0:D5})", Localizer.Translate("Source file page number, 5 digit number / 00001", "")),
                        new Tuple<string, string>("*srcfilempageno(_{0:D6})", Localizer.Translate("Source file page number, 6 digit number / 000001", "")),
                        null,
                        new Tuple<string, string>("*listitemno", Localizer.Translate("Item # in list", "")),
                        null,
                        new Tuple<string, string>("*user", Localizer.Translate("User name", "")),
                        new Tuple<string, string>("*computer", Localizer.Translate("Computer name", "")),
                    }
                ));
            }

            return ret;
        }


        /// <summary>
        /// Get the dictionary with sets of custom text
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static Dictionary<int, string> ReadCustomTexts(IniFile src, string groupName)
        {
            // Returns null, not an empty dictionary, when no key yields a number.
            Dictionary<int, string> dict = null;
            List<string> keys = src.GetKeyNames(groupName, "CustomText_");
            if (!EnumerableExtensions.IsNullOrEmpty(keys))
            {
                // The unnumbered key is dropped from the list and not parsed here.
                keys.Remove("CustomText");
                foreach (string key in keys)
                {
                    int v;
                    // Strips the prefix case-insensitively and parses the rest, so "CustomText_7"
                    // maps to 7. Non-numeric suffixes are skipped, and keys that parse to the same
                    // number, such as "CustomText_07" and "CustomText_7", overwrite each other in
                    // list order.
                    if (int.TryParse(StringExtensions.TrimPrefix(key, "CustomText_", true, StringComparison.OrdinalIgnoreCase), out v))
                    {
                        if (dict == null)
                        {
                            dict = new Dictionary<int, string>();
                        }
                        dict[v] = src.GetRawString(groupName, key, "", 0);
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Keep only the groups matched by the regular expression.
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        internal static bool ApplyRegex(ref string src, string s1)
        {
            // An empty pattern leaves src unchanged and returns false, as does a pattern that does
            // not match.
            if (!StringExtensions.IsNullOrEmptyString(s1))
            {
                // The pattern is matched ignoring case.
                Match ss = Regex.Match(src, s1, RegexOptions.IgnoreCase);
                if (ss.Success)
                {
                    src = "";
                    // Group 0, the whole match, is skipped, and at most groups 1 to 4 are joined:
                    // "report-final" with "-(.*)" becomes "final". A match with no groups empties
                    // src.
                    for (int i = 1; i < Math.Min(ss.Groups.Count, 5); i++)
                    {
                        src += ss.Groups[i].Value;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}

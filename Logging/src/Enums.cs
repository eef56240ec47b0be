/*
 * Declares the integer-backed enumerations that the settings, overlay and error-reporting code
 * shares, with every stored value fixed so that numbers written to settings files read back as the
 * same member. Overlay and barcode options read several of these, such as PageRangeSelection,
 * FitAlignment and BarcodeFormat, from a settings file by an unchecked cast from an integer, so an
 * out-of-range number loads as an undefined value instead of failing. EditOperationKind names form
 * part of edit-operation section names, and FileSignature with ActionItem gives the keys and list
 * items of the per-format action map. ErrorCode ties each code to a message and a ResultSeverity
 * through an attribute, so the severity order below decides how codes rank against each other.
 */
using System;

namespace Logging
{
    /// <summary>
    /// Values of zero and above are non-failure outcomes. Negative values are failures.
    /// </summary>
    public enum ResultCode
    {
        /// <summary>
        /// Ok is 0 and Done is 1, so an equality test against Ok alone misses Done, Partial,
        /// Skipped and Retry, which the sign rule also counts as non-failures.
        /// </summary>
        Ok = 0,
        Done = 1,
        Partial = 2,
        Skipped = 3,
        Retry = 4,
        /// <summary>
        /// Failed starts the negative block at -1 and Unknown ends it at -4; a new failure code
        /// needs a negative number to keep the sign rule.
        /// </summary>
        Failed = -1,
        Cancelled = -2,
        Timeout = -3,
        /// <summary>
        /// Enum.GetValues sorts by unsigned magnitude, so the negative members come after Retry, in
        /// the order Unknown, Timeout, Cancelled, Failed.
        /// </summary>
        Unknown = -4
    }

    /// <summary>
    /// Idle is 0, so default(ProcessState) and a new field of this type both read as Idle.
    /// </summary>
    public enum ProcessState
    {
        Idle = 0,
        Running = 1,
        Paused = 2,
        Stopped = 3
    }

    /// <summary>
    /// The numbers have gaps, so a cast from an int can yield an undefined value such as 4.
    /// </summary>
    public enum ImageFormat
    {
        /// <summary>
        /// Bmp is 0, so default(ImageFormat) is Bmp.
        /// </summary>
        Bmp = 0,
        Jpeg = 1,
        Png = 2,
        Gif = 3,
        /// <summary>
        /// Enum.IsDefined(typeof(ImageFormat), 5) is false, while (ImageFormat)5 still compiles and
        /// runs without error.
        /// </summary>
        Tiff = 7,
        Emf = 8
    }

    /// <summary>
    /// OverlayOptions.Get reads this from the PageRangeSelection key with fallback 0, so a missing
    /// key gives All, and Set writes the integer back unchanged.
    /// </summary>
    public enum PageRangeSelection
    {
        All = 0,
        Odd = 1,
        Even = 2
    }

    /// <summary>
    /// The stored numbers must stay as they are, because settings files hold the integer.
    /// </summary>
    public enum CompressionType
    {
        /// <summary>
        /// None is the only negative member; for example, a check of value &gt;= 1 accepts Standard
        /// and Maximum but not None.
        /// </summary>
        None = -4142,
        Standard = 1,
        Maximum = 16
    }

    /// <summary>
    /// Enum.TryParse in TryParseOperation matches these names, and by default the match is
    /// case-sensitive. Names differing only by case, such as G and g or L and l, are distinct
    /// kinds. H is the "not parsed" result.
    /// </summary>
    public enum EditOperationKind
    {
        /// <summary>
        /// Renaming any member changes the section names that can be read back, because the name is
        /// stored in the key.
        /// </summary>
        k = 0,
        /// <summary>
        /// The values 0 to 6 form one block, with no member between 7 and 99.
        /// </summary>
        Q = 1,
        acn = 2,
        J = 3,
        x = 4,
        aco = 5,
        m = 6,
        /// <summary>
        /// r is 100 and starts the second block; it is one of the five kinds that ForEachOperation
        /// loads, through PageSettings.Load.
        /// </summary>
        r = 100,
        u = 101,
        Z = 102,
        /// <summary>
        /// G is 103 and loads through ImageOverlayOptions.Load. Because Enum.TryParse also accepts
        /// digits, a section named EditOper_1_103 parses to G as well.
        /// </summary>
        G = 103,
        l = 104,
        X = 105,
        /// <summary>
        /// w is loaded through RotationSettings.Create rather than a Load method, unlike the other
        /// four handled kinds.
        /// </summary>
        w = 106,
        /// <summary>
        /// E is 108, so 107 is skipped here; 111 is skipped between j and o as well.
        /// </summary>
        E = 108,
        g = 109,
        j = 110,
        o = 112,
        q = 113,
        F = 114,
        U = 115,
        v = 116,
        acp = 117,
        h = 118,
        a = 119,
        /// <summary>
        /// L is 120 and its sections load as BarcodeOptions; l at 104 is a different kind and is
        /// not loaded by the section walk.
        /// </summary>
        L = 120,
        i = 121,
        T = 122,
        f = 123,
        t = 124,
        /// <summary>
        /// A starts a third block at 200 that runs without gaps up to R at 210.
        /// </summary>
        A = 200,
        M = 201,
        P = 202,
        S = 203,
        y = 204,
        p = 205,
        acq = 206,
        e = 207,
        acr = 208,
        I = 209,
        R = 210,
        /// <summary>
        /// d, b and n sit alone at 1001, 1101 and 1201.
        /// </summary>
        d = 1001,
        b = 1101,
        n = 1201,
        /// <summary>
        /// H is -1 and is also what TryParseOperation leaves in kind on failure, so only the bool
        /// result separates a section named with H from a failed parse. Enum.TryParse also returns
        /// true for digits that match no member, such as 999, and the switch in the section walk
        /// then ignores that value.
        /// </summary>
        H = -1
    }

    /// <summary>
    /// None is -1, so default(SortOrder), which is 0, matches no member.
    /// </summary>
    public enum SortOrder
    {
        Ascending = 1,
        Descending = 2,
        None = -1
    }

    public enum ScanMode
    {
        /// <summary>
        /// Normal is 0, so an uninitialised field of this type is Normal.
        /// </summary>
        Normal = 0,
        Fast = 1,
        Deep = 2
    }

    /// <summary>
    /// Some members combine a base value with high bits. For example, SummaryDetailed is 129 = 128
    /// + 1, WarningsExtended is 67 = 64 + 3 and FilesDetailed is 132 = 128 + 4.
    /// </summary>
    public enum ReportFlags
    {
        /// <summary>
        /// The base values 1 to 12 are plain counts rather than single bits; for example, Warnings
        /// 3 has the same bits as Summary 1 combined with Errors 2.
        /// </summary>
        Summary = 1,
        SummaryDetailed = 129,
        Errors = 2,
        Warnings = 3,
        /// <summary>
        /// WarningsDetailed is 131 = 128 + 3, the same pattern as ActionsDetailed 133 = 128 + 5 and
        /// PagesDetailed 135 = 128 + 7.
        /// </summary>
        WarningsDetailed = 131,
        /// <summary>
        /// Masking with 63 recovers the base of each combined member: 67 &amp; 63 = 3 and 131 &amp;
        /// 63 = 3, so WarningsExtended and WarningsDetailed both reduce to Warnings.
        /// </summary>
        WarningsExtended = 67,
        Files = 4,
        FilesDetailed = 132,
        Actions = 5,
        ActionsDetailed = 133,
        Rules = 6,
        Pages = 7,
        PagesDetailed = 135,
        Timing = 8,
        Settings = 9,
        System = 10,
        Plugins = 11,
        /// <summary>
        /// Queue at 12 is the largest base value, so every base value lies within the 63 of All.
        /// </summary>
        Queue = 12,
        /// <summary>
        /// The value 63 sets bits 1 through 32 and does not include the 64 or 128 bits.
        /// </summary>
        All = 63
    }

    /// <summary>
    /// Each format is a single bit, so values can be combined.
    /// </summary>
    public enum BarcodeFormat
    {
        /// <summary>
        /// Aztec is the lowest bit; together with DataMatrix 32, MaxiCode 512, Pdf417 1024 and
        /// QrCode 2048 it is left out of the All1D sum.
        /// </summary>
        Aztec = 1,
        Codabar = 2,
        Code39 = 4,
        Code93 = 8,
        /// <summary>
        /// Formats combine by bitwise OR, for example Code128 | QrCode = 16 + 2048 = 2064, and
        /// BarcodeOptions stores such a value as one integer in its Format key.
        /// </summary>
        Code128 = 16,
        DataMatrix = 32,
        Ean8 = 64,
        Ean13 = 128,
        Itf = 256,
        MaxiCode = 512,
        Pdf417 = 1024,
        QrCode = 2048,
        Rss14 = 4096,
        RssExpanded = 8192,
        UpcA = 16384,
        UpcE = 32768,
        /// <summary>
        /// All1D is the sum of the one-dimensional bits: 2+4+8+16+64+128+256+4096+8192+16384+32768
        /// = 61918.
        /// </summary>
        All1D = 61918,
        /// <summary>
        /// UpcEanExtension at 65536 and every member after it lie above 32768, so none of them is
        /// part of All1D.
        /// </summary>
        UpcEanExtension = 65536,
        Msi = 131072,
        Plessey = 262144,
        Imb = 524288,
        /// <summary>
        /// PharmaCode is 1048576, bit 20 counted from zero, which still fits in the int base type.
        /// </summary>
        PharmaCode = 1048576
    }

    public enum OutputMode
    {
        /// <summary>
        /// Default is 0, so a new field of this type starts as Default.
        /// </summary>
        Default = 0,
        Single = 1,
        Multiple = 2
    }

    public enum ToggleState
    {
        /// <summary>
        /// Off 0 and On 1 line up with Convert.ToInt32 of false and true, so a cast of that result
        /// gives the matching member.
        /// </summary>
        Off = 0,
        On = 1
    }

    public enum DetailLevel
    {
        /// <summary>
        /// Minimal starts at 1, so default(DetailLevel) of 0 matches no member.
        /// </summary>
        Minimal = 1,
        Low = 2,
        BelowNormal = 3,
        Normal = 4,
        AboveNormal = 5,
        High = 6,
        /// <summary>
        /// Verbose is 8 and 7 is unused; numeric comparison still orders Verbose above High, but
        /// (DetailLevel)7 is an undefined value.
        /// </summary>
        Verbose = 8,
        Debug = 9,
        Trace = 10
    }

    /// <summary>
    /// Each code carries a message and a severity through ErrorCodeAttribute. The numeric values
    /// are stored and compared elsewhere, so they must not change.
    /// </summary>
    public enum ErrorCode : uint
    {
        /// <summary>
        /// Zero is the only success code. Info and internal codes are non-zero but are not errors.
        /// </summary>
        [ErrorCodeAttribute("Ok", ResultSeverity.Success)]
        Ok = 0u,
        /// <summary>
        /// NothingToDo is 4097 and is declared before NoErrorCallbackData at 4096; declaration
        /// order has no effect on the values or on comparisons.
        /// </summary>
        [ErrorCodeAttribute("Info:Nothing to do", ResultSeverity.Info)]
        NothingToDo = 4097u,
        /// <summary>
        /// The Inner: message prefix goes with Internal severity here and on the next two codes,
        /// while Info: goes with Info severity just above.
        /// </summary>
        [ErrorCodeAttribute("Inner:NoErr CallbackData", ResultSeverity.Internal)]
        NoErrorCallbackData = 4096u,
        [ErrorCodeAttribute("Inner:OkLoadedAnotherFilter", ResultSeverity.Internal)]
        OkLoadedAnotherFilter = 1332429126u,
        [ErrorCodeAttribute("Inner:ChangeFilter", ResultSeverity.Internal)]
        ChangeFilter = 1128688756u,
        [ErrorCodeAttribute("Inner:SpecialCase", ResultSeverity.Internal)]
        SpecialCase = 1399866227u,
        /// <summary>
        /// GeneralError is 1, the only small Error value; the other members must keep distinct
        /// numbers, since two members with one value would share a ToString result.
        /// </summary>
        [ErrorCodeAttribute("General error", ResultSeverity.Error)]
        GeneralError = 1u,
        [ErrorCodeAttribute("Undefined error", ResultSeverity.Error)]
        UndefinedError = 1430614642u,
        [ErrorCodeAttribute("Internal error", ResultSeverity.Error)]
        InternalError = 1229288050u,
        [ErrorCodeAttribute("Unsupported feature", ResultSeverity.Error)]
        UnsupportedFeature = 1433301830u,
        [ErrorCodeAttribute("Not implemented yet", ResultSeverity.Error)]
        NotImplementedYet = 1316243801u,
        [ErrorCodeAttribute("Disabled feature", ResultSeverity.Error)]
        DisabledFeature = 1147761478u,
        [ErrorCodeAttribute("Read error", ResultSeverity.Error)]
        ReadError = 1380282994u,
        [ErrorCodeAttribute("Write error", ResultSeverity.Error)]
        WriteError = 1464169074u,
        [ErrorCodeAttribute("Out of memory", ResultSeverity.Error)]
        OutOfMemory = 1330472301u,
        [ErrorCodeAttribute("Insufficient disk space", ResultSeverity.Error)]
        InsufficientDiskSpace = 1229214576u,
        [ErrorCodeAttribute("Access denied", ResultSeverity.Error)]
        AccessDenied = 1094927438u,
        [ErrorCodeAttribute("Not initialized", ResultSeverity.Error)]
        NotInitialized = 1313435241u,
        [ErrorCodeAttribute("Invalid data exchange ptr", ResultSeverity.Error)]
        InvalidDataExchangePtr = 1229210960u,
        [ErrorCodeAttribute("Empty range", ResultSeverity.Error)]
        EmptyRange = 1164801106u,
        [ErrorCodeAttribute("Empty list", ResultSeverity.Error)]
        EmptyList = 1164801100u,
        [ErrorCodeAttribute("Invalid parameter", ResultSeverity.Error)]
        InvalidParameter = 1231976016u,
        /// <summary>
        /// InvalidOperation and InvalidParameter differ by one, so a code read from storage has to
        /// be compared exactly against the member.
        /// </summary>
        [ErrorCodeAttribute("InvalidOperation: when a method call is invalid for the object's current state", ResultSeverity.Error)]
        InvalidOperation = 1231976015u,
        [ErrorCodeAttribute("Bad number of parameters", ResultSeverity.Error)]
        BadNumberOfParameters = 1113678926u,
        [ErrorCodeAttribute("Undefined action", ResultSeverity.Error)]
        UndefinedAction = 1433297985u,
        [ErrorCodeAttribute("License error", ResultSeverity.Error)]
        LicenseError = 1279869765u,
        [ErrorCodeAttribute("Incorrect password", ResultSeverity.Error)]
        IncorrectPassword = 1230009207u,
        [ErrorCodeAttribute("Needs password", ResultSeverity.Error)]
        NeedsPassword = 1313895287u,
        [ErrorCodeAttribute("Reject not encrypt file password", ResultSeverity.Error)]
        RejectNotEncryptedFilePassword = 1380861254u,
        [ErrorCodeAttribute("Barcode/QR code content is empty", ResultSeverity.Error)]
        BarcodeContentEmpty = 1111705925u,
        [ErrorCodeAttribute("File is encrypted but page isn't", ResultSeverity.Error)]
        FileEncryptedPageNot = 1179206978u,
        [ErrorCodeAttribute("Different permission", ResultSeverity.Error)]
        DifferentPermission = 1147758160u,
        [ErrorCodeAttribute("Bad data", ResultSeverity.Error)]
        BadData = 1113678916u,
        [ErrorCodeAttribute("CRC error", ResultSeverity.Error)]
        CrcError = 1128612690u,
        [ErrorCodeAttribute("Bad open", ResultSeverity.Error)]
        BadOpen = 1113678927u,
        [ErrorCodeAttribute("Unsupported windows version", ResultSeverity.Error)]
        UnsupportedWindowsVersion = 1431197526u,
        [ErrorCodeAttribute("Unknown encoding", ResultSeverity.Error)]
        UnknownEncoding = 1433290094u,
        [ErrorCodeAttribute("Unsupported encoding", ResultSeverity.Error)]
        UnsupportedEncoding = 1432634734u,
        [ErrorCodeAttribute("Item not found", ResultSeverity.Error)]
        ItemNotFound = 1229866606u,
        [ErrorCodeAttribute("End of input stream", ResultSeverity.Error)]
        EndOfInputStream = 1162824019u,
        [ErrorCodeAttribute("Output stream overflow", ResultSeverity.Error)]
        OutputStreamOverflow = 1330859862u,
        [ErrorCodeAttribute("Object busy", ResultSeverity.Error)]
        ObjectBusy = 1331839609u,
        [ErrorCodeAttribute("Process busy", ResultSeverity.Error)]
        ProcessBusy = 1349665397u,
        /// <summary>
        /// Cancel and UserAbort carry Error severity, not Notice, so a filter on severity counts a
        /// cancellation as a failure.
        /// </summary>
        [ErrorCodeAttribute("Cancel", ResultSeverity.Error)]
        Cancel = 1131307884u,
        [ErrorCodeAttribute("User abort", ResultSeverity.Error)]
        UserAbort = 1096970868u,
        [ErrorCodeAttribute("User retry", ResultSeverity.Error)]
        UserRetry = 1383363193u,
        [ErrorCodeAttribute("Input file(s) missing", ResultSeverity.Error)]
        InputFilesMissing = 1229344105u,
        [ErrorCodeAttribute("Append file(s) missing", ResultSeverity.Error)]
        AppendFilesMissing = 1095126377u,
        [ErrorCodeAttribute("File not exists", ResultSeverity.Error)]
        FileNotExists = 1179534712u,
        [ErrorCodeAttribute("File already exists", ResultSeverity.Error)]
        FileAlreadyExists = 1178682744u,
        [ErrorCodeAttribute("Unsupported file type", ResultSeverity.Error)]
        UnsupportedFileType = 1433618004u,
        [ErrorCodeAttribute("File format not supported", ResultSeverity.Error)]
        FileFormatNotSupported = 1179012691u,
        [ErrorCodeAttribute("Archive file format not supported", ResultSeverity.Error)]
        ArchiveFormatNotSupported = 1095126611u,
        [ErrorCodeAttribute("Archive file error", ResultSeverity.Error)]
        ArchiveFileError = 1098008133u,
        [ErrorCodeAttribute("Archive file is corrupt or empty", ResultSeverity.Error)]
        ArchiveCorruptOrEmpty = 1095123781u,
        [ErrorCodeAttribute("Maximum file size exceeded", ResultSeverity.Error)]
        MaxFileSizeExceeded = 1296454469u,
        [ErrorCodeAttribute("Maximum file size exceeded & truncated", ResultSeverity.Error)]
        MaxFileSizeExceededTruncated = 1297303124u,
        [ErrorCodeAttribute("Invalid file size", ResultSeverity.Error)]
        InvalidFileSize = 1229345658u,
        [ErrorCodeAttribute("Bad filename", ResultSeverity.Error)]
        BadFilename = 1111903841u,
        [ErrorCodeAttribute("File IO error", ResultSeverity.Error)]
        FileIoError = 1179209541u,
        [ErrorCodeAttribute("File has zero length", ResultSeverity.Error)]
        FileZeroLength = 1179146828u,
        [ErrorCodeAttribute("File not found", ResultSeverity.Error)]
        FileNotFound = 1179534916u,
        [ErrorCodeAttribute("Files not found, RCFlags.Error", ResultSeverity.Error)]
        FilesNotFound = 1179864646u,
        [ErrorCodeAttribute("File access denied", ResultSeverity.Error)]
        FileAccessDenied = 1178690372u,
        [ErrorCodeAttribute("File is locked", ResultSeverity.Error)]
        FileLocked = 1179208811u,
        [ErrorCodeAttribute("Can't create file", ResultSeverity.Error)]
        CantCreateFile = 1128482409u,
        [ErrorCodeAttribute("Can't create log file", ResultSeverity.Error)]
        CantCreateLogFile = 1128483910u,
        [ErrorCodeAttribute("Can't create output folder", ResultSeverity.Error)]
        CantCreateOutputFolder = 1128484678u,
        [ErrorCodeAttribute("Can't create folder", ResultSeverity.Error)]
        CantCreateFolder = 1128482415u,
        [ErrorCodeAttribute("for IMAP folders etc...", ResultSeverity.Error)]
        InvalidFolder = 1230197830u,
        [ErrorCodeAttribute("File loading failed", ResultSeverity.Error)]
        FileLoadingFailed = 1179403873u,
        [ErrorCodeAttribute("File saving failed", ResultSeverity.Error)]
        FileSavingFailed = 1179862625u,
        [ErrorCodeAttribute("File converting failed", ResultSeverity.Error)]
        FileConvertingFailed = 1178814049u,
        [ErrorCodeAttribute("File type disabled", ResultSeverity.Error)]
        FileTypeDisabled = 1179927657u,
        [ErrorCodeAttribute("Copy file failed", ResultSeverity.Error)]
        CopyFileFailed = 1128679012u,
        [ErrorCodeAttribute("Internet error", ResultSeverity.Error)]
        InternetError = 1231971653u,
        [ErrorCodeAttribute("Http error", ResultSeverity.Error)]
        HttpError = 1215590469u,
        [ErrorCodeAttribute("Ftp error", ResultSeverity.Error)]
        FtpError = 1182036037u,
        [ErrorCodeAttribute("Connect failed", ResultSeverity.Error)]
        ConnectFailed = 1131300460u,
        [ErrorCodeAttribute("Get Email failed", ResultSeverity.Error)]
        GetEmailFailed = 1179469127u,
        [ErrorCodeAttribute("Send Email failed", ResultSeverity.Error)]
        SendEmailFailed = 1179469139u,
        [ErrorCodeAttribute("Email action failed", ResultSeverity.Error)]
        EmailActionFailed = 1162690886u,
        [ErrorCodeAttribute("Smtp connect failed", ResultSeverity.Error)]
        SmtpConnectFailed = 1399669574u,
        [ErrorCodeAttribute("Smtp disconnect failed", ResultSeverity.Error)]
        SmtpDisconnectFailed = 1399669830u,
        [ErrorCodeAttribute("Smtp authentication failed", ResultSeverity.Error)]
        SmtpAuthenticationFailed = 1399669062u,
        [ErrorCodeAttribute("Smtp send failed", ResultSeverity.Error)]
        SmtpSendFailed = 1399673670u,
        [ErrorCodeAttribute("Shell exec error", ResultSeverity.Error)]
        ShellExecError = 1397048690u,
        [ErrorCodeAttribute("Exe launch error", ResultSeverity.Error)]
        ExeLaunchError = 1165511749u,
        [ErrorCodeAttribute("Print error", ResultSeverity.Error)]
        PrintError = 1349676613u,
        [ErrorCodeAttribute("Printer error", ResultSeverity.Error)]
        PrinterError = 1349666162u,
        [ErrorCodeAttribute("Invalid printer name", ResultSeverity.Error)]
        InvalidPrinterName = 1229999713u,
        [ErrorCodeAttribute("Open printer error", ResultSeverity.Error)]
        OpenPrinterError = 1330660722u,
        [ErrorCodeAttribute("No printers found", ResultSeverity.Error)]
        NoPrintersFound = 1313895270u,
        [ErrorCodeAttribute("Some documents print error", ResultSeverity.Error)]
        SomeDocumentsPrintError = 1399091269u,
        [ErrorCodeAttribute("All documents print error", ResultSeverity.Error)]
        AllDocumentsPrintError = 1097101381u,
        [ErrorCodeAttribute("Set selected printer error", ResultSeverity.Error)]
        SetSelectedPrinterError = 1397968965u,
        [ErrorCodeAttribute("COM exception", ResultSeverity.Error)]
        ComException = 1131375941u,
        [ErrorCodeAttribute("COM Server lost", ResultSeverity.Error)]
        ComServerLost = 1131375955u,
        [ErrorCodeAttribute("COM Server creation failed", ResultSeverity.Error)]
        ComServerCreationFailed = 1131375939u,
        [ErrorCodeAttribute("COM Server configuration failed", ResultSeverity.Error)]
        ComServerConfigurationFailed = 1131375943u,
        [ErrorCodeAttribute("Create dispatch error", ResultSeverity.Error)]
        CreateDispatchError = 1148416069u,
        [ErrorCodeAttribute("DDE error", ResultSeverity.Error)]
        DdeError = 1147430213u,
        [ErrorCodeAttribute("Queue is empty", ResultSeverity.Error)]
        QueueEmpty = 1363768133u,
        /// <summary>
        /// ConditionFalse and ConditionTrue both have Error severity, so either outcome of a
        /// condition is reported at the same level.
        /// </summary>
        [ErrorCodeAttribute("Condition is false", ResultSeverity.Error)]
        ConditionFalse = 1128875621u,
        [ErrorCodeAttribute("Condition is true", ResultSeverity.Error)]
        ConditionTrue = 1128879205u,
        [ErrorCodeAttribute("Launch script error", ResultSeverity.Error)]
        LaunchScriptError = 1280537157u,
        [ErrorCodeAttribute("Execute script error", ResultSeverity.Error)]
        ExecuteScriptError = 1163096645u,
        [ErrorCodeAttribute("Syntax error", ResultSeverity.Error)]
        SyntaxError = 1397060210u,
        [ErrorCodeAttribute("Thumbnail missing", ResultSeverity.Error)]
        ThumbnailMissing = 1414359411u,
        [ErrorCodeAttribute("Thumbnail not supported", ResultSeverity.Error)]
        ThumbnailNotSupported = 1414360691u,
        [ErrorCodeAttribute("Bad image file", ResultSeverity.Error)]
        BadImageFile = 1113678921u,
        [ErrorCodeAttribute("Bad image thumbnail", ResultSeverity.Error)]
        BadImageThumbnail = 1113678932u,
        [ErrorCodeAttribute("Image data missing", ResultSeverity.Error)]
        ImageDataMissing = 1229213033u,
        [ErrorCodeAttribute("Rasterization error", ResultSeverity.Error)]
        RasterizationError = 1382106482u,
        [ErrorCodeAttribute("Get page info failed", ResultSeverity.Error)]
        GetPageInfoFailed = 1196443974u,
        [ErrorCodeAttribute("Border not found", ResultSeverity.Error)]
        BorderNotFound = 1114787430u,
        [ErrorCodeAttribute("Solid border color", ResultSeverity.Error)]
        SolidBorderColor = 1396863555u,
        [ErrorCodeAttribute("Size or position mismatch", ResultSeverity.Error)]
        SizeOrPositionMismatch = 1397706829u,
        [ErrorCodeAttribute("Invalid watermark", ResultSeverity.Error)]
        InvalidWatermark = 1230467691u,
        [ErrorCodeAttribute("Incompatible app version", ResultSeverity.Error)]
        IncompatibleAppVersion = 1229025366u,
        [ErrorCodeAttribute("Unsupported app version", ResultSeverity.Error)]
        UnsupportedAppVersion = 1430351958u,
        [ErrorCodeAttribute("Unsupported OS version", ResultSeverity.Error)]
        UnsupportedOsVersion = 1431262038u,
        [ErrorCodeAttribute("Unsupported format for app", ResultSeverity.Error)]
        UnsupportedFormatForApp = 1229342273u,
        [ErrorCodeAttribute("Application is not installed", ResultSeverity.Error)]
        ApplicationNotInstalled = 1097879113u,
        [ErrorCodeAttribute("Bad file list", ResultSeverity.Error)]
        BadFileList = 1113671276u,
        [ErrorCodeAttribute("File extension isn't in list", ResultSeverity.Error)]
        FileExtensionNotInList = 1178945865u,
        [ErrorCodeAttribute("File list is empty", ResultSeverity.Error)]
        FileListEmpty = 1179404613u,
        [ErrorCodeAttribute("Extract embedded file list error", ResultSeverity.Error)]
        ExtractEmbeddedFileListError = 1162234949u,
        [ErrorCodeAttribute("Bad document file", ResultSeverity.Error)]
        BadDocumentFile = 1113670726u,
        [ErrorCodeAttribute("Unsupported document type", ResultSeverity.Error)]
        UnsupportedDocumentType = 1433289812u,
        [ErrorCodeAttribute("Bad or missing settings file", ResultSeverity.Error)]
        BadSettingsFile = 1112493395u,
        [ErrorCodeAttribute("Invalid conversion", ResultSeverity.Error)]
        InvalidConversion = 1229155958u,
        [ErrorCodeAttribute("Impossible operation", ResultSeverity.Error)]
        ImpossibleOperation = 1229803599u,
        [ErrorCodeAttribute("Object is off", ResultSeverity.Error)]
        ObjectIsOff = 1330204518u,
        [ErrorCodeAttribute("Document conversion error", ResultSeverity.Error)]
        DocumentConversionError = 1147366981u,
        [ErrorCodeAttribute("Delete document error", ResultSeverity.Error)]
        DeleteDocumentError = 1145324914u,
        [ErrorCodeAttribute("Stamp file loading failed", ResultSeverity.Error)]
        StampFileLoadingFailed = 1397115974u,
        [ErrorCodeAttribute("Installation error", ResultSeverity.Error)]
        InstallationError = 1232303173u,
        [ErrorCodeAttribute("No pages in range", ResultSeverity.Error)]
        NoPagesInRange = 1313884498u,
        [ErrorCodeAttribute("Invalid page range", ResultSeverity.Error)]
        InvalidPageRange = 1230000711u,
        [ErrorCodeAttribute("Unknown or disabled helper", ResultSeverity.Error)]
        UnknownHelper = 1431258184u,
        [ErrorCodeAttribute("Unknown plugin", ResultSeverity.Error)]
        UnknownPlugin = 1433292903u,
        [ErrorCodeAttribute("Plugin launch error", ResultSeverity.Error)]
        PluginLaunchError = 1347175794u,
        [ErrorCodeAttribute("Plugin terminated unexpectedly", ResultSeverity.Error)]
        PluginTerminated = 1347704185u,
        [ErrorCodeAttribute("Plugin may be damaged", ResultSeverity.Error)]
        PluginDamaged = 1347240516u,
        [ErrorCodeAttribute("Plugin internal error", ResultSeverity.Error)]
        PluginInternalError = 1348946245u,
        [ErrorCodeAttribute("Plugin parameters error", ResultSeverity.Error)]
        PluginParametersError = 1348948037u,
        [ErrorCodeAttribute("Plugin timeout", ResultSeverity.Error)]
        PluginTimeout = 1348949097u,
        [ErrorCodeAttribute("Plugin restart request", ResultSeverity.Error)]
        PluginRestartRequest = 1347572337u,
        [ErrorCodeAttribute("Folder watcher error", ResultSeverity.Error)]
        FolderWatcherError = 1181505349u,
        [ErrorCodeAttribute("Queue extract error", ResultSeverity.Error)]
        QueueExtractError = 1363494258u,
        /// <summary>
        /// AllActionsFailed and SomeActionsFailed share Error severity; only the code itself tells
        /// the two apart.
        /// </summary>
        [ErrorCodeAttribute("All actions failed", ResultSeverity.Error)]
        AllActionsFailed = 1094796908u,
        [ErrorCodeAttribute("Some actions failed", ResultSeverity.Error)]
        SomeActionsFailed = 1396786796u,
        [ErrorCodeAttribute("Rules chain break by condition", ResultSeverity.Error)]
        RulesChainBreak = 1380139586u,
        [ErrorCodeAttribute("Move from input folder error", ResultSeverity.Error)]
        MoveFromInputFolderError = 1296451910u,
        [ErrorCodeAttribute("Plugin settings file read error", ResultSeverity.Error)]
        PluginSettingsReadError = 1885819730u,
        [ErrorCodeAttribute("Plugin settings file write error", ResultSeverity.Error)]
        PluginSettingsWriteError = 1885819735u,
        [ErrorCodeAttribute("Rule load error", ResultSeverity.Error)]
        RuleLoadError = 1380730226u,
        [ErrorCodeAttribute("Rules list is empty", ResultSeverity.Error)]
        RulesListEmpty = 1380731205u,
        [ErrorCodeAttribute("TaskProc init failed", ResultSeverity.Error)]
        TaskProcInitFailed = 1414547782u,
        /// <summary>
        /// These codes use Notice severity, not Error, and callers may treat them differently from
        /// failures.
        /// </summary>
        [ErrorCodeAttribute("Rule disabled", ResultSeverity.Notice)]
        RuleDisabled = 1380215127u,
        [ErrorCodeAttribute("Rule idle", ResultSeverity.Notice)]
        RuleIdle = 1380541548u,
        [ErrorCodeAttribute("Rule paused", ResultSeverity.Notice)]
        RulePaused = 1381201008u,
        /// <summary>
        /// FreeVersionLimitation also has Notice severity, so it ranks above Warning 3 but below
        /// Error 5 in the ResultSeverity order.
        /// </summary>
        [ErrorCodeAttribute("Limitation of the free or unactivated version", ResultSeverity.Notice)]
        FreeVersionLimitation = 1180060777u,
        /// <summary>
        /// ProductDllLoadFailed is the only code with Fatal severity, the highest severity used in
        /// this enum; no code here uses Warning or Critical.
        /// </summary>
        [ErrorCodeAttribute("Failed to load product .DLL", ResultSeverity.Fatal)]
        ProductDllLoadFailed = 1179406404u
    }

    /// <summary>
    /// The phases run 0 to 2 in declaration order, so Start &lt; Process &lt; Finish holds
    /// numerically.
    /// </summary>
    public enum ProcessingPhase
    {
        Start = 0,
        Process = 1,
        Finish = 2
    }

    /// <summary>
    /// Values range from 0 to 255 with large gaps, so every member fits in a byte; Oem at 255 is
    /// the largest.
    /// </summary>
    public enum ColorChannel
    {
        Ansi = 0,
        /// <summary>
        /// Default is 1, not 0; default(ColorChannel) gives Ansi.
        /// </summary>
        Default = 1,
        Symbol = 2,
        Mac = 77,
        ShiftJis = 128,
        Hangeul = 129,
        Johab = 130,
        Gb2312 = 134,
        ChineseBig5 = 136,
        Greek = 161,
        Turkish = 162,
        Vietnamese = 163,
        Hebrew = 177,
        Arabic = 178,
        Baltic = 186,
        Russian = 204,
        Thai = 222,
        EastEurope = 238,
        Oem = 255
    }

    /// <summary>
    /// Several names share one value, for example Sof0 and BaselineDct are both 192. ToString on
    /// such a value may return either name.
    /// </summary>
    public enum ColorSpace
    {
        /// <summary>
        /// The Sof names run 192 to 207 without 196, 200 and 204, then jump to 247.
        /// </summary>
        Sof0 = 192,
        Sof1 = 193,
        Sof2 = 194,
        Sof3 = 195,
        Sof5 = 197,
        Sof6 = 198,
        Sof7 = 199,
        Sof9 = 201,
        Sof10 = 202,
        Sof11 = 203,
        Sof13 = 205,
        Sof14 = 206,
        Sof15 = 207,
        Sof55 = 247,
        /// <summary>
        /// BaselineDct begins a second set of names that repeat the Sof values one for one, from
        /// 192 through 207 and then 247.
        /// </summary>
        BaselineDct = 192,
        ExtendedSequentialDct = 193,
        ProgressiveDct = 194,
        LosslessSequential = 195,
        DifferentialSequentialDct = 197,
        DifferentialProgressiveDct = 198,
        DifferentialLossless = 199,
        ExtendedSequentialArithmetic = 201,
        ProgressiveArithmetic = 202,
        LosslessArithmetic = 203,
        DifferentialSequentialArithmetic = 205,
        DifferentialProgressiveArithmetic = 206,
        DifferentialLosslessArithmetic = 207,
        JpegLs = 247,
        /// <summary>
        /// Unknown is -1, the only member outside 192 to 247; Enum.GetValues sorts by unsigned
        /// magnitude, so it comes last.
        /// </summary>
        Unknown = -1
    }

    public enum PlatformKind
    {
        /// <summary>
        /// None is 1, so default(PlatformKind) of 0 matches no member.
        /// </summary>
        None = 1,
        CcittRle = 2,
        CcittFax3 = 3,
        CcittFax4 = 4,
        Lzw = 5,
        OldJpeg = 6,
        Jpeg = 7,
        AdobeDeflate = 8,
        JbigBw = 9,
        JbigColor = 10,
        /// <summary>
        /// After JbigColor 10 the values jump to 32010, and the largest positive one, PentaxPef, is
        /// 65535, which still fits in the int base type.
        /// </summary>
        Kodak262 = 32010,
        Next = 32766,
        CcittRleWord = 32771,
        PackBits = 32773,
        ThunderScan = 32809,
        KodakKdc = 32867,
        It8CtPad = 32895,
        It8Lw = 32896,
        It8Mp = 32897,
        It8Bl = 32898,
        PixarFilm = 32908,
        PixarLog = 32909,
        Deflate = 32946,
        Dcs = 32947,
        Jbig = 34661,
        SgiLog = 34676,
        SgiLog24 = 34677,
        Jpeg2000 = 34712,
        Jbig2 = 34715,
        /// <summary>
        /// NikonNef 34713 is declared after Jbig2 34715, so declaration order is not numeric order;
        /// Enum.GetValues returns the members sorted by value regardless.
        /// </summary>
        NikonNef = 34713,
        MdiBinary = 34718,
        MdiProgressive = 34719,
        MdiVector = 34720,
        KodakDcr = 65000,
        PentaxPef = 65535,
        /// <summary>
        /// Unknown is -1, which Enum.GetValues places after PentaxPef because it sorts by unsigned
        /// magnitude.
        /// </summary>
        Unknown = -1
    }

    /// <summary>
    /// The order runs from least to most severe starting at Success, so callers can compare values
    /// numerically. Unknown is -1 and sorts below Success.
    /// </summary>
    public enum ResultSeverity
    {
        Success = 0,
        Info = 1,
        Internal = 2,
        /// <summary>
        /// Warning is 3 and Notice is 4, so a test for severity &gt;= Warning also catches the
        /// Notice codes of ErrorCode, such as RuleIdle.
        /// </summary>
        Warning = 3,
        Notice = 4,
        /// <summary>
        /// Error is 5, the severity given to most ErrorCode members.
        /// </summary>
        Error = 5,
        Critical = 6,
        Fatal = 7,
        Unknown = -1
    }

    /// <summary>
    /// Unset is 255, not 0, so a default(OptionFlag) of 0 matches no member.
    /// </summary>
    public enum OptionFlag
    {
        Yes = 1,
        No = 2,
        /// <summary>
        /// Ask is 3, the last of the consecutive values before the jump to Unset at 255.
        /// </summary>
        Ask = 3,
        Unset = 255
    }

    /// <summary>
    /// The values are fixed numeric identifiers. They must be kept exactly as they are, because
    /// they are compared as whole numbers.
    /// </summary>
    public enum PixelType : uint
    {
        /// <summary>
        /// Each value is an opaque identifier; storing one in an int needs an unchecked cast,
        /// because several values lie above int.MaxValue.
        /// </summary>
        Indexed1 = 33620225u,
        Indexed2 = 33620226u,
        Indexed3 = 33620227u,
        Indexed4 = 33620228u,
        Indexed5 = 33620229u,
        Indexed6 = 33620230u,
        Indexed7 = 33620231u,
        Indexed8 = 33620232u,
        Gray1 = 16843009u,
        Gray2 = 16843010u,
        Gray3 = 16843011u,
        Gray4 = 16843012u,
        Gray5 = 16843013u,
        Gray6 = 16843014u,
        Gray7 = 16843015u,
        Gray8 = 16843016u,
        /// <summary>
        /// GrayAlpha8 is 2164326920, above int.MaxValue 2147483647, so the enum needs the uint base
        /// type to hold it.
        /// </summary>
        GrayAlpha8 = 2164326920u,
        Gray12 = 16843020u,
        Gray16 = 16843024u,
        GrayAlpha16 = 2164326928u,
        GrayFloat32 = 16974112u,
        GrayAlphaFloat32 = 2164458016u,
        Bgr8 = 100729608u,
        Bgr12 = 100729612u,
        Ycc8 = 117507080u,
        YccAlpha8 = 2248213512u,
        Ycc12 = 117507084u,
        BgrFloat32 = 100860704u,
        BgrAlphaFloat32 = 2248344608u,
        Rgb8 = 50397960u,
        RgbPremultiplied8 = 1124140040u,
        Rgb12 = 50397964u,
        Rgb16 = 50397968u,
        RgbAlpha4 = 2197881860u,
        RgbAlpha8 = 2197881864u,
        RgbAlpha12 = 2197881868u,
        RgbAlpha16 = 2197881872u,
        RgbHalf16 = 50529040u,
        RgbAlphaHalf16 = 2198012944u,
        RgbFloat32 = 50529056u,
        RgbAlphaFloat32 = 2198012960u,
        Cmyk8 = 67175176u,
        CmykAlpha8 = 2214659080u,
        Cmyk16 = 67175184u,
        CmykAlpha16 = 2214659088u,
        Lab8 = 83952648u,
        LabSigned8 = 83952904u,
        LabAlpha8 = 2231436552u,
        Lab16 = 83952656u,
        LabAlpha16 = 2231436560u,
        /// <summary>
        /// Undefined is a positive fixed value rather than 0, so default(PixelType) matches no
        /// member.
        /// </summary>
        Undefined = 1073676288u
    }

    /// <summary>
    /// Word through Visio are 100..105, the range AppCatalog.IsOfficeProduct tests.
    /// </summary>
    public enum AppKind
    {
        Word = 100,
        Excel = 101,
        PowerPoint = 102,
        Outlook = 103,
        Publisher = 104,
        Visio = 105,
        /// <summary>
        /// OneNote through OtherExt run 1 to 30 without gaps, all below 100, so none of them falls
        /// in the Word-to-Visio range.
        /// </summary>
        OneNote = 1,
        MsProject = 2,
        WordPad = 3,
        Notepad = 4,
        AcrobatReader = 5,
        Acrobat = 6,
        AutoCad = 7,
        TrueView = 8,
        Inventor = 9,
        InventorView = 10,
        DesignReview = 11,
        CorelDraw = 12,
        OpenOffice = 13,
        GhostScript = 14,
        NuancePdf = 15,
        EDrawings = 16,
        SolidWorks = 17,
        SolidEdge = 18,
        Chrome = 19,
        GhostPcl = 20,
        MathCadPrime = 21,
        InDesign = 22,
        Kompas = 23,
        DLL = 24,
        Application = 25,
        Driver = 26,
        Mui = 27,
        Language = 28,
        Font = 29,
        OtherExt = 30
    }

    public enum InstallState
    {
        /// <summary>
        /// NotInstalled is 0, so default(InstallState) reads as NotInstalled.
        /// </summary>
        NotInstalled = 0,
        Installed = 1,
        Unsupported = 2
    }

    /// <summary>
    /// In the order of FormatDetector's table: Zip..GZip are the archives and Jpeg..Heif the
    /// images that FormatDetector.IsArchive and IsImageFormat test by range.
    /// </summary>
    public enum FileSignature
    {
        /// <summary>
        /// Members after Unknown take implicit values one apart, so Doc is 1 and Pdf is 23;
        /// inserting or removing a member shifts every later value, including the range ends used
        /// by FormatDetector.
        /// </summary>
        Unknown = 0,
        Doc,
        Docx,
        Xls,
        Xlsx,
        Ppt,
        Pptx,
        Vsd,
        Vsdx,
        Pub,
        Msg,
        Eml,
        Emlx,
        Ics,
        One,
        Mpp,
        Odt,
        Ods,
        Odp,
        Odg,
        Odf,
        Xps,
        Oxps,
        Pdf,
        Html,
        Mhtml,
        Rtf,
        Wpd,
        Txt,
        Csv,
        Epub,
        Dwg,
        Dxf,
        Eprt,
        Eprtx,
        Easm,
        Easmx,
        Edrw,
        Edrwx,
        Sldprt,
        Sldasm,
        Slddrw,
        Prtdot,
        Asmdot,
        Drwdot,
        ThreeDXml,
        Stl,
        Cals,
        Prt,
        Xpr,
        Asm,
        Xas,
        Step,
        Idw,
        Ipt,
        Iam,
        Ipn,
        Svg,
        Svgz,
        /// <summary>
        /// Jpeg is 59 and Heif is 64, the two ends of the image range.
        /// </summary>
        Jpeg,
        Tiff,
        Png,
        Gif,
        Bmp,
        Heif,
        /// <summary>
        /// Dcx is 65, one past Heif, so it lies outside the Jpeg..Heif range.
        /// </summary>
        Dcx,
        Pcx,
        Tga,
        Psd,
        Jbig,
        Dicom,
        CalsRaster,
        Wmf,
        Snp,
        Pcl,
        Prn,
        Xml,
        PostScript,
        Cgm,
        Dwf,
        Dwfx,
        Cdr,
        Swf,
        Hpgl,
        Zpl,
        Epl,
        Mcdx,
        Mctx,
        Xmcd,
        Dft,
        Pst,
        Ost,
        InDesign,
        Cdw,
        Spw,
        Kdw,
        Vcf,
        /// <summary>
        /// Zip is 97 and GZip is 101, the two ends of the archive range.
        /// </summary>
        Zip,
        Rar,
        SevenZip,
        Tar,
        GZip,
        /// <summary>
        /// P7m is 102, one past GZip, so it is outside the Zip..GZip range.
        /// </summary>
        P7m,
        /// <summary>
        /// Reserved is 103, the largest value in this enum.
        /// </summary>
        Reserved
    }

    public enum ActionItem
    {
        /// <summary>
        /// N is 0, the only member, and so also default(ActionItem); TryReadActionMap uses it as
        /// the fallback value that it discards.
        /// </summary>
        N = 0
    }

    public enum SslMode
    {
        /// <summary>
        /// Default is -1, so default(SslMode) gives Explicit at 0 rather than Default.
        /// </summary>
        Default = -1,
        Explicit = 0,
        Implicit = 1
    }

    public enum AuthMethod
    {
        /// <summary>
        /// Default is 4 and is the only member; default(AuthMethod) is 0, which is not Default.
        /// </summary>
        Default = 4
    }

    /// <summary>
    /// No members are declared, so Enum.IsDefined is false for every value; OverlayOptions starts
    /// HorPos and VerPos at (FitAlignment)1 and reads them from integers, so only the numbers are
    /// stored and compared.
    /// </summary>
    public enum FitAlignment
    {
    }

    public enum FitMode
    {
        /// <summary>
        /// Default is 0, so default(FitMode) is Default.
        /// </summary>
        Default = 0
    }

    public enum ScaleType
    {
        /// <summary>
        /// FitPage is 1, so default(ScaleType) of 0 matches no member.
        /// </summary>
        FitPage = 1
    }

    public enum PageOrientation
    {
        /// <summary>
        /// Unknown is 0, so a new field of this type reads as Unknown until it is set.
        /// </summary>
        Unknown = 0
    }

    public enum CopyMode
    {
        /// <summary>
        /// Fail is 0 and therefore the default; Overwrite has to be chosen explicitly.
        /// </summary>
        Fail = 0,
        Overwrite = 1
    }
}

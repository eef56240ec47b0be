namespace Logging
{
  /// <summary>
  /// Global file scope tags
  /// </summary>
  public static class ConfigKeys
  {
    #region Consts

    /// <summary>
    /// 5 mins in milliseconds - the max time GUI EXE app will wait for one process that it can kill
    /// after file processing timeout elapses
    /// Also see KillHangingProcesses ini file option.
    /// </summary>
    public const int JobTimeoutMs = 300000;

    /// <summary>
    /// Value used as a retry limit wherever it is referenced. Changing it affects all callers.
    /// </summary>
    public const int RetryCount = 5;

    public const int MaxItems = 100;

    /// <summary>
    /// One week in minutes.
    /// </summary>
    public const int MinutesPerWeek = 7 * 24 * 60;

    public const int ReleaseYear = 2018;

    public const int MessageCodeStart = 1124;

    public const int MessageCodeNext = 1125;

    public const int MessageCodeThird = 1126;

    public const int MessageCodeFourth = 1127;
    #endregion

    #region Script XML Terms
    #region Tags
    public const string Query = "Query";

    public const string Result = "Result";

    public const string General = "General";

    /// <summary>
    /// Function
    /// </summary>
    public const string Convert = "Convert";

    /// <summary>
    /// Function
    /// </summary>
    public const string Print = "Print";
    #endregion

    // Class ini header tags
    public const string FileInfo = "FileInfo";
    /// <summary>
    /// The same literal as InterfaceSection. Both names refer to one INI section.
    /// </summary>
    public const string Interface = "Interface";
    public const string Settings = "Settings";
    public const string LoadingSettings = "LoadingSettings";
    public const string ConvertSettings = "ConvertSettings";
    public const string PostProcessing = "PostProcessing";
    public const string MacrosInfo = "MacrosInfo";
    /// <summary>
    /// The same literal as LogSection.
    /// </summary>
    public const string Log = "Log";
    // Int terms
    #region installer ini vars
    /// <summary>
    /// Int
    /// </summary>
    public const string Install = "Install";

    /// <summary>
    /// Int
    /// </summary>
    public const string PassedFilesAction = "PassedFilesAction";

    /// <summary>
    /// Int
    /// </summary>
    public const string FailedFilesAction = "FailedFilesAction";

    /// <summary>
    /// Int
    /// </summary>
    public const string IncomingEMail = "IncomingEMail";

    /// <summary>
    /// Int
    /// </summary>
    public const string Dialog = "Dialog";

    /// <summary>
    /// Int
    /// </summary>
    public const string PagesCollage = "PagesCollage";

    #endregion

    #region misc. ini vars
    /// <summary>
    /// Tag
    /// </summary>
    public const string Job = "Job";

    /// <summary>
    /// Tag
    /// </summary>
    public const string Verb = "Verb";

    /// <summary>
    /// Bool
    /// </summary>
    public const string CanUseTaskLauncher = "CanUseTaskLauncher";

    /// <summary>
    /// String
    /// </summary>
    public const string ErrorDetails = "ErrorDetails";

    /// <summary>
    /// String
    /// </summary>
    public const string Warning = "Warning";

    /// <summary>
    /// String
    /// </summary>
    public const string OutFolder = "OutFolder";

    /// <summary>
    /// FK
    /// </summary>
    public const string StartFolder = "StartFolder";

    /// <summary>
    /// FK
    /// </summary>
    public const string UnableToProcessFolder = "UnableToProcessFolder";

    /// <summary>
    /// FK
    /// </summary>
    public const string OutFormat = "OutFormat";

    /// <summary>
    /// FK
    /// </summary>
    public const string DemoLabel = "DemoLabel";
    #endregion

    #region phorm vars
    /// <summary>
    /// Int
    /// </summary>
    public const string Retcode = "Retcode";

    /// <summary>
    /// FK
    /// </summary>
    public const string Filepath = "Filepath";

    /// <summary>
    /// FK
    /// </summary>
    public const string DstFilepath = "DstFilepath";

    /// <summary>
    /// FK
    /// </summary>
    public const string Files = "Files";

    /// <summary>
    /// Int
    /// </summary>
    public const string ProcessedFilesAction = "ProcessedFilesAction";

    /// <summary>
    /// Int
    /// </summary>
    public const string FailedFilesActionKey = "FailedFilesAction";

    /// <summary>
    /// FK
    /// </summary>
    public const string Archive = "Archive";

    /// <summary>
    /// FK
    /// </summary>
    public const string OriginalFilepath = "OriginalFilepath";

    /// <summary>
    /// Bool
    /// </summary>
    public const string AutoRotate = "AutoRotate";

    /// <summary>
    /// String
    /// </summary>
    public const string DisableAdditionalExts = "DisableAdditionalExts";

    /// <summary>
    /// TAG
    /// </summary>
    public const string StartPrintSession = "StartPrintSession";

    /// <summary>
    /// Int[2]
    /// </summary>
    public const string AdditionalPaperSize = "AdditionalPaperSize";

    /// <summary>
    /// String
    /// </summary>
    public const string FilePrintJobName = "FilePrintJobName";

    /// <summary>
    /// Int
    /// </summary>
    public const string PrintEveryNPagesAsNewPrintJob = "PrintEveryNPagesAsNewPrintJob";

    /// <summary>
    /// Bool
    /// </summary>
    public const string Collate = "Collate";

    /// <summary>
    /// String
    /// </summary>
    public const string ColorMode = "ColorMode";

    /// <summary>
    /// FK
    /// </summary>
    public const string CustomText = "CustomText";

    /// <summary>
    /// Bool
    /// </summary>
    public const string Grayscale = "Grayscale";

    /// <summary>
    /// Bool
    /// </summary>
    public const string CoverPage = "CoverPage";

    /// <summary>
    /// String
    /// </summary>
    public const string CoverPageType = "CoverPageType";

    /// <summary>
    /// FK
    /// </summary>
    public const string CoverPageTemplate = "CoverPageTemplate";

    /// <summary>
    /// FK
    /// </summary>
    public const string EndCoverPageTemplate = "EndCoverPageTemplate";

    /// <summary>
    /// FK
    /// </summary>
    public const string AttachmentsCoverPagePageTemplate = "AttachmentsCoverPagePageTemplate";

    /// <summary>
    /// Int
    /// </summary>
    public const string Copies = "Copies";

    /// <summary>
    /// Int
    /// </summary>
    public const string Copy = "Copy";

    /// <summary>
    /// Int
    /// </summary>
    public const string MaxCopiesPerJob = "MaxCopiesPerJob";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintListTimes = "PrintListTimes";

    /// <summary>
    /// String
    /// </summary>
    public const string DuplexMode = "DuplexMode";

    /// <summary>
    /// String
    /// </summary>
    public const string ExistingFileActions = "ExistingFileActions";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintAsImage = "PrintAsImage";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintCutMarks = "PrintCutMarks";

    /// <summary>
    /// Bool
    /// </summary>
    public const string ConvertAttachments = "ConvertAttachments";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintAttachments = "PrintAttachments";

    /// <summary>
    /// Bool
    /// </summary>
    public const string ExtractAttachments = "ExtractAttachments";

    /// <summary>
    /// Bool
    /// </summary>
    public const string ExtractNestedArchives = "ExtractNestedArchives";

    /// <summary>
    /// Bool
    /// </summary>
    public const string SortAttachments = "SortAttachments";

    /// <summary>
    /// String
    /// </summary>
    public const string UnknownAttachmentAction = "UnknownAttachmentAction";

    /// <summary>
    /// String
    /// </summary>
    public const string Placeholder = "Placeholder";

    /// <summary>
    /// String
    /// </summary>
    public const string PlaceholderPath = "PlaceholderPath";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PutMainDocFilenameBeforeItsAttachmentsInList = "PutMainDocFilenameBeforeItsAttachmentsInList";

    /// <summary>
    /// Bool
    /// </summary>
    public const string KillHangingProcesses = "KillHangingProcesses";

    /// <summary>
    /// Int
    /// </summary>
    public const string CoversTrayID = "CoversTrayID";

    /// <summary>
    /// Int
    /// </summary>
    public const string AllAttachmentCoverTrayID = "AllAttachmentCoverTrayID";

    /// <summary>
    /// Int
    /// </summary>
    public const string AttachmentCoverTrayID = "AttachmentCoverTrayID";

    /// <summary>
    /// Int
    /// </summary>
    public const string FolderCoverTrayID = "FolderCoverTrayID";

    /// <summary>
    /// Bool
    /// </summary>
    public const string RestoreLastSession = "RestoreLastSession";

    /// <summary>
    /// Bool
    /// </summary>
    public const string RecurseSubfolders = "RecurseSubfolders";

    /// <summary>
    /// Int
    /// </summary>
    public const string ReportTrayID = "ReportTrayID";

    /// <summary>
    /// String
    /// </summary>
    public const string ScaleMode = "ScaleMode";

    /// <summary>
    /// Int
    /// </summary>
    public const string ZoomLevel = "ZoomLevel";

    /// <summary>
    /// String
    /// </summary>
    public const string CoverPageMode = "CoverPageMode";

    /// <summary>
    /// Int
    /// </summary>
    public const string SourceTrayID = "SourceTrayID";

    /// <summary>
    /// FK
    /// </summary>
    public const string SrcPwd = "SrcPwd";

    /// <summary>
    /// FK
    /// </summary>
    public const string DstPwd = "DstPwd";

    /// <summary>
    /// String
    /// </summary>
    public const string SubfolderExcludeMasks = "SubfolderExcludeMasks";

    /// <summary>
    /// String
    /// </summary>
    public const string PageRange = "PageRange";

    /// <summary>
    /// Bool
    /// </summary>
    public const string SkipRepeatedPages = "SkipRepeatedPages";

    /// <summary>
    /// String
    /// </summary>
    public const string CorruptFileAction = "CorruptFileAction";

    /// <summary>
    /// String
    /// </summary>
    public const string PageRangeSelection = "PageRangeSelection";

    /// <summary>
    /// String
    /// </summary>
    public const string NotEmptyPages = "NotEmptyPages";

    /// <summary>
    /// Bool
    /// </summary>
    public const string AcceptableBarcodeFormats = "AcceptableBarcodeFormats";

    /// <summary>
    /// String
    /// </summary>
    public const string PageOrientation = "PageOrientation";

    /// <summary>
    /// Int
    /// </summary>
    public const string PaperSizeID = "PaperSizeID";

    /// <summary>
    /// String
    /// </summary>
    public const string PrinterName = "PrinterName";

    /// <summary>
    /// Int[]
    /// </summary>
    public const string PrinterRawDevmode = "PrinterRawDevmode";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintCoverPage = "PrintCoverPage";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintEndCoverPage = "PrintEndCoverPage";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintCoverPageBeforeAttachments = "PrintCoverPageBeforeAttachments";

    /// <summary>
    /// Bool
    /// </summary>
    public const string CoverInTheSamePrintJob = "CoverInTheSamePrintJob";

    /// <summary>
    /// Bool
    /// </summary>
    public const string AttachmentsInTheSamePrintJob = "AttachmentsInTheSamePrintJob";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintFolderCoverPage = "PrintFolderCoverPage";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintFolderCoverForEmptyFolders = "PrintFolderCoverForEmptyFolders";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintReportPage = "PrintReportPage";

    /// <summary>
    /// FK
    /// </summary>
    public const string FolderCoverPageTemplate = "FolderCoverPageTemplate";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintExtraEmptyEvenPageInDuplex = "PrintExtraEmptyEvenPageInDuplex";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintServicePageOnFrontSide = "PrintServicePageOnFrontSide";

    /// <summary>
    /// Int
    /// </summary>
    public const string RasterizationResolution = "RasterizationResolution";

    /// <summary>
    /// Bool
    /// </summary>
    public const string UseAntialiasing = "UseAntialiasing";

    /// <summary>
    /// Bool
    /// </summary>
    public const string SinglePrintJob = "SinglePrintJob";

    /// <summary>
    /// String
    /// </summary>
    public const string PrintJobName = "PrintJobName";

    /// <summary>
    /// Bool
    /// </summary>
    public const string RememberPrinterNameAndSettings = "RememberPrinterNameAndSettings";

    /// <summary>
    /// Bool
    /// </summary>
    public const string RestorePrinterPropertiesOnExit = "RestorePrinterPropertiesOnExit";

    /// <summary>
    /// Int
    /// </summary>
    public const string ResolutionID = "ResolutionID";

    /// <summary>
    /// Bool
    /// </summary>
    public const string ReverseOrder = "ReverseOrder";

    /// <summary>
    /// String
    /// </summary>
    public const string HorAlign = "HorAlign";

    /// <summary>
    /// String
    /// </summary>
    public const string VerAlign = "VerAlign";

    /// <summary>
    /// Int
    /// </summary>
    public const string HorOffset = "HorOffset";

    /// <summary>
    /// Int
    /// </summary>
    public const string VerOffset = "VerOffset";

    /// <summary>
    /// Bool
    /// </summary>
    public const string Overprint = "Overprint";

    /// <summary>
    /// Bool
    /// </summary>
    public const string DisablePrintingEmptyPages = "DisablePrintingEmptyPages";

    /// <summary>
    /// Bool
    /// </summary>
    public const string DrawAnnotations = "DrawAnnotations";

    /// <summary>
    /// Int
    /// </summary>
    public const string VectorizeText = "VectorizeText";

    /// <summary>
    /// String
    /// </summary>
    public const string ExtractIncludeMask = "ExtractIncludeMask";

    /// <summary>
    /// String
    /// </summary>
    public const string ExtractExcludeMask = "ExtractExcludeMask";

    /// <summary>
    /// String
    /// </summary>
    public const string IncludeMask = "IncludeMask";

    /// <summary>
    /// String
    /// </summary>
    public const string ExcludeMask = "ExcludeMask";

    /// <summary>
    /// String
    /// </summary>
    public const string SkipFilesMask = "SkipFilesMask";

    /// <summary>
    /// Int
    /// </summary>
    public const string Timeout = "Timeout";

    /// <summary>
    /// FK
    /// </summary>
    public const string TempFolderPath = "TempFolderPath";

    /// <summary>
    /// Bool
    /// </summary>
    public const string EnableCustomScripts = "EnableCustomScripts";

    /// <summary>
    /// Bool
    /// </summary>
    public const string EnableCallback = "EnableCallback";

    /// <summary>
    /// Int
    /// </summary>
    public const string MsgCount = "MsgCount";

    /// <summary>
    /// Int
    /// </summary>
    public const string Units = "Units";

    /// <summary>
    /// Int
    /// </summary>
    public const string Dpi = "Dpi";

    /// <summary>
    /// Int
    /// </summary>
    public const string RasterImageHelperId = "RasterImageHelperId";

    /// <summary>
    /// Int
    /// </summary>
    public const string RebexMHT2PDFHelperId = "RebexMHT2PDFHelperId";

    /// <summary>
    /// Int
    /// </summary>
    public const string MsgExtractAttachmentsHelperId = "MsgExtractAttachmentsHelperId";

    /// <summary>
    /// Bool
    /// </summary>
    public const string FileList2IniHelperId = "FileList2IniHelperId";

    /// <summary>
    /// Int
    /// </summary>
    public const string OcrHelperId = "OcrHelperId";

    /// <summary>
    /// Int
    /// </summary>
    public const string HelperId = "HelperId";

    /// <summary>
    /// Int
    /// </summary>
    public const string LeaksLimitMb = "LeaksLimitMb";

    /// <summary>
    /// Int
    /// </summary>
    public const string RestartAfterJobs = "RestartAfterJobs";

    /// <summary>
    /// Bool
    /// </summary>
    public const string UseCopyOfTheSourceFile = "UseCopyOfTheSourceFile";

    /// <summary>
    /// String
    /// </summary>
    public const string WorksheetNames = "WorksheetNames";

    /// <summary>
    /// String
    /// </summary>
    public const string WorksheetName = "WorksheetName";

    /// <summary>
    /// Bool
    /// </summary>
    public const string SplitWorksheets = "SplitWorksheets";

    /// <summary>
    /// Bool
    /// </summary>
    public const string HideMainWnd = "HideMainWnd";

    /// <summary>
    /// Bool
    /// </summary>
    public const string RestoreSubfolders = "RestoreSubfolders";

    /// <summary>
    /// Bool
    /// </summary>
    public const string SaveMetadata = "SaveMetadata";

    /// <summary>
    /// Bool
    /// </summary>
    public const string SaveIccProfile = "SaveIccProfile";

    /// <summary>
    /// Bool
    /// </summary>
    public const string ExpandBinaryToReadable = "ExpandBinaryToReadable";

    /// <summary>
    /// String
    /// </summary>
    public const string OutFileNameTemplate = "OutFileNameTemplate";

    /// <summary>
    /// FK
    /// </summary>
    public const string Template = "Template";

    /// <summary>
    /// String
    /// </summary>
    public const string DisabledHelpers = "DisabledHelpers";

    /// <summary>
    /// String
    /// </summary>
    public const string OutFormats = "OutFormats";

    /// <summary>
    /// FK
    /// </summary>
    public const string Language = "Language";

    /// <summary>
    /// String
    /// </summary>
    public const string Region = "Region";

    /// <summary>
    /// Bool
    /// </summary>
    public const string AllowOnly1CopyOfAppAtATime = "AllowOnly1CopyOfAppAtATime";

    /// <summary>
    /// Bool
    /// </summary>
    public const string CheckForUpdates = "CheckForUpdates";

    /// <summary>
    /// Bool
    /// </summary>
    public const string CollectUsageMetrics = "CollectUsageMetrics";

    /// <summary>
    /// String
    /// </summary>
    public const string LogVerbosity = "LogVerbosity";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PagesNumber_ExactButSlowly = "PagesNumber_ExactButSlowly";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintServicePagesOnly = "PrintServicePagesOnly";

    /// <summary>
    /// Int
    /// </summary>
    public const string TrayIdForPages = "TrayIdForPages";

    /// <summary>
    /// String
    /// </summary>
    public const string ColorModeForPages = "ColorModeForPages";

    /// <summary>
    /// Bool
    /// </summary>
    public const string ThisIsAdditionalPage = "ThisIsAdditionalPage";

    /// <summary>
    /// Int
    /// </summary>
    public const string Action = "Action";

    /// <summary>
    /// Bool
    /// </summary>
    public const string DeleteEmptySubfolders = "DeleteEmptySubfolders";

    /// <summary>
    /// Bool
    /// </summary>
    public const string KeepOriginalSubfolders = "KeepOriginalSubfolders";

    /// <summary>
    /// Bool
    /// </summary>
    public const string KeepOutputFilesOnAnyError = "KeepOutputFilesOnAnyError";

    /// <summary>
    /// Bool
    /// </summary>
    public const string KeepOriginalDateTime = "KeepOriginalDateTime";

    /// <summary>
    /// String
    /// </summary>
    public const string MultipageType = "MultipageType";

    /// <summary>
    /// Bool
    /// </summary>
    public const string IsUniqueContent = "IsUniqueContent";

    /// <summary>
    /// String
    /// </summary>
    public const string OcrLanguages = "OcrLanguages";

    /// <summary>
    /// String
    /// </summary>
    public const string DownloadsFolder = "DownloadsFolder";
    #endregion

    #region script phorm variables
    #region Result/Print
    /// <summary>
    /// Int
    /// </summary>
    public const string InsertTo = "InsertTo";

    /// <summary>
    /// Int
    /// </summary>
    public const string SplitStep = "SplitStep";

    #endregion

    #region Result/GIC
    /// <summary>
    /// Bool
    /// </summary>
    public const string CombineFile = "CombineFile";

    /// <summary>
    /// Int
    /// </summary>
    public const string Ocr = "Ocr";

    /// <summary>
    /// Bool
    /// </summary>
    public const string ForPrinting = "ForPrinting";

    /// <summary>
    /// Int
    /// </summary>
    public const string ColorPage_PixelThreshold = "ColorPage_PixelThreshold";

    /// <summary>
    /// Int
    /// </summary>
    public const string ColorPage_ChannelThreshold = "ColorPage_ChannelThreshold";

    /// <summary>
    /// Int
    /// </summary>
    public const string EmptyPage_PixelThreshold = "EmptyPage_PixelThreshold";

    /// <summary>
    /// Int
    /// </summary>
    public const string EmptyPage_ChannelThreshold = "EmptyPage_ChannelThreshold";

    /// <summary>
    /// String
    /// </summary>
    public const string Internal_Cnv_Eng = "Internal_Cnv_Eng";
    #endregion

    #region Result/ExtractContent
    /// <summary>
    /// FK
    /// </summary>
    public const string ExtractedFiles = "ExtractedFiles";

    #endregion

    #region Result/GFMD
    /// <summary>
    /// Bool
    /// </summary>
    public const string GetDetailedInfo = "GetDetailedInfo";

    #endregion

    #region Result/Document
    /// <summary>
    /// Int
    /// </summary>
    public const string PagesCount = "PagesCount";

    /// <summary>
    /// Int
    /// </summary>
    public const string ColorPagesCount = "ColorPagesCount";

    /// <summary>
    /// Int
    /// </summary>
    public const string GrayPagesCount = "GrayPagesCount";

    /// <summary>
    /// Int
    /// </summary>
    public const string AttachmentsCount = "AttachmentsCount";

    /// <summary>
    /// Bool
    /// </summary>
    public const string GetAttachmentsFileList = "GetAttachmentsFileList";
    #endregion

    #region Result/FileInfo
    /// <summary>
    /// FK
    /// </summary>
    public const string Path = "Path";

    /// <summary>
    /// Long
    /// </summary>
    public const string Size = "Size";

    /// <summary>
    /// FK
    /// </summary>
    public const string LastModifiedTime = "LastModifiedTime";

    /// <summary>
    /// FK
    /// </summary>
    public const string MailDeliveryTime = "MailDeliveryTime";

    /// <summary>
    /// Int
    /// </summary>
    public const string MessagesCount = "MessagesCount";

    #endregion

    #region SingleLogInfo
    /// <summary>
    /// Int
    /// </summary>
    public const string Angle = "Angle";

    /// <summary>
    /// Bool
    /// </summary>
    public const string RotationClockwise = "RotationClockwise";

    /// <summary>
    /// String
    /// </summary>
    public const string BackgroundColor = "BackgroundColor";

    /// <summary>
    /// Bool
    /// </summary>
    public const string Interpolate = "Interpolate";
    #endregion

    #region Result/GetEMailMessages
    /// <summary>
    /// Int
    /// </summary>
    public const string Address = "Address";//Message
    /// <summary>
    /// FK
    /// </summary>
    public const string Server = "Server";

    /// <summary>
    /// Byte FK
    /// </summary>
    public const string ServerType = "ServerType";

    /// <summary>
    /// FK
    /// </summary>
    public const string UserName = "UserName";

    /// <summary>
    /// FK
    /// </summary>
    public const string Password = "Password";

    /// <summary>
    /// FK
    /// </summary>
    public const string HostName = "HostName";

    /// <summary>
    /// FK
    /// </summary>
    public const string Url = "Url";

    /// <summary>
    /// Int
    /// </summary>
    public const string Port = "Port";

    /// <summary>
    /// String
    /// </summary>
    public const string SslMode = "SslMode";

    /// <summary>
    /// FK
    /// </summary>
    public const string Authentication = "Authentication";
    #endregion

    #region MailSending
    /// <summary>
    /// FK
    /// </summary>
    public const string FromAddress = "FromAddress";

    /// <summary>
    /// FK
    /// </summary>
    public const string Person = "Person";

    /// <summary>
    /// FK
    /// </summary>
    public const string ToAddress = "ToAddress";

    /// <summary>
    /// FK
    /// </summary>
    public const string ReplyToAddress = "ReplyToAddress";

    /// <summary>
    /// FK
    /// </summary>
    public const string Subject = "Subject";

    /// <summary>
    /// FK
    /// </summary>
    public const string Body = "Body";

    /// <summary>
    /// FK
    /// </summary>
    public const string KeyFile = "KeyFile";

    /// <summary>
    /// FK
    /// </summary>
    public const string KeyFilePassword = "KeyFilePassword";

    /// <summary>
    /// FK
    /// </summary>
    public const string ClientId = "ClientId";

    /// <summary>
    /// FK
    /// </summary>
    public const string ClientSecretValue = "ClientSecretValue";

    /// <summary>
    /// FK
    /// </summary>
    public const string TenantId = "TenantId";
    #endregion

    /// <summary>
    /// Bool
    /// </summary>
    public const string UseInternalEnginesWheneverPossible = "UseInternalEnginesWheneverPossible";

    /// <summary>
    /// Bool
    /// </summary>
    public const string DbgDumpScript = "DbgDumpScript";

    /// <summary>
    /// Bool
    /// </summary>
    public const string CloseAfterJob = "CloseAfterJob";

    /// <summary>
    /// FK
    /// </summary>
    public const string ProductVersion = "ProductVersion";
    #endregion

    #region Result Functions
    // Result functions Journal\Return\Report\***func*** 
    #region Full result function tags
    #region Result/Grand
    /// <summary>
    /// Bool
    /// </summary>
    public const string ConvertFile = "ConvertFile";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintFile = "PrintFile";

    /// <summary>
    /// Bool
    /// </summary>
    public const string PrintFileList = "PrintFileList";

    /// <summary>
    /// Bool
    /// </summary>
    public const string GetDocumentPreview = "GetDocumentPreview";
    #endregion

    #region Result/Document
    /// <summary>
    /// Result function tag for Int
    /// </summary>
    public const string PagesCountLegacy = "PagesCount";

    /// <summary>
    /// Result function tag for Int
    /// </summary>
    public const string ColorBWPagesCount = "ColorBWPagesCount";

    /// <summary>
    /// Result function tag for Bool[]
    /// </summary>
    public const string NotEmptyPagesFlag = "NotEmptyPages";

    /// <summary>
    /// Result function tag for Int[]
    /// </summary>
    public const string PagesWithBarcodes = "PagesWithBarcodes";

    /// <summary>
    /// Result function tag for PaperSize[]
    /// </summary>
    public const string PageSizes = "PageSizes";

    /// <summary>
    /// Result function tag for Color[]
    /// </summary>
    public const string PageColors = "PageColors";

    /// <summary>
    /// Result function tag for Int
    /// </summary>
    public const string AttachmentsCountAlt = "AttachmentsCount";
    #endregion
    #endregion
    #region Result function tags for (almost) all other functions
    /// <summary>
    /// ExtractContent
    /// </summary>
    public const string ExtractContent = "ExtractContent";

    /// <summary>
    /// GetFileMetadata
    /// </summary>
    public const string GetFileMetadata = "GetFileMetadata";

    /// <summary>
    /// GetEMailMessages
    /// </summary>
    public const string GetEMailMessages = "GetEMailMessages";

    /// <summary>
    /// CheckMailBoxSettings
    /// </summary>
    public const string CheckMailBoxSettings = "CheckMailBoxSettings";

    /// <summary>
    /// CheckSmtpSettings
    /// </summary>
    public const string CheckSmtpSettings = "CheckSmtpSettings";

    /// <summary>
    /// DoEMailMessagesAction
    /// </summary>
    public const string DoEMailMessagesAction = "DoEMailMessagesAction";

    /// <summary>
    /// GetFtpItemsList
    /// </summary>
    public const string GetFtpItemsList = "GetFtpItemsList";

    /// <summary>
    /// GetFtpFiles
    /// </summary>
    public const string GetFtpFiles = "GetFtpFiles";

    /// <summary>
    /// UploadFilesToFtp
    /// </summary>
    public const string UploadFilesToFtp = "UploadFilesToFtp";

    /// <summary>
    /// CheckHttpConnection
    /// </summary>
    public const string CheckHttpConnection = "CheckHttpConnection";

    /// <summary>
    /// UploadFilesToHttp
    /// </summary>
    public const string UploadFilesToHttp = "UploadFilesToHttp";

    /// <summary>
    /// SendEMail
    /// </summary>
    public const string SendEMail = "SendEMail";

    /// <summary>
    /// GetPrintFormats
    /// </summary>
    public const string GetPrintFormats = "GetPrintFormats";

    /// <summary>
    /// GetResolvedPrintSettingsForFile
    /// </summary>
    public const string GetResolvedPrintSettingsForFile = "GetResolvedPrintSettingsForFile";

    /// <summary>
    /// PyScript
    /// </summary>
    public const string PyScript = "PyScript";

    /// <summary>
    /// Restart
    /// </summary>
    public const string Restart = "Restart";

    /// <summary>
    /// ConvertExcelToIniFile
    /// </summary>
    public const string ConvertExcelToIniFile = "ConvertExcelToIniFile";

    /// <summary>
    /// CollageFiles
    /// </summary>
    public const string CollageFiles = "CollageFiles";

    /// <summary>
    /// ConvertToCmyk
    /// </summary>
    public const string ConvertToCmyk = "ConvertToCmyk";
    #endregion

    #region keys for Python        
    /// <summary>
    /// Document printing settings
    /// </summary>
    public const string DocumentPrintingSettingsSection = "Document printing settings";

    /// <summary>
    /// Document converting settings
    /// </summary>
    public const string DocumentConvertingSettingsSection = "Document converting settings";

    /// <summary>
    /// List of Documents settings
    /// </summary>
    public const string ListOfDocumentsSettingsSection = "List of Documents settings";

    /// <summary>
    /// List of Files settings
    /// </summary>
    public const string ListOfFilesSettingsSection = "List of Files settings";

    /// <summary>
    /// Page layout
    /// </summary>
    public const string PageLayoutSection = "Page layout";

    /// <summary>
    /// Single print job mode
    /// </summary>
    public const string SinglePrintJobModeSection = "Single print job mode";

    /// <summary>
    /// Attachments
    /// </summary>
    public const string AttachmentsSection = "Attachments";

    /// <summary>
    /// Paper sources
    /// </summary>
    public const string PaperSourcesSection = "Paper sources";

    /// <summary>
    /// Service pages
    /// </summary>
    public const string ServicePagesSection = "Service pages";

    /// <summary>
    /// Multiple pages per sheet
    /// </summary>
    public const string MultiplePagesPerSheetSection = "Multiple pages per sheet";

    /// <summary>
    /// Files and folders
    /// </summary>
    public const string FilesAndFoldersSection = "Files and folders";

    /// <summary>
    /// Post processing
    /// </summary>
    public const string PostProcessingSection = "Post processing";

    /// <summary>
    /// Statistics
    /// </summary>
    public const string StatisticsSection = "Statistics";

    /// <summary>
    /// Interface
    /// </summary>
    public const string InterfaceSection = "Interface";

    /// <summary>
    /// Task processor
    /// </summary>
    public const string TaskProcessorSection = "Task processor";

    /// <summary>
    /// Log
    /// </summary>
    public const string LogSection = "Log";

    /// <summary>
    /// Miscellaneous
    /// </summary>
    public const string MiscellaneousSection = "Miscellaneous";

    /// <summary>
    /// OCR
    /// </summary>
    public const string OcrSection = "OCR";

    /// <summary>
    /// Printer
    /// </summary>
    public const string PrinterSection = "Printer";

    /// <summary>
    /// On program start
    /// </summary>
    public const string OnProgramStartSection = "On program start";

    /// <summary>
    /// On program exit
    /// </summary>
    public const string OnProgramExitSection = "On program exit";

    /// <summary>
    /// Output formats
    /// </summary>
    public const string OutputFormatsSection = "Output formats";

    /// <summary>
    /// File loading settings
    /// </summary>
    public const string FileLoadingSettingsSection = "File loading settings";

    /// <summary>
    /// PDF
    /// </summary>
    public const string PDF = "PDF";

    /// <summary>
    /// HTML
    /// </summary>
    public const string HTML = "HTML";

    /// <summary>
    /// Raster images
    /// </summary>
    public const string RasterImages = "Raster images";

    /// <summary>
    /// Email message format
    /// </summary>
    public const string EmailMessageFormat = "Email message format";

    /// <summary>
    /// PCL
    /// </summary>
    public const string PCL = "PCL";

    /// <summary>
    /// ZPL
    /// </summary>
    public const string ZPL = "ZPL";

    /// <summary>
    /// Excel
    /// </summary>
    public const string Excel = "Excel";

    /// <summary>
    /// PowerPoint
    /// </summary>
    public const string PowerPoint = "PowerPoint";

    /// <summary>
    /// CAD
    /// </summary>
    public const string CAD = "CAD";

    /// <summary>
    /// Word
    /// </summary>
    public const string Word = "Word";

    /// <summary>
    /// TEXT
    /// </summary>
    public const string TEXT = "TEXT";
    #endregion

    public const string MarkerPattern = "(_|_)<*>";
    #endregion
    #endregion

    #region Globals
    /// <summary>
    /// Builds a path beside the executing assembly's location, joined with a backslash. For
    /// example, C:\App\x.dll gives C:\App\py-scripts. The folder is not checked for existence.
    /// </summary>
    public static string GetPyScriptsFolder()
    {
      return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\py-scripts";
    }
    #endregion
  }
}

/*
 * Keeps a fixed table of known desktop applications, each with a progId, executable name and file
 * extensions, and works out on request whether one is installed, where its executable is and which
 * version it has. GetEntry builds a lookup from the shared static table and runs each entry's
 * detection once, passing the catalog's Context logger for tracing. Detection tries the COM server
 * registered for the progId and then any alternative progIds. If that yields nothing, it falls
 * back to an App Paths key or a per-application registry or file probe, then reads the file
 * version to set Status, Version, Edition and a labelled FullName. GetFontFolders uses GetEntry to
 * collect font folders of installed AutoCAD, TrueView and eDrawings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;


namespace Logging
{
  public class AppCatalog
  {
    /// <summary>
    /// Built lazily by GetEntry from KnownApps; the AppEntry objects it holds are the shared static
    /// instances, not per-catalog copies.
    /// </summary>
    private Dictionary<AppKind, AppCatalog.AppEntry> entriesById;
    /// <summary>
    /// Logger handed to FillInfo by GetEntry. Because an entry detects only once, the Context of
    /// the first catalog that asks for an entry decides whether that detection is traced.
    /// </summary>
    public FileLogger Context;

    /// <summary>
    /// Arguments are id, display name, exe name, progId, semicolon-separated extensions and
    /// optional alternative progIds. An empty progId sends detection down the non-COM branch, and
    /// an empty exe name leaves nothing to look up in App Paths there. Each Id must be unique, or
    /// the Dictionary.Add in GetEntry throws.
    /// </summary>
    private static AppCatalog.AppEntry[] KnownApps = new AppCatalog.AppEntry[]
    {
      new AppCatalog.AppEntry(AppKind.Word, "Microsoft Word", "winword.exe", "Word.Application", "doc;docx;rtf;wpc"),
      new AppCatalog.AppEntry(AppKind.Excel, "Microsoft Excel", "excel.exe", "Excel.Application", "xls;xlsx;csv"),
      new AppCatalog.AppEntry(AppKind.PowerPoint, "Microsoft Power Point", "powerpnt.exe", "PowerPoint.Application", "ppt;pptx"),
      new AppCatalog.AppEntry(AppKind.Outlook, "Microsoft Outlook", "outlook.exe", "Outlook.Application", "msg"),
      new AppCatalog.AppEntry(AppKind.Publisher, "Microsoft Publisher", "mspub.exe", "Publisher.Application", "pub"),
      new AppCatalog.AppEntry(AppKind.Visio, "Microsoft Visio", "visio.exe", "Visio.Application", "vsd;vsdx"),
      new AppCatalog.AppEntry(AppKind.OneNote, "OneNote", "", "OneNote.Application", "one"),
      new AppCatalog.AppEntry(AppKind.MsProject, "MsProject", "", "MSProject.Application", "mpp"),
      new AppCatalog.AppEntry(AppKind.WordPad, "WordPad", "wordpad.exe", "", "txt;rtf"),
      new AppCatalog.AppEntry(AppKind.Notepad, "Notepad", "notepad.exe", "", "txt"),
      new AppCatalog.AppEntry(AppKind.AcrobatReader, "Adobe Acrobat Reader", "", "", "pdf"),
      new AppCatalog.AppEntry(AppKind.Acrobat, "Adobe Acrobat", "", "AcroExch.App", "pdf"),
      new AppCatalog.AppEntry(AppKind.AutoCad, "Autodesk AutoCAD", "", "AutoCAD.Application", "dwg;dxf"),
      new AppCatalog.AppEntry(AppKind.TrueView, "Autodesk TrueView", "", "AutoCAD.Application.22", "dwg;dxf", new string[1]
      {
        "AutoCAD.Application.24"
      }),
      new AppCatalog.AppEntry(AppKind.Inventor, "Autodesk Inventor", "", "Inventor.Application", "idw;ipt;iam;ipn"),
      new AppCatalog.AppEntry(AppKind.InventorView, "Autodesk Inventor View", "", "Rubicon.AppCtrl", "idw"),
      new AppCatalog.AppEntry(AppKind.DesignReview, "Autodesk Design Review", "", "DesignReview.ViewsCtrl", "dwf;dwfx"),
      new AppCatalog.AppEntry(AppKind.CorelDraw, "CorelDRAW", "corel", "CorelDRAW.Application", "cdr", new string[1]
      {
        "CorelDRAWSE.Application"
      }),
      new AppCatalog.AppEntry(AppKind.OpenOffice, "Open Office", "soffice.exe", "com.sun.star.ServiceManager", "odt;ods;odp;odg;odf"),
      new AppCatalog.AppEntry(AppKind.GhostScript, "GhostScript", "psdirect.dll", "", "ps;eps"),
      new AppCatalog.AppEntry(AppKind.NuancePdf, "NuancePDF", "", "NuancePDF.App", "pdf"),
      new AppCatalog.AppEntry(AppKind.EDrawings, "eDrawings", "", "EModelView.EModelViewControl", "dwg;dxf"),
      new AppCatalog.AppEntry(AppKind.SolidWorks, "SolidWorks", "SLDWORKS.exe", "SldWorks.Application", "eprt;eprtx;easm;easmx;edrw;edrwx;sldprt;sldasm;slddrw;prtdot;asmdot;drwdot;3dxml;stl;cals;prt;xpr;asm;xas"),
      new AppCatalog.AppEntry(AppKind.SolidEdge, "SolidEdge", "", "SolidEdge.Application", "dft"),
      new AppCatalog.AppEntry(AppKind.Chrome, "Chrome", "chrome.exe", "", "htm;html"),
      new AppCatalog.AppEntry(AppKind.GhostPcl, "GhostPCL", "gpcl6win32.exe", "", "pcl;plt"),
      new AppCatalog.AppEntry(AppKind.MathCadPrime, "MathCAD Prime", "", "MathcadPrime.Application", "mcdx;mctx"),
      new AppCatalog.AppEntry(AppKind.InDesign, "Adobe InDesign", "InDesign.exe", "", "indp;idap;indd;indt;indl;inx;idml;qxd;qxt;indb;joboptions"),
      new AppCatalog.AppEntry(AppKind.Kompas, "KOMPAS-3D", "KOMPAS.Exe", "Kompas.Application.7", "cdw;kdw;spw")
    };

    public AppCatalog.AppEntry GetEntry(AppKind id)
    {
      // First call fills the dictionary, so later lookups are constant time.
      if (this.entriesById == null)
      {
        this.entriesById = new Dictionary<AppKind, AppCatalog.AppEntry>();
        foreach (AppCatalog.AppEntry j in AppCatalog.KnownApps)
          this.entriesById.Add(j.Id, j);
      }
      if (!this.entriesById.ContainsKey(id))
        return null;
      // The returned object is the shared table entry, and FillInfo mutates it in place.
      AppCatalog.AppEntry entry = this.entriesById[id];
      entry.FillInfo(this.Context);
      return entry;
    }

    public static bool IsOfficeProduct(AppKind id)
    {
      // Casting to uint makes values below 100 wrap to large numbers, so a single compare accepts
      // exactly ids 100 through 105; for example 99 becomes 4294967295 and fails.
      if ((uint) ((int) id - 100) <= 5U)
        return true;
      return false;
    }

    /// <summary>
    /// Returns the font folders found, or null when none are found or anything throws. An
    /// exception, such as a missing common program files root, discards folders already collected.
    /// </summary>
    public List<string> GetFontFolders()
    {
      try
      {
        List<string> source = new List<string>();
        AppCatalog.AppEntry autoCad = this.GetEntry(AppKind.AutoCad);
        if (autoCad != null && autoCad.Status == InstallState.Installed)
        {
          // Takes the directory of the resolved executable and appends Fonts, so the folder is
          // only added for an entry whose ExecutablePath was set.
          string fontsFolder = Path.GetDirectoryName(autoCad.ExecutablePath) + "\\Fonts";
          if (DirectoryHelper.Exists(fontsFolder))
            source.Add(fontsFolder);
        }
        AppCatalog.AppEntry trueView = this.GetEntry(AppKind.TrueView);
        if (trueView != null && trueView.Status == InstallState.Installed)
        {
          string fontsFolder = Path.GetDirectoryName(trueView.ExecutablePath) + "\\Fonts";
          if (DirectoryHelper.Exists(fontsFolder))
            source.Add(fontsFolder);
        }
        AppCatalog.AppEntry eDrawings = this.GetEntry(AppKind.EDrawings);
        if (eDrawings != null && eDrawings.Status == InstallState.Installed)
        {
          string[] commonRoots = new string[2]
          {
            Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
            Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86)
          };
          // Searches each common program files root separately, so up to one folder per root can
          // be added.
          foreach (string root in commonRoots)
          {
            bool found = false;
            foreach (DirectoryInfo appFolder in new DirectoryInfo(root).EnumerateDirectories("EDrawings*", SearchOption.TopDirectoryOnly))
            {
              foreach (DirectoryInfo subFolder in new DirectoryInfo(appFolder.FullName).EnumerateDirectories())
              {
                // Case-insensitive substring test, so a name such as "Fonts" or "SystemFonts"
                // matches; the first match ends the search for this root.
                if (subFolder.Name.ToLowerInvariant().Contains("fonts"))
                {
                  source.Add(subFolder.FullName);
                  found = true;
                  break;
                }
              }
              if (found)
                break;
            }
          }
        }
        // Null rather than an empty list signals that no folder was found.
        return EnumerableExtensions.IsNullOrEmpty(source) ? null : source;
      }
      catch
      {
      }
      return null;
    }

    public class AppEntry
    {
      /// <summary>
      /// Fields below are filled by Detect on first use through FillInfo.
      /// </summary>
      public AppKind Id;
      public string DisplayName;
      /// <summary>
      /// Starts as the display name. Detect appends a year or version label, or replaces it with
      /// the display name plus a formatted number.
      /// </summary>
      public string FullName;
      public string ExecutablePath;
      /// <summary>
      /// Semicolon-separated list without dots, taken straight from the table.
      /// </summary>
      public string Extensions;
      public InstallState Status;
      /// <summary>
      /// Set only for Office ids: 2 when the version passes the Office checks, otherwise 0, which
      /// makes the entry Unsupported.
      /// </summary>
      public int Edition;
      /// <summary>
      /// Used for the App Paths lookup only when the entry has no progId. For AutoCAD it is
      /// overwritten with the lower-cased file name of the resolved path.
      /// </summary>
      private string exeName;
      private string progId;
      private string[] alternativeProgIds;
      /// <summary>
      /// Set at the start of Detect, so a failed or early-returning detection is never retried.
      /// </summary>
      private bool filled;
      internal FileLogger Tracer;
      /// <summary>
      /// Defaults to 0.0 until Detect or AssumeUnknownVersion sets it.
      /// </summary>
      public Version Version = new Version();
      /// <summary>
      /// Defaults to true and is changed only in the eDrawings branch of Detect.
      /// </summary>
      public bool Is64Bit = true;

      internal AppEntry(
        AppKind a,
        string h,
        string t,
        string progId,
        string extensions,
        string[] alternativeProgIds = null)
      {
        this.Id = a;
        this.DisplayName = h;
        this.exeName = t;
        this.progId = progId;
        this.Extensions = extensions;
        this.alternativeProgIds = alternativeProgIds;
        // FullName starts equal to the display name so later suffixes append to it.
        this.FullName = h;
        this.ExecutablePath = "";
      }

      /// <summary>
      /// Scans the uninstall keys of the given registry view for the first subkey containing "GPL
      /// Ghostscript". It writes the parsed DisplayVersion into h and the console executable path
      /// into a. Returns true only if that file exists; any exception yields false.
      /// </summary>
      private bool TryFindGhostScript(ref string a, ref Decimal h, RegistryView t)
      {
        try
        {
          RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, t);
          RegistryKey subKey1 = registryKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
          if (subKey1 != null)
          {
            foreach (string subKeyName in subKey1.GetSubKeyNames())
            {
              if (subKeyName.Contains("GPL Ghostscript"))
              {
                try
                {
                  subKey1 = subKey1.OpenSubKey(subKeyName);
                  if (subKey1 != null)
                  {
                    // A version that fails to parse leaves h as TryParse wrote it, which is zero.
                    if (subKey1.GetValue("DisplayVersion") is string input)
                      Decimal.TryParse(input, NumberStyles.Any, (IFormatProvider) CultureInfo.InvariantCulture, out h);
                    a = subKey1.GetValue("UninstallString") as string;
                    a = a.Trim('"');
                    int length = a.LastIndexOf("\\");
                    if (length != -1)
                    {
                      a = a.Substring(0, length) + (t == RegistryView.Registry64 ? "\\bin\\gswin64c.exe" : "\\bin\\gswin32c.exe");
                      return FileHelper.Exists(a);
                    }
                    // A matching key whose uninstall string has no backslash ends the scan with
                    // false.
                    break;
                  }
                }
                catch
                {
                }
              }
            }
          }
        }
        catch
        {
        }
        return false;
      }

      /// <summary>
      /// Reads the default value of the HKLM App Paths key for the given file name. Returns "" when
      /// it is absent, not a string, or the read throws, so callers can test with
      /// IsNullOrEmptyString.
      /// </summary>
      private string GetAppPathFromRegistry(string fileName)
      {
        try
        {
          this.Tracer?.Trace("\"" + fileName + "\": Try to get path from by HKLM...AppPaths");
          if (SystemHelper.GetRegistryValue(RegistryHive.LocalMachine, "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + fileName, "", null, RegistryView.Default) is string path)
          {
            this.Tracer?.Trace("Path found: \"" + path + "\"");
            return path;
          }
        }
        catch
        {
        }
        this.Tracer?.Trace("Path not found");
        return "";
      }

      /// <summary>
      /// Returns true if the progId maps to a registered type and either a running instance can be
      /// attached to or a new instance can be created. An empty progId or an unregistered one gives
      /// false.
      /// </summary>
      private bool IsComAvailable()
      {
        if (StringExtensions.IsNullOrEmptyString(this.progId))
          return false;
        Type typeFromProgId = null;
        try
        {
          typeFromProgId = Type.GetTypeFromProgID(this.progId, false);
          if (typeFromProgId == null)
            return false;
          // Succeeds only when an instance is already running; otherwise it throws COMException
          // and the catch tries to start one.
          Marshal.GetActiveObject(this.progId);
          return true;
        }
        catch (COMException)
        {
          try
          {
            Activator.CreateInstance(typeFromProgId);
            return true;
          }
          catch
          {
          }
        }
        return false;
      }

      /// <summary>
      /// Runs detection at most once per entry. With a Full-verbosity logger it wraps Detect in a
      /// pushed trace entry that is popped afterwards.
      /// </summary>
      internal void FillInfo(FileLogger log)
      {
        if (this.filled)
          return;
        // Trace output is wired in only at Full verbosity. Otherwise Tracer stays null and
        // every trace call is skipped.
        if (log != null && log.Verbosity >= LogWriter.LogDetail.Full)
        {
          this.Tracer = log;
          // Push and Pop bracket Detect so its traces nest under this entry.
          FileLogger.LogEntry entry = log.Push(log.CreateTraceEntry(string.Format("Fill appinfo for {0}", this.Id)));
          this.Detect();
          log.Pop(entry, null);
        }
        else
        {
          this.Detect();
        }
      }

      /// <summary>
      /// Fills ExecutablePath, Status, Version, Edition and FullName. Entries with a progId are
      /// resolved through COM registration with registry fallbacks and per-app adjustments. Entries
      /// without one use dedicated probes or App Paths. Then the file version decides the final
      /// status and label.
      /// </summary>
      private void Detect()
      {
        this.filled = true;
        // Number carries the decimal version used for all comparisons below. Helpers such as
        // TryFindGhostScript and AssumeUnknownVersion update it by ref.
        AppCatalog.AppEntry.DetectionState state;
        state.Entry = this;
        // 1.0 is the default version when nothing better is found.
        state.Number = 1.0m;
        if (!StringExtensions.IsNullOrEmptyString(this.progId))
        {
          Tracer?.Trace("Try get info by progId: \"" + this.progId + "\"");
          SystemHelper.ComServerResolver resolver = new SystemHelper.ComServerResolver(this.progId, this.Tracer);
          if (resolver.Resolve())
          {
            this.ExecutablePath = resolver.ServerPath;
          }
          else
          {
            if (!EnumerableExtensions.IsNullOrEmpty(this.alternativeProgIds))
            {
              foreach (string path in this.alternativeProgIds)
              {
                // Alternatives are resolved without tracing, and the first one that resolves wins.
                resolver = new SystemHelper.ComServerResolver(path, null);
                if (resolver.Resolve())
                {
                  this.ExecutablePath = resolver.ServerPath;
                  break;
                }
              }
            }
          }
          if (Id == AppKind.OpenOffice)
          {
            int length = ExecutablePath.IndexOf("soffice.exe");
            // Keeps the path up to and including the 11 characters of "soffice.exe", dropping any
            // trailing arguments, e.g. "C:\LO\program\soffice.exe -nodefault" becomes
            // "C:\LO\program\soffice.exe".
            if (length != -1)
              ExecutablePath = ExecutablePath.Substring(0, length + 11);
          }
          Tracer?.Trace(StringExtensions.IsNullOrEmptyString(ExecutablePath) ? "App path not found" : "App path found: \"" + ExecutablePath + "\"");
          // Fallback runs only when COM resolution gave no path or a path not on disk, and only
          // the kinds listed below have one; other kinds keep whatever path they had.
          if (StringExtensions.IsNullOrEmptyString(ExecutablePath) || !FileHelper.Exists(ExecutablePath))
          {
            switch (Id)
            {
              case AppKind.Word:
                ExecutablePath = GetAppPathFromRegistry("Winword.exe");
                break;
              case AppKind.Excel:
                ExecutablePath = GetAppPathFromRegistry("Excel.exe");
                break;
              case AppKind.PowerPoint:
                ExecutablePath = GetAppPathFromRegistry("Powerpnt.exe");
                break;
              case AppKind.Outlook:
                ExecutablePath = GetAppPathFromRegistry("Outlook.exe");
                break;
              case AppKind.Publisher:
                ExecutablePath = GetAppPathFromRegistry("MSPub.exe");
                break;
              case AppKind.Visio:
                this.ExecutablePath = this.GetAppPathFromRegistry("Visio.exe");
                // Visio is tried under two executable names, and the second is used only if the
                // first gives nothing.
                if (!StringExtensions.IsNullOrEmptyString(ExecutablePath))
                  break;
                this.ExecutablePath = this.GetAppPathFromRegistry("Visio32.exe");
                break;
              case AppKind.OpenOffice:
                this.ExecutablePath = this.GetAppPathFromRegistry("soffice.exe");
                break;
              case AppKind.MathCadPrime:
                this.Tracer?.Trace("MathCadPrime: trying out the rest");
                try
                {
                  if (SystemHelper.GetRegistryValue(RegistryHive.LocalMachine, "SOFTWARE\\PTC\\Mathcad Prime\\Mathcad Prime 1.0", "InstallPath", null, RegistryView.Default) is string strB)
                  {
                    this.ExecutablePath = PathHelper.CombinePath(strB, "MathCADPrime.exe");
                    this.Tracer?.Trace("Well, may be it is: \"" + this.ExecutablePath + "\"?");
                    break;
                  }
                  this.Tracer?.Trace("Conclusion: not installed");
                  break;
                }
                catch
                {
                  break;
                }
            }
          }
          if (Id == AppKind.AutoCad)
          {
            // The resolved executable's name decides the display name. LT variants are marked
            // Unsupported and skip version reading entirely.
            this.exeName = Path.GetFileName(this.ExecutablePath).ToLowerInvariant();
            if (this.exeName == "acad.exe" || this.exeName == "aclauncher.exe")
              this.DisplayName = "AutoCAD";
            else if (this.exeName == "aclt.exe" || this.exeName == "acadlt.exe")
            {
              this.DisplayName = "AutoCAD LT";
              this.Status = InstallState.Unsupported;
              return;
            }
            else
              this.DisplayName = "AutoCAD " + this.exeName;
          }
          else if (Id == AppKind.Acrobat)
          {
            // Reads the value from the 64-bit view; a value of exactly 1 is treated as not
            // installed and ends detection.
            object packageLevel = SystemHelper.GetRegistryValue(RegistryHive.LocalMachine, "SOFTWARE\\Adobe\\Adobe Acrobat\\DC\\Installer\\", "SCAPackageLevel", null, RegistryView.Registry64);
            if (packageLevel is int)
            {
              int level = (int) packageLevel;
              if (level == 1)
              {
                this.ExecutablePath = null;
                this.Status = InstallState.NotInstalled;
                return;
              }
            }
          }
          else if (Id == AppKind.EDrawings)
          {
            this.Is64Bit = true;
            System.Guid clsid = new System.Guid();
            // resolver is the last one constructed, so for eDrawings this uses the alternative
            // progId resolver if one was tried.
            if (resolver.TryGetClsidFromProgId(ref clsid))
            {
              System.Guid x32Clsid = new System.Guid(954889784, 14800, 17656, 170, 61, 230, 69, 5, 178, 230, 224);
              // Only an exact match with this fixed CLSID clears Is64Bit, which gives FullName
              // "eDrawings x32"; any other CLSID, or a failed lookup, keeps x64.
              this.Is64Bit = clsid.CompareTo(x32Clsid) != 0;
            }
            this.FullName = this.Is64Bit ? "eDrawings x64" : "eDrawings x32";
          }
        }
        else
        {
          if (Id == AppKind.AcrobatReader)
          {
            // The command is typically a quoted executable followed by arguments, so the quote
            // handling below cuts out the executable path.
            this.ExecutablePath = Registry.GetValue(Registry.ClassesRoot?.ToString() + "\\Applications\\AcroRD32.exe\\shell\\Read\\command", "", "") as string;
            if (StringExtensions.IsNullOrEmptyString(this.ExecutablePath))
            {
              this.Tracer?.Trace("AcroRD32.exe not found");
              return;
            }
            if (this.ExecutablePath[0] == '"')
              this.ExecutablePath = this.ExecutablePath.Remove(0, 1);
            int quote = this.ExecutablePath.IndexOf('"');
            // Cuts at the closing quote, e.g. "\"C:\R\AcroRd32.exe\" \"%1\"" becomes
            // "C:\R\AcroRd32.exe".
            if (quote != -1)
              this.ExecutablePath = this.ExecutablePath.Substring(0, quote);
          }
          else if (Id == AppKind.GhostScript)
          {
            // Tries the 64-bit registry view first, and the 32-bit view only if that fails; the
            // success case also leaves the parsed version in state.Number.
            if (!this.TryFindGhostScript(ref this.ExecutablePath, ref state.Number, RegistryView.Registry64) && !this.TryFindGhostScript(ref this.ExecutablePath, ref state.Number, RegistryView.Registry32))
            {
              this.Status = InstallState.NotInstalled;
              this.Tracer?.Trace("GhostScript not found");
              return;
            }
          }
          else if (Id == AppKind.GhostPcl)
          {
            // Looked for only beside the running assembly, in its thirdparty\pcl folder.
            this.ExecutablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\thirdparty\\pcl\\gpcl6win32.exe";
            if (!FileHelper.Exists(this.ExecutablePath))
            {
              this.Tracer?.Trace("GhostPCL is not installed as our thirdparty part");
              this.ExecutablePath = null;
            }
          }
          else if (Id == AppKind.WordPad)
          {
            // Built without an existence check. If the file is missing, the code below still marks
            // the entry Installed with an unknown version.
            this.ExecutablePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Windows NT\\Accessories\\wordpad.exe";
          }
          else if (Id == AppKind.Notepad)
          {
            this.ExecutablePath = Registry.GetValue(Registry.ClassesRoot?.ToString() + "\\Applications\\notepad.exe\\shell\\open\\command", "", "") as string;
            if (StringExtensions.IsNullOrEmptyString(this.ExecutablePath))
            {
              this.Tracer?.Trace("Notepad not found");
              return;
            }
            StringBuilder bufIn = new StringBuilder(1024);
            // Expands variables such as %SystemRoot% into a 1024-character buffer before the
            // remaining % markers are stripped.
            NativeMethods.ExpandEnvironmentStrings(this.ExecutablePath, bufIn, bufIn.Capacity);
            this.ExecutablePath = bufIn.ToString();
            int length;
            // Repeatedly cuts at the last '%', so everything from the first remaining '%' on is
            // removed, e.g. "C:\Windows\notepad.exe %1" becomes "C:\Windows\notepad.exe " and then
            // is trimmed.
            do
            {
              length = this.ExecutablePath.LastIndexOf('%');
              if (length != -1)
                this.ExecutablePath = this.ExecutablePath.Substring(0, length);
              else
                break;
            }
            while (length != -1);
            this.ExecutablePath = this.ExecutablePath.Trim();
          }
          else if (!StringExtensions.IsNullOrEmptyString(this.exeName))
            this.ExecutablePath = GetAppPathFromRegistry(this.exeName);
        }
        // With no path, Status is left unchanged, so an entry never found stays at its default
        // state.
        if (StringExtensions.IsNullOrEmptyString(this.ExecutablePath))
        {
          this.Tracer?.Trace("Path not found. App not installed");
        }
        else
        {
          if (!FileHelper.Exists(this.ExecutablePath))
          {
            // A path that is known but not on disk still counts as installed, with a version
            // guessed by AssumeUnknownVersion.
            this.AssumeUnknownVersion(this.Id, ref state);
            this.Tracer?.Trace("App .exe not found by given path, but we assume that the app is installed with unknown version");
          }
          else
          {
            FileVersionInfo versionInfo;
            try
            {
              versionInfo = FileVersionInfo.GetVersionInfo(this.ExecutablePath);
              // A zero version resource falls back to state.Number. That is 1.0 unless
              // GhostScript's DisplayVersion set it, e.g. 9.54 gives Version 9.5.
              if (versionInfo.FileMajorPart == 0 && versionInfo.FileMinorPart == 0)
              {
                this.Version = new Version((int) state.Number, (int) ((state.Number - (int) state.Number) * 10));
              }
              else
              {
                // Divisor is 10 to the number of digits in the minor part, so the minor becomes a
                // fraction: minor 5 gives 16.5, and minor 12 with major 20 gives 20.12.
                Decimal divisor = (Decimal) Math.Pow(10.0, string.Format("{0}", versionInfo.FileMinorPart).Length);
                int fileMajorPart = versionInfo.FileMajorPart;
                // Major 29 is recorded as 21 in both Number and Version, so eDrawings later labels
                // it 2021 through the default case.
                if (fileMajorPart == 29)
                  fileMajorPart = 21;
                state.Number = (Decimal) fileMajorPart + (Decimal) versionInfo.FileMinorPart / divisor;
                this.Version = new Version(fileMajorPart, versionInfo.FileMinorPart);
              }
            }
            catch
            {
              // A version read failure marks the entry via AssumeUnknownVersion and skips the
              // naming below.
              this.AssumeUnknownVersion(this.Id, ref state);
              return;
            }
            this.Status = InstallState.Installed;
            this.Tracer?.Trace(string.Format("App installed; version: {0}", state.Number));
            int num;
            if (AppCatalog.IsOfficeProduct(this.Id))
            {
              // For version 12 the edition comes from two digits of ProductVersion. With
              // "12.0.6425.1000" the digits are "64", giving Edition 2, and a non-number also
              // gives 2. Values under 64 give 0, and a ProductVersion of 12 characters or fewer
              // leaves Edition at 0.
              if ((int) state.Number == 12)
              {
                if (versionInfo.ProductVersion.Length > 12)
                  this.Edition = !int.TryParse(versionInfo.ProductVersion.Substring(5, 2), out num) || num >= 64 ? 2 : 0;
              }
              else
                this.Edition = state.Number >= 12.0m ? 2 : 0;
              // Office below 12 or with edition 0 is Unsupported but still gets a year suffix
              // below; majors 13 and above 16 get none.
              if (state.Number < 12.0m || this.Edition == 0)
                this.Status = InstallState.Unsupported;
              switch ((int) state.Number)
              {
                case 8:
                  this.FullName += " 97";
                  break;
                case 9:
                  this.FullName += " 2000";
                  break;
                case 10:
                  this.FullName += " 2002";
                  break;
                case 11:
                  this.FullName += " 2003";
                  break;
                case 12:
                  this.FullName += " 2007";
                  break;
                case 14:
                  this.FullName += " 2010";
                  break;
                case 15:
                  this.FullName += " 2013";
                  break;
                case 16:
                  this.FullName += " 2016";
                  break;
              }
            }
            else
            {
              switch (this.Id)
              {
                case AppKind.OneNote:
                case AppKind.MsProject:
                case AppKind.CorelDraw:
                case AppKind.DesignReview:
                case AppKind.OpenOffice:
                case AppKind.GhostScript:
                case AppKind.SolidWorks:
                  // Replaces FullName with one decimal place, e.g. DisplayName "SolidWorks" and
                  // Number 27.35 give "SolidWorks 27.4".
                  this.FullName = this.DisplayName + " " + state.Number.ToString("N1", CultureInfo.InvariantCulture);
                  break;
                case AppKind.Acrobat:
                case AppKind.AcrobatReader:
                  // Acrobat and Reader below 5.0 are Unsupported.
                  if (state.Number < 5.0m)
                    this.Status = InstallState.Unsupported;
                  this.FullName = this.DisplayName + " " + state.Number.ToString("N1", CultureInfo.InvariantCulture);
                  break;
                case AppKind.NuancePdf:
                  // The bound is 1.2, not 12.
                  if (state.Number < 1.2m)
                    this.Status = InstallState.Unsupported;
                  break;
                case AppKind.EDrawings:
                  // Known majors map to fixed years; any other major becomes 2000 plus the major,
                  // e.g. 25 gives 2025.
                  switch ((int) state.Number)
                  {
                    case 27:
                      num = 2019;
                      break;
                    case 28:
                      num = 2020;
                      break;
                    case 30:
                      num = 2022;
                      break;
                    case 31:
                      num = 2023;
                      break;
                    case 32:
                      num = 2024;
                      break;
                    default:
                      num = 2000 + (int) state.Number;
                      break;
                  }
                  this.FullName = $"{this.DisplayName} {num}";
                  break;
                case AppKind.AutoCad:
                case AppKind.TrueView:
                  // AutoCAD and TrueView below 15.0 are Unsupported, but they are still named from
                  // the table.
                  if (state.Number < 15.0m)
                    this.Status = InstallState.Unsupported;
                  // Looked up by major and first decimal digit; two majors, 19 and 25 with minor
                  // 1, share the label 2014.
                  AppCatalog.AppEntry.VersionMapping[] mappings = new AppCatalog.AppEntry.VersionMapping[18]
                  {
                    new AppCatalog.AppEntry.VersionMapping(15, 0, "2000"),
                    new AppCatalog.AppEntry.VersionMapping(15, 1, "2000i"),
                    new AppCatalog.AppEntry.VersionMapping(15, 6, "2002"),
                    new AppCatalog.AppEntry.VersionMapping(16, 0, "2004"),
                    new AppCatalog.AppEntry.VersionMapping(16, 1, "2005"),
                    new AppCatalog.AppEntry.VersionMapping(16, 2, "2006"),
                    new AppCatalog.AppEntry.VersionMapping(17, 0, "2007"),
                    new AppCatalog.AppEntry.VersionMapping(17, 1, "2008"),
                    new AppCatalog.AppEntry.VersionMapping(17, 2, "2009"),
                    new AppCatalog.AppEntry.VersionMapping(18, 0, "2010"),
                    new AppCatalog.AppEntry.VersionMapping(18, 1, "2011"),
                    new AppCatalog.AppEntry.VersionMapping(18, 2, "2012"),
                    new AppCatalog.AppEntry.VersionMapping(19, 0, "2013"),
                    new AppCatalog.AppEntry.VersionMapping(19, 1, "2014"),
                    new AppCatalog.AppEntry.VersionMapping(25, 1, "2014"),
                    new AppCatalog.AppEntry.VersionMapping(20, 0, "2015"),
                    new AppCatalog.AppEntry.VersionMapping(20, 1, "2016"),
                    new AppCatalog.AppEntry.VersionMapping(28, 0, "2018")
                  };
                  int major = (int) state.Number;
                  // Takes only the first decimal digit: Number 20.1 gives minor 1 and label 2016,
                  // and 20.12 gives minor 1 as well.
                  int minor = (int) ((state.Number - (int) state.Number) * 10);
                  string yearLabel = "";
                  for (int index = 0; index < mappings.Length; ++index)
                  {
                    if (major == mappings[index].MajorVersion && minor == mappings[index].MinorVersion)
                    {
                      yearLabel = " " + mappings[index].YearLabel;
                      break;
                    }
                  }
                  if (string.IsNullOrEmpty(yearLabel))
                  {
                    // No match replaces FullName with DisplayName, Version and minor, e.g.
                    // "AutoCAD 24.1.1 Unknown version".
                    this.FullName = $"{this.DisplayName} {this.Version}.{minor} Unknown version";
                    break;
                  }
                  this.FullName += yearLabel;
                  break;
              }
            }
          }
        }
      }

      /// <summary>
      /// Non-Office apps are always marked Installed with version 1.0 and " unknown version".
      /// Office apps take their version from the progId's CurVer key, and if that fails nothing is
      /// changed and Status is not set.
      /// </summary>
      private void AssumeUnknownVersion(AppKind id, ref AppCatalog.AppEntry.DetectionState state)
      {
        if (AppCatalog.IsOfficeProduct(id))
        {
          foreach (AppCatalog.AppEntry app in AppCatalog.KnownApps)
          {
            if (app.Id == id)
            {
              // E.g. a CurVer of "Word.Application.16" gives 16, FullName gains " version 16", and
              // the entry becomes Installed.
              int version = AppCatalog.AppEntry.GetVersionFromProgId(app.progId);
              if (version != -1)
              {
                state.Number = version;
                this.Version = new Version(version, 0);
                this.FullName += string.Format(" version {0}", version);
                this.Status = InstallState.Installed;
              }
              return;
            }
          }
        }
        state.Number = Decimal.One;
        this.Version = new Version(1, 0);
        this.FullName += " unknown version";
        this.Status = InstallState.Installed;
      }

      /// <summary>
      /// Reads HKCR\progId\CurVer and returns the integer after "progId." only if the value starts
      /// with that prefix and the rest parses entirely. For example "Excel.Application.16" gives
      /// 16, while "Excel.Application.16.1" or a read error gives -1.
      /// </summary>
      internal static int GetVersionFromProgId(string progId)
      {
        try
        {
          string registryKeyValue = SystemHelper.GetRegistryString(RegistryHive.ClassesRoot, progId + "\\CurVer", "", null, RegistryView.Default);
          int result;
          if (registryKeyValue != null && registryKeyValue.StartsWith(progId + ".") && int.TryParse(registryKeyValue.Substring(progId.Length + 1), out result))
            return result;
        }
        catch
        {
        }
        return -1;
      }

      /// <summary>
      /// Pairs a major and single-digit minor with a year label for the AutoCAD and TrueView lookup
      /// in Detect.
      /// </summary>
      private class VersionMapping
      {
        public byte MajorVersion;
        public byte MinorVersion;
        public string YearLabel;

        public VersionMapping(byte major, byte minor, string yearLabel)
        {
          this.MajorVersion = major;
          this.MinorVersion = minor;
          this.YearLabel = yearLabel;
        }
      }

      /// <summary>
      /// Passed by ref so helpers can update the version number in place during one Detect call.
      /// </summary>
      [StructLayout(LayoutKind.Auto)]
      private struct DetectionState
      {
        /// <summary>
        /// Decimal version with the minor as a fraction, e.g. 16.5; starts at 1.0 in Detect.
        /// </summary>
        public Decimal Number;
        public AppCatalog.AppEntry Entry;
      }
    }
  }
}

/*
 * Detects the running Windows release once, in the static constructor, and exposes it through
 * static read-only properties. Version numbers start from Environment.OSVersion, then GetWin9xEra
 * or GetWinNTEra picks a Release value, correcting the numbers through SystemHelper, GetVersionEx
 * or RtlGetVersion. ProductName is then derived from Release, and for Vista and later Edition is
 * filled from the product type that GetProductInfo reports. DisplayName joins these values into
 * one readable string.
 */
using System;
using System.Runtime.InteropServices;

namespace Logging
{
  public class WindowsVersion
  {
    /// <summary>
    /// Declaration order matters: the Edition lookup runs only for values at or after WindowsVista,
    /// which includes every server release declared after it, so new members must be placed with
    /// that comparison in mind. Unknown is -1, below every other value.
    /// </summary>
    public enum WindowsRelease
    {
      Windows95,
      Windows95Osr1,
      Windows95Osr2,
      Windows98,
      Windows98SecondEdition,
      WindowsMe,
      WindowsNt351,
      WindowsNt4,
      Windows2000,
      WindowsXp,
      Windows2003,
      WindowsVista,
      Windows7,
      Windows2008,
      Windows2008R2,
      Windows2012,
      Windows2012R2,
      Windows8,
      Windows81,
      Windows10,
      Windows2016,
      Windows2019,
      Windows11,
      Unknown = -1
    }

    /// <summary>
    /// Stays Unknown when no branch recognises the version, for example NT 6.4 with a sku other
    /// than 1.
    /// </summary>
    public static WindowsRelease Release { get; private set; } = WindowsRelease.Unknown;

    /// <summary>
    /// Short name derived from Release, such as Win10 or Win2008_R2; it stays Unknown while Release
    /// is Unknown.
    /// </summary>
    public static string ProductName { get; private set; } = "Unknown";

    public static string DisplayName
    {
      get
      {
        // Expands the short name, so Win10 becomes Windows 10 and Win2008_R2 becomes Windows
        // 2008_R2.
        string name = ProductName.Replace("Win", "Windows ");
        if (!StringExtensions.IsNullOrEmptyString(Edition))
        {
          // Editions that already name Windows 10 lose that prefix so the release is not named
          // twice: Win10 with Windows 10 Pro at 10.0.19045 gives Windows 10 Pro (Version
          // 10.0.19045).
          if (Edition.StartsWith("Windows 10 "))
            name = name + " " + Edition.Replace("Windows 10 ", "");
          else
            name = name + " " + Edition;
        }
        // Uses the version fields after detection, so the numbers include the SystemHelper and
        // RtlGetVersion corrections.
        return name + " (Version " + MajorVersion.ToString() + "." + MinorVersion.ToString() + "." + BuildNumber.ToString() + ")";
      }
    }

    /// <summary>
    /// Empty before Vista or when GetProductInfo throws; otherwise edition text or the raw product
    /// type in hex.
    /// </summary>
    public static string Edition { get; private set; } = "";

    public static int MinorVersion { get; private set; }

    /// <summary>
    /// For 6.2 and later it may be replaced by SystemHelper's value, so it can differ from
    /// Environment.OSVersion.
    /// </summary>
    public static int MajorVersion { get; private set; }

    /// <summary>
    /// Taken from OSVersion, then replaced by the RtlGetVersion value when DetectBuildRelease runs.
    /// </summary>
    public static int BuildNumber { get; private set; }

    /// <summary>
    /// Set only by DetectBuildRelease; otherwise it stays 0 and is passed to GetProductInfo as 0.
    /// </summary>
    public static int ServicePackMajor { get; private set; } = 0;

    public static int ServicePackMinor { get; private set; } = 0;

    /// <summary>
    /// Runs once, before any static member is used, so every property already holds detected values
    /// when read.
    /// </summary>
    static WindowsVersion()
    {
      if (Release != WindowsRelease.Unknown)
        return;
      // The instance exists only to call the private detection methods; all results go to static
      // properties.
      new WindowsVersion().GetWindowsVersion();
    }

    private void GetWindowsVersion()
    {
      // Seeds the version fields, which the platform branches may then overwrite.
      System.OperatingSystem version = Environment.OSVersion;
      MajorVersion = version.Version.Major;
      MinorVersion = version.Version.Minor;
      BuildNumber = version.Version.Build;
      // Platforms other than these two, such as Unix, match neither case and leave Release
      // Unknown.
      switch (version.Platform)
      {
        case PlatformID.Win32Windows:
          GetWin9xEra(version);
          break;
        case PlatformID.Win32NT:
          GetWinNTEra(version);
          break;
      }
      // Must follow the platform branch because it reads the Release that branch sets; an
      // unmatched Release leaves ProductName as Unknown.
      switch (Release)
      {
        case WindowsRelease.Windows95:
          ProductName = "Win95";
          break;
        case WindowsRelease.Windows95Osr1:
          ProductName = "Win95_OSR1";
          break;
        case WindowsRelease.Windows95Osr2:
          ProductName = "Win95_OSR2";
          break;
        case WindowsRelease.Windows98:
          ProductName = "Win98";
          break;
        case WindowsRelease.Windows98SecondEdition:
          ProductName = "Win98_SE";
          break;
        case WindowsRelease.WindowsMe:
          ProductName = "WinME";
          break;
        case WindowsRelease.WindowsNt351:
          ProductName = "WinNT351";
          break;
        case WindowsRelease.WindowsNt4:
          ProductName = "WinNT4";
          break;
        case WindowsRelease.Windows2000:
          ProductName = "Win2000";
          break;
        case WindowsRelease.WindowsXp:
          ProductName = "WinXP";
          break;
        case WindowsRelease.Windows2003:
          ProductName = "Win2003";
          break;
        case WindowsRelease.WindowsVista:
          ProductName = "WinVista";
          break;
        case WindowsRelease.Windows7:
          ProductName = "Win7";
          break;
        case WindowsRelease.Windows2008:
          ProductName = "Win2008";
          break;
        case WindowsRelease.Windows2008R2:
          ProductName = "Win2008_R2";
          break;
        case WindowsRelease.Windows2012:
          ProductName = "Win2012";
          break;
        case WindowsRelease.Windows2012R2:
          ProductName = "Win2012_R2";
          break;
        case WindowsRelease.Windows8:
          ProductName = "Win8";
          break;
        case WindowsRelease.Windows81:
          ProductName = "Win8.1";
          break;
        case WindowsRelease.Windows10:
          ProductName = "Win10";
          break;
        case WindowsRelease.Windows2016:
          ProductName = "Win2016";
          break;
        case WindowsRelease.Windows2019:
          ProductName = "Win2019";
          break;
        case WindowsRelease.Windows11:
          ProductName = "Win11";
          break;
      }
      // Any exception from the native call is swallowed, leaving Edition empty.
      try
      {
        // Compares by enum order, so this holds for Vista and every member declared after it, and
        // never for Unknown.
        if (Release >= WindowsRelease.WindowsVista)
        {
          // Uses the version and service pack values gathered above, so it depends on GetWinNTEra
          // and DetectBuildRelease having already run.
          NativeMethods.GetProductInfo(MajorVersion, MinorVersion, ServicePackMajor, ServicePackMinor, out int productType);
          // Maps known product type codes to edition text; entries that start with Windows 10 have
          // that prefix stripped by DisplayName.
          switch (productType)
          {
            case 0:
              Edition = "An unknown product";
              break;
            case 1:
              Edition = "Ultimate";
              break;
            case 2:
              Edition = "Home Basic";
              break;
            case 3:
              Edition = "Home Premium";
              break;
            case 4:
              Edition = "Windows 10 Enterprise";
              break;
            case 5:
              Edition = "Home Basic N";
              break;
            case 6:
              Edition = "Business";
              break;
            case 7:
              Edition = "Server Standard (full installation. For Server Core installations of Windows Server 2012 and later, use the method, Determining whether Server Core is running.)";
              break;
            case 8:
              Edition = "Server Datacenter (full installation. For Server Core installations of Windows Server 2012 and later, use the method, Determining whether Server Core is running.)";
              break;
            case 9:
              Edition = "Windows Small Business Server";
              break;
            case 10:
              Edition = "Server Enterprise (full installation)";
              break;
            case 11:
              Edition = "Starter";
              break;
            case 12:
              Edition = "Server Datacenter (core installation, Windows Server 2008 R2 and earlier)";
              break;
            case 13:
              Edition = "Server Standard (core installation, Windows Server 2008 R2 and earlier)";
              break;
            case 14:
              Edition = "Server Enterprise (core installation)";
              break;
            case 15:
              Edition = "Server Enterprise for Itanium-based Systems";
              break;
            case 16:
              Edition = "Business N";
              break;
            case 17:
              Edition = "Web Server (full installation)";
              break;
            case 18:
              Edition = "HPC Edition";
              break;
            case 19:
              Edition = "Windows Storage Server 2008 R2 Essentials";
              break;
            case 20:
              Edition = "Storage Server Express";
              break;
            case 21:
              Edition = "Storage Server Standard";
              break;
            case 22:
              Edition = "Storage Server Workgroup";
              break;
            case 23:
              Edition = "Storage Server Enterprise";
              break;
            case 24:
              Edition = "Windows Server 2008 for Windows Essential Server Solutions";
              break;
            case 25:
              Edition = "Small Business Server Premium";
              break;
            case 26:
              Edition = "Home Premium N";
              break;
            case 27:
              Edition = "Windows 10 Enterprise N";
              break;
            case 28:
              Edition = "Ultimate N";
              break;
            case 29:
              Edition = "Web Server (core installation)";
              break;
            case 30:
              Edition = "Windows Essential Business Server Management Server";
              break;
            case 31:
              Edition = "Windows Essential Business Server Security Server";
              break;
            case 32:
              Edition = "Windows Essential Business Server Messaging Server";
              break;
            case 33:
              Edition = "Server Foundation";
              break;
            case 34:
              Edition = "Windows Home Server 2011";
              break;
            case 35:
              Edition = "Windows Server 2008 without Hyper-V for Windows Essential Server Solutions";
              break;
            case 36:
              Edition = "Server Standard without Hyper-V";
              break;
            case 37:
              Edition = "Server Datacenter without Hyper-V (full installation)";
              break;
            case 38:
              Edition = "Server Enterprise without Hyper-V (full installation)";
              break;
            case 39:
              Edition = "Server Datacenter without Hyper-V (core installation)";
              break;
            case 40:
              Edition = "Server Standard without Hyper-V (core installation)";
              break;
            case 41:
              Edition = "Server Enterprise without Hyper-V (core installation)";
              break;
            case 42:
              Edition = "Microsoft Hyper-V Server";
              break;
            case 43:
              Edition = "Storage Server Express (core installation)";
              break;
            case 44:
              Edition = "Storage Server Standard (core installation)";
              break;
            case 45:
              Edition = "Storage Server Workgroup (core installation)";
              break;
            case 46:
              Edition = "Storage Server Enterprise (core installation)";
              break;
            case 47:
              Edition = "Starter N";
              break;
            case 48:
              Edition = "Windows 10 Pro";
              break;
            case 49:
              Edition = "Windows 10 Pro N";
              break;
            case 50:
              Edition = "Windows Small Business Server 2011 Essentials";
              break;
            case 51:
              Edition = "Server For SB Solutions";
              break;
            case 52:
              Edition = "Server Solutions Premium";
              break;
            case 53:
              Edition = "Server Solutions Premium (core installation)";
              break;
            case 54:
              Edition = "Server For SB Solutions EM";
              break;
            case 55:
              Edition = "Server For SB Solutions EM";
              break;
            case 56:
              Edition = "Windows MultiPoint Server";
              break;
            case 59:
              Edition = "Windows Essential Server Solution Management";
              break;
            case 60:
              Edition = "Windows Essential Server Solution Additional";
              break;
            case 61:
              Edition = "Windows Essential Server Solution Management SVC";
              break;
            case 62:
              Edition = "Windows Essential Server Solution Additional SVC";
              break;
            case 63:
              Edition = "Small Business Server Premium (core installation)";
              break;
            case 64:
              Edition = "Server Hyper Core V";
              break;
            case 66:
              Edition = "Not supported";
              break;
            case 67:
              Edition = "Not supported";
              break;
            case 68:
              Edition = "Not supported";
              break;
            case 69:
              Edition = "Not supported";
              break;
            case 70:
              Edition = "Windows 10 Enterprise E";
              break;
            case 71:
              Edition = "Not supported";
              break;
            case 72:
              Edition = "Windows 10 Enterprise Evaluation";
              break;
            case 76:
              Edition = "Windows MultiPoint Server Standard (full installation)";
              break;
            case 77:
              Edition = "Windows MultiPoint Server Premium (full installation)";
              break;
            case 79:
              Edition = "Server Standard (evaluation installation)";
              break;
            case 80:
              Edition = "Server Datacenter (evaluation installation)";
              break;
            case 84:
              Edition = "Windows 10 Enterprise N Evaluation";
              break;
            case 95:
              Edition = "Storage Server Workgroup (evaluation installation)";
              break;
            case 96:
              Edition = "Storage Server Standard (evaluation installation)";
              break;
            case 98:
              Edition = "Windows 10 Home N";
              break;
            case 99:
              Edition = "Windows 10 Home China";
              break;
            case 100:
              Edition = "Windows 10 Home Single Language";
              break;
            case 101:
              Edition = "Windows 10 Home";
              break;
            case 103:
              Edition = "Professional with Media Center";
              break;
            case 104:
              Edition = "Windows 10 Mobile";
              break;
            case 121:
              Edition = "Windows 10 Education";
              break;
            case 122:
              Edition = "Windows 10 Education N";
              break;
            case 125:
              Edition = "Windows 10 Enterprise 2015 LTSB";
              break;
            case 126:
              Edition = "Windows 10 Enterprise 2015 LTSB N";
              break;
            case 130:
              Edition = "Windows 10 Enterprise 2015 LTSB N Evaluation";
              break;
            case 123:
              Edition = "Windows 10 IoT Core";
              break;
            case 131:
              Edition = "Windows 10 IoT Core Commercial";
              break;
            case 129:
              Edition = "Windows 10 Enterprise 2015 LTSB Evaluation";
              break;
            case 133:
              Edition = "Windows 10 Mobile Enterprise";
              break;
            case 145:
              Edition = "Server Datacenter, Semi-Annual Channel (core installation)";
              break;
            case 146:
              Edition = "Server Standard, Semi-Annual Channel (core installation)";
              break;
            case 161:
              Edition = "Windows 10 Pro for Workstations";
              break;
            case 162:
              Edition = "Windows 10 Pro for Workstations N";
              break;
            default:
              // Unlisted codes are kept as eight hex digits, so 300 becomes 0x0000012C.
              Edition = $"0x{productType:X8}";
              break;
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Tells the 9x releases apart by minor version only, namely 0, 10 and 90; any other minor
    /// leaves Release Unknown.
    /// </summary>
    private void GetWin9xEra(System.OperatingSystem osVersion)
    {
      switch (osVersion.Version.Minor)
      {
        case 0:
          Release = WindowsRelease.Windows95;
          break;
        case 10:
          Release = osVersion.Version.Revision.ToString() == "2222A" ? WindowsRelease.Windows98SecondEdition : WindowsRelease.Windows98;
          break;
        case 90:
          Release = WindowsRelease.WindowsMe;
          break;
      }
    }

    /// <summary>
    /// Maps NT major and minor versions to a release, using the product type sku to choose between
    /// workstation and server for 6.0 to 6.3, and leaving 6.4 workstations and major 10 to
    /// DetectBuildRelease.
    /// </summary>
    private void GetWinNTEra(System.OperatingSystem osVersion)
    {
      MajorVersion = osVersion.Version.Major;
      MinorVersion = osVersion.Version.Minor;
      // Stays 0 if GetVersionEx fails, which makes 6.0 and 6.1 report the server release.
      int sku = 0;
      if (MajorVersion == 6 && MinorVersion >= 2)
      {// Workaround for OSVersion incorrectly reporting version as 6.2.
        if (SystemHelper.GetWindowsVersion(out int major, out int minor, out sku))
        {
          MajorVersion = major;
          MinorVersion = minor;
        }
      }
      else
      {
        // The structure size must be set before the call so the native side knows which layout it
        // is filling.
        NativeMethods.OsVersionInfoEx info = new NativeMethods.OsVersionInfoEx { Size = Marshal.SizeOf(typeof(NativeMethods.OsVersionInfoEx)) };
        if (NativeMethods.GetVersionEx(ref info))
          sku = info.ProductType;
      }
      // Unmatched majors and minors leave Release unchanged, that is Unknown.
      switch (MajorVersion)
      {
        // Any NT 3 minor version is taken as NT 3.51.
        case 3:
          Release = WindowsRelease.WindowsNt351;
          break;
        case 4:
          Release = WindowsRelease.WindowsNt4;
          break;
        // Minors 0, 1 and 2 under major 5 map to 2000, XP and 2003.
        case 5:
          switch (MinorVersion)
          {
            case 0:
              Release = WindowsRelease.Windows2000;
              break;
            case 1:
              Release = WindowsRelease.WindowsXp;
              break;
            case 2:
              Release = WindowsRelease.Windows2003;
              break;
          }
          break;
        case 6:
          switch (MinorVersion)
          {
            case 0:
              // For minor versions 0 to 3, any sku other than 1 is taken as the server release.
              Release = sku == 1 ? WindowsRelease.WindowsVista : WindowsRelease.Windows2008;
              break;
            case 1:
              Release = sku == 1 ? WindowsRelease.Windows7 : WindowsRelease.Windows2008R2;
              break;
            case 2:
              Release = sku == 1 ? WindowsRelease.Windows8 : WindowsRelease.Windows2012;
              break;
            case 3:
              Release = sku == 1 ? WindowsRelease.Windows81 : WindowsRelease.Windows2012R2;
              break;
            case 4:
              // Only a workstation 6.4 is resolved by build; any other sku keeps Release Unknown.
              if (sku == 1)
                DetectBuildRelease();
              break;
          }
          break;
        case 10:
          // Major 10 covers several members of the enum, so the server check and the build number
          // decide.
          DetectBuildRelease();
          break;
      }
    }

    /// <summary>
    /// Delegates to NativeMethods.IsOS; DetectBuildRelease relies on it alone to choose between
    /// workstation and server releases.
    /// </summary>
    public static bool IsServer()
    {
      return NativeMethods.IsOS(29);
    }

    /// <summary>
    /// Defined as the negation of IsServer, so any false IsServer result counts as a workstation.
    /// </summary>
    public static bool IsWorkstation()
    {
      return !IsServer();
    }

    /// <summary>
    /// Refreshes the build and service pack fields from RtlGetVersion and picks a release by
    /// machine role and build number.
    /// </summary>
    internal static void DetectBuildRelease()
    {
      var osVersionInfoEx = new NativeMethods.OsVersionInfoEx { Size = Marshal.SizeOf(typeof(NativeMethods.OsVersionInfoEx)) };
      NativeMethods.RtlGetVersion(ref osVersionInfoEx);
      BuildNumber = osVersionInfoEx.BuildNumber;
      ServicePackMajor = osVersionInfoEx.ServicePackMajor;
      ServicePackMinor = osVersionInfoEx.ServicePackMinor;
      // The role comes from IsOS, not from the sku used in GetWinNTEra, so this branch does not
      // depend on GetVersionEx.
      if (IsWorkstation())
      {
        Release = WindowsRelease.Windows10;
        // A workstation with major above 6 and build 22000 or higher is Windows 11, and a lower
        // build is Windows 10; a major of 6 or less keeps Windows 10.
        if (osVersionInfoEx.MajorVersion > 6)
        {
          if (BuildNumber >= 22000)
            Release = WindowsRelease.Windows11;
          else
            Release = WindowsRelease.Windows10;
        }
      }
      else
      {
        // Servers default to Windows2016; only build 17763 is named Windows2019, and every other
        // build, newer ones included, stays Windows2016.
        Release = WindowsRelease.Windows2016;
        if (osVersionInfoEx.MajorVersion > 6)
        {
          switch (BuildNumber)
          {
            case 14393:
              Release = WindowsRelease.Windows2016;
              break;
            case 17763:
              Release = WindowsRelease.Windows2019;
              break;
          }
        }
      }
    }
  }
}

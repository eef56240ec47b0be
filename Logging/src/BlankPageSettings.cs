/*
 * Holds the page range, 64-bit background color and tolerance for one blank-page setting, and
 * moves them between an IniFile section and the object. Create builds an instance through Get,
 * while Clone, CopyFrom and IsEqual copy or compare the same three fields.
 */
namespace Logging {
  /// <summary>
  /// ReplaceColor
  /// </summary>
  public class BlankPageSettings : SettingsSection {
    public string PageRange = "all";

    public ulong BackgroundColor = 0xffffffffffffffff;

    public decimal Tolerance = 0;

    public static BlankPageSettings Create(IniFile ini, string section, string prefix) {
      BlankPageSettings settings = new BlankPageSettings();
      settings.Get(ini, section, prefix);
      return settings;
    }

    public BlankPageSettings Clone() {
      return new BlankPageSettings() {
        PageRange = this.PageRange,
        BackgroundColor = BackgroundColor,
        Tolerance = this.Tolerance
      };
    }

    /// <summary>
    /// Each key is the prefix plus a fixed name, so several instances can share one section under
    /// different prefixes; absent keys fall back to the same values as the field defaults.
    /// </summary>
    public override void Get(IniFile ini, string section, string prefix = "") {
      PageRange = ini.GetRawString(section, prefix + "PageRange", "all", 0);
      BackgroundColor = ini.GetUInt64(section, prefix + "BackgroundColor", 0xffffffffffffffff, 0);
      Tolerance = ini.GetDecimal(section, prefix + "Tolerance", 0, 0);
    }

    public override void Set(IniFile ini, string section, string prefix = "") {
      ini.SetString(section, prefix + "PageRange", PageRange, 0);
      // Written as 16 hex digits by the {0:X16} format.
      ini.SetUInt64(section, prefix + "BackgroundColor", BackgroundColor, 0, "{0:X16}");
      ini.SetDecimal(section, prefix + "Tolerance", Tolerance, 0);
    }

    public void CopyFrom(in BlankPageSettings other) {
      if (other != null) {
        PageRange = other.PageRange;
        BackgroundColor = other.BackgroundColor;
        Tolerance = other.Tolerance;
      }
    }

    public bool IsEqual(in BlankPageSettings other) {
      return other != null && (
        PageRange == other.PageRange &&
        BackgroundColor == other.BackgroundColor &&
        Tolerance == other.Tolerance);
    }
  }
}

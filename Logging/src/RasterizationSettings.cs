/*
 * Keeps DPI, threshold and the antialiasing flag as positions 0, 1 and 2 of one prefix plus
 * RasterizationKey entry, so changing RasterizationKey before Get or Set moves all three to
 * another key.
 */
namespace Logging {
  /// <summary>
  /// General conversion parameters affecting any rasterisation:
  /// PDF, Office, AutoCad
  /// </summary>
  public class RasterizationSettings : SettingsSection {
    /// <summary>
    /// Default dpi is 72 for complete compatibility with Acrobat and other software
    /// </summary>
    public int Dpi = 72;

    public int Threshold = 75;

    public bool UseAntialiasing = true;
    public string RasterizationKey = "Rasterization";

    /// <summary>
    /// Absent positions fall back to 72, 75 and true, the same as the field defaults.
    /// </summary>
    public override void Get(IniFile ini, string section, string prefix = "") {
      Dpi = ini.GetInt32(section, prefix + RasterizationKey, 72, 0);
      Threshold = ini.GetInt32(section, prefix + RasterizationKey, 75, 1);
      UseAntialiasing = ini.GetBool(section, prefix + RasterizationKey, true, 2);
    }

    public override void Set(IniFile ini, string section, string prefix = "") {
      ini.SetInt32(section, prefix + RasterizationKey, Dpi, 0, null);
      ini.SetInt32(section, prefix + RasterizationKey, Threshold, 1, null);
      ini.SetBool(section, prefix + RasterizationKey, UseAntialiasing, 2);
    }

    public static RasterizationSettings Create(IniFile ini, string section, string prefix) {
      var settings = new RasterizationSettings();
      settings.Get(ini, section, prefix);
      return settings;
    }

    /// <summary>
    /// Copies the three value fields but not RasterizationKey, so a clone uses the default key.
    /// </summary>
    public RasterizationSettings Clone() {
      return new RasterizationSettings() {
        Dpi = this.Dpi,
        Threshold = this.Threshold,
        UseAntialiasing = UseAntialiasing
      };
    }

    /// <summary>
    /// A null other leaves this instance unchanged, and RasterizationKey is kept as it is.
    /// </summary>
    public void CopyFrom(in RasterizationSettings other) {
      if (other != null) {
        this.Dpi = other.Dpi;
        this.Threshold = other.Threshold;
        UseAntialiasing = other.UseAntialiasing;
      }
    }
  }
}

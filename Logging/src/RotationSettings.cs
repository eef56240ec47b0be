/*
 * Describes a page rotation (page range, angle, direction, 64-bit background color, interpolation)
 * and moves it between an IniFile section and the object. Create builds an instance from Get, and
 * Clone, CopyFrom and IsEqual cover all five fields.
 */
namespace Logging {
  /// <summary>
  /// Image rotation
  /// </summary>
  public class RotationSettings : SettingsSection {
    public string PageRange = "all";

    /// <summary>
    /// Angle is stored as given, with no normalising to 0 to 359 here, so 450 stays 450.
    /// </summary>
    public int Angle;

    public bool RotationClockwise = true;

    public ulong BackgroundColor = 0xffffffffffffffff;

    public bool Interpolate = true;

    public static RotationSettings Create(IniFile ini, string section, string prefix) {
      var settings = new RotationSettings();
      settings.Get(ini, section, prefix);
      return settings;
    }

    public RotationSettings Clone() {
      return new RotationSettings() {
        PageRange = this.PageRange,
        Angle = this.Angle,
        RotationClockwise = RotationClockwise,
        BackgroundColor = BackgroundColor,
        Interpolate = this.Interpolate
      };
    }

    /// <summary>
    /// Missing keys give range "all", angle 0, clockwise, background 0xffffffffffffffff and
    /// interpolation on.
    /// </summary>
    public override void Get(IniFile ini, string section, string prefix) {
      PageRange = ini.GetRawString(section, prefix + "PageRange", "all", 0);
      Angle = ini.GetInt32(section, prefix + "Angle", 0, 0);
      RotationClockwise = ini.GetBool(section, prefix + "RotationClockwise", true, 0);
      BackgroundColor = ini.GetUInt64(section, prefix + "BackgroundColor", 0xffffffffffffffff, 0);
      Interpolate = ini.GetBool(section, "Interpolate", true, 0);
    }

    public override void Set(IniFile ini, string section, string prefix) {
      ini.SetString(section, prefix + "PageRange", PageRange, 0);
      ini.SetInt32(section, prefix + "Angle", Angle, 0, null);
      ini.SetBool(section, prefix + "RotationClockwise", RotationClockwise, 0);
      // Written as 16 hex digits by the {0:X16} format.
      ini.SetUInt64(section, prefix + "BackgroundColor", BackgroundColor, 0, "{0:X16}");
      ini.SetBool(section, "Interpolate", Interpolate, 0);
    }

    /// <summary>
    /// A null other leaves this instance unchanged.
    /// </summary>
    public void CopyFrom(in RotationSettings other) {
      if (other != null) {
        PageRange = other.PageRange;
        Angle = other.Angle;
        RotationClockwise = other.RotationClockwise;
        BackgroundColor = other.BackgroundColor;
        Interpolate = other.Interpolate;
      }
    }

    /// <summary>
    /// Returns false for a null other; otherwise every field must match exactly.
    /// </summary>
    public bool IsEqual(in RotationSettings other) {
      return other != null && (
        PageRange == other.PageRange &&
        Angle == other.Angle &&
        RotationClockwise == other.RotationClockwise &&
        BackgroundColor == other.BackgroundColor &&
        Interpolate == other.Interpolate);
    }
  }
}

/*
 * Holds a page range, background color, a Left/Top/Right/Bottom rectangle, DPI, a margins-mode
 * flag and units, and moves them between an IniFile section and the object. Get and Set read and
 * write the same keys, Create wraps Get, and Clone, CopyFrom and IsEqual copy or compare the
 * fields. DPI is held to a minimum of 54 on both load and save.
 */
namespace Logging {
  public class ScanSettings : SettingsSection {
    public string PageRange = "all";

    public ulong BackgroundColor = 0xffffffffffffffff;

    public decimal Left, Top, RightValue, BottomValue;

    /// <summary>
    /// Right and Bottom are properties over RightValue and BottomValue, so setting either name
    /// changes the same storage.
    /// </summary>
    public decimal Right { get => RightValue; set => RightValue = value; }
    public decimal Bottom { get => BottomValue; set => BottomValue = value; }

    public decimal Dpi = 96;

    public bool MarginsMode = true;

    /// <summary>
    /// DefaultUnits is the fallback Get uses for a missing Units key.
    /// </summary>
    public UnitConverter.MeasureUnit DefaultUnits = UnitConverter.MeasureUnit.Percent,
      Units = UnitConverter.MeasureUnit.Percent;

    public static ScanSettings Create(IniFile ini, string section, string prefix) {
      ScanSettings settings = new ScanSettings();
      settings.Get(ini, section, prefix);
      return settings;
    }

    public ScanSettings Clone() {
      return new ScanSettings() {
        PageRange = this.PageRange,
        BackgroundColor = this.BackgroundColor,
        Left = this.Left,
        Top = this.Top,
        RightValue = Right,
        BottomValue = Bottom,
        Dpi = this.Dpi,
        MarginsMode = this.MarginsMode,
        Units = this.Units
      };
    }

    public override void Get(IniFile ini, string section, string prefix = "") {
      PageRange = ini.GetRawString(section, prefix + "PageRange", "all", 0);
      BackgroundColor = ini.GetUInt64(section, prefix + "BackgroundColor", 0xffffffffffffffff, 0);
      // The rectangle is one Rect key read by position 0 to 3 in left, top, right, bottom order,
      // matching the array Set writes.
      Left = ini.GetDecimal(section, "Rect", 0, 0);
      Top = ini.GetDecimal(section, "Rect", 0, 1);
      Right = ini.GetDecimal(section, "Rect", 0, 2);
      Bottom = ini.GetDecimal(section, "Rect", 0, 3);
      Dpi = ini.GetDecimal(section, "Dpi", 96m, 0);
      // Raises small values to the floor, so a stored 30 loads as 54, while 54 and above are kept.
      if (Dpi < 54M)
        Dpi = 54M;
      MarginsMode = ini.GetBool(section, "MarginsMode", true, 0);
      Units = (UnitConverter.MeasureUnit) ini.GetInt32(section, "Units", (int) DefaultUnits, 0);
    }

    public override void Set(IniFile ini, string section, string prefix = "") {
      ini.SetString(section, prefix + "PageRange", PageRange, 0);
      ini.SetUInt64(section, prefix + "BackgroundColor", BackgroundColor, 0, "{0:X16}");
      ini.SetDecimalValues(section, "Rect", new decimal[] {Left, Top, Right, Bottom});
      // Applies the same floor on write without changing the field, so a Dpi of 40 set in code is
      // saved as 54 but stays 40 in memory.
      ini.SetDecimal(section, "Dpi", Dpi < 54M ? 54M : Dpi, 0);
      ini.SetBool(section, "MarginsMode", MarginsMode, 0);
      ini.SetInt32(section, "Units", (int) Units, 0, null);
    }

    public void CopyFrom(in ScanSettings other) {
      if (other != null) {
        PageRange = other.PageRange;
        BackgroundColor = other.BackgroundColor;
        Left = other.Left;
        Top = other.Top;
        Right = other.Right;
        Bottom = other.Bottom;
        Dpi = other.Dpi;
        MarginsMode = other.MarginsMode;
        Units = other.Units;
      }
    }

    public bool IsEqual(in ScanSettings other) {
      return other != null && (
        PageRange == other.PageRange &&
        BackgroundColor == other.BackgroundColor &&
        Left == other.Left &&
        Top == other.Top &&
        Right == other.Right &&
        Bottom == other.Bottom &&
        Dpi == other.Dpi &&
        MarginsMode == other.MarginsMode &&
        Units == other.Units);
    }
  }
}

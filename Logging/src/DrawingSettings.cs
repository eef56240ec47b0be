/*
 * Describes one drawing operation (command, pen and brush colors, pen width, a rectangle with
 * corner radius, units, page range and z-order) and reads or writes it as prefixed keys in an
 * IniFile section. Get and Set handle persistence, Create wraps Get, and Clone, CopyFrom and
 * IsEqual cover all twelve fields, so a new field has to be added to Get, Set, Clone, CopyFrom and
 * IsEqual to keep them in step.
 */
namespace Logging {
  public class DrawingSettings : SettingsSection {
    public enum DrawCommand {
      Primary,
      Secondary,
      Tertiary,
    }

    public string PageRange = "all";

    public DrawCommand Command;

    public decimal PenWidth = 1M;

    public UnitConverter.MeasureUnit Units = UnitConverter.MeasureUnit.Percent;

    /// <summary>
    /// Colors are 32-bit values written back as 8 hex digits; these defaults are also what Get uses
    /// when the keys are absent.
    /// </summary>
    public uint PenColor = 0xFF000000, BrushColor = 0xFFFFFFFF;

    public decimal RectLeft, RectTop, RectRight, RectBottom;
    public decimal RoundRadius = 0;

    public bool ZOrderForeground = true;

    /// <summary>
    /// Returns a new instance filled from the section, so absent keys keep the defaults that Get
    /// supplies.
    /// </summary>
    public static DrawingSettings Create(IniFile ini, string section, string prefix) {
      var settings = new DrawingSettings();
      settings.Get(ini, section, prefix);
      return settings;
    }

    public DrawingSettings Clone() {
      return new DrawingSettings() {
        PageRange = this.PageRange,
        Command = this.Command,
        PenColor = this.PenColor,
        BrushColor = this.BrushColor,
        PenWidth = this.PenWidth,
        RectLeft = this.RectLeft,
        RectTop = this.RectTop,
        RectRight = this.RectRight,
        RectBottom = this.RectBottom,
        RoundRadius = this.RoundRadius,
        Units = this.Units,
        ZOrderForeground = this.ZOrderForeground
      };
    }

    public override void Get(IniFile ini, string section, string prefix) {
      PageRange = ini.GetRawString(section, prefix + "PageRange", "all", 0);
      // The stored integer is cast straight to DrawCommand with no range check, so a value outside
      // 0 to 2 yields an unnamed enum value instead of an error.
      Command = (DrawCommand) ini.GetInt32(section, prefix + "Command", (int) DrawCommand.Primary, 0);
      PenColor = ini.GetUInt32(section, prefix + "PenColor", 0xFF000000, 0);
      BrushColor = ini.GetUInt32(section, prefix + "BrushColor", 0xFFFFFFFF, 0);
      PenWidth = ini.GetDecimal(section, prefix + "PenWidth", 1, 0);
      // The four rectangle edges share one Rect key and are read by position 0 to 3 as left, top,
      // right, bottom; Set writes them back as one array in the same order.
      RectLeft = ini.GetDecimal(section, prefix + "Rect", 0, 0);
      RectTop = ini.GetDecimal(section, prefix + "Rect", 0, 1);
      RectRight = ini.GetDecimal(section, prefix + "Rect", 0, 2);
      RectBottom = ini.GetDecimal(section, prefix + "Rect", 0, 3);
      RoundRadius = ini.GetDecimal(section, prefix + "RoundRadius", 0, 0);
      Units = (UnitConverter.MeasureUnit) ini.GetInt32(section, prefix + "Units", 1, 0);
      ZOrderForeground = ini.GetBool(section, prefix + "ZOrderForeground", true, 0);
    }

    public override void Set(IniFile ini, string section, string prefix) {
      ini.SetString(section, prefix + "PageRange", PageRange, 0);
      ini.SetInt32(section, prefix + "Command", (int) Command, 0, null);
      ini.SetUInt32(section, prefix + "PenColor", PenColor, 0, "{0:X8}");
      ini.SetUInt32(section, prefix + "BrushColor", BrushColor, 0, "{0:X8}");
      ini.SetDecimal(section, prefix + "PenWidth", PenWidth, 0);
      ini.SetDecimalValues(section, prefix + "Rect", new[] {RectLeft, RectTop, RectRight, RectBottom});
      ini.SetDecimal(section, prefix + "RoundRadius", RoundRadius, 0);
      ini.SetInt32(section, prefix + "Units", (int) Units, 0, null);
      ini.SetBool(section, prefix + "ZOrderForeground", ZOrderForeground, 0);
    }

    /// <summary>
    /// A null other leaves this instance unchanged.
    /// </summary>
    public void CopyFrom(in DrawingSettings other) {
      if (other != null) {
        PageRange = other.PageRange;
        Command = other.Command;
        PenColor = other.PenColor;
        BrushColor = other.BrushColor;
        PenWidth = other.PenWidth;
        RectLeft = other.RectLeft;
        RectTop = other.RectTop;
        RectRight = other.RectRight;
        RectBottom = other.RectBottom;
        RoundRadius = other.RoundRadius;
        Units = other.Units;
        ZOrderForeground = other.ZOrderForeground;
      }
    }

    /// <summary>
    /// Compares every field by value and returns false for a null other instead of throwing.
    /// </summary>
    public bool IsEqual(in DrawingSettings other) {
      return other != null && (
        PageRange == other.PageRange &&
        Command == other.Command &&
        PenColor == other.PenColor &&
        BrushColor == other.BrushColor &&
        PenWidth == other.PenWidth &&
        RectLeft == other.RectLeft &&
        RectTop == other.RectTop &&
        RectRight == other.RectRight &&
        RectBottom == other.RectBottom &&
        RoundRadius == other.RoundRadius &&
        Units == other.Units &&
        ZOrderForeground == other.ZOrderForeground);
    }
  }
}

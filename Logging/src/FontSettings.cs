/*
 * Holds font attributes (face, size, weight, italic and underline flags, color, and two enum-typed
 * values) and stores them all as positions 0 to 7 of a single prefix plus "Font" key. LoadFrom and
 * SaveTo handle the ini round trip with matching positions, and Create wraps LoadFrom. Clone,
 * CopyFrom and IsEqual cover all eight fields, and GetFontStyle maps weight and flags onto
 * System.Drawing.FontStyle.
 */
namespace Logging {
  /// <summary>
  /// HTML specific conversion settings
  /// </summary>
  public class FontSettings {
    public string FaceName = "Consolas";

    public decimal Size = 11.0M;

    public int Weight = 400;

    public bool Italic, Underline;

    public uint Color = 0xFF000000;

    public UnitConverter.MeasureUnit Quality = (UnitConverter.MeasureUnit) 5;
    public ColorChannel Category = ColorChannel.Default;

    /// <summary>
    /// Weights of 700, the standard bold weight, or more count as bold.
    /// </summary>
    public bool IsBold => this.Weight >= 700;

    /// <summary>
    /// Bold is carried only by Weight: true sets 800 and false sets 400, so SetBold(false) on a
    /// weight of 600 changes it to 400 even though 600 already counts as not bold.
    /// </summary>
    public void SetBold(bool bold) {
      this.Weight = bold ? 800 : 400;
    }

    /// <summary>
    /// Builds a one-line comma-separated description. The decimal separator of Size is forced to a
    /// dot, so 11,5 under a comma culture prints as 11.5, and Color prints as 0x plus 8 hex digits.
    /// </summary>
    public override string ToString() {
      return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, 0x{6}, {7}",
        this.FaceName,
        this.Size.ToString().Replace(',', '.'),
        this.Quality,
        this.IsBold,
        this.Italic,
        this.Underline,
        this.Color.ToString("X8"),
        this.Category.ToString());
    }

    public static FontSettings Create(IniFile ini, string section, string prefix) {
      var settings = new FontSettings();
      settings.LoadFrom(ini, section, prefix);
      return settings;
    }

    public FontSettings Clone() {
      return new FontSettings() {
        FaceName = this.FaceName,
        Size = this.Size,
        Quality = this.Quality,
        Weight = this.Weight,
        Italic = this.Italic,
        Underline = this.Underline,
        Color = this.Color,
        Category = this.Category
      };
    }

    /// <summary>
    /// Positions must match those in SaveTo; reordering one without the other shifts every later
    /// value on the next load.
    /// </summary>
    public void LoadFrom(in IniFile ini, string section, string prefix) {
      string key = prefix + "Font";
      this.FaceName = ini.GetRawString(section, key, "Consolas", 0);
      this.Size = ini.GetDecimal(section, key, 11.0m, 1);
      this.Weight = ini.GetInt32(section, key, 400, 2);
      this.Italic = ini.GetBool(section, key, false, 3);
      this.Underline = ini.GetBool(section, key, false, 4);
      this.Color = ini.GetUInt32(section, key, 0xFF000000, 5);
      this.Quality = (UnitConverter.MeasureUnit) ini.GetInt32(section, key, 5, 6);
      this.Category = (ColorChannel) ini.GetInt32(section, key, (int) ColorChannel.Default, 7);
    }

    public void SaveTo(IniFile ini, string section, string prefix) {
      string key = prefix + "Font";
      ini.SetString(section, key, this.FaceName, 0);
      ini.SetDecimal(section, key, this.Size, 1);
      ini.SetInt32(section, key, this.Weight, 2, null);
      ini.SetBool(section, key, this.Italic, 3);
      ini.SetBool(section, key, this.Underline, 4);
      ini.SetUInt32(section, key, this.Color, 5, "{0:X8}");
      ini.SetInt32(section, key, (int) this.Quality, 6, null);
      ini.SetInt32(section, key, (int) this.Category, 7, null);
    }

    public void CopyFrom(in FontSettings other) {
      if (other != null) {
        this.FaceName = other.FaceName;
        this.Size = other.Size;
        this.Quality = other.Quality;
        this.Weight = other.Weight;
        this.Italic = other.Italic;
        this.Underline = other.Underline;
        this.Color = other.Color;
        this.Category = other.Category;
      }
    }

    /// <summary>
    /// A null other gives false; Weight is compared exactly, so 700 and 800 differ although both
    /// count as bold.
    /// </summary>
    public bool IsEqual(in FontSettings other) {
      return other != null && (
        this.FaceName == other.FaceName &&
        this.Size == other.Size &&
        this.Quality == other.Quality &&
        this.Weight == other.Weight &&
        this.Italic == other.Italic &&
        this.Underline == other.Underline &&
        this.Color == other.Color &&
        this.Category == other.Category);
    }

    /// <summary>
    /// Starts from Regular and ORs in each flag, so Weight 700 with Underline set gives Bold |
    /// Underline.
    /// </summary>
    public System.Drawing.FontStyle GetFontStyle() {
      var style = System.Drawing.FontStyle.Regular;
      if (this.IsBold)
        style |= System.Drawing.FontStyle.Bold;
      if (this.Italic)
        style |= System.Drawing.FontStyle.Italic;
      if (this.Underline)
        style |= System.Drawing.FontStyle.Underline;
      return style;
    }
  }
}

/*
 * Base settings shared by the overlay types: enablement, page range, background, rotation,
 * placement, units, z-order, link, opacity, size and print options. Get and Set map each field to
 * an ini key under a section and prefix, Assign copies the fields and Equals compares them.
 * BarcodeOptions and ImageOverlayOptions override all four and call the base version before
 * handling their own fields. The protected defaults let a subclass constructor choose the
 * fallbacks that Get uses for background colour and image size.
 */
namespace Logging
{
    public class OverlayOptions : SettingsSection
    {
        /// <summary>
        /// Read-only view of the protected fallback, so callers can see the type's default
        /// background without changing it.
        /// </summary>
        public uint DefaultBackgroundColor
        {
            get { return DefaultBackground; }
        }


        public bool Enabled = false;
        public string PageRange = "all";
        public PageRangeSelection RangeSelection = PageRangeSelection.All;
        /// <summary>
        /// Starting background; Get replaces it from the file, or with DefaultBackground when the
        /// key is absent.
        /// </summary>
        public uint BackgroundColor = 16777215u;
        public int RotationAngle = 0;
        public bool RotationClockwise = true;
        public FitAlignment HorPos = (FitAlignment)1;
        public FitAlignment VerPos = (FitAlignment)1;
        public decimal HorOffset = decimal.Zero;
        public decimal VerOffset = decimal.Zero;
        public UnitConverter.MeasureUnit Units = UnitConverter.MeasureUnit.Percent;
        public bool ZOrderForeground = true;
        public string Url = null;
        public bool SetOpacity = false;
        public int Opacity = 100;
        /// <summary>
        /// -1 is also the base fallback in DefaultImageSizePercent; BarcodeOptions replaces both
        /// with 20.
        /// </summary>
        public decimal ImageSizePercent = decimal.MinusOne;

        public bool ForPrinting = true;
        public bool IgnoreHardMargins = false;

        /// <summary>
        /// Fallback for BackgroundColor in Get, which a subclass constructor can set before any
        /// load; BarcodeOptions uses uint.MaxValue.
        /// </summary>
        protected uint DefaultBackground = 16777215u;


        /// <summary>
        /// Int fallback for ImageSizePercent in Get, widened to decimal there.
        /// </summary>
        protected int DefaultImageSizePercent = -1;

        /// <summary>
        /// A null argument leaves this object unchanged. Every public field is copied, but the two
        /// protected defaults are not, so each object keeps its own type's fallbacks.
        /// </summary>
        public virtual void Assign(in OverlayOptions other)
        {
            if (other != null)
            {
                this.Enabled = other.Enabled;
                this.ForPrinting = other.ForPrinting;
                this.PageRange = other.PageRange;
                this.RangeSelection = other.RangeSelection;
                this.BackgroundColor = other.BackgroundColor;
                this.RotationAngle = other.RotationAngle;
                this.RotationClockwise = other.RotationClockwise;
                this.HorPos = other.HorPos;
                this.VerPos = other.VerPos;
                this.HorOffset = other.HorOffset;
                this.VerOffset = other.VerOffset;
                this.Units = other.Units;
                this.IgnoreHardMargins = other.IgnoreHardMargins;
                this.ZOrderForeground = other.ZOrderForeground;
                this.Url = other.Url;
                this.SetOpacity = other.SetOpacity;
                this.Opacity = other.Opacity;
                this.ImageSizePercent = other.ImageSizePercent;
            }
        }

        /// <summary>
        /// Missing keys take the fixed defaults given here, except BackgroundColor and
        /// ImageSizePercent, which use the protected fallbacks.
        /// </summary>
        public override void Get(IniFile ini, string section, string prefix)
        {
            this.Enabled = ini.GetBool(section, prefix + "Enabled", false, 0);
            this.PageRange = ini.GetRawString(section, prefix + "PageRange", "all", 0);
            this.RangeSelection = (PageRangeSelection)ini.GetInt32(section, prefix + "PageRangeSelection", 0, 0);
            this.BackgroundColor = ini.GetUInt32(section, prefix + "BackgroundColor", this.DefaultBackground, 0);
            this.RotationAngle = ini.GetInt32(section, prefix + "RotationAngle", 0, 0);
            this.RotationClockwise = ini.GetBool(section, prefix + "RotationClockwise", true, 0);
            this.HorPos = (FitAlignment)ini.GetInt32(section, prefix + "HorPos", 1, 0);
            this.VerPos = (FitAlignment)ini.GetInt32(section, prefix + "VerPos", 1, 0);
            this.HorOffset = ini.GetDecimal(section, prefix + "HorOffset", decimal.Zero, 0);
            this.VerOffset = ini.GetDecimal(section, prefix + "VerOffset", decimal.Zero, 0);
            this.Units = (UnitConverter.MeasureUnit)ini.GetInt32(section, prefix + "Units", 1, 0);
            this.ZOrderForeground = ini.GetBool(section, prefix + "ZOrderForeground", true, 0);
            this.Url = ini.GetRawString(section, prefix + "Url", null, 0);
            this.SetOpacity = ini.GetBool(section, prefix + "SetOpacity", false, 0);
            this.Opacity = ini.GetInt32(section, prefix + "Opacity", 100, 0);
            this.ImageSizePercent = ini.GetDecimal(section, prefix + "ImageSizePercent", (this.DefaultImageSizePercent), 0);
            this.ForPrinting = ini.GetBool(section, prefix + "ForPrinting", true, 0);
            // When ForPrinting is false, the IgnoreHardMarginsOnPage key is not read and
            // IgnoreHardMargins keeps the value it had before the call.
            if (this.ForPrinting)
            {
                this.IgnoreHardMargins = ini.GetBool(section, prefix + "IgnoreHardMarginsOnPage", false, 0);
            }
        }

        public override void Set(IniFile ini, string section, string prefix)
        {
            ini.SetBool(section, prefix + "Enabled", this.Enabled, 0);
            ini.SetString(section, prefix + "PageRange", this.PageRange, 0);
            ini.SetInt32(section, prefix + "PageRangeSelection", (int)this.RangeSelection, 0, null);
            // The colour is written as eight hex digits, so the default 16777215 becomes
            // "00FFFFFF".
            ini.SetUInt32(section, prefix + "BackgroundColor", this.BackgroundColor, 0, "{0:X8}");
            ini.SetInt32(section, prefix + "RotationAngle", this.RotationAngle, 0, null);
            ini.SetBool(section, prefix + "RotationClockwise", this.RotationClockwise, 0);
            ini.SetInt32(section, prefix + "HorPos", (int)this.HorPos, 0, null);
            ini.SetInt32(section, prefix + "VerPos", (int)this.VerPos, 0, null);
            ini.SetDecimal(section, prefix + "HorOffset", this.HorOffset, 0);
            ini.SetDecimal(section, prefix + "VerOffset", this.VerOffset, 0);
            ini.SetInt32(section, prefix + "Units", (int)this.Units, 0, null);
            ini.SetBool(section, prefix + "ZOrderForeground", this.ZOrderForeground, 0);
            ini.SetString(section, prefix + "Url", this.Url, 0);
            ini.SetBool(section, prefix + "SetOpacity", this.SetOpacity, 0);
            ini.SetInt32(section, prefix + "Opacity", this.Opacity, 0, null);
            ini.SetDecimal(section, prefix + "ImageSizePercent", this.ImageSizePercent, 0);
            ini.SetBool(section, prefix + "ForPrinting", this.ForPrinting, 0);
            // Mirrors Get: with ForPrinting false no IgnoreHardMarginsOnPage key is written, so
            // any value already in the file is left as it was.
            if (this.ForPrinting)
            {
                ini.SetBool(section, prefix + "IgnoreHardMarginsOnPage", this.IgnoreHardMargins, 0);
            }
        }

        /// <summary>
        /// True only when every public field matches, with Url compared through EqualsNullSafe.
        /// IgnoreHardMargins is compared even when ForPrinting is false, and the protected defaults
        /// are not compared.
        /// </summary>
        public virtual bool Equals(in OverlayOptions other)
        {
            bool result;
            if (other != null && this.Enabled == other.Enabled && this.ForPrinting == other.ForPrinting && this.PageRange == other.PageRange && this.RangeSelection == other.RangeSelection)
            {
                if (this.BackgroundColor == other.BackgroundColor)
                {
                    if (this.RotationAngle == other.RotationAngle)
                    {
                        if (this.RotationClockwise == other.RotationClockwise)
                        {
                            if (this.HorPos == other.HorPos)
                            {
                                if (this.VerPos == other.VerPos)
                                {
                                    if (this.HorOffset == other.HorOffset)
                                    {
                                        if (this.VerOffset == other.VerOffset && this.Units == other.Units && this.IgnoreHardMargins == other.IgnoreHardMargins && this.ZOrderForeground == other.ZOrderForeground && StringExtensions.EqualsNullSafe(this.Url, other.Url) && this.SetOpacity == other.SetOpacity && this.Opacity == other.Opacity && this.ImageSizePercent == other.ImageSizePercent)
                                        {
                                            result = true;
                                            return result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            result = false;
            return result;
        }
    }
}

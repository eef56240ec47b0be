/*
 * Barcode overlay settings that add contents, format, size, margin, two flags and a font style to
 * the shared overlay options, and store them as ini keys under a section and prefix the caller
 * gives. Load builds an instance with the constructor's defaults and then reads it, so any key
 * that is missing falls back to those defaults. Set writes the same key names back, with the base
 * keys first. Assign and Equals act only when the other object is also a BarcodeOptions.
 */
using System;

namespace Logging
{
    public class BarcodeOptions : OverlayOptions
    {
        /// <summary>
        /// Sets both the current values and the protected fallbacks that the base Get uses for
        /// absent keys, so a barcode with no BackgroundColor key loads uint.MaxValue (0xFFFFFFFF)
        /// and one with no ImageSizePercent key loads 20.
        /// </summary>
        public BarcodeOptions()
        {
            this.BackgroundColor = (this.DefaultBackground = uint.MaxValue);
            base.ImageSizePercent = (DefaultImageSizePercent = 20);
        }

        public static BarcodeOptions Load(IniFile ini, string section, string prefix)
        {
            BarcodeOptions options = new BarcodeOptions();
            options.Get(ini, section, prefix);
            return options;
        }

        public BarcodeOptions Clone()
        {
            return this.CloneAs<BarcodeOptions>();
        }


        public string Contents = "";
        public BarcodeFormat Format = BarcodeFormat.Code128;
        public decimal Width = 300m;
        public decimal Height = 300m;
        public decimal Margin;
        public bool PureBarcode;
        public bool GS1Format;
        public FontSettings Style = new FontSettings
        {
            FaceName = "Arial",
            Size = 5.0m
        };
        public override void Assign(in OverlayOptions other)
        {
            // If the other object is a different OverlayOptions subtype, this object is left
            // unchanged, including its base fields.
            BarcodeOptions options = other as BarcodeOptions;
            if (options != null)
            {
                base.Assign(in other);
                this.Contents = options.Contents;
                this.Format = options.Format;
                this.Width = options.Width;
                this.Height = options.Height;
                this.Margin = options.Margin;
                this.PureBarcode = options.PureBarcode;
                this.GS1Format = options.GS1Format;
                // Style is cloned so that later edits to either object's font do not reach the
                // other.
                this.Style = options.Style.Clone();
            }
        }

        public override void Get(IniFile ini, string section, string prefix)
        {
            base.Get(ini, section, prefix);
            this.Contents = ini.GetRawString(section, prefix + "Contents", "", 0);
            this.Format = (BarcodeFormat)ini.GetInt32(section, prefix + "Format", 16, 0);
            this.Width = ini.GetDecimal(section, prefix + "Width", 300m, 0);
            // Height uses the key "Hegiht" both here and in Set, so the two must change together
            // or saved heights stop loading.
            this.Height = ini.GetDecimal(section, prefix + "Hegiht", 300m, 0);
            this.Margin = ini.GetDecimal(section, prefix + "Margin", decimal.Zero, 0);
            this.PureBarcode = ini.GetBool(section, prefix + "PureBarcode", false, 0);
            this.GS1Format = ini.GetBool(section, prefix + "GS1Format", false, 0);
            // Font keys are read with the same section and prefix as the barcode keys, so the font
            // and the barcode share one key namespace.
            this.Style.LoadFrom(ini, section, prefix);
        }

        public override void Set(IniFile ini, string section, string prefix)
        {
            base.Set(ini, section, prefix);
            ini.SetString(section, prefix + "Contents", this.Contents, 0);
            ini.SetInt32(section, prefix + "Format", (int)this.Format, 0, null);
            ini.SetDecimal(section, prefix + "Width", this.Width, 0);
            ini.SetDecimal(section, prefix + "Hegiht", this.Height, 0);
            ini.SetDecimal(section, prefix + "Margin", this.Margin, 0);
            ini.SetBool(section, prefix + "PureBarcode", this.PureBarcode, 0);
            ini.SetBool(section, prefix + "GS1Format", this.GS1Format, 0);
            this.Style.SaveTo(ini, section, prefix);
        }

        public override bool Equals(in OverlayOptions other)
        {
            BarcodeOptions options = other as BarcodeOptions;
            // Only another BarcodeOptions can be equal: it must pass base.Equals and match every
            // barcode field, and Style is compared through IsEqual.
            return options != null && base.Equals(other) && this.Contents == options.Contents && this.Format == options.Format && this.Width == options.Width && this.Height == options.Height && this.Margin == options.Margin && this.PureBarcode == options.PureBarcode && this.GS1Format == options.GS1Format && this.Style.IsEqual(options.Style);
        }
    }
}

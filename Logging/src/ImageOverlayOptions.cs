/*
 * Image overlay settings that add an image path, an embed flag and optional embedded image bytes
 * to the shared overlay options, stored as ini keys under a section and prefix. It has no
 * constructor of its own, so it keeps the base fallbacks, and absent keys load the base
 * BackgroundColor and ImageSizePercent defaults.
 */
using System;
using System.Linq;
using System.Text;

namespace Logging
{
    public class ImageOverlayOptions : OverlayOptions
    {
        public static ImageOverlayOptions Load(IniFile ini, string section, string prefix)
        {
            ImageOverlayOptions options = new ImageOverlayOptions();
            options.Get(ini, section, prefix);
            return options;
        }

        public ImageOverlayOptions Clone()
        {
            return this.CloneAs<ImageOverlayOptions>();
        }


        public string ImagePath;
        public bool EmbedImage;
        public byte[] EmbeddedImageData = null;
        public override void Assign(in OverlayOptions other)
        {
            ImageOverlayOptions options = other as ImageOverlayOptions;
            if (options != null)
            {
                base.Assign(in other);
                this.ImagePath = options.ImagePath;
                this.EmbedImage = options.EmbedImage;
                // The byte array is copied rather than shared, so changing one instance's data
                // leaves the other intact; null stays null.
                this.EmbeddedImageData = (options.EmbeddedImageData == null) ? null : options.EmbeddedImageData.ToArray();
            }
        }

        public override void Get(IniFile ini, string section, string prefix)
        {
            base.Get(ini, section, prefix);
            this.ImagePath = ini.GetRawString(section, prefix + "ImagePath", "", 0);
            this.EmbedImage = ini.GetBool(section, prefix + "EmbedImage", false, 0);
            this.EmbeddedImageData = ini.GetBytes(section, prefix + "EmbeddedImageData");
        }

        public override void Set(IniFile ini, string section, string prefix)
        {
            base.Set(ini, section, prefix);
            ini.SetString(section, prefix + "ImagePath", this.ImagePath, 0);
            ini.SetBool(section, prefix + "EmbedImage", this.EmbedImage, 0);
            // Null or empty data removes the key instead of writing it, so a blob saved earlier
            // does not survive a later save that has none.
            if (EnumerableExtensions.IsNullOrEmpty<byte>(this.EmbeddedImageData))
            {
                ini.RemoveKey(section, prefix + "EmbeddedImageData");
            }
            else
            {
                ini.SetBytes(section, prefix + "EmbeddedImageData", this.EmbeddedImageData);
            }
        }

        public override bool Equals(in OverlayOptions other)
        {
            ImageOverlayOptions options = other as ImageOverlayOptions;
            // Embedded data is compared through ByteArraySearch.AreEqual, and an argument that is
            // not an ImageOverlayOptions is never equal.
            return options != null && base.Equals(other) && this.ImagePath == options.ImagePath && this.EmbedImage == options.EmbedImage && ByteArraySearch.AreEqual(this.EmbeddedImageData, options.EmbeddedImageData);
        }
    }
}

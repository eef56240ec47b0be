using System.Collections.Generic;
using System.IO;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class SettingsTests
    {
        [Fact]
        public void IniFileKeepsTypedValuesThroughSaveAndLoad()
        {
            var ini = new IniFile();
            ini.SetInt32("Job", "Count", 42);
            ini.SetBool("Job", "Enabled", true);
            ini.SetDecimal("Job", "Dpi", 150.5m);
            // Quotes and a newline must come back unchanged after save and load.
            ini.SetString("Job", "Name", "Report \"Q1\"\nline 2");
            // One key holds several values, the first of them empty; the index picks one on read.
            ini.SetStringValues("Job", "List", "", "b");
            // A char is stored as its number, so it reads back as an Int32 equal to 'A'.
            ini.SetValue("Job", "Initial", 'A');
            ini.SetValue("Job", "Pages", 3);
            // Passing true adds a value instead of replacing it, so Pages holds 3 then 1.
            ini.SetValue("Job", "Pages", true, 1);
            Assert.Equal(new List<int> { 3, 1 }, ini.GetInt32List("Job", "Pages"));
            ini.SetStringList("Job", "Tags", new List<string> { "a", "b", "c" });
            // Setting a list replaces the old one entirely, so only x remains.
            ini.SetStringList("Job", "Tags", new List<string> { "x" });
            string path = Path.GetTempFileName();
            Assert.True(ini.SaveFile(path), ini.LastSaveError);

            var loaded = new IniFile();
            Assert.True(loaded.LoadFile(path), loaded.LastLoadError);
            Assert.Equal(42, loaded.GetInt32("Job", "Count", 0));
            Assert.True(loaded.GetBool("Job", "Enabled", false));
            Assert.Equal(150.5m, loaded.GetDecimal("Job", "Dpi", 0m));
            Assert.Equal("Report \"Q1\"\nline 2", loaded.GetRawString("Job", "Name"));
            Assert.Equal("", loaded.GetRawString("Job", "List", null, 0));
            Assert.Equal("b", loaded.GetRawString("Job", "List", null, 1));
            Assert.Equal('A', loaded.GetInt32("Job", "Initial", 0));
            Assert.Equal(new List<string> { "x" }, loaded.GetStringList("Job", "Tags"));
            var copy = new IniFile();
            Assert.True(copy.CopyKeyFrom(loaded, "Job", "Name"));
            Assert.True(copy.CopyKeyFrom(loaded, "Job", "List"));
            Assert.Equal("Report \"Q1\"\nline 2", copy.GetRawString("Job", "Name"));
            Assert.Equal("", copy.GetRawString("Job", "List", null, 0));
            // A missing key or a missing section returns the given default.
            Assert.Equal(7, loaded.GetInt32("Job", "Missing", 7));
            Assert.Equal(7, loaded.GetInt32("Nowhere", "Count", 7));

            Assert.True(loaded.RenameKey("Job", "Count", "Total"));
            Assert.Equal(42, loaded.GetInt32("Job", "Total", 0));
            Assert.False(loaded.RenameKey("Job", "Missing", "Other"));
            // A rename fails when the source key or section is missing or the target name is
            // already taken.
            Assert.False(loaded.RenameKey("Job", "Total", "Name"));
            Assert.False(loaded.RenameKey("Nowhere", "Total", "Other"));
        }

        [Fact]
        public void SectionsComeBackEqual()
        {
            var ini = new IniFile();
            var scaling = new PageScaling { Width = 210, Height = 297, Dpi = 40, PageRange = "1-3", FillColor = 0xFF00FF00 };
            scaling.Set(ini, "Scaling");
            var smtp = new SmtpSettings { Server = "mail.test", Port = 587, SslMode = SslMode.Default, Password = "secret", FromAddress = "a@test", ToAddress = "b@test" };
            smtp.Set(ini, "Smtp");
            // The third argument keeps several entries of one type apart within a section.
            new BlankPageSettings { Tolerance = 5 }.Set(ini, "Pages", "A");
            new BlankPageSettings { Tolerance = 9 }.Set(ini, "Pages", "B");
            new BarcodeOptions { RangeSelection = PageRangeSelection.Odd }.Set(ini, "Overlays", "A");
            new BarcodeOptions { RangeSelection = PageRangeSelection.Even }.Set(ini, "Overlays", "B");
            var font = new FontSettings();
            font.SaveTo(ini, "Fonts", "");
            // Writing 700 to value 2 of Font is what makes the loaded font Bold.
            ini.SetInt32("Fonts", "Font", 700, 2);

            // Round trip through text, with no file involved.
            var reloaded = IniFile.FromText(ini.ToIniText(false));
            var scalingBack = PageScaling.Load(reloaded, "Scaling");
            Assert.Equal(210m, scalingBack.Width);
            Assert.Equal(297m, scalingBack.Height);
            // Load turns the Dpi of 40 into 54, while the other fields come back as set.
            Assert.Equal(54m, scalingBack.Dpi);
            Assert.Equal("1-3", scalingBack.PageRange);
            Assert.Equal(0xFF00FF00, scalingBack.FillColor);
            var smtpBack = SmtpSettings.Load(reloaded, "Smtp");
            Assert.Equal("secret", smtpBack.Password);
            // The password is stored in a changed form, and Load restores the plain value.
            Assert.NotEqual("secret", reloaded.GetRawString("Smtp", "Password"));
            // SslMode.Default on port 587 resolves to Explicit.
            Assert.Equal(SslMode.Explicit, smtpBack.GetEffectiveSslMode());
            Assert.True(smtpBack.HasAddresses);
            Assert.Equal(5m, BlankPageSettings.Create(reloaded, "Pages", "A").Tolerance);
            Assert.Equal(9m, BlankPageSettings.Create(reloaded, "Pages", "B").Tolerance);
            var overlay = new BarcodeOptions();
            overlay.Get(reloaded, "Overlays", "A");
            Assert.Equal(PageRangeSelection.Odd, overlay.RangeSelection);
            Assert.Equal(System.Drawing.FontStyle.Bold, FontSettings.Create(reloaded, "Fonts", "").GetFontStyle());

            var map = new PageItemMap();
            map.Items[3] = new List<PageItemMap.ValueRange> { new PageItemMap.ValueRange { PageNumber = 2, Start = 1, End = 4 } };
            // Clone gives an equal map; changing one range end afterwards makes two maps differ.
            Assert.True(map.Clone().IsEqualTo(map));
            map.Set(ini, "Map");
            var mapBack = PageItemMap.Load(ini, "Map");
            Assert.True(mapBack.IsEqualTo(map));
            mapBack.Items[3][0].End = 5;
            Assert.False(mapBack.IsEqualTo(map));
            Assert.False(new PageItemMap().IsEqualTo(map));
        }

        [Fact]
        public void OverlayOptionIsClonedWithItsFields()
        {
            var barcode = new BarcodeOptions { Enabled = true, PageRange = "2-last", HorOffset = 12 };
            var clone = barcode.Clone();
            // Clone makes a new object that still compares equal by value.
            Assert.NotSame(barcode, clone);
            Assert.True(clone.Equals(barcode));
            Assert.Equal("2-last", clone.PageRange);
        }

        [Fact]
        public void PackedDataRoundTripsAndRefusesDamage()
        {
            byte[] input = System.Text.Encoding.UTF8.GetBytes(new string('x', 500) + "end");
            Assert.True(PackedData.TryCompress(input, out string packed));
            var output = new MemoryStream();
            Assert.True(PackedData.TryDecompress(packed, output));
            Assert.Equal(input, output.ToArray());

            byte[] raw = System.Convert.FromBase64String(packed);
            // Flipping one byte of the packed data must make decompression fail rather than give
            // wrong output.
            raw[6] ^= 0xFF;
            Assert.False(PackedData.TryDecompress(System.Convert.ToBase64String(raw), new MemoryStream()));
            // Text that is not Base64 also fails, by returning false rather than throwing.
            Assert.False(PackedData.TryDecompress("not base64!", new MemoryStream()));
        }
    }
}

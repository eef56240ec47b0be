/*
 * Settings records for page selection and orientation, keyed value ranges, multi-page sheet layout
 * with a text watermark, page scaling, SMTP and IMAP/POP3 mail, FTP transfers, HTTP requests and
 * file output, each read from and written to named keys of an IniFile section. Most types pair a
 * static Load, which constructs an instance and runs its read method, with a write method that
 * emits the same key names in the same value positions, so a written value can be read back. Some
 * read methods prepend a prefix to every key, which lets a nested object such as the sheet
 * layout's watermark share its parent's section. The copy methods (Clone, CopyFrom, Assign) and
 * the equality methods walk the same fields, so a new field has to be added to the read, write,
 * copy and compare code together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logging
{
    /// <summary>
    /// Holds a page range, an orientation and a rotation flag. Every key is the given prefix plus a
    /// fixed name, so several copies can live in one section under different prefixes.
    /// </summary>
    public class PageSettings : SettingsSection
    {
        /// <summary>
        /// Runs Get on a new instance. Keys missing from the file take Get's fallbacks, which match
        /// the field initializers.
        /// </summary>
        public static PageSettings Load(IniFile cfgFile, string sect, string prefix)
        {
            PageSettings m = new PageSettings();
            m.Get(cfgFile, sect, prefix);
            return m;
        }

        /// <summary>
        /// The three fields are a string, an enum and a bool, so the copy does not depend on the
        /// source after it is made.
        /// </summary>
        public PageSettings Clone()
        {
            PageSettings res = new PageSettings() 
                {
                    PageRange = PageRange, PageOrientation = PageOrientation, RotationClockwise = RotationClockwise
                };

            return res;
        }

        public override void Get(IniFile A, string sectiion, string prefix)
        {
            PageRange = A.GetRawString(sectiion, prefix + "PageRange", "all");
            // The orientation is stored as its integer value, and a missing key yields
            // PageOrientation.Unknown.
            PageOrientation = (PageOrientation)A.GetInt32(sectiion, prefix + "PageOrientation", (int)PageOrientation.Unknown);
            RotationClockwise = A.GetBool(sectiion, prefix + "RotationClockwise", true);
        }

        /// <summary>
        /// Writes the same three keys that Get reads, so a Set followed by a Get with the same
        /// section and prefix restores the same values.
        /// </summary>
        public override void Set(IniFile A, string sectiion, string prefix)
        {
            A.SetString(sectiion, prefix + "PageRange", PageRange);
            A.SetInt32(sectiion, prefix + "PageOrientation", (int)PageOrientation);
            A.SetBool(sectiion, prefix + "RotationClockwise", RotationClockwise);
        }

        public void CopyFrom(in PageSettings A)
        {
            // A null source leaves this instance unchanged instead of throwing.
            if (A == null)
                return;

            PageRange = A.PageRange;
            PageOrientation = A.PageOrientation;
            RotationClockwise = A.RotationClockwise;
        }

        public bool IsEqualTo(in PageSettings a)
        {
            // A null argument gives false. Otherwise the three fields are compared by value, and
            // PageRange is compared by string content.
            return a != null
                && PageRange == a.PageRange && PageOrientation == a.PageOrientation && RotationClockwise == a.RotationClockwise;
        }

        /// <summary>
        /// "all" is both the initializer and Get's fallback when the key is missing.
        /// </summary>
        public string PageRange = "all";
        public PageOrientation PageOrientation = PageOrientation.Unknown; // landscape or prortait
        public bool RotationClockwise = true;
    }

    /// <summary>
    /// Maps an integer key to a list of ranges. The map is stored as an Items count plus entries
    /// P_0, P_1, and so on, each holding the key followed by four values per range.
    /// </summary>
    public class PageItemMap : SettingsSection
    {
        public static PageItemMap Load(IniFile cfgFile, string sect, string pfx = "")
        {
            PageItemMap m = new PageItemMap();
            m.Get(cfgFile, sect, pfx);
            return m;
        }

        /// <summary>
        /// Only the dictionary is new. Its entries point to the same ValueRange lists as this map,
        /// so a change made to one of those lists is seen through both maps.
        /// </summary>
        public PageItemMap Clone()
        {
            PageItemMap res = new PageItemMap() 
            {
                Items = new Dictionary<int, List<ValueRange>>(Items)
            };

            return res;
        }

        public override void Get(IniFile cfgFile, string section, string pfx = "")
        {
            // Clearing first makes a reload replace the earlier content rather than merge with it.
            this.Items.Clear();
            // The Items key and every P_ entry name are used without the prefix, so pfx has no
            // effect on which keys are read.
            int n = cfgFile.GetInt32(section, "Items", 0);
            // i counts passes up to the stored count and g names the entry. Both advance together,
            // so entry P_g is read on pass i = g.
            for (int i = 0, g = 0; i < n; i++)
            {
                string vsec = string.Format("P_{0}", g++);
                IniFile.IniEntry v = cfgFile.FindEntry(section, vsec);
                // A missing entry ends loading altogether. Later entries are not tried even if
                // Items says there are more.
                if (StoreExtensions.IsNullOrEmptyCursor(v))
                    // stop search values
                    break;
                // An entry holds one key value and then four values per range, so the range count
                // is (values - 1) / 4 rounded down. For example, 9 values give 2 ranges, 8 values
                // give 1 range with the extra value ignored, and fewer than 5 values stop loading.
                int cnt = (v.Values.Count - 1) / 4;
                if (cnt < 1)
                    // stop search values
                    break;

                // vp walks the value positions inside the entry. Position 0 holds the dictionary
                // key.
                int vp = 0;
                // If the key value comes back null, loading stops here and the remaining entries
                // are dropped.
                int? key = cfgFile.GetNullableInt32(section, vsec, null, vp++);
                if (key.HasValue == false)
                    break;

                List<ValueRange> val = new List<ValueRange>();
                for (int j = 0; j < cnt; ++j)
                {
                    // Each range is read as flag, page number, start and end, which is the order
                    // Set writes them in.
                    bool? ison = cfgFile.GetNullableBool(section, vsec, null, vp++);
                    int? forev = cfgFile.GetNullableInt32(section, vsec, null, vp++);
                    decimal? from = cfgFile.GetNullableDecimal(section, vsec, null, vp++);
                    decimal? to = cfgFile.GetNullableDecimal(section, vsec, null, vp++);
                    // The first range with a missing part ends this entry's list. Ranges already
                    // read are kept.
                    if (ison.HasValue == false || forev.HasValue == false || from.HasValue == false || to.HasValue == false)
                        break;
                    val.Add(new ValueRange()
                    {
                        PageNumber = ison.Value ? forev : null, Start = from.Value, End = to.Value
                    });
                }

                // An entry with no usable range is not stored, so its key is absent rather than
                // mapped to an empty list. A later entry with the same key overwrites an earlier
                // one through the indexer.
                if (!EnumerableExtensions.IsEmpty(val))
                    Items[key.Value] = val;
            }
        }

        /// <summary>
        /// Writes the layout that Get reads. The prefix argument is not used.
        /// </summary>
        public override void Set(IniFile cfgFile, string section, string ignored = "")
        {
            // The count written is the number of dictionary entries. Entries are named P_0 upward
            // in the dictionary's enumeration order, so the stored names do not depend on the key
            // values.
            cfgFile.SetInt32(section, "Items", Items.Count);

            int i = 0;
            foreach(KeyValuePair<int, List<ValueRange>> pair in this.Items)
            {
                int j = 0;
                string key = string.Format("P_{0}", i++);
                // Position 0 holds the dictionary key, and j then advances by four for each range.
                // For example, key 3 with two ranges fills positions 0 through 8, and Get reads
                // this back as (9 - 1) / 4 = 2 ranges.
                cfgFile.SetInt32(section, key, pair.Key, j++);
                foreach (ValueRange ja in pair.Value)
                {
                    cfgFile.SetBool(section, key, ja.PageNumber.HasValue, j++);
                    // A null page number is written as -1 together with a false flag. Get uses the
                    // flag, not the -1, to restore null.
                    cfgFile.SetInt32(section, key, ja.PageNumber ?? -1, j++);
                    cfgFile.SetDecimal(section, key, ja.Start, j++);
                    cfgFile.SetDecimal(section, key, ja.End, j++);
                }
            }
        }

        /// <summary>
        /// A null source is ignored. Otherwise the dictionary is replaced by a new one holding the
        /// source's entries, and the lists are shared just as in Clone.
        /// </summary>
        public void CopyFrom(in PageItemMap A)
        {
            if (A == null)
                return;

            this.Items = new Dictionary<int, List<ValueRange>>(A.Items);
        }

        public bool IsEqualTo(in PageItemMap a)
        {
            // Equal when both hold the same keys with the same ranges (page number, start and end).
            Dictionary<int, List<ValueRange>> other = a?.Items;
            // A null argument gives false. Range lists are compared in order, so the same ranges
            // in a different order count as different. The tuple projection compares the fields
            // because ValueRange defines no equality of its own.
            return other != null && Items.Count == other.Count && Items.All(p => other.TryGetValue(p.Key, out List<ValueRange> ranges)
                && p.Value.Select(r => (r.PageNumber, r.Start, r.End)).SequenceEqual(ranges.Select(r => (r.PageNumber, r.Start, r.End))));
        }

        public Dictionary<int, List<ValueRange>> Items = new Dictionary<int, List<ValueRange>>();

        /// <summary>
        /// One decimal range with an optional page number. PageNumber is null whenever the stored
        /// flag was false.
        /// </summary>
        public class ValueRange
        {
            public int? PageNumber;
            public decimal Start;
            public decimal End;
        }
    }

    /// <summary>
    /// Places several pages on one sheet as a HorPages by VerPages grid with the given spacing, an
    /// optional frame and a text watermark stored under the same prefix.
    /// </summary>
    public class SheetLayout : SettingsSection
    {
        public const uint OpaqueBlack = 0xff000000;

        public bool Enabled;

        public static SheetLayout Load(IniFile cfgFile, string sect, string prefix)
        {
            SheetLayout m = new SheetLayout();
            m.Get(cfgFile, sect, prefix);
            return m;
        }

        /// <summary>
        /// Copies the scalar fields and gets the watermark through TextWatermark.Clone instead of
        /// copying the reference.
        /// </summary>
        public SheetLayout Clone()
        {
            SheetLayout res = new SheetLayout()
            {
                Enabled = Enabled, HorPages = HorPages, VerPages = VerPages,
                HorSpace = HorSpace, VerSpace = VerSpace, DrawFrameRect = DrawFrameRect, FrameRectColor = FrameRectColor,
                Watermark = Watermark.Clone()
            };

            return res;
        }

        public override void Get(IniFile A, string sectiion, string prefix)
        {
            Enabled = A.GetBool(sectiion, prefix + "Enabled", false);
            // The key names end in OnTheSheet while the fields are HorPages and VerPages. Renaming
            // one side of this pairing stops existing files from loading these values.
            HorPages = A.GetInt32(sectiion, prefix + "HorPagesOnTheSheet", 1);
            VerPages = A.GetInt32(sectiion, prefix + "VerPagesOnTheSheet", 1);
            HorSpace = A.GetDecimal(sectiion, prefix + "HorSpace", 0.5m);
            VerSpace = A.GetDecimal(sectiion, prefix + "VerSpace", 0.5m);
            DrawFrameRect = A.GetBool(sectiion, prefix + "DrawFrameRect", true);
            FrameRectColor = A.GetUInt32(sectiion, prefix + "FrameRectColor", OpaqueBlack);
            // The watermark reads its keys under prefix + "TextWatermark.", so with the prefix
            // "S." its template key is S.TextWatermark.Template.
            Watermark.Get(A, sectiion, prefix + "TextWatermark.");
            // An empty template after reading is replaced with the same {srcfilepageno} template
            // as the field initializer, so a file without one still yields a template.
            if (StringExtensions.IsNullOrEmptyString(Watermark.Template))
                Watermark.Template = "{srcfilepageno}";
        }

        public override void Set(IniFile A, string sectiion, string prefix)
        {
            A.SetBool(sectiion, prefix + "Enabled", Enabled);
            A.SetInt32(sectiion, prefix + "HorPagesOnTheSheet", HorPages);
            A.SetInt32(sectiion, prefix + "VerPagesOnTheSheet", VerPages);
            A.SetDecimal(sectiion, prefix + "HorSpace", HorSpace);
            A.SetDecimal(sectiion, prefix + "VerSpace", VerSpace);
            A.SetBool(sectiion, prefix + "DrawFrameRect", DrawFrameRect);
            // The {0:X8} format writes the color as eight uppercase hex digits, so OpaqueBlack is
            // stored as FF000000.
            A.SetUInt32(sectiion, prefix + "FrameRectColor", FrameRectColor, 0, "{0:X8}");
            Watermark.Set(A, sectiion, prefix + "TextWatermark.");
        }

        public int HorPages = 1; // number of pages to be horizontaly placed on one sheet
        public int VerPages = 1; // number of pages to be verticaly placed on one sheet
        public decimal HorSpace = 0.5m; // space between pages by horisontal
        public decimal VerSpace = 0.5m; // same between pages by vertical
        public bool DrawFrameRect = true;
        public uint FrameRectColor = OpaqueBlack;

        /// <summary>
        /// Initialized with a template so that a layout never passed through Get still has one.
        /// </summary>
        public TextWatermark Watermark = new TextWatermark() { Template = "{srcfilepageno}" };
    }
    
    /// <summary>
    /// A text overlay made of a template string, font appearance and margins, built on the base
    /// overlay options, which are read, written, copied and compared first.
    /// </summary>
    public class TextWatermark : OverlayOptions
    {
        public static TextWatermark Load(IniFile cfgFile, string sect, string tsect)
        {
            TextWatermark m = new TextWatermark();
            m.Get(cfgFile, sect, tsect);
            return m;
        }

        public TextWatermark Clone()
        {
            return this.CloneAs<TextWatermark>();
        }

        /// <summary>
        /// Copies only when other is a TextWatermark. For any other OverlayOptions the call does
        /// nothing, and the base fields are not copied either.
        /// </summary>
        public override void Assign(in OverlayOptions other)
        {
            TextWatermark watermark = other as TextWatermark;
            if (watermark != null)
            {
                base.Assign(in other);
                Template = watermark.Template;
                // Appearance and Layout are filled in place rather than reassigned, so references
                // to these objects held elsewhere keep pointing at this watermark's values.
                Appearance.CopyFrom(in watermark.Appearance);
                Layout.CopyFrom(watermark.Layout);
            }
        }

        /// <summary>
        /// Get from cfg file
        /// </summary>
        /// <param name="cfgFile"></param>
        /// <param name="sect">Section</param>
        /// <param name="tsect">Template section</param>
        public override void Get(IniFile cfgFile, string sect, string tsect)
        {
            // The base options are read first with the same section and key prefix, and Template,
            // Appearance and Layout follow under that prefix.
            base.Get(cfgFile, sect, tsect);
            Template = cfgFile.GetRawString(sect, tsect + "Template", "");
            Appearance.LoadFrom(in cfgFile, sect, tsect);
            Layout.ReadFrom(cfgFile, sect, tsect, Decimal.Zero, Decimal.Zero, Decimal.Zero, Decimal.Zero);            
        }

        /// <summary>
        /// Set to cfg file
        /// </summary>
        /// <param name="cfgFile"></param>
        /// <param name="sect">Section</param>
        /// <param name="tsect">Template section</param>
        public override void Set(IniFile cfgFile, string sect, string tsect)
        {
            // Writes in the same order and with the same prefix as Get, so the values round-trip.
            base.Set(cfgFile, sect, tsect);                   
            cfgFile.SetString(sect, tsect + "Template", Template);
            Appearance.SaveTo(cfgFile, sect, tsect);
            Layout.WriteTo(cfgFile, sect, tsect);
        }

        public override bool Equals(in OverlayOptions A)
        {
            // The as cast turns null or any non-TextWatermark argument into null, and the method
            // then returns false.
            TextWatermark h = A as TextWatermark;
            if (h != null)
                return base.Equals(in A) && Template == h.Template && Appearance.IsEqual(in h.Appearance) && Layout.IsEqual(in h.Layout);
            return false;
        }

        public string Template = "";
        /// <summary>
        /// Appearance and Layout are created together with the watermark and are filled in place by
        /// Get, Assign and the copy calls.
        /// </summary>
        public FontSettings Appearance = new FontSettings();
        public Margins Layout = new Margins();
    }

    /// <summary>
    /// Holds the target page size, units, dpi, fit mode, alignment and fill color for scaling
    /// pages. All keys are fixed names without a prefix.
    /// </summary>
    public class PageScaling : SettingsSection
    {
        public const uint WhiteColor = 0xFFFFFFFF;

        /// <summary>
        /// Fallback for Units when the file has no Units key. Load never sets it, so in that path
        /// it is the enum's zero value.
        /// </summary>
        public UnitConverter.MeasureUnit DefaultUnits;
        public decimal Width;
        public decimal Height;
        public UnitConverter.MeasureUnit Units;
        public FitAlignment FitAlign;
        public bool NoZoom; // Whether page layout dimensions should be kept on zooming;

        /// <summary>
        /// Fallback for FitMode in Get. To change what a missing key yields, construct the object,
        /// set this field, then call Get instead of Load.
        /// </summary>
        public FitMode DefaultFitMode = FitMode.Default;
        public string PageRange = "all";
        public decimal Dpi = 96m;
        public FitMode FitMode = FitMode.Default;
        public ScaleType ScaleType = ScaleType.FitPage;
        public uint FillColor = WhiteColor;
      
        /// <summary>
        /// Passes an empty prefix. Get ignores the prefix in any case.
        /// </summary>
        public static PageScaling Load(IniFile cfgFile, string sect)
        {
            PageScaling m = new PageScaling();
            m.Get(cfgFile, sect, "");
            return m;
        }

        public override void Get(IniFile cfgFile, string section, string prefix = "")
        {
            PageRange = cfgFile.GetRawString(section, "PageRange", "all");
            this.FitMode = (FitMode)cfgFile.GetInt32(section, "FitMode", (int)DefaultFitMode);
            // Width and height are the first and second values of the one Size key, chosen by the
            // trailing position argument.
            Width = cfgFile.GetDecimal(section, "Size", 0m, 0); // width
            Height = cfgFile.GetDecimal(section, "Size", 0m, 1); // height
            
            // A Dpi below 54 is raised to 54. For example, a stored 30 becomes 54, while 72 is
            // kept as it is.
            Dpi = cfgFile.GetDecimal(section, "Dpi", 96m); if (Dpi < 54) 
                Dpi = 54; 
            Units = (UnitConverter.MeasureUnit)cfgFile.GetInt32(section, "Units", (int)DefaultUnits);

            NoZoom = cfgFile.GetBool(section, "Nozoom", false);
            
            ScaleType = (ScaleType)cfgFile.GetInt32(section, "ScaleType", 1);
            FitAlign = (FitAlignment)cfgFile.GetInt32(section, "FitAlign", 0);
            FillColor = cfgFile.GetUInt32(section, "FillColor", WhiteColor);
        }

        public override void Set(IniFile cfgFile, string section, string prefix = "")
        {
            cfgFile.SetString(section, "PageRange", PageRange);
            cfgFile.SetInt32(section, "FitMode", (int)FitMode);
            // Width is written without a position argument and Height at position 1 of Size,
            // matching the positions 0 and 1 that Get reads.
            cfgFile.SetDecimal(section, "Size", Width); // width
            cfgFile.SetDecimal(section, "Size", Height, 1); // height
            
            // Writing applies the same lower bound as reading, so a Dpi set below 54 in code after
            // loading is still stored as 54.
            cfgFile.SetDecimal(section, "Dpi", Dpi < 54 ? 54m : Dpi);
            cfgFile.SetInt32(section, "Units", (int)Units);
            
            cfgFile.SetBool(section, "Nozoom", NoZoom);
            
            cfgFile.SetInt32(section, "ScaleType", (int)ScaleType);
            cfgFile.SetInt32(section, "FitAlign", (int)FitAlign);
            cfgFile.SetUInt32(section, "FillColor", FillColor, 0, "{0:X8}");
        }

        public bool HasSize
        {
            // Both dimensions must be at least 1. A width of 0.5, or the 0 that a missing Size key
            // yields, gives false.
            get { return Width >= 1 && Height >= 1; }
        }
    }

    /// <summary>
    /// Credential fields shared by the SMTP and IMAP settings. The class has no read or write code
    /// of its own, so each subclass decides which of these fields it stores.
    /// </summary>
    public class MailAuthBase
    {
        public AuthMethod Authentication;
        public string UserName;
        public string Password;
        public string ClientId;
        public string ClientSecret;
        public string TenantId;
    }

    public class SmtpSettings : MailAuthBase
    {
        /// <summary>
        /// DefaultPort and SubmissionPort are the ports that GetEffectiveSslMode maps to
        /// SslMode.Explicit. DefaultPort is also the fallback when no Port key exists.
        /// </summary>
        public const int DefaultPort = 25;
        public const int SubmissionPort = 587;
        public const int SecurePort = 465;
        public const int DefaultTimeoutMinutes = 1;

        public string Server;
        public int Port;
        public SslMode SslMode;
        public decimal Timeout;
        public string FromAddress;
        public string ToAddress;
        public string ReplyToAddress;
        public string Person;
        public string Subject;
        public string Body;

        /// <summary>
        /// Get uses these as defaults for Subject, Body and Person when those keys are missing.
        /// They are virtual so that a derived class can supply its own text.
        /// </summary>
        public virtual string Def_Subject 
        {
            get { return @"Subject"; }
        }

        public virtual string Def_Body
        {
            get { return @"Mail body"; }
        }

        public virtual string Def_Person
        {
            get { return @""; }
        }

        /// <summary>
        /// True only when the server, sender and recipient are all non-empty. ReplyToAddress and
        /// the credentials are not checked.
        /// </summary>
        public bool HasAddresses
        { get { return !StringExtensions.IsNullOrEmptyString(Server) && !StringExtensions.IsNullOrEmptyString(FromAddress) && !StringExtensions.IsNullOrEmptyString(ToAddress); } }

        public static SmtpSettings Load(IniFile cfgFile, string sect)
        {
            SmtpSettings m = new SmtpSettings();
            m.Get(cfgFile, sect);
            return m;
        }

        /// <summary>
        /// Creates a base SmtpSettings and fills it through Assign, so the clone receives exactly
        /// the fields that Assign copies.
        /// </summary>
        public virtual SmtpSettings Clone()
        {
            SmtpSettings res = new SmtpSettings();
            res.Assign(this);
            return res;
        }

        /// <summary>
        /// Copies field by field from source. A null source throws at the first member access.
        /// </summary>
        public virtual void Assign(SmtpSettings source)
        {
            Server = source.Server;
            Port = source.Port;
            SslMode = source.SslMode;
            Timeout = source.Timeout;
            Authentication = source.Authentication;
            UserName = source.UserName;
            Password = source.Password;
            Person = source.Person;
            FromAddress = source.FromAddress;
            ToAddress = source.ToAddress;
            ReplyToAddress = source.ReplyToAddress;
            Subject = source.Subject;
            Body = source.Body;
        }

        public virtual void Get(IniFile cfgFile, string sect)
        {
            Server = cfgFile.GetRawString(sect, "Server", "");
            Port = cfgFile.GetInt32(sect, "Port", DefaultPort);
            SslMode = (SslMode)cfgFile.GetInt32(sect, "SslMode", -1);
            Timeout = cfgFile.GetDecimal(sect, "Timeout", DefaultTimeoutMinutes);
            
            Authentication = (AuthMethod)cfgFile.GetInt32(sect, "Authentication", 4);
            UserName = cfgFile.GetRawString(sect, "UserName", "");
            // The password is read through GetEncodedString and must stay paired with
            // SetEncodedString in Set.
            Password = cfgFile.GetEncodedString(sect, "Password", "");
            
            Person = cfgFile.GetRawString(sect, "Person", Def_Person);
            FromAddress = cfgFile.GetRawString(sect, "FromAddress", "");
            ToAddress = cfgFile.GetRawString(sect, "ToAddress", "");
            ReplyToAddress = cfgFile.GetRawString(sect, "ReplyToAddress", "");
            
            Subject = cfgFile.GetRawString(sect, "Subject", Def_Subject);
            Body = cfgFile.GetRawString(sect, "Body", Def_Body);
        }

        public virtual void Set(IniFile cfgFile, string sect)
        {
            cfgFile.SetString(sect, "Server", Server);
            cfgFile.SetInt32(sect, "Port", Port);
            cfgFile.SetInt32(sect, "SslMode", (int)SslMode);
            cfgFile.SetDecimal(sect, "Timeout", Timeout);
           
            cfgFile.SetInt32(sect, "Authentication", (int)Authentication);
            cfgFile.SetString(sect, "UserName", UserName);
            cfgFile.SetEncodedString(sect, "Password", Password);
            
            cfgFile.SetString(sect, "Person", Person);
            cfgFile.SetString(sect, "FromAddress", FromAddress);
            cfgFile.SetString(sect, "ToAddress", ToAddress);
            cfgFile.SetString(sect, "ReplyToAddress", ReplyToAddress);
            
            cfgFile.SetString(sect, "Subject", Subject);
            cfgFile.SetString(sect, "Body", Body);
        }

        /// <summary>
        /// Resolves Default from the port: 25 or 587 give Explicit, and any other port gives
        /// Implicit. A mode chosen explicitly is returned unchanged. For example, Default with Port
        /// 465 gives Implicit.
        /// </summary>
        public SslMode GetEffectiveSslMode()
        {
            if(this.SslMode == SslMode.Default)
            {
                if (this.Port == DefaultPort || this.Port == SubmissionPort)
                    return SslMode.Explicit;
                return SslMode.Implicit;
            }

            return this.SslMode;
        }
    }

    /// <summary>
    /// Mailbox connection and message-filter settings for IMAP or POP3, together with what to do
    /// with processed and failed messages.
    /// </summary>
    public class ImapSettings : MailAuthBase
    {
        /// <summary>
        /// The plain ports 143 and 110 are the ones GetEffectiveSslMode maps to Explicit. ImapsPort
        /// (993) is the Port fallback in LoadSettings.
        /// </summary>
        public const int ImapPort = 143;
        public const int ImapsPort = 993;
        public const int Pop3Port = 110;
        public const int Pop3sPort = 995;

        public string Address;
        public string Server;
        public string StartFolder;
        public ServerKind ServerType;
        public int Port;
        public SslMode SslMode;
        public string From;
        public string Subject;
        /// <summary>
        /// Either word list may be null after loading, because null is the fallback passed to
        /// GetStringList.
        /// </summary>
        public List<string> HasTheWords;
        public List<string> DoesntHaveWords;
        public int Size;
        public bool SizeGreaterThan;
        public bool GetOnlyUnreadMessages;
        /// <summary>
        /// The loaded default is one day expressed in TimeSpan ticks, which is 864,000,000,000.
        /// </summary>
        public long ArrivedSince;
        public AttachmentFilter HasAttachment;
        public FileAction ProcessedFilesAction;
        public FileAction FailedFilesAction;
        public bool ProcessedMarkAsRead;
        public bool FailedMarkAsRead;
        public string ProcessedFolder;
        public string FailedFolder;

        public bool IsValid
        {
            get
            {
                // Requires an address containing @, a server, a user name and a password.
                // Authentication, ClientId and TenantId are not consulted.
                return !StringExtensions.IsNullOrEmptyString(Address) && Address.Contains(@"@") && !StringExtensions.IsNullOrEmptyString(Server)
                    && !StringExtensions.IsNullOrEmptyString(UserName) && !StringExtensions.IsNullOrEmptyString(Password);
            }
        }

        /// <summary>
        /// Maps the filter to three states: Any gives null, Required gives true, and Excluded or
        /// any other value gives false.
        /// </summary>
        public bool? GetAttachmentFlag()
        {
            if (this.HasAttachment == AttachmentFilter.Any)
                return null;
            return this.HasAttachment == AttachmentFilter.Required;
        }

        public static ImapSettings Load(IniFile cfgFile, string sect)
        {
            ImapSettings m = new ImapSettings();
            m.LoadSettings(cfgFile, sect);
            return m;
        }

        public ImapSettings Clone()
        {
            ImapSettings res = new ImapSettings();
            res.CopyFrom(this);
            return res;
        }

        /// <summary>
        /// Copies every field, including the inherited credentials. The word lists go into new
        /// lists, so editing one object's lists leaves the other object's lists alone. A null B
        /// throws.
        /// </summary>
        public void CopyFrom(ImapSettings B)
        {
            this.Address = B.Address;
            this.ServerType = B.ServerType;
            this.SslMode = B.SslMode;
            this.Server = B.Server;
            this.Port = B.Port;
            this.StartFolder = B.StartFolder;
            this.Authentication = B.Authentication;
            this.UserName = B.UserName;
            this.Password = B.Password;
            this.ClientId = B.ClientId;
            this.ClientSecret = B.ClientSecret;
            this.TenantId = B.TenantId;
            this.From = B.From;
            this.Subject = B.Subject;
            this.HasTheWords = B.HasTheWords == null ? null : new List<string>(B.HasTheWords);
            this.DoesntHaveWords = B.DoesntHaveWords == null ? null : new List<string>(B.DoesntHaveWords);
            this.Size = B.Size;
            this.SizeGreaterThan = B.SizeGreaterThan;
            this.GetOnlyUnreadMessages = B.GetOnlyUnreadMessages;
            this.ArrivedSince = B.ArrivedSince;
            this.HasAttachment = B.HasAttachment;
            this.ProcessedFilesAction = B.ProcessedFilesAction;
            this.FailedFilesAction = B.FailedFilesAction;
            this.ProcessedMarkAsRead = B.ProcessedMarkAsRead;
            this.FailedMarkAsRead = B.FailedMarkAsRead;
            this.ProcessedFolder = B.ProcessedFolder;
            this.FailedFolder = B.FailedFolder;
        }

        public void LoadSettings(IniFile cfgFile, string sect)
        {
            this.Address = cfgFile.GetRawString(sect, "Address", "");
            // ServerType 1 is Imap, so a missing key means IMAP, and the port then falls back to
            // 993.
            this.ServerType = (ServerKind)cfgFile.GetInt32(sect, "ServerType", 1);
            this.Port = cfgFile.GetInt32(sect, "Port", ImapsPort);
            this.SslMode = (SslMode)cfgFile.GetInt32(sect, "SslMode", -1);
            
            this.Server = cfgFile.GetRawString(sect, "Server", "");
            this.StartFolder = cfgFile.GetRawString(sect, "StartFolder", "Inbox");
            this.Authentication = (AuthMethod)cfgFile.GetInt32(sect, "Authentication", 4);
            this.UserName = cfgFile.GetRawString(sect, "UserName", "");
            this.Password = cfgFile.GetEncodedString(sect, "Password", "");
            
            this.ClientId = cfgFile.GetRawString(sect, "ClientId", "");
            // The secret is stored under the key ClientSecretValue, not ClientSecret. SaveSettings
            // uses the same key name.
            this.ClientSecret = cfgFile.GetRawString(sect, "ClientSecretValue", "");
            this.TenantId = cfgFile.GetRawString(sect, "TenantId", "");
            
            this.From = cfgFile.GetRawString(sect, "From", "");
            this.Subject = cfgFile.GetRawString(sect, "Subject", "");
            this.HasTheWords = cfgFile.GetStringList(sect, "HasTheWords", null);
            this.DoesntHaveWords = cfgFile.GetStringList(sect, "DoesntHaveWords", null);
            
            this.Size = cfgFile.GetInt32(sect, "Size", -1);
            // The key is spelled SizeGreatherThan in both LoadSettings and SaveSettings. Changing
            // only one side would stop this value from round-tripping.
            this.SizeGreaterThan = cfgFile.GetBool(sect, "SizeGreatherThan", true);
            this.GetOnlyUnreadMessages = cfgFile.GetBool(sect, "GetOnlyUnreadMessages", true);
            this.ArrivedSince = cfgFile.GetInt64(sect, "ArrivedSince", TimeSpan.FromDays(1).Ticks);
            
            // -1 is AttachmentFilter.Any and FileAction.Unset, so missing keys mean no attachment
            // filter and no file action.
            this.HasAttachment = (AttachmentFilter)cfgFile.GetInt32(sect, "HasAttachment", -1);
            this.ProcessedFilesAction = (FileAction)cfgFile.GetInt32(sect, "ProcessedFilesAction", -1);
            this.FailedFilesAction = (FileAction)cfgFile.GetInt32(sect, "FailedFilesAction", -1);
            
            this.ProcessedMarkAsRead = cfgFile.GetBool(sect, "ProcessedMarkAsRead", true);
            this.FailedMarkAsRead = cfgFile.GetBool(sect, "FailedMarkAsRead", true);
            
            this.ProcessedFolder = cfgFile.GetRawString(sect, "ProcessedFolder", "");
            this.FailedFolder = cfgFile.GetRawString(sect, "FailedFolder", "");
        }

        /// <summary>
        /// Writes every key that LoadSettings reads, under the same names, including the encoded
        /// password.
        /// </summary>
        public void SaveSettings(IniFile cfgFile, string sect)
        {
            cfgFile.SetString(sect, "Address", this.Address);
            cfgFile.SetInt32(sect, "ServerType", (int)this.ServerType);
            cfgFile.SetInt32(sect, "Port", this.Port);
            cfgFile.SetInt32(sect, "SslMode", (int)this.SslMode);

            cfgFile.SetString(sect, "Server", this.Server);
            cfgFile.SetString(sect, "StartFolder", this.StartFolder);
            cfgFile.SetInt32(sect, "Authentication", (int)this.Authentication);
            cfgFile.SetString(sect, "UserName", this.UserName);
            cfgFile.SetEncodedString(sect, "Password", this.Password);
            
            cfgFile.SetString(sect, "ClientId", this.ClientId);
            cfgFile.SetString(sect, "ClientSecretValue", this.ClientSecret);
            cfgFile.SetString(sect, "TenantId", this.TenantId);
            
            cfgFile.SetString(sect, "From", this.From);
            cfgFile.SetString(sect, "Subject", this.Subject);
            cfgFile.SetStringList(sect, "HasTheWords", this.HasTheWords);
            cfgFile.SetStringList(sect, "DoesntHaveWords", this.DoesntHaveWords);
            
            cfgFile.SetInt32(sect, "Size", this.Size);
            cfgFile.SetBool(sect, "SizeGreatherThan", this.SizeGreaterThan);
            cfgFile.SetBool(sect, "GetOnlyUnreadMessages", GetOnlyUnreadMessages);
            cfgFile.SetInt64(sect, "ArrivedSince", this.ArrivedSince);

            cfgFile.SetInt32(sect, "HasAttachment", (int)this.HasAttachment);
            cfgFile.SetInt32(sect, "ProcessedFilesAction", (int)this.ProcessedFilesAction);
            cfgFile.SetInt32(sect, "FailedFilesAction", (int)this.FailedFilesAction);

            cfgFile.SetBool(sect, "ProcessedMarkAsRead", this.ProcessedMarkAsRead);
            cfgFile.SetBool(sect, "FailedMarkAsRead", this.FailedMarkAsRead);
            
            cfgFile.SetString(sect, "ProcessedFolder", this.ProcessedFolder);
            cfgFile.SetString(sect, "FailedFolder", this.FailedFolder);            
        }

        public virtual bool Equals(in ImapSettings A)
        {
            // A null argument gives false. The word lists are compared through ListEquals rather
            // than by reference.
            return A != null && 
                Address == A.Address && Server == A.Server && StartFolder == A.StartFolder
                && Authentication == A.Authentication && UserName == A.UserName
                && Password == A.Password && ClientId == A.ClientId && ClientSecret == A.ClientSecret && TenantId == A.TenantId
                && ServerType == A.ServerType && Port == A.Port
                && SslMode == A.SslMode && From == A.From && Subject == A.Subject                
                && EnumerableExtensions.ListEquals(HasTheWords, A.HasTheWords) && EnumerableExtensions.ListEquals(this.DoesntHaveWords, A.DoesntHaveWords)
                && Size == A.Size && SizeGreaterThan == A.SizeGreaterThan                
                && GetOnlyUnreadMessages == A.GetOnlyUnreadMessages && ArrivedSince == A.ArrivedSince                
                && HasAttachment == A.HasAttachment && ProcessedFilesAction == A.ProcessedFilesAction && FailedFilesAction == A.FailedFilesAction 
                && ProcessedMarkAsRead == A.ProcessedMarkAsRead && FailedMarkAsRead == A.FailedMarkAsRead                
                && ProcessedFolder == A.ProcessedFolder && FailedFolder == A.FailedFolder;
        }

        /// <summary>
        /// Resolves Default by server kind. IMAP on port 143 or POP3 on port 110 gives Explicit,
        /// and any other port of that kind gives Implicit. If ServerType is neither kind, Default
        /// is returned unchanged. For example, Imap with Port 993 gives Implicit.
        /// </summary>
        public SslMode GetEffectiveSslMode()
        {
            if (this.SslMode == SslMode.Default)
            {
                if (this.ServerType == ServerKind.Imap)
                {
                    if (this.Port == ImapPort)
                        return SslMode.Explicit;
                    return SslMode.Implicit;
                }
                if (this.ServerType == ServerKind.Pop3)
                {
                    if (this.Port == Pop3Port)
                        return SslMode.Explicit;
                    return SslMode.Implicit;
                }
            }

            return this.SslMode;
        }

        /// <summary>
        /// These values are stored as integers, so the numbers, not the names, must stay stable for
        /// existing files to load.
        /// </summary>
        public enum AttachmentFilter
        {
            Required = 1,
            Excluded = 0,
            Any = -1
        }

        public enum ServerKind
        {
            Pop3 = 0,
            Imap = 1
        }

        public enum FileAction
        {
            Keep = 0,
            Move = 1,
            Unset = -1
        }
    }

    /// <summary>
    /// An action for one message: its Uid, whether to mark it read, and which FileAction to take
    /// with which Folder. The keys are fixed names, so the prefix is ignored.
    /// </summary>
    public class ImapMessageAction : SettingsSection
    {
        public string Uid;
        public bool MarkAsRead;
        public ImapSettings.FileAction Action;
        public string Folder;

        public static ImapMessageAction Load(IniFile cfgFile, string sect)
        {
            ImapMessageAction m = new ImapMessageAction();
            m.Get(cfgFile, sect, null);
            return m;
        }

        public override void Get(IniFile cfgFile, string section, string prefix = null)
        {
            Uid = cfgFile.GetRawString(section, "Uid", "");
            MarkAsRead = cfgFile.GetBool(section, "MarkAsRead", true);
            // A missing Action key gives -1, which is FileAction.Unset.
            Action = (ImapSettings.FileAction)cfgFile.GetInt32(section, "Action", -1);
            Folder = cfgFile.GetRawString(section, "Folder", "");
        }

        public override void Set(IniFile cfgFile, string section, string prefix = null)
        {
            cfgFile.SetString(section, "Uid", Uid);
            cfgFile.SetBool(section, "MarkAsRead", MarkAsRead);
            cfgFile.SetInt32(section, "Action", (int)Action);
            cfgFile.SetString(section, "Folder", Folder);
        }

        public bool IsMarkOnly()
        {
            // True only when no file action is set and the message is to be marked read. For
            // example, Action Move returns false even when MarkAsRead is set.
            return Action == ImapSettings.FileAction.Unset && MarkAsRead;
        }
    }

    /// <summary>
    /// Connection, folder, file-mask and transfer options for an FTP-style transfer. Passwords are
    /// stored through the encoded string calls.
    /// </summary>
    public class FtpSettings
    {
        /// <summary>
        /// FtpPort (21) is the Port fallback in LoadSettings.
        /// </summary>
        public const int FtpPort = 21;
        public const int FtpsPort = 990;
        public const int SftpPort = 22;

        public string HostName;
        public string UserName;
        public string Password;
        public string StartFolder;
        public List<string> IncludeMask;
        public List<string> ExcludeMask;
        public bool RecurseSubfolders;
        public bool MoveFiles;
        public int Port;
        public bool DeleteEmptySubfolders;
        public bool KeepOriginalSubfolders;
        public TransferDirection Type;
        public SslMode SslMode;
        public FileLoggerBase.ExistingFileAction ExistingFileActions;
        public AuthMode Authentication;
        public string KeyFile;
        public string KeyFilePassword;

        public bool HasIncludeMask
        {
            get { return !IsBlankList(IncludeMask); }
        }

        public bool HasExcludeMask
        {
            get { return !IsBlankList(ExcludeMask); }
        }

        public bool IsConnectable
        {
            get
            {
                // Needs a host and a user name, plus either a password or, for uploads only,
                // key-file authentication. Because && binds tighter than ||, an Upload with
                // AuthMode.KeyFile and an empty password is connectable, but the same settings
                // with Download are not.
                return !StringExtensions.IsNullOrEmptyString(HostName) && !StringExtensions.IsNullOrEmptyString(UserName)
                    && (!StringExtensions.IsNullOrEmptyString(Password) || Type == TransferDirection.Upload && Authentication == AuthMode.KeyFile);
            }
        }

        public static FtpSettings Load(IniFile cfgFile, string sect)
        {
            FtpSettings m = new FtpSettings();
            m.LoadSettings(cfgFile, sect);
            return m;
        }

        public FtpSettings Clone()
        {
            FtpSettings res = new FtpSettings();
            res.CopyFrom(this);
            return res;
        }

        /// <summary>
        /// The mask lists are copied into new lists. A null source throws.
        /// </summary>
        public void CopyFrom(FtpSettings source)
        {
            HostName = source.HostName;
            UserName = source.UserName;
            Password = source.Password;
            StartFolder = source.StartFolder;
            IncludeMask = source.IncludeMask == null ? null : new List<string>(source.IncludeMask);
            ExcludeMask = source.ExcludeMask == null ? null : new List<string>(source.ExcludeMask);
            RecurseSubfolders = source.RecurseSubfolders;
            MoveFiles = source.MoveFiles;
            Type = source.Type;
            Port = source.Port;
            DeleteEmptySubfolders = source.DeleteEmptySubfolders;
            KeepOriginalSubfolders = source.KeepOriginalSubfolders;
            SslMode = source.SslMode;
            ExistingFileActions = source.ExistingFileActions;
            Authentication = source.Authentication;
            KeyFile = source.KeyFile;
            KeyFilePassword = source.KeyFilePassword;
        }

        public void LoadSettings(IniFile cfgFile, string sect)
        {
            HostName = cfgFile.GetRawString(sect, "HostName", "");
            UserName = cfgFile.GetRawString(sect, "UserName", "");
            Password = cfgFile.GetEncodedString(sect, "Password", "");
            StartFolder = cfgFile.GetRawString(sect, "StartFolder", "");
            IncludeMask = cfgFile.GetStringList(sect, "IncludeMask", null);
            ExcludeMask = cfgFile.GetStringList(sect, "ExcludeMask", null);
            // Missing keys give recursion and file moving turned on, Download as the Type, port 21
            // and AuthMode.None.
            RecurseSubfolders = cfgFile.GetBool(sect, "RecurseSubfolders", true);
            MoveFiles = cfgFile.GetBool(sect, "MoveFiles", true);
            Type = (TransferDirection)cfgFile.GetInt32(sect, "Type", 0);
            Port = cfgFile.GetInt32(sect, "Port", FtpPort);
            DeleteEmptySubfolders = cfgFile.GetBool(sect, "DeleteEmptySubfolders", false);
            KeepOriginalSubfolders = cfgFile.GetBool(sect, "KeepOriginalSubfolders", true);
            SslMode = (SslMode)cfgFile.GetInt32(sect, "SslMode", 2);
            ExistingFileActions = (FileLoggerBase.ExistingFileAction)cfgFile.GetInt32(sect, "ExistingFileActions", 0);
            Authentication = (AuthMode)cfgFile.GetInt32(sect, "Authentication", 0);
            KeyFile = cfgFile.GetRawString(sect, "KeyFile", "");
            KeyFilePassword = cfgFile.GetEncodedString(sect, "KeyFilePassword", "");
        }

        public void SaveSettings(IniFile cfgFile, string sect)
        {
            cfgFile.SetString(sect, "HostName", HostName);
            cfgFile.SetString(sect, "UserName", UserName);
            cfgFile.SetEncodedString(sect, "Password", Password);
            cfgFile.SetString(sect, "StartFolder", StartFolder);
            cfgFile.SetStringList(sect, "IncludeMask", IncludeMask);
            cfgFile.SetStringList(sect, "ExcludeMask", ExcludeMask);
            cfgFile.SetBool(sect, "RecurseSubfolders", RecurseSubfolders);
            cfgFile.SetBool(sect, "MoveFiles", MoveFiles);
            cfgFile.SetInt32(sect, "Type", (int)Type);
            cfgFile.SetInt32(sect, "Port", Port);
            cfgFile.SetBool(sect, "DeleteEmptySubfolders", DeleteEmptySubfolders);
            cfgFile.SetBool(sect, "KeepOriginalSubfolders", KeepOriginalSubfolders);
            cfgFile.SetInt32(sect, "SslMode", (int)SslMode);
            cfgFile.SetInt32(sect, "ExistingFileActions", (int)ExistingFileActions);
            cfgFile.SetInt32(sect, "Authentication", (int)Authentication);
            cfgFile.SetString(sect, "KeyFile", KeyFile);
            cfgFile.SetEncodedString(sect, "KeyFilePassword", KeyFilePassword);
        }

        private bool IsBlankList(List<string> list)
        {
            // A list is blank when it is null, empty or holds only whitespace entries. For
            // example, {"", "  "} is blank, while {"", "*.pdf"} is not.
            if (!EnumerableExtensions.IsNullOrEmpty(list))
            {
                foreach (string item in list)
                {
                    if (!string.IsNullOrWhiteSpace(item))
                        return false;
                }
            }
            return true;
        }

        public virtual bool Equals(in FtpSettings A)
        {
            // A null argument gives false. The masks are compared through ListEquals, and every
            // other field by value.
            return A != null
                && HostName == A.HostName && UserName == A.UserName && Password == A.Password && StartFolder == A.StartFolder
                && EnumerableExtensions.ListEquals(IncludeMask, A.IncludeMask) && EnumerableExtensions.ListEquals(ExcludeMask, A.ExcludeMask)
                && RecurseSubfolders == A.RecurseSubfolders && MoveFiles == A.MoveFiles && Port == A.Port
                && DeleteEmptySubfolders == A.DeleteEmptySubfolders && KeepOriginalSubfolders == A.KeepOriginalSubfolders
                && Type == A.Type && SslMode == A.SslMode && ExistingFileActions == A.ExistingFileActions
                && Authentication == A.Authentication && KeyFile == A.KeyFile && KeyFilePassword == A.KeyFilePassword;
        }

        public enum TransferDirection
        {
            Download = 0,
            Upload = 1
        }

        public enum AuthMode
        {
            None = 0,
            Password = 1,
            KeyFile = 2
        }
    }

    /// <summary>
    /// A request URL, a list of file tuples and header pairs. Files are stored as a count plus
    /// entries F_0, F_1, and so on in the section itself, and headers in a separate section named
    /// section + ".Headers".
    /// </summary>
    public class HttpRequestSettings : SettingsSection
    {
        public string Url;

        /// <summary>
        /// Each tuple holds the three strings that AddFile receives, in order: filename, url and
        /// disp.
        /// </summary>
        public List<Tuple<string, string, string>> Files;

        public List<Tuple<string, string>> Headers;

        public static HttpRequestSettings Load(IniFile cfgFile, string sect)
        {
            HttpRequestSettings m = new HttpRequestSettings();
            m.Get(cfgFile, sect, "");
            return m;
        }

        public bool HasUrl
        {
            get { return !StringExtensions.IsNullOrEmptyString(Url); }
        }

        public HttpRequestSettings Clone()
        {
            HttpRequestSettings res = new HttpRequestSettings();
            res.CopyFrom(this);
            return res;
        }

        public void CopyFrom(HttpRequestSettings source)
        {
            Url = source.Url;
            Files = source.Files == null ? null : new List<Tuple<string, string, string>>(source.Files);
            Headers = source.Headers == null ? null : new List<Tuple<string, string>>(source.Headers);
        }

        /// <summary>
        /// The prefix is not used. All keys are fixed names.
        /// </summary>
        public override void Get(IniFile cfgFile, string sect, string prefix = "")
        {
            this.Url = cfgFile.GetRawString(sect, "Url", "");
            
            var emcnt = cfgFile.GetInt32(sect, "Files", 0);
            // A count of zero or less, including a missing key, leaves Files null rather than
            // empty.
            if (emcnt > 0)
            {
                this.Files = new List<Tuple<string, string, string>>();
                // Each F_i entry supplies three values at positions 0, 1 and 2, in the same order
                // Set writes them.
                for (var i=0; i < emcnt; ++i)
                    Files.Add(new Tuple<string, string, string>(cfgFile.GetRawString(sect, string.Format("F_{0}", i), ""),
                        cfgFile.GetRawString(sect, string.Format("F_{0}", i), "", 1), 
                        cfgFile.GetRawString(sect, string.Format("F_{0}", i), "", 2)));
            }
            else
                this.Files = null;
            
            // Headers come from a separate section. With sect "Req" they are read from
            // "Req.Headers", and each key name is a header name.
            sect += @".Headers";
            List<string> keys = cfgFile.GetKeyNames(sect, null);
            // A headers section without keys leaves Headers null.
            if (!EnumerableExtensions.IsNullOrEmpty(keys))
            {
                Headers = new List<Tuple<string, string>>();
                foreach(var key in keys)
                    this.Headers.Add(new Tuple<string, string>(key, cfgFile.GetRawString(sect, key, "")));
            }
            else
                Headers = null;
        }

        public override void Set(IniFile cfgFile, string section, string prefix = "")
        {
            cfgFile.SetString(section, "Url", this.Url);
            // A null or empty Files list writes a count of 0 and no F_ entries.
            if (!EnumerableExtensions.IsNullOrEmpty(this.Files))
            {
                cfgFile.SetInt32(section, "Files", this.Files.Count);
                for (var i = 0; i < this.Files.Count; ++i)
                    cfgFile.SetStringValues(section, string.Format("F_{0}", i), new string[] { this.Files[i].Item1, this.Files[i].Item2, Files[i].Item3 });
            } 
            else
                cfgFile.SetInt32(section, "Files", 0);
            
            // Header keys are written only when there is at least one header, into section +
            // ".Headers" just as in Get. Otherwise nothing is written to that section.
            if (!EnumerableExtensions.IsNullOrEmpty(this.Headers))
            {
                section += @".Headers";
                foreach (var vp in this.Headers)
                    cfgFile.SetString(section, vp.Item1, vp.Item2);
            }
        }

        public virtual bool Equals(in HttpRequestSettings A)
        {
            // The URL must match, and both lists are compared with ListStructuralEquals, so tuples
            // are matched by content.
            return A != null && 
                this.Url == A.Url && EnumerableExtensions.ListStructuralEquals(this.Files, A.Files) && EnumerableExtensions.ListStructuralEquals(this.Headers, A.Headers);
        }

        public void AddFile(string filename, string url, string disp)
        {
            // The list is created on first use, so Files stays null until a file is added.
            // AddHeader does the same for Headers.
            if (Files == null)
                Files = new List<Tuple<string, string, string>>();

            Files.Add(new Tuple<string, string, string>(filename, url, disp));
        }

        public void AddHeader(string key, string value)
        {
            if (Headers == null)
                Headers = new List<Tuple<string, string>>();

            Headers.Add(new Tuple<string, string>(key, value));
        }
    }

    /// <summary>
    /// Where output files go and what to do with them, stored as Action, OutFolder and
    /// DeleteEmptySubfolders keys.
    /// </summary>
    public class FileOutputSettings
    {
        public string OutFolder;
        public bool DeleteEmptySubfolders;

        public void CopyFrom(in FileOutputSettings h)
        {
            // A null source leaves this instance unchanged.
            if (h != null)
            {
                Action = h.Action;
                OutFolder = h.OutFolder;
                DeleteEmptySubfolders = h.DeleteEmptySubfolders;
            }
        }

        public static FileOutputSettings Load(IniFile cfgFile, string sect)
        {
            FileOutputSettings m = new FileOutputSettings();
            m.ReadSettings(cfgFile, sect);
            return m;
        }

        public void ReadSettings(IniFile cfgFile, string section)
        {
            this.Action = (FileAction)cfgFile.GetInt32(section, "Action", -1);
            // The current OutFolder is the fallback, so a folder set before ReadSettings survives
            // a missing key. Through Load the instance is new, so the fallback there is null.
            this.OutFolder = cfgFile.GetRawString(section, "OutFolder", this.OutFolder);
            this.DeleteEmptySubfolders = cfgFile.GetBool(section, "DeleteEmptySubfolders", false);
        }

        public void WriteSettings(IniFile cfgFile, string section)
        {
            cfgFile.SetInt32(section, "Action", (int)this.Action);
            cfgFile.SetString(section, "OutFolder", this.OutFolder);
            cfgFile.SetBool(section, "DeleteEmptySubfolders", this.DeleteEmptySubfolders);
        }

        public FileAction Action = FileAction.Unset;

        /// <summary>
        /// The file stores the integer values. Copy = 2 exists here but not in
        /// ImapSettings.FileAction, so the two enums are not interchangeable.
        /// </summary>
        public enum FileAction
        {
            Keep = 0,
            Move = 1,
            Copy = 2,
            Unset = -1
        }
     }
}

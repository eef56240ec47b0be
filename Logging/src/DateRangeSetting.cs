namespace Logging
{
    using System;

    /// <summary>
    /// Mode :=  DateWithin,"Within 1st days",1,"NotEarlierThen","2000-01-01 00:00:00Z"
    /// </summary>
    public class DateRangeSetting : SettingsSection
    {
        /// <summary>
        /// last modification DateTime.
        /// If it is not set then the current time is used.
        /// </summary>
        public DateTime? ReferenceDate;
        /// <summary>
        /// Whole days of the range. Stored at value index 1 of the same key as the date.
        /// </summary>
        public int Days = 1;
        /// <summary>
        /// Modes
        /// </summary>
        public string DateWithinKey = "DateWithin";

        /// <summary>
        /// Loads object data from Ini
        /// </summary>
        /// <param name="tb">Ini file to read from</param>
        /// <param name="Header">"Job" header</param>
        /// <param name="pfx">Tag prefix modes loaded from tag Header.tagPrefix + pfx + mode tag</param>
        public override void Get(IniFile tb, string Header, string pfx = "")
        {
            // DateTime.MinValue serves as the "not set" marker. A stored MinValue reads back as
            // null.
            ReferenceDate = tb.GetNullableDateTime(Header, pfx + this.DateWithinKey, new DateTime?(DateTime.MinValue), 0);
            if (ReferenceDate == DateTime.MinValue)
                ReferenceDate = null;
            Days = tb.GetInt32(Header, pfx + this.DateWithinKey, 1, 1);
        }

        /// <summary>
        /// Save data mode to Ini
        /// </summary>
        /// <param name="tb">Use to set value</param>
        /// <param name="Header">\*.ini file header to save the object to "Job"</param>
        /// <param name="pfx">Tag prefix modes writes using tag Header.tagPrefix + pfx + mode tag</param>
        public override void Set(IniFile tb, string Header, string pfx = "")
        {
            // A null date is written as MinValue, so Get turns it back into null.
            tb.SetNullableDateTime(Header, pfx + this.DateWithinKey, ReferenceDate ?? DateTime.MinValue, 0);
            tb.SetInt32(Header, pfx + this.DateWithinKey, Days, 1, null);
        }

        public void SetFromTimeSpan(TimeSpan span)
        {
            // Fractional days are dropped. A span of 1.9 days stores 1.
            this.Days = span.Days;
        }

        public void SetDate(DateTime? date)
        {
            this.ReferenceDate = date;
        }

        /// <summary>
        /// Earliest modification DateTime.
        /// </summary>
        public DateTime GetDateMinusSpan()
        {
            // Subtraction can overflow, for example when the date is near DateTime.MinValue. In
            // that case the current time is returned instead.
            try
            {
                return this.GetDate() - this.GetSpan();
            }
            catch { }

            return DateTime.Now;
        }

        public DateTime GetDate()
        {
            return ReferenceDate ?? DateTime.Now;
        }

        public TimeSpan GetSpan()
        {
            // FromDays throws for values beyond TimeSpan's range of about 10.6 million days. Such
            // values fall back to one day.
            try
            {
                return TimeSpan.FromDays(this.Days);
            }
            catch { }
            return TimeSpan.FromDays(1);
        }

        /// <summary>
        /// Only the date decides emptiness. Days is ignored.
        /// </summary>
        public bool IsEmpty()
        {
            return ReferenceDate == null;
        }

        public DateRangeSetting Clone()
        {
            return new DateRangeSetting() { Days = this.Days, ReferenceDate = this.ReferenceDate };
        }

        public void CopyFrom(in DateRangeSetting other)
        {
            if (other != null)
            {
                this.Days = other.Days;
                this.ReferenceDate = other.ReferenceDate;
            }
        }
    }

}

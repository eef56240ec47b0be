namespace Logging
{
	/// <summary>
	/// Print page numbering configuration
	/// </summary>
	public class PageNumberingSettings : SettingsSection
	{
		public static PageNumberingSettings Create(IniFile ini, string section, string prefix = "")
		{
			PageNumberingSettings settings = new PageNumberingSettings();
			// Uses the default SettingKey, because Get runs before the caller can change the
			// field.
			settings.Get(ini, section, prefix);
			return settings;
		}

		/// <summary>
		/// Read the configuration.
		/// </summary>
		/// <param name="ini"></param>
		/// <param name="section"></param>
		/// <param name="prefix"></param>
		public override void Get(IniFile ini, string section, string prefix = "")
		{
			// All three values share one key and differ only by the last argument, 0, 1 and 2. Set
			// must use the same index for each field, or values swap.
			PageNumberStart = ini.GetInt32(section, prefix + SettingKey, 1, 0);
			PageNumberStep = ini.GetInt32(section, prefix + SettingKey, -1, 1);
			PrintPageNumbers = ini.GetBool(section, prefix + SettingKey, true, 2);
		}

		/// <summary>
		/// Write the configuration. ini must be intialized.
		/// </summary>
		/// <param name="ini"></param>
		/// <param name="section"></param>
		/// <param name="prefix"></param>
		public override void Set(IniFile ini, string section, string prefix = "")
		{
			ini.SetInt32(section, prefix + SettingKey, PageNumberStart, 0, null);
			ini.SetInt32(section, prefix + SettingKey, PageNumberStep, 1, null);
			ini.SetBool(section, prefix + SettingKey, PrintPageNumbers, 2);
		}

		/// <summary>
		/// By default start from page 1
		/// </summary>
		public int PageNumberStart = 1;
		/// <summary>
		/// Stepping - default -1
		/// </summary>
		public int PageNumberStep = -1;
		/// <summary>
		/// Is Enabled Group
		/// </summary>
		public bool PrintPageNumbers = true;

		/// <summary>
		/// Setting key, may be overwritten by derived classes
		/// </summary>
		public string SettingKey = "PrintPageNumbering";

	}
}

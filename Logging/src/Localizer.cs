/*
 * Lists and selects user-interface languages from .mo translation files kept in a folder beside
 * the executing assembly. GetAvailableCultures turns file names into culture names. TrySetCulture
 * loads one file into the single shared translator and switches the calling thread's cultures.
 * Translate and TranslateWithContext then look up text in whichever file was loaded last, unless
 * IsEnabled is off.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Logging
{
	/// <summary>
	/// Application utilities
	/// </summary>
	public class Localizer
	{
		public static List<Tuple<string /*"en-US"*/, string /*"English"*/, string /*"English"*/>> GetAvailableCultures(string folder = "Localization")
		{
			var result = new List<Tuple<string, string, string>>();
			foreach (string item in DirectoryHelper.GetFiles(PathHelper.GetSafeDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + folder, "*.mo"))
			{
				try
				{
					var s = PathHelper.GetFileNameWithoutExtension(item);
					// A five-letter stem such as "pt_br" becomes "pt-BR"; two-letter stems pass
					// unchanged, and all other lengths are skipped, as are names that CultureInfo
					// rejects.
					if (s.Length == 5)
						s = s.Substring(0, 2).ToLowerInvariant() + "-" + s.Substring(3, 2).ToUpperInvariant();
					else if (s.Length != 2)
						continue;
					CultureInfo current = new CultureInfo(s);
					result.Add(new Tuple<string, string, string>(s, current.EnglishName, StringExtensions.CapitalizeFirst(current.NativeName)));
				}
				catch { }
			}
			// English is always offered, even with no en file, because TrySetCulture accepts
			// English cultures without a translation file.
			if (!result.Exists(ai => ai.Item1.Equals("en", StringComparison.InvariantCultureIgnoreCase)))
				result.Add(new Tuple<string, string, string>("en", "English", "English"));
			result.Sort();
			return result;
		}

		public static bool TrySetCulture(string name, string folder = "Localization")
		{
			string moName = "";
			try
			{
				string cultureName;

				if (name.Length == 5) //spp-SPP
				{
					cultureName = name;
					// For "pt-BR" the file pt_BR.mo is tried first, and pt.mo if that is missing.
					moName = name.Substring(0, 2).ToLowerInvariant() + "_" + name.Substring(3, 2).ToUpperInvariant();

					if (!FileHelper.Exists(GetMoFilePath(folder, moName))) //if not found, try spp
						moName = name.Substring(0, 2);
				}
				else if (name.Length == 2) // spp
				{
					cultureName = name.ToLowerInvariant();
					moName = name;
				}
				else
					return false; //invalid

				// A failed load is tolerated only for culture names starting with "en", which then
				// run on untranslated text.
				if (!translator.Load(GetMoFilePath(folder, moName)) && !cultureName.StartsWith("en", StringComparison.InvariantCultureIgnoreCase))
					return false; //invalid translation file

				CultureInfo culture = new CultureInfo(cultureName);
				// Only the calling thread's cultures change; other threads keep theirs.
				Thread.CurrentThread.CurrentCulture = culture;
				Thread.CurrentThread.CurrentUICulture = culture;
				return true;
			}
			catch { }
			return false;
		}

		private static readonly MoTranslator translator = new MoTranslator();

		/// <summary>
		/// Enable i18n, enabled by default
		/// </summary>
		public static bool IsEnabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				isEnabled = value;
			}
		}
		private static bool isEnabled = true;

		/// <summary>
		/// Translate text
		/// </summary>
		/// <param name="text"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		public static string Translate(string text, string context = "")
		{
			if (!IsEnabled)
				return text;

			return translator.Translate(text, context);
		}

		/// <summary>
		/// Translate text, "text|context" syntax
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string TranslateWithContext(string text)
		{
			if (!IsEnabled)
				return text;

			// "Open|Menu" translates "Open" in the context "Menu"; any parts after a second bar
			// are ignored.
			string[] parts = text.Split(new char[] { '|' });
			if (parts.Length > 1)
				return translator.Translate(parts[0], parts[1]);
			else
				return translator.Translate(text, "");
		}
		private static string GetMoFilePath(string folder, string moName)
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + folder + "\\" + moName + ".mo";
		}

	}

}

/*
 * Checks a licence code against a product string and a version number, appends a folder to the
 * user and machine PATH variables, and rewrites the default-printer profile entry, plus a set of
 * general string helpers. The three public EnvironmentSetup methods each hand off to a private
 * core method that catches exceptions and reports failure as false. The licence check cleans and
 * pairs the code's characters into bytes, overlays them on a 12-byte KeyBlock, and compares the
 * stored hash with a checksum of the buffer. StringExtensions holds parsing, trimming, searching
 * and encoding helpers, and EnvironmentSetup relies on IsNullOrEmptyString from it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Logging
{
	public class EnvironmentSetup
	{
		/// <summary>
		/// Keeps the upper 24 bits and XORs in the low byte shifted left by 17, so the result's low
		/// byte is always zero; e.g. 0x000000AB becomes 0x01560000.
		/// </summary>
		internal static uint MaskChecksum(uint a)
		{
			return (a & 4294967040u) ^ ((a & 255u) << 17);
		}

		/// <summary>
		/// Digits map to 0–9, and any other character is treated as an uppercase letter, so 'A' is
		/// 10 and 'Z' is 35; callers uppercase the input first.
		/// </summary>
		internal static int HexDigitValue(char a)
		{
			if (a >= '0' && a <= '9')
			{
				return a - 48;
			}
			return 10 + a - 65;
		}

		/// <summary>
		/// Each character folds in as num * 33 + digit value, then only the low 8 bits are kept;
		/// e.g. "1F" gives 0*33+1 = 1, then 1*33+15 = 48. An empty string yields 0.
		/// </summary>
		internal static byte HexToByte(string a)
		{
			int num = 0;
			foreach (char a2 in a)
			{
				num = num * 33 + HexDigitValue(a2);
			}
			return (byte)num;
		}

		/// <summary>
		/// Pack = 1 with three uints makes Marshal.SizeOf 12 bytes, and the Key, Salt, Hash order
		/// fixes which bytes of the decoded code land in each field.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct KeyBlock
		{
			internal uint Key;
			internal uint Salt;
			internal uint Hash;
		}

		[StructLayout(LayoutKind.Auto)]
		private struct PathContext
		{
			public string Path;
		}

		/// <summary>
		/// Unicode entry points for reading and writing win.ini-style profile values.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetProfileStringW", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern uint GetProfileString(string a, string h, string j, StringBuilder o, int q);

		[DllImport("kernel32.dll", EntryPoint = "WriteProfileStringW", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern bool WriteProfileString(string a, string h, string j);

		/// <summary>
		/// The success flag from the printer refresh is discarded.
		/// </summary>
		public static void Initialize()
		{
			RefreshDefaultPrinter();
		}

		/// <summary>
		/// a is the licence code, h the product text and j a version string; all three must be
		/// non-empty.
		/// </summary>
		public static bool VerifyLicense([MarshalAs(UnmanagedType.LPWStr)] string a, [MarshalAs(UnmanagedType.LPWStr)] string h, [MarshalAs(UnmanagedType.LPWStr)] string j)
		{
			return VerifyLicenseCore(a, h, j);
		}

		public static bool AddToPath([MarshalAs(UnmanagedType.LPWStr)] string a)
		{
			return AddToPathCore(a);
		}

		/// <summary>
		/// Reads the "device" entry of the "windows" section into a 1024-character buffer and
		/// writes it straight back, so an absent entry is written as the default "*". If the
		/// profile write reports failure, the same value goes to the matching HKCU registry key
		/// instead; any exception yields false.
		/// </summary>
		[Obfuscation(Exclude = false, Feature = "Virtualization")]
		private static bool RefreshDefaultPrinter()
		{
			try
			{
				StringBuilder val = new StringBuilder(1024);
				GetProfileString("windows", "device", "*", val, val.Capacity);
				if (!WriteProfileString("windows", "device", val.ToString()))
				{
					Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Windows", "device", val.ToString());
				}
				return true;
			}
			catch
			{
			}
			return false;
		}

		[Obfuscation(Exclude = false, Feature = "Virtualization")]
		private static bool VerifyLicenseCore(string a, string h, string j)
		{
			try
			{
				// Null or empty input is rejected here without throwing.
				if (a.IsNullOrEmptyString() || h.IsNullOrEmptyString() || j.IsNullOrEmptyString())
				{
					return false;
				}
				// The version must contain a '.' and parse invariantly, so "3" is rejected while
				// "3.9" is truncated to 3, giving the key text "Pro [3]" for product "Pro".
				if (!j.Contains(".") || !decimal.TryParse(j, NumberStyles.Any, (IFormatProvider)CultureInfo.InvariantCulture, out var result))
				{
					return false;
				}
				return CheckLicenseCode(h, (int)Math.Truncate(result), a);
			}
			catch (Exception ex)
			{
				// Exceptions are written to debug output and reported as false.
				SystemHelper.WriteDebugLine(ex.ToString());
			}
			return false;
		}

		[Obfuscation(Exclude = false, Feature = "Virtualization")]
		private static bool AddToPathCore(string a)
		{
			// Carries the folder to add into AppendPathEntry by reference.
			PathContext context;
			context.Path = a;
			try
			{
				// User PATH is updated before Machine PATH; if the machine write throws, the user
				// change stays in place, false is returned and the broadcast is skipped.
				EnvironmentVariableTarget[] array = new EnvironmentVariableTarget[2]
				{
					EnvironmentVariableTarget.User,
					EnvironmentVariableTarget.Machine
				};
				for (int num = 0; num < array.Length; num++)
				{
					EnvironmentVariableTarget environmentVariableTarget = array[num];
					string text = Environment.GetEnvironmentVariable("path", environmentVariableTarget);
					// A target with no PATH value is left untouched, so the folder is not added
					// there.
					if (!text.IsNullOrEmptyString())
					{
						string value = AppendPathEntry(text, ref context);
						Environment.SetEnvironmentVariable("path", value, environmentVariableTarget);
					}
				}
				// Its outcome is not checked, so true is returned once both targets are processed.
				NativeMethods.BroadcastSettingChange((IntPtr)65535, 26, UIntPtr.Zero, "Environment", 2u, 5000u, out UIntPtr _);
				return true;
			}
			catch
			{
			}
			return false;
		}

		private static bool CheckLicenseCode(string a, int h, string j)
		{
			ByteKey obj = new ByteKey($"{a} [{h}]");
			string text = "";
			j = j.ToUpper();
			foreach (char c in j)
			{
				switch (c)
				{
				case 'X':
					text += "I";
					continue;
				case 'Y':
					text += "L";
					continue;
				case 'Z':
					text += "O";
					continue;
				case 'I':
				case 'L':
					text += "1";
					continue;
				case 'O':
					text += "0";
					continue;
				case ' ':
				case '*':
				case '+':
				case ',':
				case '-':
				case '.':
				case '/':
				case ':':
				case ';':
				case '\\':
					continue;
				}
				if (c < '0' || c > '9')
				{
					if (c < 'A' || c > 'Z')
					{
						return false;
					}
				}
				text += c;
			}
			int num = Marshal.SizeOf(typeof(KeyBlock));
			// The cleaned code needs an even length of at least 24 characters, two per byte of
			// KeyBlock.
			if (text.Length < num * 2 || (text.Length & 1) != 0)
			{
				return false;
			}
			byte[] array = new byte[text.Length / 2];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = HexToByte(text.Substring(i * 2, 2));
			}
			obj.Q(array);
			KeyBlock val = ByteArraySearch.v<KeyBlock>(array);
			// The stored hash loses its low byte because MaskChecksum always yields a zero low
			// byte.
			uint num2 = val.Hash & 0xFFFFFF00u;
			// The hash slot is overwritten with a fixed value and copied back over the first 12
			// bytes, so the checksum covers that value instead of the stored hash.
			val.Hash = 988523685u;
			Array.Copy(ByteArraySearch.U<KeyBlock>(val), array, num);
			return num2 == MaskChecksum(ByteArraySearch.ComputeChecksum(0u, array));
		}

		/// <summary>
		/// Splits on ';' dropping empty entries, appends the new folder, and removes
		/// case-insensitive duplicates keeping first occurrences in order; e.g. "C:\A;;c:\b" plus
		/// "C:\B" gives "C:\A;c:\b".
		/// </summary>
		private static string AppendPathEntry(string a, ref PathContext h)
		{
			List<string> list = new List<string>(a.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries));
			list.Add(h.Path);
			return string.Join(";", list.Distinct(StringComparer.InvariantCultureIgnoreCase));
		}
	}

	public static class StringExtensions
	{
		public static bool StartsWithChar(this string a, char h)
		{
			if (a?.Length > 0)
			{
				return a[0] == h;
			}
			return false;
		}

		public static bool EndsWithChar(this string a, char h)
		{
			if (a?.Length > 0)
			{
				return a[a.Length - 1] == h;
			}
			return false;
		}

		/// <summary>
		/// Walks the input and the format together in a scanf-like way: literal characters must
		/// match or scanning stops, and each specifier consumes a run of input. Values parsed so
		/// far are returned, and an exception ends parsing silently. Example: "x=12 y=ab" with
		/// "x=%d y=%s" yields [12, "ab"].
		/// </summary>
		public static List<object> ParseFormat(this string a, string h)
		{
			List<object> list = new List<object>();
			try
			{
				for (int num = 0, num2 = 0; num < a.Length && num2 < h.Length; num++, num2++)
				{
					if (h[num2] == '%' && num2 + 1 < h.Length)
					{
						// An unrecognised letter after '%' consumes nothing here, so the loop
						// increment then skips one input character unchecked.
						switch (h[++num2])
						{
						case 'd':
						case 'i':
							{
								string text3 = "";
								for (; num < a.Length; num++)
								{
									// A minus sign is accepted only as the first character of the
									// number.
									if ((a[num] == '-' && text3 == "") || (a[num] >= '0' && a[num] <= '9'))
									{
										text3 += a[num];
										continue;
									}
									// Steps back so the loop increment lands on the stopping
									// character, which is then compared with the next format
									// character.
									num--;
									break;
								}
								if (!text3.IsNullOrEmptyString() && int.TryParse(text3, out var result2))
								{
									list.Add(result2);
								}
								break;
							}
						case 'u':
						{
							string text4 = "";
							for (; num < a.Length; num++)
							{
								if ((a[num] == '-' && text4 == "") || (a[num] >= '0' && a[num] <= '9'))
								{
									text4 += a[num];
									continue;
								}
								num--;
								break;
							}
							if (text4.IsNullOrEmptyString())
							{
								break;
							}
							// Negative input fails uint parsing but passes int, so "-5" is stored
							// as 4294967291.
							if (uint.TryParse(text4, out var result4))
							{
								list.Add(result4);
							}
							else if (int.TryParse(text4, out var result5))
							{
								list.Add((uint)result5);
							}
							break;
						}
						case 'f':
						case 'g':
						{
							string text5 = "";
							for (; num < a.Length; num++)
							{
								if ((a[num] == '-' && text5 == "") || (a[num] >= '0' && a[num] <= '9'))
								{
									text5 += a[num];
									continue;
								}
								if (a[num] == '.' || a[num] == ',')
								{
									// Both '.' and ',' become '.', so "1,5" parses as 1.5; a
									// second separator makes decimal.Parse throw and ends parsing.
									text5 += ".";
									continue;
								}
								num--;
								break;
							}
							if (!(text5 == ""))
							{
								list.Add(decimal.Parse(text5, NumberStyles.Any, (IFormatProvider)CultureInfo.InvariantCulture));
							}
							break;
						}
						case 's':
						{
							string text6 = "";
							for (; num < a.Length; num++)
							{
								if (!char.IsWhiteSpace(a[num]))
								{
									text6 += a[num];
									continue;
								}
								num--;
								break;
							}
							if (!(text6 == ""))
							{
								list.Add(text6);
							}
							break;
						}
						}
						continue;
					}
					if (h[num2] != a[num])
					{
						break;
					}
				}
			}
			catch
			{
			}
			return list;
		}

		/// <summary>
		/// j is 1-based and each search starts one past the previous match, so overlapping matches
		/// count: "aaa", "aa", 2 gives 1.
		/// </summary>
		public static int IndexOfNth(this string a, string h, int j = 1)
		{
			if (j <= 0)
			{
				throw new ArgumentException("Can not find the zeroth index of substring in string. Must start with 1");
			}
			int num = a.IndexOf(h);
			for (int i = 1; i < j; i++)
			{
				if (num == -1)
				{
					return -1;
				}
				num = a.IndexOf(h, num + 1);
			}
			return num;
		}

		/// <summary>
		/// An empty string makes Remove throw because the index becomes -1.
		/// </summary>
		public static string RemoveLastChar(this string a)
		{
			return a.Remove(a.Length - 1);
		}

		public static string CapitalizeFirst(this string a)
		{
			if (a.IsNullOrEmptyString())
			{
				return a;
			}
			return a.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture) + a.Substring(1);
		}

		/// <summary>
		/// Delimiters are escaped and matched non-greedily, then runs of spaces collapse; e.g. "a
		/// (b) c (d)" with '(' and ')' gives "a c ".
		/// </summary>
		public static string RemoveDelimited(this string a, char h, char j, string o = "")
		{
			Regex regex = new Regex($"\\{h}.*?\\{j}");
			return new Regex(" +").Replace(regex.Replace(a, o), " ");
		}

		public static string Between(this string a, string h = null, string j = null, StringComparison o = StringComparison.InvariantCulture)
		{
			int num = (h ?? string.Empty).Length;
			// A missing start marker makes IndexOf return -1, so num2 falls below num and the
			// empty result is returned.
			int num2 = ((!h.IsNullOrEmptyString()) ? (a.IndexOf(h, o) + num) : 0);
			if (num2 < num)
			{
				return "";
			}
			int num3 = ((!j.IsNullOrEmptyString()) ? a.IndexOf(j, num2, o) : a.Length);
			if (num3 < 0)
			{
				return "";
			}
			return a.Substring(num2, num3 - num2);
		}

		/// <summary>
		/// Returns the same span as Between as (start, length), with null where Between returns "".
		/// </summary>
		public static Tuple<int, int> GetBetweenRange(this string a, string h = null, string j = null, StringComparison o = StringComparison.InvariantCulture)
		{
			int num = (h ?? string.Empty).Length;
			int num2 = ((!h.IsNullOrEmptyString()) ? (a.IndexOf(h, o) + num) : 0);
			if (num2 < num)
			{
				return null;
			}
			int num3 = ((!j.IsNullOrEmptyString()) ? a.IndexOf(j, num2, o) : a.Length);
			if (num3 < 0)
			{
				return null;
			}
			return new Tuple<int, int>(num2, num3 - num2);
		}

		/// <summary>
		/// Matches are copied around into a builder; a null or empty replacement deletes them, e.g.
		/// "aXbx", "x", "-", OrdinalIgnoreCase gives "a-b-".
		/// </summary>
		public static string ReplaceAll(this string a, string h, string j, StringComparison o)
		{
			if (a == null)
			{
				throw new ArgumentNullException("str");
			}
			if (a.Length == 0)
			{
				return a;
			}
			if (h == null)
			{
				throw new ArgumentNullException("oldValue");
			}
			if (h.Length == 0)
			{
				throw new ArgumentException("String cannot be of zero length.");
			}
			StringBuilder stringBuilder = new StringBuilder(a.Length);
			bool flag = string.IsNullOrEmpty(j);
			int num = 0;
			int num2;
			while ((num2 = a.IndexOf(h, num, o)) != -1)
			{
				int num3 = num2 - num;
				if (num3 != 0)
				{
					stringBuilder.Append(a, num, num3);
				}
				if (!flag)
				{
					stringBuilder.Append(j);
				}
				num = num2 + h.Length;
				if (num == a.Length)
				{
					return stringBuilder.ToString();
				}
			}
			int count = a.Length - num;
			stringBuilder.Append(a, num, count);
			return stringBuilder.ToString();
		}

		public static bool ContainsText(this string a, string h, StringComparison j)
		{
			if (h == null)
			{
				return false;
			}
			// A null source makes the comparison null, which reads as false.
			return a?.IndexOf(h, j) >= 0;
		}

		public static T ParseEnum<T>(this string a, bool h = true)
		{
			if (a == null)
			{
				throw new ArgumentNullException("value");
			}
			a = a.Trim();
			if (a.IsEmpty())
			{
				throw new ArgumentException("Must specify valid information for parsing in the string.", "value");
			}
			Type typeFromHandle = typeof(T);
			if (!typeFromHandle.IsEnum)
			{
				throw new ArgumentException("Type provided must be an Enum.", "T");
			}
			return (T)Enum.Parse(typeFromHandle, a, h);
		}

		/// <summary>
		/// Unlike ParseEnum, bad input of any kind returns the fallback instead of throwing.
		/// </summary>
		public static T ParseEnumOrDefault<T>(this string a, T h, bool j = true) where T : struct
		{
			if (a == null)
			{
				return h;
			}
			a = a.Trim();
			if (a.IsEmpty())
			{
				return h;
			}
			if (!typeof(T).IsEnum)
			{
				return h;
			}
			if (!Enum.TryParse<T>(a, j, out var result))
			{
				return h;
			}
			return result;
		}

		public static decimal ToDecimalOrDefault(this string a, decimal h)
		{
			if (!a.TryParseDecimal(out var result))
			{
				return h;
			}
			return result;
		}

		/// <summary>
		/// Tries each space-separated piece after stripping non-numeric characters and turning ','
		/// into '.'; e.g. "Price: 1,5 EUR" fails on "Price:" and returns 1.5 from "1,5". The first
		/// piece that parses wins.
		/// </summary>
		public static bool TryParseDecimal(this string a, out decimal h)
		{
			h = default(decimal);
			string[] array = a.ToString().Split(' ');
			foreach (string text in array)
			{
				if (decimal.TryParse(StripNonNumeric(text).Replace(',', '.'), NumberStyles.Any, (IFormatProvider)CultureInfo.InvariantCulture, out h))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each delimiter splits a piece just after its first occurrence, and the inserted
		/// remainder is visited next, so every occurrence splits; e.g. "a,b,c" with "," gives "a,",
		/// "b,", "c".
		/// </summary>
		public static IEnumerable<string> SplitAfterDelimiters(this string a, params string[] h)
		{
			List<string> list = new List<string> { a };
			if (a.IsNullOrEmptyString())
			{
				return list;
			}
			foreach (string text in h)
			{
				for (int j = 0; j < list.Count; j++)
				{
					int num = list[j].IndexOf(text);
					// No split is made when the delimiter ends the string, so no empty piece is added.
					if (num > -1 && list[j].Length > num + text.Length)
					{
						string value = list[j].Substring(0, num + text.Length);
						string value2 = list[j].Substring(num + text.Length);
						list[j] = value;
						list.Insert(j + 1, value2);
					}
				}
			}
			return list;
		}

		public static bool IsNullOrEmptyString(this string a)
		{
			if (a != null)
			{
				return a.Length == 0;
			}
			return true;
		}

		public static bool IsEmpty(this string a)
		{
			// Unlike IsNullOrEmptyString, a null string throws here.
			return a.Length == 0;
		}

		public static string EmptyIfNull(this string a)
		{
			if (!a.IsNullOrEmptyString())
			{
				return a;
			}
			return "";
		}

		/// <summary>
		/// Encoding failures such as null input give null instead of an exception.
		/// </summary>
		public static byte[] ToUnicodeBytes(this string a)
		{
			try
			{
				return Encoding.Unicode.GetBytes(a);
			}
			catch
			{
			}
			return null;
		}

		public static byte[] ToUtf8Bytes(this string a)
		{
			try
			{
				return Encoding.UTF8.GetBytes(a);
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Decoding failures return the caller's fallback text.
		/// </summary>
		public static string FromUnicodeBytes(this byte[] a, string h = "")
		{
			try
			{
				return Encoding.Unicode.GetString(a);
			}
			catch
			{
			}
			return h;
		}

		public static string FromUtf8Bytes(this byte[] a, string h = "")
		{
			try
			{
				return Encoding.UTF8.GetString(a);
			}
			catch
			{
			}
			return h;
		}

		public static bool EqualsNullSafe(this string a, string h)
		{
			a = a ?? "";
			h = h ?? "";
			return a == h;
		}

		public static Stream ToStream(this string a, Encoding h = null)
		{
			// Defaults to UTF-16 little-endian without a byte-order mark; null becomes an empty
			// stream.
			return new MemoryStream((h ?? Encoding.Unicode).GetBytes(a ?? ""));
		}

		/// <summary>
		/// j true trims the suffix and false the prefix, and o repeats while each pass shortens the
		/// string; e.g. "a.txt.txt" trimming ".TXT" as a suffix gives "a".
		/// </summary>
		private static string TrimEdge(this string a, string h, bool j = true, bool o = true, StringComparison q = StringComparison.OrdinalIgnoreCase)
		{
			int num;
			do
			{
				num = a.Length;
				if (!j)
				{
					if (!(a ?? "").StartsWith(h, q))
					{
						return a;
					}
					if (a.IndexOf(h, q) != 0)
					{
						break;
					}
					a = a.Substring(h.Length, a.Length - h.Length);
					continue;
				}
				if (!(a ?? "").EndsWith(h, q))
				{
					return a;
				}
				int num2 = a.LastIndexOf(h, q);
				if (num2 < 0 || a.Length - h.Length != num2)
				{
					break;
				}
				a = a.Substring(0, num2);
			}
			while (o && num > a.Length);
			return a;
		}

		public static string TrimSuffix(this string a, string h, bool j = true, StringComparison o = StringComparison.OrdinalIgnoreCase)
		{
			return a.TrimEdge(h, true, j, o);
		}

		public static string TrimPrefix(this string a, string h, bool j = true, StringComparison o = StringComparison.OrdinalIgnoreCase)
		{
			return a.TrimEdge(h, false, j, o);
		}

		public static string TrimBothEnds(this string a, string h, bool j = true, StringComparison o = StringComparison.OrdinalIgnoreCase)
		{
			// The prefix is trimmed first, then the suffix of that result.
			return a.TrimPrefix(h, j, o).TrimSuffix(h, j, o);
		}

		internal static string StripNonNumeric(string a)
		{
			// Keeps digits, '.', ',', 'E', '+' and '-', so "1,5kg" becomes "1,5".
			return Regex.Replace(a, "[^0-9.,E+-]", "");
		}
	}
}

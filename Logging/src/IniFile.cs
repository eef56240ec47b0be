/*
 * Keeps INI-style data in memory as named sections, each mapping keys to entries that hold one or
 * more typed values, and converts it to and from text. Loading runs through ParseReader: bracketed
 * lines open or reuse a section, and "key=value" lines are cut into comma-separated tokens that
 * IniValue classifies by their leading characters. Byte blocks pull further lines up to "<eos>"
 * and unpack them with PackedData. Typed getters find a value by section, key and index and return
 * the caller's default when the kind does not fit; setters go through GetOrCreateValueItem, which
 * creates sections and entries on demand. Saving writes each value's ToString form, which
 * ParseValue reads back, and failures are reported as false plus the exception text in
 * LastLoadError or LastSaveError.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

#endregion

namespace Logging {

	/// <summary>
	/// Represents INI data file.
	/// File can contain sections with name-value pairs
	/// Suitable for serialization of objects.
	/// </summary>
	public class IniFile {
		/// <summary>
		/// Tag telling how IniValue.Value is to be read; Invalid marks tokens ParseValue could not
		/// classify, which ParseValues drops, and objects of types SetValue does not map.
		/// </summary>
		public enum ValueKind {
			String = 0,
			Integer = 1,
			Float = 2,
			Bytes = 3,
			Boolean = 4,
			Invalid = -1
		}
		/// <summary>
		/// One typed value: Kind decides how Value is read, and Format, when set on an integer, is
		/// a composite format string that makes ToString write the number as "0x" plus that text.
		/// </summary>
		public class IniValue {
			public IniValue(string asValue) { ParseValue(asValue); }
			/// <summary>
			/// Non-byte kinds share the source's Value object; byte arrays are copied so the two
			/// entries never share a buffer. When the source is Bytes but holds no byte array, no
			/// field is set and the copy keeps the field defaults.
			/// </summary>
			public IniValue(IniValue other) {
				if(other.Kind != ValueKind.Bytes) { Kind = other.Kind; Format = other.Format; Value = other.Value; }
				else if(other.Value is byte[] data) {
					Kind = ValueKind.Bytes;
					Format = null;
					Value = data.ToArray();
				}
			}
			/// <summary>
			/// Expects a non-empty token, since asValue[0] throws on an empty one. The checks run
			/// in order: quoted text, "0x" hex, number, true, false, '#' hex, 'f' decimal,
			/// "&lt;&gt;" bytes. "false" is tested before the 'f' prefix so it is not read as a
			/// decimal.
			/// </summary>
			public void ParseValue(string asValue) {
				var first = asValue[0];
				// A quoted token keeps its inner text as is; a bare pair of quotes is the empty
				// string.
				if(asValue.Length >= 2 && first == '\"' && asValue[asValue.Length - 1] == '\"') {
					Kind = ValueKind.String;
					Value = asValue.Substring(1, asValue.Length - 2);
					return;
				}
				// Needs more than two characters, so a bare "0x" falls to the number branch and
				// parses as 0. This test must come before the digit test because '0' is a digit.
				if(asValue.Length>2 && first=='0' && (asValue[1]=='x' || asValue[1]=='X')) {
					Kind = ValueKind.Integer;
					// A failed hex parse stores 0 rather than failing the line.
					Value = long.TryParse(asValue.Remove(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long number) ? number : 0L;
					// The width comes from the unsigned value: "0xFF" gives 255 and "{0:X8}",
					// written back as 0x000000FF; "0x1FFFFFFFF" exceeds 32 bits and gets
					// "{0:X16}". A hex token that parses to a negative long also gets sixteen
					// digits.
					Format = ((ulong)(long)Value <= 0xFFFFFFFFU) ? "{0:X8}" : "{0:X16}";
				} else if(first=='-' || char.IsDigit(first)) {
					// Any dot makes the token a decimal, so "-1.5" becomes Float and "-15" becomes
					// Integer.
					if(asValue.Contains(".")) {
						Kind = ValueKind.Float;
						Value = decimal.TryParse(asValue, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal number) ? number : decimal.Zero;
					} else {
						Kind = ValueKind.Integer;
						Value = long.TryParse(asValue, out long number) ? number : 0L;
					}
				} else if(asValue.Equals("true", StringComparison.InvariantCultureIgnoreCase)) {
					Kind = ValueKind.Boolean;
					Value = true;
				} else if(asValue.Equals("false", StringComparison.InvariantCultureIgnoreCase)) {
					Kind = ValueKind.Boolean;
					Value = false;
				} else if(first=='#') {
					Kind = ValueKind.Integer;
					Value = long.TryParse(asValue.Remove(0, 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long number) ? number : 0L;
				} else if(first=='f') {
					Kind = ValueKind.Float;
					Value = decimal.TryParse(asValue.Remove(0, 1), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal number) ? number : decimal.Zero;
				} else if(asValue == "<>") {
					Kind = ValueKind.Bytes;
				} else
					Kind = ValueKind.Invalid;
			}
			/// <summary>
			/// Produces the token form ParseValue accepts, so a saved file loads back into the same
			/// kinds.
			/// </summary>
			public override string ToString() {
				switch(Kind) {
					case ValueKind.Integer:
						if(!StringExtensions.IsNullOrEmptyString(Format))
							return "0x"+string.Format(Format, (Type.GetTypeCode(Value.GetType())== TypeCode.Int32?(int)Value: (long)Value));
						break;
					case ValueKind.Float:
						// The comma is swapped for a dot so a culture with a decimal comma still
						// writes text the invariant-culture parse reads: 1.5m becomes "f1.5".
						return "f"+Value.ToString().Replace(',', '.');
					case ValueKind.String:
						// Quotes, CR and LF become private-use marks so the whole string stays on
						// one line and an inner quote does not end the token; NextToken turns the
						// marks back.
						return "\"" + (Value as string).Replace('\"', '\ue022').Replace('\r', '\ue00d').Replace('\n', '\ue00a') + "\"";
					case ValueKind.Bytes:
						string text;
						// A packed byte block spans three lines: the "<>" token, the packed text,
						// and an "<eos>" line, which ParseReader consumes in that order.
						if(PackedData.TryCompress(Value as byte[], out text))
							return "<>\r\n"+text+"\r\n<eos>";
						break;
				}
				// Integers without Format are written in decimal, and booleans as True or False,
				// which ParseValue matches without regard to case.
				return Value.ToString();
			}
			public ValueKind Kind;
			public string Format;
			/// <summary>
			/// Boxed payload whose type follows Kind: a long or other boxed integer, a decimal or
			/// other floating type, a string, a bool, or a byte array.
			/// </summary>
			public object Value;
		}
		/// <summary>
		/// One key with its ordered values; the index the getters and setters take is a position in
		/// Values.
		/// </summary>
		public class IniEntry {
			public bool IsEmpty() { return Values.Count == 0; }
			public void CopyFrom(IniEntry asSource) {
				// Without this guard, copying an entry onto itself would clear the list before
				// reading it and leave it empty.
				if(this==asSource) return;
				Key = asSource.Key;
				Values.Clear();
				foreach(var di in asSource.Values) Values.Add(new IniValue(di));
			}
			/// <summary>
			/// Returns the next token and shortens asValue past it and past any following blanks
			/// and commas, or returns null once nothing is left. For "\"a,b\", 5" it returns
			/// "\"a,b\"" and leaves "5", because a quoted token ends only at a real quote.
			/// </summary>
			private string NextToken(ref string asValue) {
				if(asValue == "") return null;
				string item = "";
				int i = 0;
				if(asValue.Length>0 && asValue[0]=='\"') {
					item = "\"";
					i++;
					for(;i < asValue.Length;i++) {
						if(asValue[i]=='\"') {
							item += "\"";
							i++;
							break;
						}
						// Reverses the marks written by IniValue.ToString, restoring LF, CR and
						// inner quotes.
						switch(asValue[i]) {
							case '\ue00a': item += "\n"; break;
							case '\ue00d': item += "\r"; break;
							case '\ue022': item += "\""; break;
							default: item += asValue[i].ToString(); break;
						}
					}
					// An unclosed quote is closed here, so "\"abc" still parses as the string abc.
					if(!StringExtensions.EndsWithChar(item, '\"'))
						item += "\"";
				} else {
					while(i < asValue.Length) {
						if(asValue[i]==',') {
							i++;
							break;
						}
						item += asValue[i].ToString();
						i++;
					}
				}
				item = item.Trim();
				// Characters at or below the space and extra commas are skipped, so "1, ,2" gives
				// just the two tokens 1 and 2.
				while(i < asValue.Length && (asValue[i]<=' ' || asValue[i]==','))
					i++;
				if(i < asValue.Length)
					asValue = asValue.Substring(i);
				else
					asValue = "";
				return item;
			}
			/// <summary>
			/// Adds to the existing Values and drops Invalid tokens, so "key=word" yields an empty
			/// entry, which ParseReader does not store.
			/// </summary>
			public void ParseValues(string asValue) {
				string token;
				while((token = NextToken(ref asValue)) != null) {
					var vi = new IniValue(token);
					if(vi.Kind != ValueKind.Invalid)
						Values.Add(vi);
				}
			}
			/// <summary>
			/// Requires at least one value. A byte entry writes only its first value, as a
			/// multi-line block; other entries join their values with commas, for example 1, "a"
			/// and true give 1,"a",True.
			/// </summary>
			public override string ToString() {
				if(Values[0].Kind == ValueKind.Bytes) return Values[0].ToString();
				string v = "";
				foreach(var vi in Values) {
					if(v != "") v+=",";
					v += vi.ToString();
				}
				return v;
			}
			public string Key;
			public List<IniValue> Values = new List<IniValue>();
		}
		private class IniSection {
			/// <summary>
			/// Sorts a copy by key with string.CompareTo, for output only; the dictionary itself
			/// keeps no order used for lookups.
			/// </summary>
			public List<IniEntry> GetSortedEntries() {
				var kv = Entries.Values.ToList(); kv.Sort((l, r)=>l.Key.CompareTo(r.Key));
				return kv;
			}
			public string Name;
			public Dictionary<string, IniEntry> Entries = new Dictionary<string, IniEntry>();
		}
		/// <summary>
		/// An index of -1 means the last value; any other index outside the list gives null, which
		/// the getters turn into their default.
		/// </summary>
		private IniValue GetValueItem(string asSection, string asKey, int aiIndex) {
			if(sectionsByName.TryGetValue(asSection, out var section) && section.Entries.ContainsKey(asKey)) {
				var u = section.Entries[asKey].Values;
				if(aiIndex >= 0 && aiIndex < u.Count)
					return u[aiIndex];
				if(aiIndex==-1) return u.Last();
			}
			return null;
		}
		/// <summary>
		/// A new entry is seeded with one Integer -1 so index 0 exists for the caller to overwrite.
		/// An index equal to Count appends another -1 placeholder; a larger index returns null, so
		/// the setter writes nothing. A negative index means Count, so on a new key the seeded -1
		/// stays at index 0 and the new value lands at index 1.
		/// </summary>
		private IniValue GetOrCreateValueItem(string asSection, string asKey, int aiIndex) {
			if(!sectionsByName.TryGetValue(asSection, out var section))
				sectionsByName[asSection] = section = new IniSection{ Name = asSection };
			IniEntry vk;
			if(section.Entries.ContainsKey(asKey))
				vk = section.Entries[asKey];
			else {
				vk = new IniEntry { Key = asKey }; vk.ParseValues("-1");
				section.Entries[asKey] = vk;
			}
			if(aiIndex<0) aiIndex = vk.Values.Count;
			if(aiIndex<vk.Values.Count)
				return vk.Values[aiIndex];
			else if(aiIndex == vk.Values.Count) {
				var vi = new IniValue("-1");
				vk.Values.Add(vi);
				return vi;
			}
			return null;
		}
		/// <summary>
		/// A negative index only checks that the key exists.
		/// </summary>
		public bool HasValue(string asSection, string asKey, int aiIndex = -1) {
			if(!sectionsByName.TryGetValue(asSection, out var section))
				return false;
			return section.Entries.ContainsKey(asKey) && (aiIndex<0 || aiIndex < section.Entries[asKey].Values.Count);
		}
		/// <summary>
		/// Returns the stored entry itself, so changes to it show in this object and in later
		/// saves.
		/// </summary>
		public IniEntry FindEntry(string asSection, string asKey) {
			if(!sectionsByName.TryGetValue(asSection, out var section))
				return null;
			if(!section.Entries.ContainsKey(asKey))
				return null;
			return section.Entries[asKey];
		}
		/// <summary>
		/// Only adds to a section that already exists; otherwise the entry is ignored. An entry
		/// with the same key is replaced.
		/// </summary>
		public void AddEntry(string asSection, IniEntry asKV) {
			if(sectionsByName.TryGetValue(asSection, out var section))
				section.Entries[asKV.Key] = asKV;
		}
		public string LastLoadError;
		public string LastSaveError;
		/// <summary>
		/// Used by LoadFromStream and SaveToStream and defaults to UTF-16; when reading,
		/// StreamReader can still follow a byte-order mark in the stream.
		/// </summary>
		public Encoding TextEncoding { get; set; } = Encoding.Unicode;
		/// <summary>
		/// Uses the default comparer, so section and key lookups are case-sensitive, while the name
		/// filters in GetSectionNames and GetKeyNames ignore case.
		/// </summary>
		private Dictionary<string, IniSection> sectionsByName = new Dictionary<string, IniSection>();
		/// <summary>
		/// The private-use characters that stand for LF, CR and the quote inside saved strings,
		/// matching the literals in IniValue.ToString and NextToken.
		/// </summary>
		private const char LineFeedMark = '\ue00a', CarriageReturnMark = '\ue00d', QuoteMark = '\ue022';

		/// <summary>
		/// A section with no entries still counts, so this is false as soon as any section exists.
		/// </summary>
		public bool IsEmpty() { return EnumerableExtensions.IsNullOrEmpty(sectionsByName); }
		public int SectionCount() { return sectionsByName.Count; }
		public void ClearSections() { sectionsByName.Clear(); }

		/// <summary>
		/// Read file into current IniFile object.
		/// </summary>
		/// <param name="filename">Name of file to be loaded (must exist).</param>
		/// <returns>true if loaded successfully, otherwise false.</returns>
		public bool LoadFile(string filename) {
			LastLoadError = null;
			try {
				// FileMode.Open requires the file to exist; a missing file ends up in
				// LastLoadError.
				using(FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
					return LoadFromStream(fs);
			} catch (Exception ex) {
				LastLoadError = ex.ToString();
				// When the low 16 bits of the HResult equal 32, the text from
				// SystemHelper.DescribeFileLock is added on its own line.
				if(ex is IOException ioe && (IoExceptionExtensions.GetHResult(ioe) & 0xFFFF) == 32) {
					var locs = SystemHelper.DescribeFileLock(filename);
					if(!StringExtensions.IsNullOrEmptyString(locs))
						LastLoadError += "\n" + locs;
				}
			}
			return false;
		}
		/// <summary>
		/// asText is the INI text itself, which is turned into a stream and parsed; ExtractSections
		/// and FromText load through it.
		/// </summary>
		public bool LoadFromStreamPath(string asText) {
			using(var fs = StringExtensions.ToStream(asText, null))
				return LoadFromStream(fs);
		}

		/// <summary>
		/// Reads data from the given stream into the current object.
		/// </summary>
		/// <param name="inputStream">Stream to read from.</param>
		/// <returns>true on success, otherwise false.</returns>
		public bool LoadFromStream(Stream inputStream) {
			LastLoadError = null;
			try {
				// Disposing the StreamReader also disposes inputStream.
				using(TextReader tr = new StreamReader(inputStream, TextEncoding))
					return ParseReader(tr);
			} catch(Exception ex) {
				LastLoadError = ex.ToString();
			}
			return false;
		}

		/// <summary>
		/// Reads data from the given TextReader into the current object.
		/// </summary>
		/// <param name="reader">TextReader to read data from.</param>
		/// <returns>true on success, otherwise false.</returns>
		public bool ParseReader(TextReader reader) {
			// Adds to the sections already held rather than replacing them, and a repeated key
			// replaces the earlier entry.
			LastLoadError = null;
			try {
				IniSection asSection = null;
				string asLine;
				while((asLine = reader.ReadLine()) != null) {
					asLine = asLine.Trim();
					// Lines are trimmed first, so indented comments and sections are still
					// recognised.
					if(asLine=="" || asLine[0]==';') continue;
					if(StringExtensions.StartsWithChar(asLine, '[') && StringExtensions.EndsWithChar(asLine, ']')) {
						asLine = asLine.Substring(1, asLine.Length - 2);
						if(!sectionsByName.TryGetValue(asLine, out asSection))
							sectionsByName[asLine] = asSection = new IniSection{ Name = asLine };
					} else if(asSection != null && char.IsLetter(asLine[0])) {
						// The split is at the first '=' only, so values may contain '='. The key
						// is not trimmed: "key = 1" stores the key "key " with a trailing space.
						var split = asLine.Split(new char[] { '=' }, 2);
						if(split.Length == 2) {
							var asKV = new IniEntry { Key = split[0] };
							asKV.ParseValues(split[1]);
							if(!asKV.IsEmpty()) {
								if(asKV.Values[0].Kind == ValueKind.Bytes) {
									var value = "";
									// The block's following lines, trimmed and concatenated, make
									// up the packed text up to "<eos>" or the end of input.
									while((asLine = reader.ReadLine()) != null) {
										asLine = asLine.Trim(); if(asLine == "<eos>") break;
										value += asLine;
									}
									var ms = new MemoryStream();
									// If unpacking fails, the entry is not stored; the block's
									// lines are already consumed and are not read again.
									if(!PackedData.TryDecompress(value, ms)) continue;
									asKV.Values[0].Value = ms.ToArray();
								}
								asSection.Entries[asKV.Key] = asKV;
							}
						}
					}
				}
				// Success means at least one section exists, so a file with only headers loads,
				// and text with no header fails.
				if(this.IsEmpty())
					LastLoadError = "Settings file is corrupted or has incorrect format";
				return !this.IsEmpty();
			} catch(Exception ex) {
				LastLoadError = ex.ToString();
			}
			return false;
		}

		/// <summary>
		/// Writes current IniFile object to file.
		/// </summary>
		/// <param name="filename">File to be written to.</param>
		/// <returns>true on success, otherwise false.</returns>
		public bool SaveFile(string filename) {
			LastSaveError = null;
			try {
				using(FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write)) {
					// OpenOrCreate does not truncate, so the length is set to zero to keep a
					// shorter save from leaving old bytes at the end.
					fs.SetLength(0);
					return this.SaveToStream(fs);
				}
			} catch (Exception ex) {
				LastSaveError = ex.ToString();
			}
			return false;
		}

		/// <summary>
		/// Writes current IniFile object to stream.
		/// </summary>
		/// <param name="outputStream">Stream to write to.</param>
		/// <returns>true on success, otherwise false.</returns>
		public bool SaveToStream(Stream outputStream) {
			LastSaveError = null;
			try {
				// Disposing the writer also disposes outputStream.
				using(TextWriter tw = new StreamWriter(outputStream, TextEncoding)) {
					foreach(var section in sectionsByName.Values) {
						// Puts one blank line between sections, but not before the first.
						if(section != sectionsByName.Values.First())
							tw.WriteLine("");
						tw.WriteLine("[" + section.Name + "]");
						foreach(var entry in section.GetSortedEntries())
							tw.WriteLine(entry.Key + "=" + entry.ToString());
					}
				}
				return true;
			} catch(Exception ex) {
				LastSaveError = ex.ToString();
			}
			return false;
		}
		/// <summary>
		/// Same layout as SaveToStream with explicit CRLF endings; abBOM puts U+FEFF at the start.
		/// On an exception the object's type name is returned instead.
		/// </summary>
		public string ToIniText(bool abBOM) {
			try {
				var sb = abBOM ? new StringBuilder("\xFEFF") : new StringBuilder();
				foreach (var section in sectionsByName.Values) {
					if(section != sectionsByName.Values.First())
						sb.Append("\r\n");
					sb.Append("[" + section.Name + "]\r\n");
					foreach (var entry in section.GetSortedEntries())
						sb.Append(entry.Key + "=" + entry.ToString() + "\r\n");
				}
				return sb.ToString();
			}
			catch {
			}
			return base.ToString();
		}
		/// <summary>
		/// Returns string representation of the object.
		/// </summary>
		public override string ToString() {
			try {
				var sb = new StringBuilder("\xFEFF");
				foreach(var section in sectionsByName.Values) {
					if(section != sectionsByName.Values.First())
						sb.Append("\r\n");
					sb.Append("["+section.Name+"]\r\n");
					foreach(var entry in section.GetSortedEntries())
						sb.Append(entry.Key+"="+entry.ToString()+"\r\n");
				}
				return sb.ToString();
			} catch {
			}
			return base.ToString();
		}
		/// <summary>
		/// Only Integer values count; a quoted "5" or a decimal returns alDefault. Convert.ToInt64
		/// accepts any boxed integer type that SetValue may have stored.
		/// </summary>
		public long GetInt64(string asSection, string asKey, long alDefault, int aiIndex = 0) {
			var iambic = this.GetValueItem(asSection, asKey, aiIndex);
			if(iambic != null && iambic.Kind == ValueKind.Integer)
				return Convert.ToInt64(iambic.Value);
			return alDefault;
		}
		public ulong GetUInt64(string asSection, string asKey, ulong auDefault, int aiIndex = 0) {
			// The casts keep all 64 bits: a stored -1, which is what "0xFFFFFFFFFFFFFFFF" parses
			// to, reads back as ulong.MaxValue.
			return (ulong)this.GetInt64(asSection, asKey, (long)auDefault, aiIndex);
		}
		public int GetInt32(string asSection, string asKey, int aiDefault, int aiIndex = 0) {
			// Keeps only the low 32 bits: a stored 4294967297 reads as 1.
			return (int)this.GetInt64(asSection, asKey, aiDefault, aiIndex);
		}
		public int? GetNullableInt32(string asSection, string asKey, Nullable<int> aiDefault, int aiIndex = 0) {
			var iambic = this.GetValueItem(asSection, asKey, aiIndex);
			if(iambic != null && iambic.Kind == ValueKind.Integer)
				return (int)Convert.ToInt64(iambic.Value);
			return aiDefault;
		}
		public uint GetUInt32(string asSection, string asKey, uint auDefault, int aiIndex = 0) {
			return (uint)this.GetInt64(asSection, asKey, auDefault, aiIndex);
		}
		/// <summary>
		/// Reads indexes 0, 1, 2 and so on until one is missing or not an integer, so any later
		/// integers are not reached. It returns null rather than an empty list when the first value
		/// does not fit.
		/// </summary>
		public List<int> GetInt32List(string asSection, string asKey) {
			List<int> iambic = null;
			for(int i = 0; ; i++) {
				var em = this.GetValueItem(asSection, asKey, i);
				if(em == null || em.Kind != ValueKind.Integer)
					break;
				if(iambic == null)
					iambic = new List<int>();
				iambic.Add((int)Convert.ToInt64(em.Value));
			}
			return iambic;
		}
		/// <summary>
		/// Accepts a stored string holding a member name, without regard to case; otherwise it
		/// falls back to GetInt32 with the default's numeric value and casts the result back to T.
		/// </summary>
		public T GetEnum<T>(string asSection, string asKey, T aeDefault, int aiIndex = 0) where T : struct, Enum {
			var em = this.GetRawString(asSection, asKey, null, aiIndex);
			T v;
			if(!StringExtensions.IsNullOrEmptyString(em) && Enum.TryParse(em, true, out v))
				return v;
			return (T)(object)(this.GetInt32(asSection, asKey, (int)(object)aeDefault, aiIndex));
		}
		public List<T> GetEnumList<T>(string asSection, string asKey) where T : struct, Enum {
			List<T> list = null;
			// A value that is not a string ends the walk, while a string that names no member is
			// skipped.
			for(int i = 0; this.HasValue(asSection, asKey, i); i++) {
				var v = this.GetRawString(asSection, asKey, null, i);
				if(v==null) break;
				T e;
				if(Enum.TryParse(v, true, out e)) {
					if(list == null)
						list = new List<T>();
					list.Add(e);
				}
			}
			return list;
		}
		/// <summary>
		/// Also accepts integers, nonzero meaning true, which is how SetValue stores bools.
		/// </summary>
		public bool GetBool(string asSection, string asKey, bool abDefault, int aiIndex = 0) {
			var em = this.GetValueItem(asSection, asKey, aiIndex);
			if(em != null) {
				if(em.Kind == ValueKind.Boolean)
					return (bool)em.Value;
				else if(em.Kind == ValueKind.Integer)
					return Convert.ToInt64(em.Value) != 0;
			}
			return abDefault;
		}
		public bool? GetNullableBool(string asSection, string asKey, Nullable<bool> abDefault, int aiIndex = 0) {
			var em = this.GetValueItem(asSection, asKey, aiIndex);
			if(em != null) {
				if(em.Kind == ValueKind.Boolean)
					return (bool)em.Value;
				else if(em.Kind == ValueKind.Integer)
					return Convert.ToInt64(em.Value) != 0;
			}
			return abDefault;
		}
		/// <summary>
		/// The value is a DateTime.ToBinary long from SetNullableDateTime. A null default passes 0,
		/// and 0 reads as null, as does any value FromBinary rejects.
		/// </summary>
		public DateTime? GetNullableDateTime(string asSection, string asKey, DateTime? adtDefault, int aiIndex = 0) {
			try {
				var l = this.GetInt64(asSection, asKey, (long)(adtDefault?.ToBinary() ?? 0), aiIndex);
				return l==0 ? (DateTime?)null : DateTime.FromBinary(l);
			}
			catch { }
			return null;
		}
		/// <summary>
		/// Integers are widened to decimal, so a key saved as 5 reads as 5.0.
		/// </summary>
		public decimal GetDecimal(string asSection, string asKey, decimal adDefault, int aiIndex = 0) {
			var em = this.GetValueItem(asSection, asKey, aiIndex);
			if(em != null) {
				if(em.Kind == ValueKind.Float)
					return Convert.ToDecimal(em.Value);
				else if(em.Kind == ValueKind.Integer)
					return (decimal)Convert.ToInt64(em.Value);
			}
			return adDefault;
		}
		public decimal? GetNullableDecimal(string asSection, string asKey, decimal? adDefault, int aiIndex = 0) {
			var em = this.GetValueItem(asSection, asKey, aiIndex);
			if(em != null) {
				if(em.Kind == ValueKind.Float)
					return Convert.ToDecimal(em.Value);
				else if(em.Kind == ValueKind.Integer)
					return (decimal)Convert.ToInt64(em.Value);
			}
			return adDefault;
		}
		/// <summary>
		/// Only String values count, with the line marks already turned back by NextToken. The list
		/// readers pass null as the default to tell a missing value from an empty one.
		/// </summary>
		public string GetRawString(string asSection, string asKey, string asDefault = "", int aiIndex = 0) {
			var em = this.GetValueItem(asSection, asKey, aiIndex);
			if(em != null && em.Kind == ValueKind.String)
				return em.Value.ToString();
			return asDefault;
		}
		/// <summary>
		/// Unpacks PackedData text and decodes it as UTF-8. A string that does not unpack is
		/// returned as it is, so asDefault is used only when no string value exists.
		/// </summary>
		public string GetEncodedString(string asSection, string asKey, string asDefault = "", int aiIndex = 0) {
			var s = GetRawString(asSection, asKey, null, aiIndex);
			if(s!=null)
				try {
					using(var ms = new MemoryStream()) {
						if(PackedData.TryDecompress(s, ms)) {
							ms.Position = 0;
							return StringExtensions.FromUtf8Bytes(ms.ToArray(), "");
						}
					}
				} catch { }
			if(s!=null)
				return s;
			return asDefault;
		}
		/// <summary>
		/// Unlike GetEncodedString, text that does not unpack or decode returns asDefault rather
		/// than the raw string, and the bytes are decoded with StringExtensions.FromUnicodeBytes.
		/// </summary>
		public string GetEncodedUnicodeString(string asSection, string asKey, string asDefault = "", int aiIndex = 0) {
			try {
				var s = GetRawString(asSection, asKey, null, aiIndex);
				if (s != null) {
					using (var ms = new MemoryStream()) {
						if (PackedData.TryDecompress(s, ms)) {
							ms.Position = 0;
							return StringExtensions.FromUnicodeBytes(ms.ToArray(), "");
						}
					}
				}
			} catch { }
			return asDefault;
		}
		/// <summary>
		/// Stops at the first index that holds no string; when nothing is found the default comes
		/// back rather than an empty list.
		/// </summary>
		public List<string> GetStringList(string asSection, string asKey, List<string> asDefault = null) {
			List<string> list = null;
			for (int i = 0; ;) {
				string s = GetRawString(asSection, asKey, null, i++);
				if (s == null)
					break;
				if (list == null)
					list = new List<string>();
				list.Add(s);
			}
			if (!EnumerableExtensions.IsNullOrEmpty(list))
				return list;
			return asDefault;
		}
		public List<string> GetEncodedStringList(string asSection, string asKey, List<string> aasDefault = null) {
			List<string> list = null;
			for (int i = 0; ;) {
				string s = GetEncodedString(asSection, asKey, null, i++);
				if (s == null)
					break;
				if (list == null)
					list = new List<string>();
				list.Add(s);
			}
			if (!EnumerableExtensions.IsNullOrEmpty(list))
				return list;
			return aasDefault;
		}
		/// <summary>
		/// Returns the stored array itself, so changes to it alter what is saved; GetBytesCopy
		/// returns a clone instead.
		/// </summary>
		public byte[] GetBytes(string asSection, string asKey) {
			var iambic = this.GetValueItem(asSection, asKey, 0);
			if(iambic != null && iambic.Kind == ValueKind.Bytes)
				return iambic.Value as byte[];
			return null;
		}
		public byte[] GetBytesCopy(string asSection, string asKey) {
			var iambic = this.GetValueItem(asSection, asKey, 0);
			if(iambic != null && iambic.Kind == ValueKind.Bytes)
				return (iambic.Value as byte[]).Clone() as byte[];
			return null;
		}
		/// <summary>
		/// Returns the boxed Value as stored, whatever its kind, or null when the value is not
		/// found.
		/// </summary>
		public object GetObject(string AsSection, string AsKey, int AiIndex = 0) {
			return this.GetValueItem(AsSection, AsKey, AiIndex)?.Value ?? null;
		}
		/// <summary>
		/// asComment is stored as Format, so a non-empty value must be a composite format string
		/// such as "{0:X8}", and ToString then writes "0x" plus the formatted number. Leaving it
		/// null resets any hex format loaded from the file.
		/// </summary>
		public void SetInt64(string asSection, string asKey, long alValue, int aiIndex = 0, string asComment = null) {
			var em = this.GetOrCreateValueItem(asSection, asKey, aiIndex);
			if (em != null) {
				em.Kind = ValueKind.Integer;
				em.Format = asComment;
				em.Value = alValue;
			}
		}
		public void SetUInt64(string asSection, string asKey, ulong auValue, int aiIndex = 0, string asComment = null) {
			// The cast keeps the bits: ulong.MaxValue is stored as -1 and GetUInt64 turns it back.
			this.SetInt64(asSection, asKey, (long)auValue, aiIndex, asComment);
		}
		public void SetInt32(string asSection, string asKey, int aiValue, int aiIndex = 0, string asComment = null) {
			this.SetInt64(asSection, asKey, aiValue, aiIndex, asComment);
		}
		public void SetUInt32(string asSection, string asKey, uint auValue, int aiIndex = 0, string asComment = null) {
			this.SetInt64(asSection, asKey, auValue, aiIndex, asComment);
		}
		/// <summary>
		/// Replaces the whole key with values at indexes 0 to n-1 in order, so each index equals
		/// Count when GetOrCreateValueItem sees it. A null or empty list leaves the existing key
		/// untouched.
		/// </summary>
		public void SetInt32List(string asSection, string asKey, List<int> aaiValues) {
			if(!EnumerableExtensions.IsNullOrEmpty(aaiValues)) {
				this.RemoveKey(asSection, asKey);
				int i = 0;
				foreach(var v in aaiValues)
					this.SetInt32(asSection, asKey, v, i++);
			}
		}
		/// <summary>
		/// A non-null empty array removes the key and writes nothing, unlike SetInt32List.
		/// </summary>
		public void SetInt32Values(string asSection, string asKey, params int[] ai) {
			if(ai!=null) {
				this.RemoveKey(asSection, asKey);
				int i = 0;
				foreach (var v in ai)
					this.SetInt32(asSection, asKey, v, i++);
			}
		}
		public void SetEnum<T>(string asSection, string asKey, T aeValue, int aiIndex = 0) where T : Enum {
			// Stored as a quoted name. Enum.GetName returns null for a value that is not a defined
			// member, and SetString turns that into "", which GetEnum treats as missing.
			this.SetString(asSection, asKey, Enum.GetName(typeof(T), aeValue), aiIndex);
		}
		public void SetEnumList<T>(string asSection, string asKey, List<T> aeValues) where T : Enum {
			if(!EnumerableExtensions.IsNullOrEmpty(aeValues)) {
				this.RemoveKey(asSection, asKey);
				int i = 0;
				foreach(var v in aeValues)
					this.SetString(asSection, asKey, v.ToString(), i++);
			}
		}
		/// <summary>
		/// Written as True or False; SetValue stores bools as 1 or 0 instead.
		/// </summary>
		public void SetBool(string asSection, string asKey, bool abValue, int aiIndex = 0) {
			var em = this.GetOrCreateValueItem(asSection, asKey, aiIndex);
			if (em != null) {
				em.Kind = ValueKind.Boolean;
				em.Value = abValue;
			}
		}
		public void SetNullableDateTime(string asSection, string asKey, DateTime? adtValue, int aiIndex = 0) {
			// A null value leaves any existing value in place rather than removing the key.
			if(adtValue.HasValue)
				SetInt64(asSection, asKey, adtValue.Value.ToBinary(), aiIndex);
		}
		public void SetDecimal(string asSection, string asKey, decimal adValue, int aiIndex = 0) {
			var em = this.GetOrCreateValueItem(asSection, asKey, aiIndex);
			if (em != null) {
				em.Kind = ValueKind.Float;
				em.Value = adValue;
			}
		}
		public void SetDecimalValues(string asSection, string asKey, params decimal[] adValue) {
			if(adValue!=null) {
				this.RemoveKey(asSection, asKey);
				int i = 0;
				foreach(var f in adValue)
					this.SetDecimal(asSection, asKey, f, i++);
			}
		}
		public void SetString(string asSection, string asKey, string asValue, int aiIndex = 0) {
			var em = this.GetOrCreateValueItem(asSection, asKey, aiIndex);
			if (em != null) {
				em.Kind = ValueKind.String;
				em.Value = asValue ?? "";
			}
		}
		/// <summary>
		/// Null or empty text is stored plain. Otherwise the UTF-8 bytes are packed into text; if
		/// packing fails or throws, nothing is written and the old value stays.
		/// </summary>
		public void SetEncodedString(string asSection, string asKey, string asValue, int aiIndex = 0) {
			if(StringExtensions.IsNullOrEmptyString(asValue)) {
				this.SetString(asSection, asKey, asValue, aiIndex);
				return;
			}
			try {
				if(PackedData.TryCompress(StringExtensions.ToUtf8Bytes(asValue), out string res))
					this.SetString(asSection, asKey, res, aiIndex);
			} catch { }
		}
		public void SetStringValues(string asSection, string asKey, params string[] aasValue) {
			if(aasValue!=null) {
				this.RemoveKey(asSection, asKey);
				int i = 0;
				foreach(var s in aasValue)
					this.SetString(asSection, asKey, s, i++);
			}
		}
		public void SetStringList(string asSection, string asKey, List<string> aasValue) {
			if(!EnumerableExtensions.IsNullOrEmpty(aasValue)) {
				this.RemoveKey(asSection, asKey);
				int i = 0;
				foreach(var s in aasValue)
					this.SetString(asSection, asKey, s, i++);
			}
		}
		public void SetEncodedStringList(string asSection, string asKey, List<string> asValues) {
			if(!EnumerableExtensions.IsNullOrEmpty(asValues)) {
				this.RemoveKey(asSection, asKey);
				int i = 0;
				foreach(var s in asValues)
					this.SetEncodedString(asSection, asKey, s, i++);
			}
		}
		/// <summary>
		/// Appends after the values already present, starting at their count; a key that does not
		/// exist yet is created through SetStringList.
		/// </summary>
		public void AppendStrings(string asSection, string asKey, List<string> aslValues) {
			if(!EnumerableExtensions.IsNullOrEmpty(aslValues)) {
				var kv = this.FindEntry(asSection, asKey);
				if(kv==null) {
					this.SetStringList(asSection, asKey, aslValues);
				} else {
					int i = kv.Values.Count;
					foreach(var s in aslValues)
						this.SetString(asSection, asKey, s, i++);
				}
			}
		}
		public void SetBytes(string asSection, string asKey, byte[] abValue) {
			// Null or empty arrays are ignored. The array is stored by reference at index 0, so
			// later changes to the caller's array show in saves.
			if(EnumerableExtensions.IsNullOrEmpty(abValue))
				return;
			var em = this.GetOrCreateValueItem(asSection, asKey, 0);
			if (em != null) {
				em.Kind = ValueKind.Bytes;
				em.Value = abValue;
			}
		}
		public void SetValue(string asSection, string asKey, object aoValue, int aiIndex = 0) {
			if(aoValue==null) return;
			var em = this.GetOrCreateValueItem(asSection, asKey, aiIndex);
			if(em!=null) {
				// Picks the kind from the lower-case CLR type name. A bool becomes the Integer 1
				// or 0, and types not listed, such as byte or DateTime, become Invalid, which
				// ToString writes with the object's own ToString.
				switch(aoValue.GetType().Name.ToLowerInvariant()) {
					case "string":
						em.Kind = ValueKind.String;
						em.Value = aoValue;
						break;
					case "boolean":
						em.Kind = ValueKind.Integer;
						em.Value = (bool)aoValue ? 1 : 0;
						break;
					case "uint16":
					case "uint32":
					case "uint64":
					case "char":
					case "int16":
					case "int32":
					case "int64":
						em.Kind = ValueKind.Integer;
						// A character is kept as its code, so it is written as a number.
						em.Value = aoValue is char c ? (long)c : aoValue;
						break;
					case "single":
					case "double":
					case "decimal":
						em.Kind = ValueKind.Float;
						em.Value = aoValue;
						break;
					default:
						em.Kind = ValueKind.Invalid;
						em.Value = aoValue;
						break;
				}
			}
		}
		/// <summary>
		/// The names are compared only over the shorter length, ignoring case, so the filter
		/// "Window" matches "Window1" and also "Win". Returns null when nothing matches.
		/// </summary>
		public List<string> GetSectionNames(string asSection = null) {
			var sections = new List<string>();
			foreach(var s in sectionsByName.Values) {
				if(!StringExtensions.IsNullOrEmptyString(asSection)) {
					var n = Math.Min(asSection.Length, s.Name.Length);
					if(string.Compare(asSection, 0, s.Name, 0, n, StringComparison.InvariantCultureIgnoreCase) == 0)
						sections.Add(s.Name);
				} else
					sections.Add(s.Name);
			}
			return sections.Count != 0 ? sections : null;
		}
		/// <summary>
		/// Uses the same shorter-length prefix rule as GetSectionNames, in dictionary order and
		/// unsorted, and returns null for an unknown or empty section or when nothing matches.
		/// </summary>
		public List<string> GetKeyNames(string asSection, string asKeyFilter = null) {
			if (!sectionsByName.TryGetValue(asSection, out var section) || section.Entries.Count == 0)
				return null;
			List<string> keys = new List<string>();
			foreach (var kvp in section.Entries.Values) {
				if(!StringExtensions.IsNullOrEmptyString(asKeyFilter)) {
					var n = Math.Min(asKeyFilter.Length, kvp.Key.Length);
					if(string.Compare(asKeyFilter, 0, kvp.Key, 0, n, StringComparison.InvariantCultureIgnoreCase) == 0)
						keys.Add(kvp.Key);
				} else
					keys.Add(kvp.Key);
			}
			return keys.Count != 0 ? keys : null;
		}
		public bool HasSection(string asSection) { return sectionsByName.ContainsKey(asSection); } // section exists?
		public bool RemoveSection(string asSection) {
			if(sectionsByName.ContainsKey(asSection)) {
				sectionsByName.Remove(asSection);
				return true;
			}
			return false;
		}
		/// <summary>
		/// A section already named asNewName is replaced by the renamed one.
		/// </summary>
		public bool RenameSection(string asOldName, string asNewName) {
			if(!sectionsByName.TryGetValue(asOldName, out var sec))
				return false;
			sectionsByName.Remove(asOldName); sec.Name = asNewName; sectionsByName[sec.Name] = sec;
			return true;
		}
		public bool RemoveKey(string asSection, string asKey) {
			if(!sectionsByName.TryGetValue(asSection, out var section))
				return false;
			if(section.Entries.ContainsKey(asKey)) {
				section.Entries.Remove(asKey);
				return true;
			}
			return false;
		}
		public void RemoveKeys(string asSection, params string[] asKeys) {
			// asSection is a prefix filter through GetSectionNames, so the keys are removed from
			// every matching section, or from all sections when it is null or empty.
			var sectionNames = this.GetSectionNames(asSection);
			if(sectionNames == null) return;
			foreach(var s in sectionNames)
				foreach(var key in asKeys)
					this.RemoveKey(s, key);
		}
		/// <summary>
		/// Refuses when asNewKey exists. Both the dictionary key and entry.Key change, since output
		/// writes entry.Key.
		/// </summary>
		public bool RenameKey(string asSection, string asOldKey, string asNewKey) {
			if(sectionsByName.ContainsKey(asSection)) {
				var sec = sectionsByName[asSection];
				if(sec.Entries.ContainsKey(asOldKey) && !sec.Entries.ContainsKey(asNewKey)) {
					var kv = sec.Entries[asOldKey];
					kv.Key = asNewKey;
					sec.Entries[asNewKey] = kv;
					sec.Entries.Remove(asOldKey);
					return true;
				}
			}
			return false;
		}
		public bool CopyKeyFrom(IniFile ar, string asSection, string asKey) {
			var kvSource = ar.FindEntry(asSection, asKey);
			if(kvSource==null)
				return false;
			// Makes sure the target entry exists, creating the section and a placeholder value if
			// needed, so that CopyFrom can replace its values with deep copies.
			this.GetOrCreateValueItem(asSection, asKey, 0);
			var kvDest = this.FindEntry(asSection, asKey);
			if(kvDest==null)
				return false;
			kvDest.CopyFrom(kvSource);
			return true;
		}
		public bool CopyKeyToSection(IniFile ar, string asOldSection, string asNewSection, string asKey) {
			var kvSource = ar.FindEntry(asOldSection, asKey);
			if(kvSource==null)
				return false;
			this.GetOrCreateValueItem(asNewSection, asKey, 0);
			var kvDest = this.FindEntry(asNewSection, asKey);
			if(kvDest==null)
				return false;
			kvDest.CopyFrom(kvSource);
			return true;
		}
		public bool CopyKeyToRenamed(IniFile ar, string asOldSection, string asOldKey, string asNewSection, string asNewKey) {
			var kvSource = ar.FindEntry(asOldSection, asOldKey);
			if(kvSource==null)
				return false;
			this.GetOrCreateValueItem(asNewSection, asNewKey, 0);
			var kvDest = this.FindEntry(asNewSection, asNewKey);
			if(kvDest==null)
				return false;
			kvDest.CopyFrom(kvSource);
			// CopyFrom took the source key, so the new key is set again afterwards.
			kvDest.Key = asNewKey;
			return true;
		}
		/// <summary>
		/// Copies content of this IniFile to a new IniFile.
		/// </summary>
		/// <param name="asSectionFilter">Section name filter (must get matched).</param>
		/// <returns>Copy of IniFile.</returns>
		public IniFile ExtractSections(string asSectionFilter = null) {
			IniFile o = new IniFile();
			o.LoadFromStreamPath(this.ToString());
			if(!StringExtensions.IsNullOrEmptyString(asSectionFilter)) {
				var sections = o.GetSectionNames();
				if(sections!=null) {
					foreach(var s in sections) {
						var n = Math.Min(asSectionFilter.Length, s.Length);
						if(string.Compare(asSectionFilter, 0, s, 0, n, StringComparison.InvariantCultureIgnoreCase) != 0)
							o.RemoveSection(s);
					}
				}
			}
			return o;
		}
		/// <summary>
		/// Moves entry and section objects across without copying them, so later changes through
		/// either IniFile show in both. With abOverwrite false, keys already present are kept.
		/// </summary>
		public void MergeFrom(IniFile ar, bool abOverwrite = true) {
			if(ar==null) return;
			foreach(var source in ar.sectionsByName.Values) {
				if(sectionsByName.ContainsKey(source.Name)) {
					var dest = sectionsByName[source.Name];
					foreach(var kv in source.Entries.Values) {
						if(dest.Entries.ContainsKey(kv.Key)) {
							if(abOverwrite) dest.Entries[kv.Key] = kv;
						} else
							dest.Entries[kv.Key] = kv;

					}
				} else
					sectionsByName[source.Name] = source;
			}
		}
		/// <summary>
		/// Like MergeFrom, but only for the section whose name equals asSection exactly.
		/// </summary>
		public void MergeSection(IniFile ar, string asSection, bool abOverwrite = true) {
			foreach(var source in ar.sectionsByName.Values) {
				if(source.Name != asSection) continue;
				if(sectionsByName.ContainsKey(source.Name)) {
					var dest = sectionsByName[source.Name];
					foreach(var kv in source.Entries.Values) {
						if(dest.Entries.ContainsKey(kv.Key)) {
							if(abOverwrite) dest.Entries[kv.Key] = kv;
						} else
							dest.Entries[kv.Key] = kv;

					}
				} else
					sectionsByName[source.Name] = source;
			}
		}
		/// <summary>
		/// Writes one key per item, named asKeyBase plus the position ("Item0", "Item1"), with
		/// aiIndex as the value index inside each key. Keys past the list's length are left as they
		/// are.
		/// </summary>
		public void SetIndexedStrings(List<string> aasValues, string asSection, string asKeyBase, int aiIndex = 0) {
			if(!EnumerableExtensions.IsNullOrEmpty(aasValues)) {
				for(int i = 0; i < aasValues.Count; i++)
					this.SetString(asSection, asKeyBase+i.ToString(), aasValues[i], aiIndex);
			}
		}
		/// <summary>
		/// Stops at the first missing or empty string, so an empty item ends the list early.
		/// </summary>
		public List<string> GetIndexedStrings(string asSection, string asKeyBase, int aiIndex = 0) {
			List<string> list = null;
			for(int i = 0; ; i++) {
				var item = GetRawString(asSection, asKeyBase+i.ToString(), null, aiIndex);
				if(StringExtensions.IsNullOrEmptyString(item))
					break;
				if(list == null)
					list = new List<string>();
				list.Add(item);
			}
			return list;
		}
		public void SetIndexedInt32s(List<int> aaiValues, string asSection, string asKeyBase, int aiIndex = 0) {
			if(!EnumerableExtensions.IsNullOrEmpty(aaiValues)) {
				for(int i = 0; i < aaiValues.Count; i++)
					this.SetInt32(asSection, asKeyBase+i.ToString(), aaiValues[i], aiIndex);
			}
		}
		/// <summary>
		/// Stops at the first key HasValue does not find; a value there that is not an integer
		/// reads as -1.
		/// </summary>
		public List<int> GetIndexedInt32s(string asSection, string asKeyBase, int aiIndex = 0) {
			List<int> list = null;
			for(int i = 0; ; i++) {
				if(this.HasValue(asSection, asKeyBase+i.ToString(), aiIndex) == false)
					break;
				var item = this.GetInt32(asSection, asKeyBase + i.ToString(), -1, aiIndex);
				if(list == null)
					list = new List<int>();
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Returns null for empty text or when the text has no section.
		/// </summary>
		public static IniFile FromText(string asText) {
			if(StringExtensions.IsNullOrEmptyString(asText)) return null;
			IniFile o = new IniFile();
			if(false == o.LoadFromStreamPath(asText)) return null;
			return o;
		}
		public static IniFile FromFile(string filename) {
			if(StringExtensions.IsNullOrEmptyString(filename)) return null;
			IniFile o = new IniFile();
			if(false == o.LoadFile(filename)) return null;
			return o;
		}
		/// <summary>
		/// Like FromFile, but hands LastLoadError back through rxsError when loading fails.
		/// </summary>
		public static IniFile TryLoadFile(string asFilename, out string rxsError) {
			rxsError = null;
			if(StringExtensions.IsNullOrEmptyString(asFilename)) return null;
			IniFile o = new IniFile();
			if(o.LoadFile(asFilename)) return o;
			rxsError = o.LastLoadError;
			return null;
		}
		/// <summary>
		/// Collects the entries of this object that ar lacks or whose text form differs, copied
		/// from this object. Text is compared, so "0xFF" (written 0x000000FF) and 255 count as
		/// different. Keys that only ar has are not reported.
		/// </summary>
		public IniFile GetDifferences(IniFile ar) {
			IniFile result = new IniFile();
			var sections = this.GetSectionNames();
			if(sections!=null) {
				foreach(var s in sections) {
					var keys = this.GetKeyNames(s);
					if(keys!=null) {
						foreach(var key in keys) {
							if(ar.HasValue(s, key)) {
								var valThis = this.FindEntry(s, key).ToString();
								var valTemplate = ar.FindEntry(s, key).ToString();
								if(false == valThis.Equals(valTemplate))
									result.CopyKeyFrom(this, s, key);
							} else
								result.CopyKeyFrom(this, s, key);
						}
					}
				}
			}
			return result;
		}
	}
}

using System;
using System.Linq;
using System.Text;

namespace Logging
{
	/// <summary>
	/// String expansion
	/// </summary>
	public class TemplateExpander
	{
		/// <summary>
		/// Get this to obtain values for {key} instances, the other One(key) is optional. Returns the expanded string.
		/// </summary>
		public Func<string /*key*/, string /*One(key)*/, string /*value*/> resolver;

		public char OpenChar
		{
			get
			{
				return openChar;
			}
			set
			{
				this.openChar = value;
			}
		}

		public char CloseChar
		{
			get
			{
				return closeChar;
			}
			set
			{
				this.closeChar = value;
			}
		}
		private char openChar = '{';

		private char closeChar = '}';

		public TemplateExpander()
			: base()
		{
		}

		/// <summary>
		/// Properties to expand, "\{Key(\"One\")}" or just "\{Key}". Caller must return null for missing keys.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="fallback"></param>
		/// <returns></returns>
		public virtual string Expand(string text, string fallback = null)
		{
			if (StringExtensions.IsNullOrEmptyString(text) || resolver == null)
				return fallback ?? text; //invalid or no printable text / no Get, return text or fallback

			var result = new StringBuilder();
			try
			{
				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] != OpenChar)
					{
						result.Append(text[i]);
						continue;
					}
					int exitIndex;
					string tagName, tagValue;
					if (TryParseToken(text, i, out exitIndex, out tagName, out tagValue, OpenChar, CloseChar))
					{
						string get = resolver(tagName, tagValue);
						// A null from resolver leaves the token in the output unchanged, e.g.
						// "{Name}" stays "{Name}".
						if (get == null)
							result.Append(exitIndex < text.Length ? text.Substring(i, exitIndex - i + 1) : text.Substring(i));
						else
							result.Append(get);
					}
					else
						result.Append(exitIndex < text.Length ? text.Substring(i, exitIndex - i + 1) : text.Substring(i)); //copy invalid contents "as-is"
					// exitIndex is the last character consumed, the close char on success. The
					// loop's i++ resumes just after the token, or ends the loop when the text ran
					// out.
					i = exitIndex;
				}
			}
			catch
			{
				// A throwing resolver discards the partial result, not just one token.
				return fallback ?? text;
			}

			return result.ToString();
		}

		/// <summary>
		/// Parses an expression "\{tagName(\"tagValue\")"\} or "\{tagName\}" staring at text[start]
		/// </summary>
		/// <param name="text"></param>
		/// <param name="start"></param>
		/// <param name="exitIndex"></param>
		/// <param name="tagName"></param>
		/// <param name="tagValue"></param>
		/// <param name="open"></param>
		/// <param name="close"></param>
		/// <returns></returns>
		public static bool TryParseToken(string text, int start, out int exitIndex, out string tagName, out string tagValue, char open = '{', char close = '}')
		{
			exitIndex = start;
			tagName = "";
			tagValue = "";

			if (StringExtensions.IsNullOrEmptyString(text) || start >= text.Length || text[start] != open)
				return false;

			bool hasTagValue = false;
			exitIndex = start + 1;
			while (exitIndex < text.Length) //tag name
			{
				// "{}" gives an empty name and fails.
				if (text[exitIndex] == close)
					return !StringExtensions.IsEmpty(tagName); //valid only if tag name is not empty

				if (text[exitIndex] == '(')
				{
					exitIndex++;
					if (exitIndex < text.Length && text[exitIndex] == '\"')
					{
						exitIndex++;
						hasTagValue = true;
					}
					break;
				}

				tagName += text[exitIndex];
				exitIndex++;
			}

			while (exitIndex < text.Length) //tag value
			{
				if (text[exitIndex] == '\"' && hasTagValue)
				{
					// The quoted form needs `")` then the close char. For {Key("abc")}, tagValue
					// is abc and exitIndex ends on '}'.
					if (exitIndex >= text.Length - 2 || text[exitIndex + 1] != ')' || text[exitIndex + 2] != close)
						return false;

					exitIndex += 2;
					return !StringExtensions.IsEmpty(tagName); //valid only if tag name is not empty
				}

				// The unquoted form {Key(abc)} ends at the first ')' followed by the close char,
				// and keeps any quotes inside it.
				if (text[exitIndex] == ')' && !hasTagValue)
				{
					if (exitIndex >= text.Length - 1 || text[exitIndex + 1] != close)
						return false;

					exitIndex++;
					return !StringExtensions.IsEmpty(tagName); //valid only if tag name is not empty
				}

				// Only \" is unescaped. Every other backslash is copied literally.
				if (text[exitIndex] == '\\' && exitIndex < text.Length - 1 && text[exitIndex + 1] == '\"')
				{
					tagValue += '\"';
					exitIndex++;
				}
				else
					tagValue += text[exitIndex];
				exitIndex++;
			}

			return false; //tagValue not found
		}
	}
}

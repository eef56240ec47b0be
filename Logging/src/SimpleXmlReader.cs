/*
 * Parses a small subset of XML straight from a byte stream, without building a tree. ParseDocument
 * checks the declaration, reads the root tag and its attributes, then walks the root's direct
 * children. For each child it sets TagName, the attributes, the leading text and the byte range of
 * any nested markup, then calls ElementAction. Nested elements are not reported in that pass;
 * ElementAction can call ParseBody, which reads the recorded range into a second reader with the
 * same ElementAction. Bytes come through a buffer of up to 4096 bytes, line and column are counted
 * for error messages, and malformed input raises AppException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Text;

namespace Logging
{
    public class SimpleXmlReader
    {
        /// <summary>
        /// These properties describe the element just parsed and are reset before each one, so
        /// ElementAction must read them during its call.
        /// </summary>
        public string TagName { get; private set; }
        public string TextValue { get; private set; }
        public bool HasBody { get; private set; }
        /// <summary>
        /// Set at the end of input; setting it from ElementAction stops the parse loops after the
        /// current element.
        /// </summary>
        public bool Finished { get; set; }
        /// <summary>
        /// Absolute stream offsets of the first and last '&lt;' seen inside the element, so the
        /// range covers the child markup up to the element's own closing tag; 0 means unset.
        /// </summary>
        public long BodyStart { get; private set; }
        public long BodyEnd { get; private set; }
        /// <summary>
        /// Checked once on the root after its attributes are read; false aborts with an error.
        /// </summary>
        public Func<SimpleXmlReader, bool> RootFilter { get; set; }
        public Action<SimpleXmlReader> ElementAction { get; set; }
        /// <summary>
        /// Checked on every element name; false aborts with an error that quotes at most 12
        /// characters of the name.
        /// </summary>
        public Func<string, bool> TagFilter { get; set; }


        /// <summary>
        /// The stream must support Length, Position and Read. The buffer is at most 4096 bytes and
        /// smaller for shorter input.
        /// </summary>
        public SimpleXmlReader(Stream input)
        {
            stream = input;
            buffer = new byte[Math.Min(input.Length, 4096L)];
            bufferPos = bufferLength = 0;
        }

        public string GetAttribute(string name)
        {
            // Reads from the current element's attributes and returns null when the name is
            // absent.
            return !attributes.ContainsKey(name) ? null : attributes[name];
        }
        /// <summary>
        /// Decodes attribute T with BinaryDateCodec into DateTime.FromBinary form; a missing
        /// attribute or any failure gives DateTime.MinValue.
        /// </summary>
        public DateTime ReadCreatedTime()
        {
            try
            {
                string s = GetAttribute("T");
                if (!StringExtensions.IsNullOrEmptyString(s))
                {
                    return DateTime.FromBinary(BinaryDateCodec.Decode(s));
                }
            }
            catch
            {
            }
            return DateTime.MinValue;
        }


        public void ParseDocument()
        {
            ResetElement();
            Finished = false;
            // The first tag must start with "?xml " including the space; no tag at all raises "Bad
            // Xml".
            if (!(ReadTag() ?? throw CreateError("Bad Xml")).StartsWith("?xml ", StringComparison.Ordinal))
            {
                throw CreateError("Xml dcl missing");
            }
            ParseRoot(out bool selfClosing);
            // A self-closing root has no children, so no element callbacks happen.
            if (selfClosing) return;
            ParseElements();
        }
        public void ParseBody()
        {
            if (!HasBody) return;

            // The outer reader's offsets assume stream.Position sits at the end of its buffered
            // chunk, so the position is restored in finally before parsing resumes.
            long b = stream.Position;
            try
            {
                long s = BodyEnd - BodyStart;
                if (s <= 0) throw CreateError("Internal error");
                stream.Position = BodyStart;
                // A single Read call fills the array, and the MemoryStream covers only the n bytes
                // actually read.
                byte[] a = new byte[s];
                int n = stream.Read(a, 0, a.Length);
                using (var bodyStream = new MemoryStream(a, 0, n))
                {
                    // The nested reader gets ElementAction but not TagFilter or RootFilter, and it
                    // skips the declaration and root checks, so it reports each direct child in
                    // the body.
                    SimpleXmlReader newR = new SimpleXmlReader(bodyStream)
                    {
                        ElementAction = this.ElementAction
                    };
                    newR.ParseElements();
                }
            }
            finally { stream.Position = b; }
        }


        private void ParseRoot(out bool selfClosing)
        {
            selfClosing = false;
            string s = ReadTag() ?? throw CreateError("Bad Xml: root tag not found");
            if (s.EndsWith("/", StringComparison.Ordinal))
            {
                selfClosing = true;
                s = StringExtensions.RemoveLastChar(s);
            }
            ResetElement();
            int i;
            for (i = 0; i < s.Length; i++)
            {
                if (s[i] == ' ')
                {
                    i++;
                    break;
                }
                TagName += s[i];
            }
            if (TagFilter?.Invoke(TagName) == false) throw CreateError("Invalid tag name: \"" + (TagName.Length > 12 ? TagName.Substring(0, 12) : TagName) + "\"");
            string attribute = "";
            for (; i < s.Length; i++)
            {
                // Splits attributes at a space that follows a closing quote, so spaces inside
                // quoted values are kept. A space directly after the tag name would index an empty
                // attribute.
                if (s[i] == ' ' && attribute[attribute.Length - 1] == '"')
                {
                    ParseAttribute(attribute); attribute = "";
                }
                else
                    attribute += s[i];
            }
            if (attribute != "") ParseAttribute(attribute);
            if (RootFilter != null && RootFilter(this) == false) throw CreateError("Invalid root tag \"" + TagName + "\"");

            // Remembered so that ParseElements can skip the root's closing tag.
            closingTag = "/" + TagName;
        }
        private void ParseElements()
        {
            while (!Finished)
            {
                string s = ReadTag();
                if (s == null) break;
                // The root's closing tag is passed over; the next ReadTag then reaches the end of
                // input.
                if (s == closingTag) continue;

                ResetElement();
                bool selfClosing = false;
                int n = s.Length;
                // A trailing '/' marks a self-closing element, and n excludes it from the name and
                // attributes.
                if (s[n - 1] == '/')
                {
                    selfClosing = true;
                    n--;
                }

                int i;
                for (i = 0; i < n; i++)
                {
                    if (s[i] == ' ')
                    {
                        i++;
                        break;
                    }
                    TagName += s[i];
                }
                if (TagFilter?.Invoke(TagName) == false) throw CreateError("Invalid tag name: \"" + (TagName.Length > 12 ? TagName.Substring(0, 12) : TagName) + "\"");
                string attribute = "";
                for (; i < n; i++)
                {
                    if (s[i] == ' ' && attribute[attribute.Length - 1] == '"')
                    {
                        ParseAttribute(attribute); attribute = "";
                    }
                    else
                        attribute += s[i];
                }
                if (attribute != "") ParseAttribute(attribute);

                if (selfClosing)
                {
                    ElementAction?.Invoke(this);
                }
                else
                {
                    // depth counts the nested child elements still open, so the loop only stops at this
                    // element's own closing tag when depth is 0.
                    int depth = 0;
                    // Only the text before the first child tag is kept; textRead stops further
                    // appends.
                    bool textRead = false;
                    textBuffer.Reset();
                    byte b = 0;
                    while (!Finished)
                    {
                        b = ReadByte();
                        if (b == '<')
                        {
                            if (!textBuffer.IsEmpty())
                            {
                                TextValue = textBuffer.ToText().Trim();
                                textBuffer.Reset();
                                textRead = true;
                            }
                            UnreadByte();
                            // stream.Position - bufferLength + bufferPos is the absolute offset of
                            // the '<' just unread, because Position points past the buffered
                            // chunk.
                            if (BodyStart == 0) BodyStart = stream.Position - bufferLength + bufferPos;
                            BodyEnd = stream.Position - bufferLength + bufferPos;
                            string childTag = ReadTag() ?? throw this.CreateError("Bad Xml: unclosed parenthesis & EOF reached");
                            if (childTag[0] == '/')
                            {
                                if (depth == 0 && childTag == "/" + TagName) break;
                                depth--;
                            }
                            else if (childTag[childTag.Length - 1] != '/')
                            {
                                depth++;
                            }
                            // Reached only for tags other than the element's own closing tag, so
                            // an element holding just text keeps HasBody false.
                            HasBody = true;
                        }
                        else
                        {
                            if (!textRead)
                            {
                                textBuffer.Append(b);
                            }
                        }
                    }

                    // Pending text is left here only when the input ends before the closing tag,
                    // since every '<' flushes it above.
                    if (!textRead)
                    {
                        if (!textBuffer.IsEmpty())
                        {
                            TextValue = textBuffer.ToText().Trim();
                        }
                    }
                    // Called after the closing tag, so nested children have already been passed
                    // and are reachable only through ParseBody.
                    ElementAction?.Invoke(this);
                }
            }
        }


        /// <summary>
        /// Splits at the first '=' followed by '"' and requires a closing quote at the end:
        /// id="a=b" gives name "id" and value "a=b". Values are stored without unescaping, a
        /// repeated name overwrites the earlier value, and anything else raises "Bad attribute".
        /// </summary>
        private void ParseAttribute(string s)
        {
            for (int i = 0; i <= s.Length - 3; i++)
            {
                if (s[i] == '=' && s[i + 1] == '"' && s[s.Length - 1] == '"')
                {
                    attributes[s.Substring(0, i)] = s.Substring(i + 2, s.Length - 3 - i);
                    return;
                }
            }
            throw CreateError("Bad attribute");
        }
        private void ResetElement()
        {
            attributes.Clear(); TagName = ""; TextValue = ""; HasBody = false; BodyStart = 0;
        }
        private byte ReadByte()
        {
            // Refills the whole buffer once it is used up; a zero-byte read sets Finished.
            if (bufferPos >= bufferLength)
            {
                bufferLength = stream?.Read(buffer, 0, buffer.Length) ?? 0;
                if (bufferLength == 0)
                {
                    Finished = true;
                    return ((byte)'?');            // Other symbol than '<' to correctly determine EOF
                }
                bufferPos = 0;
            }

            byte b = buffer[bufferPos++];
            // A line feed advances line and resets column.
            if (b == 10)
            {
                line++; column = 0; return b;
            }
            column++;
            return b;
        }
        private void UnreadByte()
        {
            // Steps back one byte within the current buffer; ParseElements calls it right after
            // reading '<', so that byte is still buffered.
            bufferPos--;
            column--;
        }
        private bool SkipTo(byte value)
        {
            while (!Finished)
            {
                if (ReadByte() == value) return true;
            }
            return false;
        }
        private string ReadTag()
        {
            // Returns the bytes between '<' and '>' decoded as UTF-8. It returns null when no '<'
            // remains and raises an error when '>' is missing.
            if (!SkipTo((byte)'<')) return null;
            tagBuffer.Reset();
            byte b = 0;
            while (!Finished)
            {
                b = ReadByte();
                if (b == '>') break;
                tagBuffer.Append(b);
            }
            if (b != '>') throw CreateError("'>' not found");
            return tagBuffer.ToText();
        }
        private AppException CreateError(string msg)
        {
            msg += string.Format("\nLine: {0}, column: {1}\nOffset: {2}", line, column, stream.Position + bufferPos);

            return new AppException(msg);
        }


        private readonly System.IO.Stream stream;
        private readonly byte[] buffer;
        private int bufferPos, bufferLength;
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        private string closingTag;                                  // If we are inside an object, closingTag = "/name"
        private int line, column;


        /// <summary>
        /// A growable byte store reused for tag and text bytes. It starts at 2048 bytes and grows
        /// by 1024, and Reset keeps the array.
        /// </summary>
        private class ByteTextBuffer
        {
            private byte[] data; private int length;

            internal void Append(byte value)
            {
                if (data == null) data = new byte[1024 * 2];
                if (length < data.Length) data[length++] = value;
                else
                {
                    Array.Resize(ref data, data.Length + 1024);
                    data[length++] = value;
                }
            }
            internal string ToText()
            {
                try
                {
                    return !IsEmpty() ? Encoding.UTF8.GetString(data, 0, length) : "";
                }
                catch
                {
                }
                return "";
            }
            internal void Reset() { length = 0; }
            internal bool IsEmpty() { return length == 0; }
        }
        private ByteTextBuffer tagBuffer = new ByteTextBuffer();
        private ByteTextBuffer textBuffer = new ByteTextBuffer();
    }
}

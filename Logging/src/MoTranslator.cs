namespace Logging {
  using System.Linq;

  /// <summary>
  /// Executable-located gettext implementation using .mo files
  /// </summary>
  public class MoTranslator
  {
    #region private types
    private struct MoHeader
    {
      // Magic: the magic number of the MO file. This is used to detect both the file format and the endianness of the
      // file. If this field contains the value 0x950412de, or the value 0xde120495, then the file is indeed a valid MO
      // file; any other value means that the file is invalid. If this field is 0x950412de then all numbers in the file
      // have little-endian order, otherwise if it is 0xde120495 then all numbers have big-endian order
      public uint Magic;
      // Revision: the revision number of the file format. Currently the revision numbers 0 and 1 are defined -
      // revision 0 means the initial file format, whereas revision 1 is intended only for any future extensions of the
      // format
      public uint Revision;
      // N: the number of strings (each original string has an associated translated string in the catalog)
      public uint StringCount;
      // O: the offset of table with original strings from the beginning of the file
      // Format of the table is N x [length, offset]
      public uint OriginalTableOffset;
      // T: the offset of table with translated strings from the beginning of the file
      // Format of the table is N x [length, offset]
      public uint TranslationTableOffset;
      // Size of the hashing table (can be null)
      public uint HashTableSize;
      // Offset of the hashing table (can be null)
      public uint HashTableOffset;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    private struct StreamState
    {
      public System.IO.FileStream Stream;
      public bool BigEndian;
    }
    #endregion

    /// <summary>
    /// Keys are (original text, context); entries without a context use "" as the context, so
    /// Translate finds them only when called with "".
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Tuple<string, string/* context */>, string> translations = new System.Collections.Generic.Dictionary<System.Tuple<string, string>, string>();

    /// <summary>
    /// Loads an MO catalog and replaces the current translations. Returns false if no file is
    /// found, the magic number is wrong, or any exception is thrown. After a failure the table may
    /// be empty or only partly filled.
    /// </summary>
    public bool Load(string path)
    {
      StreamState state;
      state.Stream = null;
      state.BigEndian = false;
      try {
        // Cleared before any check, so a failed load never leaves entries from an earlier catalog.
        translations.Clear();

        // Fallback for a missing file whose name is a two-letter code. For "de.mo", the first
        // "de_*.mo" in the same folder is used, for example "de_DE.mo". Any other missing name
        // fails.
        if (!FileHelper.Exists(path)) {
          var language = PathHelper.GetFileNameWithoutExtension(path);
          if (language.Length == 2) {
            var candidates = DirectoryHelper.GetFiles(PathHelper.GetSafeDirectoryName(path), language + "_*.mo");
            if (!EnumerableExtensions.IsNullOrEmpty(candidates)) {
              path = candidates[0];
            } else {
              return false;
            }
          } else {
            return false;
          }
        }

        state.Stream = System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        var header = StreamExtensions.ReadStruct<MoHeader>(state.Stream);
        // Magic is compared in both byte orders because it has not been swapped yet.
        if (header.Magic != 0x950412de && header.Magic != 0xde120495) {
          // the magic value test: http://www.gnu.org/software/gettext/manual/gettext.html#MO-Files
          return false;
        }

        // True when the file's byte order differs from this machine's, meaning every number read
        // from the file must be byte-swapped. Magic and Revision are not swapped and are not used
        // after this check.
        state.BigEndian = System.BitConverter.IsLittleEndian != (header.Magic == 0x950412de);
        if (state.BigEndian) {
          header.StringCount = NumericExtensions.SwapUInt32(header.StringCount);
          header.OriginalTableOffset = NumericExtensions.SwapUInt32(header.OriginalTableOffset);
          header.TranslationTableOffset = NumericExtensions.SwapUInt32(header.TranslationTableOffset);
          header.HashTableSize = NumericExtensions.SwapUInt32(header.HashTableSize);
          header.HashTableOffset = NumericExtensions.SwapUInt32(header.HashTableOffset);
        }

        // Each table entry is two uints (8 bytes), so entry 3 starts at table offset + 24.
        for (var index = 0; index < header.StringCount; ++index) {
          var originalOffset = header.OriginalTableOffset + index*4*2; // *4 means sizeof(uint), *2 - (offset,length) pair forming a string definition
          var translatedOffset = header.TranslationTableOffset + index*4*2;

          string original;
          string translated;
          // A pair is stored only if both strings have nonzero length and are nonempty.
          // Zero-length entries, such as an empty original, are skipped.
          if (TryReadString(originalOffset, out original, ref state) && TryReadString(translatedOffset, out translated, ref state)) {
            // MO files store "context\x04text" for strings that have a context. Anything after a
            // second EOT is dropped.
            var parts = original.Split((char) 4).ToList(); // using EOT (0x04) char as a separator
            if (parts.Count > 1) {
              var context = parts[0];
              original = parts[1];
              // If the same key appears again, the later entry overwrites the earlier one.
              translations[new System.Tuple<string, string>(original, context)] = translated;
            } else {
              translations[new System.Tuple<string, string>(original, "")] = translated;
            }
          }
        }

        return true;
      } catch {
      } finally {
        // Runs on every return path, including the early returns inside try.
        state.Stream?.Close();
      }

      return false;
    }

    /// <summary>
    /// Reads the (length, offset) pair at the given table position, then reads the string it points
    /// to. The pair is read in file order and swapped afterwards when needed.
    /// </summary>
    private static bool TryReadString(long offset, out string value, ref StreamState state)
    {
      value = "";
      uint length = 0, position = 0;
      if (StreamExtensions.TrySeek(state.Stream, offset) && StreamExtensions.TryReadUInt32(state.Stream, ref length) && StreamExtensions.TryReadUInt32(state.Stream, ref position) && length > 0) {
        if (state.BigEndian) {
          length = NumericExtensions.SwapUInt32(length);
          position = NumericExtensions.SwapUInt32(position);
        }

        if (StreamExtensions.TrySeek(state.Stream, position)) {
          value = StreamExtensions.ReadString(state.Stream, (int) length);
          return !StringExtensions.IsNullOrEmptyString(value);
        }
      }
      return false;
    }

    public string Translate(string text, string context)
    {
      string translated;
      // Returns the input text unchanged when there is no translation, so untranslated UI text
      // still shows.
      return translations.TryGetValue(new System.Tuple<string, string>(text, context), out translated) ? translated : text;
    }
  }
}

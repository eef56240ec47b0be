/*
 * Converts an XML file to UTF-16LE bytes and either writes those bytes or writes a tab-indented
 * list of the document's text. ReadXmlAsUnicodeBytes does the shared work: it reads the declared
 * encoding, lets a byte order mark override it, converts to UTF-16LE and rewrites the declared
 * name to utf-16. FormatXmlFile parses the result again and writes one line per text node through
 * AppendTextNodes.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace Logging
{
  public static class XmlFileConverter
  {
    public static bool FormatXmlFile(string sourcePath, string targetPath, out string error, Encoding encoding)
    {
      error = "";
      XmlWriterState state;
      // No BOM is requested because the bytes are decoded into a string here rather than written.
      byte[] bytes = ReadXmlAsUnicodeBytes(sourcePath, targetPath, false, out error);
      if (bytes == null)
        return false;
      state.Output = new StringBuilder();
      state.IndentLevel = 0;
      state.TextCount = 0;
      try
      {
        XmlDocument doc = new XmlDocument();
        // A null resolver keeps LoadXml from fetching any external DTD or entity.
        doc.XmlResolver = null;
        doc.LoadXml(Encoding.Unicode.GetString(bytes));
        AppendTextNodes(doc, ref state);
        FileHelper.WriteTextEncoded(targetPath, state.Output.ToString(), encoding);
        return true;
      }
      catch (Exception ex)
      {
        error = $"{ex}";
      }
      return false;
    }

    public static bool SaveUnicodeFile(string sourcePath, string targetPath, out string error)
    {
      error = "";
      byte[] bytes = ReadXmlAsUnicodeBytes(sourcePath, targetPath, true, out error);
      if (bytes == null)
        return false;
      try
      {
        FileHelper.WriteBytes(targetPath, bytes);
        return true;
      }
      catch (Exception ex)
      {
        error = $"{ex}";
      }
      return false;
    }

    public static byte[] ReadXmlAsUnicodeBytes(string sourcePath, string targetPath, bool writeBom, out string error)
    {
      error = "";
      try
      {
        XmlDocument xmlDocument = new XmlDocument();
        using (var xmlReader = XmlReader.Create(sourcePath, new XmlReaderSettings()
        {
          DtdProcessing = DtdProcessing.Ignore,
        }))
          xmlDocument.Load(xmlReader);
        // The file is parsed once only to read the declared encoding; without a declaration, UTF-8
        // is assumed and there is no name to replace.
        string encoding = null;
        if (xmlDocument.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
          encoding = ((XmlDeclaration) xmlDocument.FirstChild).Encoding;
        bool declared = !StringExtensions.IsNullOrEmptyString(encoding);
        if (!declared)
          encoding = "utf-8";
        // GetEncoding throws for a name it does not know, and the catch reports that through
        // error.
        Encoding sourceEncoding = Encoding.GetEncoding(encoding);
        // read the file as a byte array for the size 
        byte[] outputBytes = FileHelper.ReadAllBytes(sourcePath);
        // Files under 4 bytes give null with error left empty.
        if (outputBytes.Length < 4)
          return null;
        int bomLength = 0;
        // A byte order mark overrides the declared encoding. A UTF-8 BOM is skipped, while a
        // UTF-16LE file is returned as it is, its BOM kept only when writeBom is set.
        if (outputBytes[0] == byte.MaxValue && outputBytes[1] == 254)
        {
          sourceEncoding = Encoding.Unicode;
          bomLength = 2;
        }
        else if (outputBytes[0] == 239 && outputBytes[1] == 187 && outputBytes[2] == 191)
        {
          sourceEncoding = Encoding.UTF8;
          bomLength = 3;
        }
        // A UTF-16LE source, detected by BOM or by declaration, returns here without its declared
        // name being rewritten.
        if (sourceEncoding == Encoding.Unicode)
          return writeBom ? outputBytes : outputBytes.Skip(bomLength).ToArray();
        // Converts only the bytes after any UTF-8 BOM, producing UTF-16LE with no BOM.
        outputBytes = Encoding.Convert(sourceEncoding, Encoding.Unicode, outputBytes, bomLength, outputBytes.Length - bomLength);
        // Looks for the declared name as UTF-16LE bytes, exactly as written in the declaration.
        int index = declared ? ByteArraySearch.IndexOf(outputBytes, Encoding.Unicode.GetBytes(encoding)) : -1;
        if (index != -1)
        {
          byte[] bytes = Encoding.Unicode.GetBytes("utf-16");
          using (MemoryStream output = new MemoryStream())
          {
            if (writeBom)
            {
              output.WriteByte(byte.MaxValue);
              output.WriteByte((byte) 254);
            }
            output.Write(outputBytes, 0, index);
            output.Write(bytes, 0, bytes.Length);
            // Each UTF-16 character takes 2 bytes, so ISO-8859-1 spans 20 bytes and is replaced by
            // the 12 bytes of utf-16.
            output.Write(outputBytes, index + encoding.Length * 2, outputBytes.Length - (index + encoding.Length * 2));
            outputBytes = output.ToArray();
          }
        }
        else if (writeBom)
          outputBytes = new byte[] { byte.MaxValue, 254 }.Concat(outputBytes).ToArray();
        return outputBytes;
      }
      catch (Exception ex)
      {
        error = $"{ex}";
      }
      return null;
    }

    /// <summary>
    /// Walks the tree depth first and writes each text node on its own line, indented one tab per
    /// level, with the document's children at level 1. A blank line follows any child subtree that
    /// wrote more than one line: for a root a holding b with x and c with y, both x and y get three
    /// tabs, followed by one blank line.
    /// </summary>
    private static void AppendTextNodes(XmlNode node, ref XmlWriterState state)
    {
      state.IndentLevel += 1;
      foreach (XmlNode childNode in node.ChildNodes)
      {
        if (childNode.NodeType == XmlNodeType.Text && childNode.Value != null)
        {
          state.Output.Append(new string('\t', state.IndentLevel) + childNode.Value.ToString() + "\n");
          state.TextCount += 1;
        }
        if (childNode.HasChildNodes)
        {
          int textCount = state.TextCount;
          AppendTextNodes(childNode, ref state);
          if (state.TextCount - textCount > 1)
            state.Output.Append("\n");
        }
      }
      state.IndentLevel -= 1;
    }

    /// <summary>
    /// Passed by ref through the recursion so that indent and count changes made in nested calls
    /// reach the caller; a copy would lose them.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct XmlWriterState
    {
      public int IndentLevel;
      public StringBuilder Output;
      public int TextCount;
    }
  }
}

using System;
using System.Collections.Generic;
using System.IO;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class LogTests
    {
        /// <summary>
        /// Collects each R element as its A attribute (the level), its text and its creation time.
        /// </summary>
        private static List<Tuple<string, string, DateTime>> ReadRecords(string path)
        {
            var records = new List<Tuple<string, string, DateTime>>();
            using (var stream = File.OpenRead(path))
            {
                var reader = new SimpleXmlReader(stream)
                {
                    ElementAction = r => { if (r.TagName == "R") records.Add(Tuple.Create(r.GetAttribute("A"), r.TextValue, r.ReadCreatedTime())); }
                };
                reader.ParseDocument();
            }
            return records;
        }

        [Fact]
        public void FileLogWritesRecordsThatReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var log = new DebugLogWriter(path);
            // Markup in the message is escaped on write, so the reader has to unescape it.
            log.Info("first <entry>");
            var block = log.Push(log.CreateWarningEntry("block"));
            log.Error("inside");
            log.Pop(block);
            // An empty level is written as an empty A attribute, as records[2] shows.
            log.PrintRecord("no level", "");
            // 3001 characters, each Cyrillic letter two bytes in UTF-8, so about 6001 bytes in the
            // entry.
            string text = new string('\u0436', 1500) + "a" + new string('\u0436', 1500);
            // Offset and length locate the serialized entry in the file; GetPart copies that byte
            // range and is checked against the file's creation time.
            log.CreateInfoEntry(text).GetSerializedSize(out long offset, out long length, out _);
            Assert.Equal(ErrorCode.Ok, log.GetPart(offset, offset + length, File.GetCreationTime(path).ToFileTime(), path + ".part"));
            Assert.Contains(text, File.ReadAllText(path + ".part"));
            File.Delete(path + ".part");
            string copy = path + ".copy";
            Assert.True(log.SaveCopyTo(copy));
            log.Close();
            // The copy is taken before Close, so the closed file begins with the copy's contents
            // and may hold more.
            Assert.StartsWith(File.ReadAllText(copy), File.ReadAllText(path));
            File.Delete(copy);

            var records = ReadRecords(path);
            File.Delete(path);
            Assert.Equal(4, records.Count);
            Assert.Equal("", records[2].Item1);
            Assert.Equal("first <entry>", XmlEscaping.Unescape(records[0].Item2));
            Assert.Equal(FileLogger.InfoLevel, records[0].Item1);
            Assert.True((DateTime.Now - records[0].Item3).TotalMinutes < 5);
            Assert.Equal(FileLogger.WarningLevel, records[1].Item1);
        }

        [Fact]
        public void MemoryLogWritesAnEntryAndGivesItsPlace()
        {
            FileLogger log = LogExtensions.CreateLogWriter();
            var entry = log.CreateInfoEntry("kept in memory");
            entry.GetSerializedSize(out long offset, out long length, out long fileTime);
            // A memory log has no file, so its file time is 0 and offset and length index
            // GetMemoryBytes.
            Assert.Equal(0, fileTime);
            Assert.True(length > 0);
            Assert.Contains("kept in memory", System.Text.Encoding.UTF8.GetString(log.GetMemoryBytes(), (int)offset, (int)length));
        }
    }
}

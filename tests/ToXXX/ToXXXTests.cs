using System;
using System.IO;
using jpeg.Models;
using ToXXX.Items;
using ToXXX.Records;
using Xunit;

namespace Tests.ToXXX
{
    public class ToXXXTests
    {
        [Fact]
        public void IntegrityCheckRefusesThisBuild()
        {
            // The type's static initializer throws, so construction raises
            // TypeInitializationException with the message inside.
            var error = Assert.Throws<TypeInitializationException>(() => new DispatcherItem());
            Assert.Equal("ToXXX is tampered.", error.InnerException.Message);
        }

        [Fact]
        public void FileRecordGivesTimesAndSize()
        {
            // FILETIME values are split into low and high 32-bit halves, the form Win32FindData
            // holds them in.
            DateTime created = new DateTime(2024, 1, 2, 3, 4, 5), accessed = created.AddHours(1), written = created.AddDays(1);
            long c = created.ToFileTime(), a = accessed.ToFileTime(), w = written.ToFileTime();
            var record = new Win32FindData
            {
                dwFileAttributes = FileAttributes.ReadOnly,
                ftCreationTimeLow = (uint)c, ftCreationTimeHigh = (uint)(c >> 32),
                ftLastAccessTimeLow = (uint)a, ftLastAccessTimeHigh = (uint)(a >> 32),
                ftLastWriteTimeLow = (uint)w, ftLastWriteTimeHigh = (uint)(w >> 32),
                nFileSizeHigh = 1, nFileSizeLow = 5,
            };
            var model = new FileRecord("report.pdf", record);
            Assert.Equal(created, model.CreationTime);
            Assert.Equal(accessed, model.LastAccessTime);
            Assert.Equal(written, model.LastWriteTime);
            // Size is high * 2^32 + low, so 4294967296 + 5 = 4294967301.
            Assert.Equal(4294967301L, model.Size);
            Assert.Equal(FileAttributes.ReadOnly, model.Attributes);
            Assert.Equal("report.pdf", model.ToString());
            // ToString lists each field with a tab before '=' and CRLF between fields.
            Assert.Contains("nFileSizeHigh 	= 1\r\n nFileSizeLow 	= 5", record.ToString());
        }
    }
}

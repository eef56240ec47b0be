using System;
using System.IO;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class FileTests
    {
        [Fact]
        public void HelpersWriteAppendAndReadTextAndNameCopies()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                string path = Path.Combine(folder, "name.ext");
                FileHelper.WriteText(path, "first");
                // The leading newline makes the appended text a second line.
                FileHelper.AppendText(path, "\nsecond");
                Assert.Equal(new[] { "first", "second" }, FileHelper.ReadLines(path));

                // The suffix starts at (1) and skips names already taken, so once name (1).ext
                // exists the next one is name (2).ext.
                string copy = FileHelpers.AppendCopySuffix(path);
                Assert.Equal(Path.Combine(folder, "name (1).ext"), copy);
                FileHelper.WriteText(copy, "");
                Assert.Equal(Path.Combine(folder, "name (2).ext"), FileHelpers.AppendCopySuffix(path));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

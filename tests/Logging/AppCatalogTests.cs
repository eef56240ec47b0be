using System;
using System.IO;
using Logging;
using Microsoft.Win32;
using Xunit;

namespace Tests.Logging
{
    public class AppCatalogTests
    {
        [Fact]
        public void CatalogFindsAnApplicationThroughItsComRegistration()
        {
            // The space in the file name checks that a quoted path with spaces is read whole.
            string exe = Path.Combine(Path.GetTempPath(), "app " + Guid.NewGuid() + ".exe");
            File.WriteAllText(exe, "");
            // Braced GUID form, the form CLSID registry keys use.
            string clsid = Guid.NewGuid().ToString("B");
            try
            {
                // The ProgID maps to the CLSID, whose LocalServer32 default value is a command
                // line; the catalog has to strip the quotes and the /automation switch.
                using (var key = Registry.ClassesRoot.CreateSubKey("SolidEdge.Application\\CLSID"))
                    key.SetValue("", clsid);
                using (var key = Registry.ClassesRoot.CreateSubKey("CLSID\\" + clsid + "\\LocalServer32"))
                    key.SetValue("", "\"" + exe + "\" /automation");

                var entry = new AppCatalog().GetEntry(AppKind.SolidEdge);
                Assert.Equal(exe, entry.ExecutablePath);
                Assert.Equal(InstallState.Installed, entry.Status);
                // Font gets no entry here, so GetEntry returns null rather than throwing.
                Assert.Null(new AppCatalog().GetEntry(AppKind.Font));

                // Entries are detected once, so the unquoted form goes through another application.
                using (var key = Registry.ClassesRoot.CreateSubKey("Inventor.Application\\CLSID"))
                    key.SetValue("", clsid);
                // Overwrites the same LocalServer32 value, now without quotes around the path.
                using (var key = Registry.ClassesRoot.CreateSubKey("CLSID\\" + clsid + "\\LocalServer32"))
                    key.SetValue("", exe + " /automation");
                Assert.Equal(exe, new AppCatalog().GetEntry(AppKind.Inventor).ExecutablePath);
            }
            finally
            {
                // Runs even when an assert fails; false means a missing key is not an error.
                Registry.ClassesRoot.DeleteSubKeyTree("SolidEdge.Application", false);
                Registry.ClassesRoot.DeleteSubKeyTree("Inventor.Application", false);
                Registry.ClassesRoot.DeleteSubKeyTree("CLSID\\" + clsid, false);
                File.Delete(exe);
            }
        }
    }
}

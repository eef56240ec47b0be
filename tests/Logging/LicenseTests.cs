using Logging;
using Xunit;

namespace Tests.Logging
{
    public class LicenseTests
    {
        [Fact]
        public void LicenceCheckRefusesCodesThatAreNotIssued()
        {
            // An empty code, a version without a minor part, a code that was not issued and a code
            // with a bad character all fail.
            Assert.False(EnvironmentSetup.VerifyLicense("", "Product", "5.2"));
            Assert.False(EnvironmentSetup.VerifyLicense("ABCD-EFGH-JKMN-PQRS-TUVW-0123", "Product", "5"));
            Assert.False(EnvironmentSetup.VerifyLicense("ABCD-EFGH-JKMN-PQRS-TUVW-0123", "Product", "5.2"));
            Assert.False(EnvironmentSetup.VerifyLicense("ABCD-EFGH-JKMN-PQRS-TUVW-#123", "Product", "5.2"));
        }
    }
}

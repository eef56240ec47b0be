/*
 * Extension method that removes the listed credential key names from the ini; it passes null as
 * the section, so RemoveKeys decides which sections the removal covers.
 */
namespace Logging
{
    public static class SecretScrubber
    {
        public static void ClearSecrets(this IniFile ini)
        {
            ini.RemoveKeys(null, new string[]
            {
                "Password",
                "KeyFilePassword",
                "ClientId",
                "ClientSecretValue",
                "TenantId",
                "SrcPwd",
                "DstPwd"
            });
        }
    }
}

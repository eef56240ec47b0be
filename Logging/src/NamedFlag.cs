/*
 * Pairs an enabled flag with a name; MatchesSetting needs equal flags and equal names, and treats
 * null and empty names as the same.
 */
namespace Logging
{
    public class NamedFlag
    {
        public bool IsEnabled;
        public string Name;

        public bool MatchesSetting(in NamedFlag other)
        {
            if (other == null)
                return false;
            if (IsEnabled != other.IsEnabled)
                return false;
            if (StringExtensions.IsNullOrEmptyString(Name) && StringExtensions.IsNullOrEmptyString(other.Name))
                return true;
            return Name == other.Name;
        }
    }
}

namespace Logging
{
    /// <summary>
    /// General base class of the classes which are associated with a PhormData\*.ini file
    /// </summary>
    public abstract class SettingsSection
    {
        /// <summary>
        /// Reads object from an ini file
        /// </summary>
        /// <param name="tb">Ini file to read from</param>
        /// <param name="Header">\*.ini file header</param>
        /// <param name="pfx">Tag prefix, eg. "Job"
        /// <para/>Should be chosen unique for each class object within [hdr].</param>
        public abstract void Get(IniFile tb, string Header, string pfx);

        /// <summary>
        /// Writes object to an ini file
        /// </summary>
        /// <param name="tb">Ini file to write to</param>
        /// <param name="Header">\*.ini file header to save the object to</param>
        /// <param name="pfx">Tag prefix, eg. "Job".
        /// <para/>Should be chosen unique for each class object within [hdr].</param>
        public abstract void Set(IniFile tb, string Header, string pfx);
    }
}

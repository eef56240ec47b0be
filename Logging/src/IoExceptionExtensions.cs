namespace Logging
{
    /// <summary>
    /// Provides functions for IOException.
    /// </summary>
    public static class IoExceptionExtensions
    {
        /// <summary>
        /// Gets the error code from an IOException instance.
        /// </summary>
        /// <param name="e">An System.IO.IOException instance that has an error code.</param>
        /// <returns>The error code of the System.IO.IOException instance. return 0 on failures.</returns>
        public static int GetHResult(this System.IO.IOException e)
        {
            try
            {
                var i = new System.Runtime.Serialization.SerializationInfo(typeof(System.IO.IOException), new System.Runtime.Serialization.FormatterConverter());
                // Reads HResult by serializing the exception, which works where HResult is not
                // public.
                e.GetObjectData(i, default);
                return i.GetInt32("HResult");
            }
            catch { }
            return 0;
        }
    }
}

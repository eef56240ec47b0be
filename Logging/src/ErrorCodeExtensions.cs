using System.Reflection;
namespace Logging
{
    public static class ErrorCodeExtensions
    {
        /// <summary>
        /// Gets the description of the specified error code.
        /// </summary>
        /// <param name="s">The specified error code.</param>
        /// <returns>The description.</returns>
        public static string GetDescription(this ErrorCode s)
        {
            var r = s.GetAttribute();
            // An unmapped value is shown in hex with eight digits; for example 5 gives "Unknown
            // error code: 0x00000005".
            if (r == null)
                return string.Format("Unknown error code: 0x{0:X8}", (uint)s);
            return r.Description;
        }

        /// <summary>
        /// Gets the error level of the specified error code.
        /// </summary>
        /// <param name="s">The specified error code.</param>
        /// <returns>The error level.</returns>
        public static ResultSeverity GetCategory(this ErrorCode s)
        {
            var r = s.GetAttribute();
            if (r == null)
                return ResultSeverity.Error;
            return r.Category;
        }

        private static ErrorCodeAttribute GetAttribute(this ErrorCode s)
        {
            try
            {
                var t = s.GetType();
                // GetName gives null for a value with no named member, such as a combination of
                // flags, which leads to null.
                var n = System.Enum.GetName(t, s);
                if (n != null)
                {
                    var i = t.GetField(n);
                    if (i != null)
                    {
                        if (System.Attribute.GetCustomAttribute(i, typeof(ErrorCodeAttribute)) is ErrorCodeAttribute a1)
                        {
                            return a1;
                        }
                    }
                }
            }
            catch { }
            return null;
        }
    }
}

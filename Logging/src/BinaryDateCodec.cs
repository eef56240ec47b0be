using System;
using System.Globalization;

namespace Logging
{
    /// <summary>
    /// Writes the DateTime.ToBinary value of a log record's time attribute as hexadecimal text,
    /// and reads it back.
    /// </summary>
    public static class BinaryDateCodec
    {
        public static string Encode(long value)
        {
            return value.ToString("X16", CultureInfo.InvariantCulture);
        }

        public static long Decode(string text)
        {
            return long.Parse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }
    }
}

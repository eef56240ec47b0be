/*
 * Tests and converts single hexadecimal digit characters, in upper or lower case.
 */
namespace Logging
{
  public static class HexCharExtensions
  {
    public static bool IsHexDigit(this char value)
    {
      if (value < '0' || value > '9')
      {
        if (value < 'A' || value > 'F')
          return value >= 'a' && value <= 'f';
        return true;
      }
      return true;
    }

    /// <summary>
    /// Expects a character that passes IsHexDigit: '7' gives 7, and 'C' or 'c' gives 12.
    /// </summary>
    public static byte HexValue(this char value)
    {
      if (value <= '9')
        return (byte)(value - 48);
      return (byte)(10U + (value <= 'F' ? (uint)value - 65U : (uint)value - 97U));
    }
  }
}

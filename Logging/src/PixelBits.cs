/*
 * Bit helpers for 32-bit pixels holding alpha, red, green and blue from the top byte down, and for
 * 64-bit values made of four 16-bit words, plus size math for image rows and fitted thumbnails.
 * ExpandToWords and CompressToBytes convert between the two packings channel by channel.
 */
using System;

namespace Logging
{
  public static class PixelBits
  {
    public const int AlternatingBits = 85;
    public static bool IsHighBitSet(this PixelType value)
    {
      // True when bit 31 of the pixel, the top bit of alpha, is set, that is when alpha is 128 or
      // more.
      return (Alpha(value) & 128) != 0;
    }

    public static uint Alpha(this PixelType value)
    {
      return (uint) value >> 24 & (uint) byte.MaxValue;
    }

    public static uint Red(this PixelType value)
    {
      return (uint) value >> 16 & (uint) byte.MaxValue;
    }

    public static uint Green(this PixelType value)
    {
      return (uint) value >> 8 & (uint) byte.MaxValue;
    }

    public static uint Blue(this PixelType value)
    {
      return (uint) value & (uint) byte.MaxValue;
    }

    /// <summary>
    /// Blue times green is at most 255 * 255 = 65025, so it cannot overflow uint.
    /// </summary>
    public static uint Product(this PixelType value)
    {
      return Blue(value) * Green(value);
    }

    /// <summary>
    /// Divides the product by 8: blue 200 and green 100 give 20000 &gt;&gt; 3 = 2500.
    /// </summary>
    public static uint ScaledProduct(this PixelType value)
    {
      return Product(value) >> 3;
    }

    public static uint PackArgb(byte alpha, byte red, byte green, byte blue)
    {
      return (uint) alpha << 24 | (uint) red << 16 | (uint) green << 8 | blue;
    }

    public static ulong PackUInt64(ushort word3, ushort word2, ushort word1, ushort word0)
    {
      return (ulong) word3 << 48 | (ulong) word2 << 32 | (ulong) word1 << 16 | word0;
    }

    public static byte ByteAt0(this uint value)
    {
      return (byte) value;
    }

    public static byte ByteAt1(this uint value)
    {
      return (byte) (value >> 8);
    }

    public static byte ByteAt2(this uint value)
    {
      return (byte) (value >> 16);
    }

    public static byte ByteAt3(this uint value)
    {
      return (byte) (value >> 24);
    }

    public static ushort WordAt0(this ulong value)
    {
      return (ushort) value;
    }

    public static ushort WordAt1(this ulong value)
    {
      return (ushort) (value >> 16);
    }

    public static ushort WordAt2(this ulong value)
    {
      return (ushort) (value >> 32);
    }

    public static ushort WordAt3(this ulong value)
    {
      return (ushort) (value >> 48);
    }

    /// <summary>
    /// Widens each byte into the matching word, so 0x12345678 becomes 0x1212343456567878.
    /// </summary>
    public static ulong ExpandToWords(uint value)
    {
      byte byte3 = value.ByteAt3();
      byte byte2 = value.ByteAt2();
      byte byte1 = value.ByteAt1();
      byte byte0 = value.ByteAt0();
      return PackUInt64(Widen(byte3), Widen(byte2), Widen(byte1), Widen(byte0));
    }

    /// <summary>
    /// Keeps only the high byte of each word, so CompressToBytes(ExpandToWords(x)) returns x; the
    /// low bytes are dropped.
    /// </summary>
    public static uint CompressToBytes(ulong value)
    {
      byte byte3 = (byte) (value.WordAt3() >> 8);
      byte byte2 = (byte) (value.WordAt2() >> 8);
      byte byte1 = (byte) (value.WordAt1() >> 8);
      byte byte0 = (byte) (value.WordAt0() >> 8);
      return PackArgb(byte3, byte2, byte1, byte0);
    }

    /// <summary>
    /// Row size in bytes, with bits rounded up to whole bytes, or with alignTo32 to whole 32-bit
    /// words: width 10 at 24 bits is 240 bits, which is 30 bytes unaligned and 32 aligned.
    /// </summary>
    public static int GetStride(int width, int bitsPerPixel, bool alignTo32)
    {
      if (!alignTo32)
        return width * bitsPerPixel + 7 >> 3;
      return (width * bitsPerPixel + 31 >> 5) << 2;
    }

    /// <summary>
    /// Scales the source up or down to fit the box passed in width and height, and writes the
    /// fitted size back; a zero source side returns false and leaves the box unchanged.
    /// </summary>
    public static bool FitSize(ref int width, ref int height, int sourceWidth, int sourceHeight)
    {
      if (sourceWidth == 0 || sourceHeight == 0)
        return false;
      double scale;
      double fittedWidth = sourceWidth;
      double fittedHeight = sourceHeight;
      // A wider source is first matched to the box width and any other source to the box height,
      // then shrunk again if its other side still overflows. Box 100x40 with source 400x200: scale
      // 0.25 gives 100x50, then 50 > 40 rescales by 0.8 to 80x40.
      if (fittedWidth > fittedHeight)
      {
        scale = width / fittedWidth; 
        fittedWidth *= scale; 
        fittedHeight *= scale;
        if (fittedHeight > height)
        {
          scale = height / fittedHeight; 
          fittedWidth *= scale; 
          fittedHeight *= scale;
        }
      }
      else
      {
        scale = height / fittedHeight; 
        fittedWidth *= scale; 
        fittedHeight *= scale;
        if (fittedWidth > width)
        {
          scale = width / fittedWidth; 
          fittedWidth *= scale; 
          fittedHeight *= scale;
        }
      }
      // Rounds to nearest and never returns less than 1, even for a zero-sized box.
      width = Math.Max(1, (int) (fittedWidth + 0.5));
      height = Math.Max(1, (int) (fittedHeight + 0.5));
      return true;
    }

    /// <summary>
    /// Same fitting as FitSize but in decimal, with no rounding and no minimum of 1.
    /// </summary>
    public static bool FitSizeDecimal(ref Decimal width, ref Decimal height, Decimal sourceWidth, Decimal sourceHeight)
    {
      if (sourceWidth == Decimal.Zero || sourceHeight == Decimal.Zero)
        return false;
      Decimal scale;
      Decimal fittedWidth = sourceWidth;
      Decimal fittedHeight = sourceHeight;
      if (fittedWidth > fittedHeight)
      {
        scale = width / fittedWidth; 
        fittedWidth *= scale; 
        fittedHeight *= scale;
        if (fittedHeight > height)
        {
          scale = height / fittedHeight; 
          fittedWidth *= scale; 
          fittedHeight *= scale;
        }
      }
      else
      {
        scale = height / fittedHeight; 
        fittedWidth *= scale; 
        fittedHeight *= scale;
        if (fittedWidth > width)
        {
          scale = width / fittedWidth; 
          fittedWidth *= scale; 
          fittedHeight *= scale;
        }
      }
      width = fittedWidth;
      height = fittedHeight;
      return true;
    }

    /// <summary>
    /// Repeats the byte in both halves, which is value * 257, so 0 stays 0 and 255 becomes 65535.
    /// </summary>
    internal static ushort Widen(byte value)
    {
      return (ushort) (value | ((uint) value << 8));
    }
  }
}

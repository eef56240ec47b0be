using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace Logging
{
    /// <summary>
    /// Byte array compares and searches, the CRC-32 checksum, deflate packing and struct copies.
    /// </summary>
    public static class ByteArraySearch
    {
        private static readonly uint[] CrcTable = BuildCrcTable();

        private static uint[] BuildCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        /// <summary>
        /// True when both are null, or both hold the same bytes.
        /// </summary>
        public static bool AreEqual(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return a == b;
            return a.Length == b.Length && AreEqual(a, 0, b, 0, a.Length);
        }

        /// <summary>
        /// Compares count bytes of a from aOffset with count bytes of b from bOffset; false when
        /// either array is too short.
        /// </summary>
        public static bool AreEqual(byte[] a, int aOffset, byte[] b, int bOffset, int count)
        {
            if (a == null || b == null || a.Length - aOffset < count || b.Length - bOffset < count)
                return false;
            for (int i = 0; i < count; i++)
            {
                if (a[aOffset + i] != b[bOffset + i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The CRC-32 of the bytes, continuing from seed (0 to start).
        /// </summary>
        public static uint ComputeChecksum(uint seed, byte[] bytes)
        {
            uint c = seed ^ 0xFFFFFFFFu;
            foreach (byte b in bytes)
                c = CrcTable[(c ^ b) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFFu;
        }

        /// <summary>
        /// Deflates the input into output; leaveOpen keeps output open afterwards.
        /// </summary>
        public static bool Compress(byte[] input, Stream output, bool leaveOpen)
        {
            try
            {
                using (var deflate = new DeflateStream(output, CompressionMode.Compress, leaveOpen))
                    deflate.Write(input, 0, input.Length);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Inflates the input stream into output; leaveOpen keeps output open afterwards.
        /// </summary>
        public static bool Decompress(Stream input, Stream output, bool leaveOpen)
        {
            try
            {
                using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
                    deflate.CopyTo(output);
                if (!leaveOpen)
                    output.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The index of the first occurrence of pattern in data, or -1.
        /// </summary>
        public static int IndexOf(byte[] data, byte[] pattern)
        {
            for (int i = 0; i <= data.Length - pattern.Length; i++)
            {
                if (AreEqual(data, i, pattern, 0, pattern.Length))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The bytes of a struct as laid out in memory.
        /// </summary>
        public static byte[] U<T>(T value) where T : struct
        {
            var stream = new MemoryStream();
            StreamExtensions.WriteStruct(stream, value);
            return stream.ToArray();
        }

        /// <summary>
        /// A struct read from the first bytes of data.
        /// </summary>
        public static T v<T>(byte[] data) where T : struct
        {
            return StreamExtensions.ReadStruct<T>(new MemoryStream(data, false));
        }
    }
}

/*
 * Packs a byte array into base64 text, with a header holding a two-byte marker, the original
 * length and a checksum, and unpacks such text back. TryCompress writes the header and then the
 * compressed bytes into one memory stream. TryDecompress looks for the marker: without it the data
 * is decompressed as is, and with it the header is read back and the output's length and checksum
 * are checked. Failures inside the try blocks come back as false.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
namespace Logging
{
    public static class PackedData
    {
        /// <summary>
        /// Packs a byte array with a header into a base64 string.
        /// </summary>
        /// <param name="input">the bytes to pack</param>
        /// <param name="output">output string</param>
        /// <returns></returns>
        public static bool TryCompress(byte[] input, out String output)
        {
            output = "";
            if (input.Length == 0)
                return false;
            try
            {

                var writer = new MemoryStream();
                // Length and checksum are taken from the uncompressed input, so the header can be
                // written before compressing.
                var bh = new PackHeader((uint)input.Length, ByteArraySearch.ComputeChecksum(0, input));
                StreamExtensions.WriteStruct(writer, bh);
                if (!ByteArraySearch.Compress(input, writer, true)) return false;
                writer.Position = 0;
                output = Convert.ToBase64String(writer.ToArray(), Base64FormattingOptions.InsertLineBreaks);
                return output != "";
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Unpacks a base64 string into a stream.
        /// </summary>
        /// <param name="input">string to conv</param>
        /// <param name="output">outputed stream</param>
        /// <returns></returns>
        public static bool TryDecompress(String input, MemoryStream output)
        {
            try
            {
                var raws = Convert.FromBase64String(input);
                if (raws.Length < 3) return false;
                // Text without the marker is decompressed with no length or checksum check.
                if (raws[0] != 0x77 || raws[1] != 0x88)//not header
                    return ByteArraySearch.Decompress(new MemoryStream(raws, 0, raws.Length, false), output, true);
                var ht = Marshal.SizeOf(typeof(PackHeader));
                // With Pack = 1 the header is 10 bytes (1 + 1 + 4 + 4), so a marked input needs at
                // least 13 bytes.
                if (raws.Length < ht + 3) return false;
                // The array is pinned only long enough to copy the header from its first bytes.
                var man = GCHandle.Alloc(raws, GCHandleType.Pinned);
                var hd = (PackHeader)Marshal.PtrToStructure(man.AddrOfPinnedObject(), typeof(PackHeader));//getHeader
                man.Free();
                if (!ByteArraySearch.Decompress(new MemoryStream(raws, ht, raws.Length - ht, false), output, true))
                    return false;
                // The check uses the whole output stream, so any data it held before the call
                // counts toward length and checksum.
                if ((long)hd.OriginalLength != output.Length || hd.Checksum != ByteArraySearch.ComputeChecksum(0, output.ToArray()))//verify file length and sum value
                {
                    return false;
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Pack = 1 leaves no padding, so the fields sit at byte offsets 0, 1, 2 and 6.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct PackHeader
        {
            public byte Magic1;
            public byte Magic2;
            public uint OriginalLength;//file length
            public uint Checksum;//sum value

            public PackHeader(uint length, uint sum)
            {
                Magic1 = 0x77;
                Magic2 = 0x88;
                OriginalLength = length;
                Checksum = sum;
            }
        }
    }
}

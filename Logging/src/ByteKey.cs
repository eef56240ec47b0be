using System.Text;

namespace Logging
{
    /// <summary>
    /// A keyed byte transform (the RC4 stream cipher keyed by the seed text). Q applies it in
    /// place; applying it twice with the same seed gives the input back.
    /// </summary>
    public class ByteKey
    {
        private readonly byte[] key;

        public ByteKey(string seed)
        {
            key = Encoding.UTF8.GetBytes(seed);
        }

        public void Q(byte[] data)
        {
            byte[] s = new byte[256];
            for (int i = 0; i < 256; i++)
                s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 0xFF;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
            }
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
                data[n] ^= s[(s[i] + s[j]) & 0xFF];
            }
        }
    }
}

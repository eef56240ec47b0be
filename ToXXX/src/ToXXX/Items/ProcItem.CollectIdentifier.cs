using System.Windows.Controls;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.IO;
using System.Security.Cryptography;
namespace ToXXX.Items {
    internal partial class ProcItem {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [InfoParameterLicense(typeof(InfoParameterLicense.RulesHelperClass<object>[]))]
        internal static string CollectIdentifier(int resHigh) {
            // The table is built only on the first call, while _DicBase is still empty. Later
            // calls skip straight to the lookup below.
            if (_DicBase.Length == 0) {
                InfoBase info = new InfoBase((Stream)PrepareFactory(_RulesBase, "Factory.Order"));
                ReflectFactory(DestroyFactory(info), 0L);
                byte[] data = (byte[])InitFactory(info, (int)WriteFactory(DestroyFactory(info)));
                VerifyFactory(info);

                byte[] key = new byte[32];
                byte[] iv = new byte[16];
                ManageFactory(iv);

                byte[] token = (byte[])ConnectFactory(EnableFactory(_RulesBase));
                if (token != null && token.Length > 0) {
                    // Token bytes fill only the odd positions of the IV, and only when a token is
                    // present. The even positions keep what ManageFactory left there.
                    iv[1] = token[0];
                    iv[3] = token[1];
                    iv[5] = token[2];
                    iv[7] = token[3];
                    iv[9] = token[4];
                    iv[11] = token[5];
                    iv[13] = token[6];
                    iv[15] = token[7];
                }

                // The loop runs over iv.Length, which is 16. Only the first 16 of the 32 key bytes
                // are mixed with the IV, and bytes 16 to 31 are left as they were.
                for (int c = 0; c < iv.Length; c++) {
                    key[c] = (byte)(key[c] ^ iv[c]);
                }

                // Only a resHigh of -1 runs the CBC decryption, and its output replaces data
                // before the word pass below.
                if (resHigh == -1) {
                    SymmetricAlgorithm algorithm = (SymmetricAlgorithm)ListFactory();
                    FlushFactory(algorithm, CipherMode.CBC);
                    ICryptoTransform transform = (ICryptoTransform)ChangeFactory(algorithm, key, iv);
                    Stream output = (Stream)ForgotFactory();
                    CryptoStream crypto = new CryptoStream(output, transform, CryptoStreamMode.Write);
                    PostFactory(crypto, data, 0, data.Length);
                    PrintFactory(crypto);
                    _DicBase = (byte[])FillFactory(output);
                    CountFactory(output);
                    CountFactory(crypto);
                    data = _DicBase;
                }

                // Data is handled in 4-byte little-endian words. For example, a length of 10 gives
                // 2 full blocks plus a 2-byte tail, so blockCount is 3.
                int remainder = data.Length % 4;
                int blockCount = data.Length / 4;
                byte[] decoded = new byte[data.Length];
                // The 32-byte key gives 8 words, so the key word repeats every 8 blocks.
                int keyWords = key.Length / 4;
                uint state = 0u;
                if (remainder > 0) {
                    blockCount++;
                }

                for (int block = 0; block < blockCount; block++) {
                    int offset = block * 4;
                    int keyOffset = (block % keyWords) * 4;
                    uint keyWord = (uint)key[keyOffset + 3] << 24 | (uint)key[keyOffset + 2] << 16 | (uint)key[keyOffset + 1] << 8 | key[keyOffset];
                    bool tail = block == blockCount - 1 && remainder > 0;

                    uint dataWord = 0u;
                    // State accumulates across blocks, so each word depends on every earlier one.
                    // Blocks must be processed in order, from first to last.
                    state += keyWord;
                    if (tail) {
                        for (int n = 0; n < remainder; n++) {
                            if (n > 0) {
                                dataWord <<= 8;
                            }
                            // Tail bytes are read backwards from the end of the array. For a
                            // 3-byte tail, dataWord is d[len-1]<<16 | d[len-2]<<8 | d[len-3]. The
                            // low-byte-first write below then restores the original order.
                            dataWord |= data[data.Length - (1 + n)];
                        }
                    } else {
                        dataWord = (uint)data[offset + 3] << 24 | (uint)data[offset + 2] << 16 | (uint)data[offset + 1] << 8 | data[offset];
                    }

                    // These multiplications overflow uint on purpose. Unchecked keeps the
                    // wraparound even if overflow checking is enabled for the build.
                    unchecked {
                        uint mixed = state;
                        uint low = 1148531932u;
                        uint high = 1300901019u;
                        uint step = 47450130u;
                        uint offsetA = 1696138670u;
                        uint offsetB = 1207504216u;
                        high = 889580u * (high & 2047u) + (high >> 11);
                        low = 814198u * (low & 2047u) - (low >> 11);
                        step = 25560u * step + offsetA;
                        high = 116120u * (high & 32767u) - (high >> 15);
                        low = 38097u * (low & 32767u) + (low >> 15);
                        step = 45658u * step + offsetA;
                        step = step * step;
                        high = high >> 15 | high << 17;
                        offsetB ^= low;
                        mixed ^= mixed << 5;
                        mixed += step;
                        mixed ^= mixed >> 27;
                        mixed += high;
                        mixed ^= mixed << 28;
                        mixed += offsetB;
                        mixed = ((step << 21) + offsetA ^ high) - mixed;
                        state += mixed;
                    }

                    // XOR with the running state recovers the plain word. The same step also
                    // encodes, since XOR undoes itself.
                    uint value = state ^ dataWord;
                    if (tail) {
                        uint mask = 255u;
                        int shift = 0;
                        for (int n = 0; n < remainder; n++) {
                            if (n > 0) {
                                mask <<= 8;
                                shift += 8;
                            }
                            decoded[offset + n] = (byte)((value & mask) >> shift);
                        }
                    } else {
                        decoded[offset + 0] = (byte)(value & 0xff);
                        decoded[offset + 1] = (byte)((value & 0xff00) >> 8);
                        decoded[offset + 2] = (byte)((value & 0xff0000) >> 16);
                        decoded[offset + 3] = (byte)((value & 0xff000000) >> 24);
                    }
                }

                // The decoded table replaces the source, which is why the Length check above only
                // passes once.
                _DicBase = decoded;
            }

            int position = RemoveFactory(_DicBase, resHigh);
            string custom;
            try {
                ReadFactory();
                // The entry is read starting 4 bytes past resHigh, up to the position found by
                // RemoveFactory.
                custom = (string)DefineFactory(CustomizeFactory(), _DicBase, resHigh + 4, position);
            } catch {
                return "";
            }
            return custom;
        }
    }
}

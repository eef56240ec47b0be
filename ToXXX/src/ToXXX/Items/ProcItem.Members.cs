using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace ToXXX.Items
{
    /// <summary>
    /// Marks the methods of the integrity check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class InfoParameterLicense : Attribute
    {
        public InfoParameterLicense(Type type)
        {
        }

        internal class RulesHelperClass<T>
        {
        }
    }

    /// <summary>
    /// Reads the key resource of the integrity check.
    /// </summary>
    internal class InfoBase : BinaryReader
    {
        /// <summary>
        /// Reads little-endian values. Disposing the reader also closes the input stream.
        /// </summary>
        public InfoBase(Stream input) : base(input)
        {
        }
    }

    internal static class AttrAttrItem
    {
        internal static void AddFactory()
        {
        }
    }

    /// <summary>
    /// The state of the integrity check, and the calls it is made of: each proxy is one plain
    /// .NET call.
    /// </summary>
    partial class ProcItem
    {
        /// <summary>
        /// The assembly whose resources the check reads.
        /// </summary>
        private static Assembly _RulesBase;

        /// <summary>
        /// The public key that verifies the signature; set on the first check.
        /// </summary>
        private static RSACryptoServiceProvider _AdapterBase;

        /// <summary>
        /// The decoded string table; empty until CollectIdentifier fills it.
        /// </summary>
        private static byte[] _DicBase = new byte[0];

        internal static void PostIdentifier()
        {
            // The assembly that holds ProcItem, so its resources and file are the ones the check
            // reads.
            _RulesBase = typeof(ProcItem).Assembly;
        }

        internal static void QueryIdentifier()
        {
        }

        private static void PopFactory()
        {
        }

        private static void RestartFactory(bool useMachineKeyStore)
        {
            // A process-wide static. It applies to RSACryptoServiceProvider instances created
            // after it is set.
            RSACryptoServiceProvider.UseMachineKeyStore = useMachineKeyStore;
        }

        private static Type ExcludeFactory(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        private static object NewFactory(Assembly assembly)
        {
            return assembly.Location;
        }

        private static long InstantiateFactory(string path)
        {
            // Throws FileNotFoundException when the file is missing.
            return new FileInfo(path).Length;
        }

        private static object LogoutFactory()
        {
            return SHA1.Create();
        }

        private static object StartFactory(string name)
        {
            // MapNameToOID returns null for a name it does not know.
            return CryptoConfig.MapNameToOID(name);
        }

        private static bool SetFactory(string path)
        {
            return File.Exists(path);
        }

        private static object ComputeFactory(Assembly assembly, string name)
        {
            // Returns null when no resource has that name; resource names are case-sensitive.
            return assembly.GetManifestResourceStream(name);
        }

        private static Stream IncludeFactory(BinaryReader reader)
        {
            return reader.BaseStream;
        }

        private static void CancelFactory(Stream stream, long position)
        {
            stream.Position = position;
        }

        private static long RegisterFactory(Stream stream)
        {
            return stream.Length;
        }

        private static object ResolveFactory(BinaryReader reader, int count)
        {
            // ReadBytes can return fewer than count bytes at the end of the stream without
            // throwing.
            return reader.ReadBytes(count);
        }

        private static object PublishFactory()
        {
            // Rijndael starts in CBC mode; SelectFactory changes that.
            return Rijndael.Create();
        }

        private static void SelectFactory(SymmetricAlgorithm algorithm, CipherMode mode)
        {
            algorithm.Mode = mode;
        }

        private static object CompareFactory(SymmetricAlgorithm algorithm, byte[] key, byte[] iv)
        {
            // Key and IV lengths must fit the algorithm, or CreateDecryptor throws a
            // CryptographicException.
            return algorithm.CreateDecryptor(key, iv);
        }

        private static object StopFactory()
        {
            return new MemoryStream();
        }

        private static void UpdateFactory(Stream stream, byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// Must run once, after the last write, so the final padded block is processed. Bad padding
        /// makes it throw.
        /// </summary>
        private static void TestFactory(CryptoStream stream)
        {
            stream.FlushFinalBlock();
        }

        private static Encoding PushFactory()
        {
            return Encoding.UTF8;
        }

        private static byte[] AwakeFactory(Stream stream)
        {
            // The cast fails unless the stream is a MemoryStream. ToArray still works after the
            // stream is closed.
            return ((MemoryStream)stream).ToArray();
        }

        private static string PatchFactory(Encoding encoding, byte[] bytes)
        {
            // Invalid UTF-8 sequences become U+FFFD instead of throwing.
            return encoding.GetString(bytes);
        }

        private static void DisableFactory(RSACryptoServiceProvider rsa, string xml)
        {
            // Malformed XML throws a CryptographicException.
            rsa.FromXmlString(xml);
        }

        private static void CreateFactory(Stream stream)
        {
            stream.Close();
        }

        private static void ConcatFactory(BinaryReader reader)
        {
            reader.Close();
        }

        /// <summary>
        /// Hashes the next count bytes of the stream, a buffer at a time.
        /// </summary>
        private static void CalcFactory(HashAlgorithm hash, Stream stream, uint count, byte[] buffer)
        {
            // Short reads are fine, but reading 0 bytes before count is used up throws, so
            // truncated input cannot hash as shorter data. For example, 10000 bytes with a
            // 4096-byte buffer are read as 4096, 4096 and 1808.
            while (count > 0)
            {
                int read = stream.Read(buffer, 0, (int)Math.Min(count, (uint)buffer.Length));
                if (read <= 0)
                    throw new EndOfStreamException();
                hash.TransformBlock(buffer, 0, read, null, 0);
                // read never exceeds the remaining count, so count cannot wrap below zero.
                count -= (uint)read;
            }
        }

        private static int CalculateFactory(BinaryReader reader)
        {
            // Widens an unsigned 16-bit value, giving 0 to 65535.
            return reader.ReadUInt16();
        }

        private static int InterruptFactory(Stream stream, byte[] buffer, int offset, int count)
        {
            return stream.Read(buffer, offset, count);
        }

        private static void CollectFactory(HashAlgorithm hash, byte[] buffer, int offset, int count)
        {
            hash.TransformBlock(buffer, offset, count, null, 0);
        }

        private static long SearchFactory(Stream stream)
        {
            return stream.Position;
        }

        private static uint RunFactory(BinaryReader reader)
        {
            return reader.ReadUInt32();
        }

        /// <summary>
        /// The file offset of an RVA, from the section whose virtual range holds it.
        /// </summary>
        private static uint ResetFactory(uint rva, int sectionCount, long sectionTableOffset, BinaryReader reader)
        {
            // PE section headers are 40 bytes each. From byte 8 they hold VirtualSize,
            // VirtualAddress, SizeOfRawData (skipped) and PointerToRawData.
            for (int section = 0; section < sectionCount; section++)
            {
                reader.BaseStream.Position = sectionTableOffset + section * 40 + 8L;
                uint virtualSize = reader.ReadUInt32();
                uint virtualAddress = reader.ReadUInt32();
                reader.ReadUInt32();
                uint rawOffset = reader.ReadUInt32();
                // For example, RVA 0x2050 in a section at 0x2000 with raw offset 0x400 maps to
                // 0x450. An RVA in no section throws, and the reader is left past the last header
                // read.
                if (rva >= virtualAddress && rva < virtualAddress + virtualSize)
                    return rva - virtualAddress + rawOffset;
            }
            throw new BadImageFormatException();
        }

        private static long ValidateFactory(long a, long b)
        {
            return Math.Min(a, b);
        }

        private static void GetFactory(HashAlgorithm hash, byte[] buffer, int offset, int count)
        {
            // Must follow the last TransformBlock; the Hash property has a value only after this
            // call.
            hash.TransformFinalBlock(buffer, offset, count);
        }

        private static object SortFactory(BinaryReader reader, int count)
        {
            return reader.ReadBytes(count);
        }

        private static void InvokeFactory(byte[] bytes)
        {
            // Reverses in place, so the caller's array changes: [1,2,3] becomes [3,2,1].
            Array.Reverse(bytes);
        }

        private static byte[] InsertFactory(HashAlgorithm hash)
        {
            return hash.Hash;
        }

        private static bool OrderFactory(RSACryptoServiceProvider rsa, byte[] hash, string oid, byte[] signature)
        {
            // The hash length must match the algorithm named by oid, for example 20 bytes for
            // SHA-1. A signature that does not match gives false.
            return rsa.VerifyHash(hash, oid, signature);
        }

        private static AssemblyName DeleteFactory(Assembly assembly)
        {
            return assembly.GetName();
        }

        private static object QueryFactory(AssemblyName name)
        {
            return name.Name;
        }

        private static object LoginFactory(object first, string second)
        {
            // A null first value is treated as empty text.
            return string.Concat(first, second);
        }

        // The proxies of CollectIdentifier, the decoder of the hidden strings. They are declared
        // only: the decoder is not made to work.

        private static object PrepareFactory(Assembly assembly, string name) { throw new NotSupportedException(); }
        private static object DestroyFactory(BinaryReader reader) { throw new NotSupportedException(); }
        private static void ReflectFactory(object stream, long position) { throw new NotSupportedException(); }
        private static object WriteFactory(object stream) { throw new NotSupportedException(); }
        private static object InitFactory(BinaryReader reader, int count) { throw new NotSupportedException(); }
        private static void VerifyFactory(BinaryReader reader) { throw new NotSupportedException(); }
        private static void ManageFactory(byte[] iv) { throw new NotSupportedException(); }
        private static object EnableFactory(Assembly assembly) { throw new NotSupportedException(); }
        private static object ConnectFactory(object name) { throw new NotSupportedException(); }
        private static object ListFactory() { throw new NotSupportedException(); }
        private static void FlushFactory(SymmetricAlgorithm algorithm, CipherMode mode) { throw new NotSupportedException(); }
        private static object ChangeFactory(SymmetricAlgorithm algorithm, byte[] key, byte[] iv) { throw new NotSupportedException(); }
        private static object ForgotFactory() { throw new NotSupportedException(); }
        private static void PostFactory(Stream stream, byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        private static void PrintFactory(CryptoStream stream) { throw new NotSupportedException(); }
        private static object FillFactory(Stream stream) { throw new NotSupportedException(); }
        private static void CountFactory(Stream stream) { throw new NotSupportedException(); }
        private static int RemoveFactory(byte[] table, int offset) { throw new NotSupportedException(); }
        private static void ReadFactory() { throw new NotSupportedException(); }
        private static object CustomizeFactory() { throw new NotSupportedException(); }
        private static object DefineFactory(object encoding, byte[] table, int start, int end) { throw new NotSupportedException(); }
    }
}

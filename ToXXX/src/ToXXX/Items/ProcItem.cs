/*
 * Checks whether the running assembly's file still matches its signature, and throws if it does
 * not. It hashes the headers, the section table and the section data, leaving out the checksum,
 * the certificate table entry and the signature bytes. It then reads the signature and checks it
 * with _AdapterBase against a public key taken from an encrypted resource. If setup fails or there
 * is no file path, it returns quietly. If loading the key, hashing or verifying fails, it counts
 * as tampering and ends in an exception.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace ToXXX.Items
{
    partial class ProcItem
    {
        [InfoParameterLicense(typeof(InfoParameterLicense.RulesHelperClass<object>[]))]
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void CalcIdentifier()
        {
            // A non-null _AdapterBase means an earlier call has already started this check, so
            // later calls return here.
            if (_AdapterBase != null)
                return;

            PopFactory();
            RestartFactory(true);
            // This is set before any file work, so later calls return at the guard above even when
            // this run returns early or throws.
            _AdapterBase = new RSACryptoServiceProvider();

            string thisFile = (string)NewFactory(ExcludeFactory(typeof(ProcItem).TypeHandle).Assembly);
            // If there is no file path, or InstantiateFactory gives 0 for it, the check is skipped
            // instead of being reported as tampering.
            if (thisFile == null || InstantiateFactory(thisFile) == 0)
                return;

            HashAlgorithm hashAlg;
            string hashOid;
            try
            {
                hashAlg = (HashAlgorithm)LogoutFactory();
                hashOid = (string)StartFactory("SHA1");
                if (!SetFactory(thisFile))
                    return;
            }
            catch
            {
                // Failures while setting up the hash or the file end the check quietly and do not
                // mark the file as tampered.
                return;
            }

            bool tampered = false;

            // Load the public key from the encrypted resource.
            try
            {
                // The key bytes come from the resource named Container.Reponse in _RulesBase; a
                // missing resource or a failed decryption lands in the catch below.
                InfoBase keyReader = new InfoBase((Stream)ComputeFactory(_RulesBase, "Container.Reponse"));
                CancelFactory(IncludeFactory(keyReader), 0L);
                byte[] encryptedKey = (byte[])ResolveFactory(keyReader, (int)RegisterFactory(IncludeFactory(keyReader)));

                byte[] key = new byte[32]; // placeholder key
                byte[] IV = new byte[16]; // placeholder IV

                SymmetricAlgorithm cipher = (SymmetricAlgorithm)PublishFactory();
                SelectFactory(cipher, CipherMode.CBC);
                ICryptoTransform decryptor = (ICryptoTransform)CompareFactory(cipher, key, IV);
                Stream plainStream = (Stream)StopFactory();
                // The decrypted bytes are written through the CryptoStream into plainStream, and
                // its contents are then given to _AdapterBase.
                CryptoStream cryptoStream = new CryptoStream(plainStream, decryptor, CryptoStreamMode.Write);
                UpdateFactory(cryptoStream, encryptedKey, 0, encryptedKey.Length);
                TestFactory(cryptoStream);
                DisableFactory(_AdapterBase, PatchFactory(PushFactory(), AwakeFactory(plainStream)));
                CreateFactory(plainStream);
                CreateFactory(cryptoStream);
                ConcatFactory(keyReader);
            }
            catch
            {
                // A failure while loading the key skips all hashing and leads straight to the
                // exception at the end.
                tampered = true;
            }

            if (!tampered)
            {
                try
                {
                    FileStream inputFile = new FileStream(thisFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    BinaryReader binaryReader = new BinaryReader(inputFile);
                    byte[] buffer = new byte[65536];

                    // Headers up to the optional header.
                    CalcFactory(hashAlg, inputFile, 152u, buffer);

                    // The value read here is compared with 523; any other value is taken as PE32,
                    // which has a 96-byte optional header before the data directories instead of
                    // 112.
                    bool isPe32 = CalculateFactory(binaryReader) != 523;
                    int optionalHeaderLength = isPe32 ? 96 : 112;

                    // Optional header without the checksum.
                    CancelFactory(inputFile, 152L);
                    InterruptFactory(inputFile, buffer, 0, optionalHeaderLength);
                    // Bytes 64 to 67 of the optional header hold the checksum field, so they are
                    // zeroed to keep it out of the hash.
                    for (int index = 64; index < 68; index++)
                        buffer[index] = 0;
                    CollectFactory(hashAlg, buffer, 0, optionalHeaderLength);

                    // Data directories without the certificate table entry.
                    InterruptFactory(inputFile, buffer, 0, 128);
                    // Each data directory entry is 8 bytes, so bytes 32 to 39 are the fifth entry,
                    // the certificate table, which is zeroed before hashing.
                    for (int index = 32; index < 40; index++)
                        buffer[index] = 0;
                    CollectFactory(hashAlg, buffer, 0, 128);

                    #region Get lengths and Offsets.

                    long sectionTableOffset = SearchFactory(inputFile);
                    CancelFactory(inputFile, 134L);
                    int sectionCount = CalculateFactory(binaryReader);
                    CancelFactory(inputFile, sectionTableOffset);
                    CalcFactory(hashAlg, inputFile, (uint)(sectionCount * 40), buffer);
                    long sectionsEnd = SearchFactory(inputFile);

                    // The CLR header RVA is read from a fixed offset; the two offsets differ by
                    // 16, the same as the difference between the two optional header lengths.
                    CancelFactory(inputFile, isPe32 ? 360L : 376L);
                    uint clrHeaderRva = RunFactory(binaryReader);
                    uint clrHeaderOffset = ResetFactory(clrHeaderRva, sectionCount, sectionTableOffset, binaryReader);

                    // The signature's RVA and then its size are read 32 bytes into the CLR header,
                    // and the RVA is mapped to a file offset the same way.
                    CancelFactory(inputFile, clrHeaderOffset + 32u);
                    uint signatureRva = RunFactory(binaryReader);
                    uint SignatureLength = RunFactory(binaryReader);
                    long SignatureOffset = ResetFactory(signatureRva, sectionCount, sectionTableOffset, binaryReader);
                    long signatureEnd = SignatureOffset + SignatureLength;

                    #endregion

                    // Section data, skipping the signature itself.
                    CancelFactory(inputFile, sectionsEnd);
                    for (int section = 0; section < sectionCount; section++)
                    {
                        // Each section table entry is 40 bytes, and the raw data size followed by
                        // its file offset sit 16 bytes into it.
                        CancelFactory(inputFile, sectionTableOffset + section * 40 + 16L);
                        uint rawSize = RunFactory(binaryReader);
                        uint rawOffset = RunFactory(binaryReader);
                        CancelFactory(inputFile, rawOffset);

                        while (rawSize > 0u)
                        {
                            long position = SearchFactory(inputFile);
                            // Example for the skip branch: position 0x400, signatureEnd 0x480,
                            // rawSize 0x100 gives a skip of 0x80, leaving 0x80 to hash in the next
                            // pass.
                            if (SignatureOffset > position)
                            {
                                uint chunk = (uint)ValidateFactory(SignatureOffset - position, rawSize);
                                CalcFactory(hashAlg, inputFile, chunk, buffer);
                                rawSize -= chunk;
                            }
                            else if (position < signatureEnd)
                            {
                                uint skip = (uint)(signatureEnd - position);
                                if (skip >= rawSize)
                                    break;
                                rawSize -= skip;
                                CancelFactory(inputFile, SearchFactory(inputFile) + skip);
                            }
                            else
                            {
                                CalcFactory(hashAlg, inputFile, rawSize, buffer);
                                break;
                            }
                        }
                    }

                    // The hash gets a zero-length final input before its result is taken for
                    // verification.
                    GetFactory(hashAlg, new byte[0], 0, 0);

                    CancelFactory(inputFile, SignatureOffset);
                    byte[] signature = (byte[])SortFactory(binaryReader, (int)SignatureLength); // Read signature.
                    InvokeFactory(signature);

                    // The file counts as tampered when OrderFactory returns false for the key, the
                    // hash value, the SHA1 identifier and the signature bytes.
                    tampered = !OrderFactory(_AdapterBase, InsertFactory(hashAlg), hashOid, signature);
                }
                catch
                {
                    tampered = true;
                }
            }

            // The message is the string derived from the assembly followed by " is tampered.".
            if (tampered)
                throw new Exception((string)LoginFactory(QueryFactory(DeleteFactory(ExcludeFactory(typeof(ProcItem).TypeHandle).Assembly)), " is tampered."));
        }
    }
}

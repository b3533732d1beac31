/*
 * Reads, writes, queries and deletes files under Application.persistentDataPath, and also provides
 * password-based encryption and Deflate compression for byte payloads. Every path argument is
 * joined to persistentDataPath by plain string concatenation, so a path without a leading
 * separator is glued onto the folder name itself. Only the write methods go through ValidatePath,
 * which creates a missing parent folder. CipherData builds a blob of SHA-256 hash, then IV, then
 * ciphertext, using a key from CreateKey and a fresh IV. DecipherData splits that same layout,
 * rejects a hash mismatch, and reports how many plaintext bytes were actually produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Misalia.SaveTools {
    /// <summary>
    /// Static class used to [Write|Read] local data. The location of the files will follow Application.persistentDataPath
    /// where applicable.
    /// </summary>
    public static class FileUtils {
        /// <summary>
        /// The default string encoding for loading and from strings.
        /// </summary>
        private static readonly Encoding ENCODING = Encoding.UTF8;
        /// <summary>
        /// Exception string used in hash authentication.
        /// </summary>
        private static readonly string EXCEPTION_INVALID_HASH = "Invalid Security Hash";
        /// <summary>
        /// The block size of the Rijndael Cryptography interface.
        /// </summary>
        private const int BLOCK_SIZE = 256;

        /// <summary>
        /// The salt data used for key generation. Placeholder bytes; not stored.
        /// </summary>
        private static readonly byte[] KEY_GENERATOR_SALT = { 0, 0, 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// The number of hashing iterations to perform. Lower values run faster but compromise security.
        /// </summary>
        private const int KEY_GENERATOR_ITERATIONS = 100;

        /// <summary>
        /// Internal method to add the save file path to the save path.
        /// </summary>
        private static string ValidatePath(string path) {
            // This is concatenation, not Path.Combine: "/saves/a.json" becomes persistentDataPath
            // followed by "/saves/a.json".
            string _path = Application.persistentDataPath + path;
            string filePath = Path.GetDirectoryName(_path);
            if (!Directory.Exists(filePath)) {
                // Directory.CreateDirectory also creates any missing intermediate folders, so
                // writing "/saves/slot1/a.json" creates both saves and slot1 before the file is
                // opened.
                Directory.CreateDirectory(filePath);
            }
            return _path;
        }

        /// <summary>
        /// Writes all of the text to a file.
        /// </summary>
        public static void WriteFile(string data, string path) {
            // Overwrites any existing file; File.WriteAllText writes UTF-8 by default, which
            // matches the ENCODING used when ciphering strings.
            File.WriteAllText(ValidatePath(path), data);
        }

        /// <summary>
        /// Writes all of the bytes to a file.
        /// </summary>
        public static void WriteFile(byte[] data, string path) {
            File.WriteAllBytes(ValidatePath(path), data);
        }

        /// <summary>
        /// Reads all of the text from a file to a string.
        /// </summary>
        public static string ReadFileToString(string path) {
            // Unlike the write methods, this creates no directory, so a missing file or folder
            // throws from File.ReadAllText.
            return File.ReadAllText(Application.persistentDataPath + path);
        }

        /// <summary>
        /// Reads all of the bytes from a file to a byte array.
        /// </summary>
        public static byte[] ReadFileToBytes(string path) {
            return File.ReadAllBytes(Application.persistentDataPath + path);
        }

        /// <summary>
        /// Generates the key for the cipher. If the same password is input multiple times it will result in the
        /// same key. The KEY_GENERATOR_ITERATIONS are used to form the key.
        /// </summary>
        private static byte[] CreateKey(string password) {
            // The salt and iteration count are fixed, so one password always gives one key. The
            // first 32 bytes form a 256-bit key, which matches the KeySize set in CipherData.
            Rfc2898DeriveBytes hasher = new Rfc2898DeriveBytes(password, KEY_GENERATOR_SALT, KEY_GENERATOR_ITERATIONS);
            return hasher.GetBytes(32);
        }

        /// <summary>
        /// Encrypts the string data with a password using the Rijndael Cipher.
        /// </summary>
        public static byte[] CipherString(string data, string password) {
            return CipherData(ENCODING.GetBytes(data), password);
        }

        /// <summary>
        /// Encrypts the byte data with a password using the Rijndael Cipher.
        /// </summary>
        public static byte[] CipherData(byte[] data, string password) {
            using (RijndaelManaged cipher = new RijndaelManaged()) {
                // BLOCK_SIZE is in bits, so 256 bits is 32 bytes. That is why the IV is 32 bytes
                // and why DecipherData splits the blob at offsets 32 and 64.
                cipher.BlockSize = BLOCK_SIZE;
                cipher.Mode = CipherMode.CBC;
                // ISO10126 always adds at least one padding byte, so the ciphertext is the next
                // whole multiple of 32 bytes. For example, a 40-byte input becomes 64 bytes and a
                // 64-byte input becomes 96.
                cipher.Padding = PaddingMode.ISO10126;
                cipher.KeySize = BLOCK_SIZE;
                cipher.Key = CreateKey(password);
                // A new random IV is made on each call, so encrypting the same data twice gives
                // different output. The IV is stored in the result so that decryption can use it
                // again.
                cipher.GenerateIV();

                using (ICryptoTransform encryptor = cipher.CreateEncryptor(cipher.Key, cipher.IV)) {
                    MemoryStream dataStream = new MemoryStream();
                    CryptoStream cryptoStream = new CryptoStream(dataStream, encryptor, CryptoStreamMode.Write);

                    cryptoStream.Write(data, 0, data.Length);
                    // This writes the padded final block. Without it, the last partial block would
                    // never reach dataStream.
                    cryptoStream.FlushFinalBlock();

                    byte[] encryptedData = dataStream.ToArray();
                    // The output is the 32-byte SHA-256 of the ciphertext, then the 32-byte IV,
                    // then the ciphertext. A 40-byte input gives 32 + 32 + 64 = 128 bytes.
                    return Get256Hash(encryptedData).Concat(cipher.IV).Concat(encryptedData).ToArray();
                }
            }
        }

        /// <summary>
        /// Checks the integrity of the encrypted data and calculates the expected size of the decoded data.
        /// Expected size is necessary because this operation may pad out extra zero bytes on the end.
        /// </summary>
        private static byte[] DecipherData(byte[] data, string password, out int decryptedByteCount) {
            // This reverses the CipherData layout. Input shorter than 64 bytes yields a hash array
            // shorter than 32 bytes, which can never equal a SHA-256 digest, so such input is
            // rejected just below.
            byte[] hash = data.Take(32).ToArray();
            byte[] iv = data.Skip(32).Take(32).ToArray();
            byte[] encryptedData = data.Skip(64).Take(data.Length - 64).ToArray();

            // The hash covers only the ciphertext and is checked before any decryption. A file
            // whose ciphertext bytes were altered therefore fails here with a SecurityException.
            if (!Get256Hash(encryptedData).SequenceEqual(hash)) {
                throw new SecurityException(EXCEPTION_INVALID_HASH);
            }

            using (RijndaelManaged cipher = new RijndaelManaged()) {
                cipher.BlockSize = BLOCK_SIZE;
                cipher.Mode = CipherMode.CBC;
                // Block size, mode and padding must match CipherData, or the 32-byte IV and block
                // boundaries will not line up. The key is passed directly to CreateDecryptor.
                cipher.Padding = PaddingMode.ISO10126;

                using (ICryptoTransform decryptor = cipher.CreateDecryptor(CreateKey(password), iv)) {
                    using (MemoryStream dataStream = new MemoryStream(encryptedData)) {
                        using (CryptoStream cryptoStream = new CryptoStream(dataStream, decryptor, CryptoStreamMode.Read)) {
                            // The buffer is sized to the ciphertext, which is never shorter than
                            // the plaintext because padding only adds bytes. Any bytes past the
                            // decrypted count stay zero.
                            byte[] decryptedData = new byte[encryptedData.Length];
                            // The count returned by Read, not the buffer length, is the plaintext
                            // size, because the decryptor strips the padding.
                            decryptedByteCount = cryptoStream.Read(decryptedData, 0, decryptedData.Length);
                            return decryptedData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts the byte data from a password if the hash matches.
        /// </summary>
        public static byte[] DecipherData(byte[] data, string password) {
            // Drops the zero-filled tail by keeping only the first decryptedByteCount bytes.
            return DecipherData(data, password, out int decryptedByteCount).Take(decryptedByteCount).ToArray();
        }

        /// <summary>
        /// Decrypts the byte data to a string from a password if the hash matches.
        /// </summary>
        public static string DecipherString(byte[] data, string password) {
            // Decodes only the first decryptedByteCount bytes, so the unused tail of the buffer
            // does not turn into trailing NUL characters in the string.
            return ENCODING.GetString(DecipherData(data, password, out int decryptedByteCount), 0, decryptedByteCount);
        }

        /// <summary>
        /// Computes the hash 256 of the data.
        /// </summary>
        private static byte[] Get256Hash(byte[] data) {
            using (SHA256 hasher = SHA256.Create()) {
                // The digest is always 32 bytes, which is the hash width the blob layout relies
                // on.
                return hasher.ComputeHash(data);
            }
        }

        /// <summary>
        /// Compresses a byte array with the DeflateStream.
        /// </summary>
        public static byte[] Compress(byte[] data) {
            MemoryStream outputStream = new MemoryStream();
            DeflateStream compressionStream = new DeflateStream(outputStream, CompressionMode.Compress);
            compressionStream.Write(data, 0, data.Length);
            // Disposing the DeflateStream flushes the last compressed block into outputStream.
            // ToArray must come after this and still works on the closed MemoryStream.
            compressionStream.Dispose();
            byte[] compressedData = outputStream.ToArray();
            outputStream.Dispose();

            return compressedData;
        }

        /// <summary>
        /// Decompresses a byte array with the DeflateStream.
        /// </summary>
        public static byte[] Decompress(byte[] data) {
            using (MemoryStream compressedStream = new MemoryStream(data)) {
                using (MemoryStream outputStream = new MemoryStream()) {
                    using (DeflateStream decompressionStream = new DeflateStream(compressedStream, CompressionMode.Decompress)) {
                        // Reads until the compressed data ends, so the decompressed size need not
                        // be known in advance.
                        decompressionStream.CopyTo(outputStream);
                        return outputStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Determines if a file exists.
        /// </summary>
        public static bool FileExists(string path) {
            // Paths are joined the same way as in WriteFile, so these checks see exactly the files
            // that WriteFile creates.
            return File.Exists(Application.persistentDataPath + path);
        }

        /// <summary>
        /// Determines if a folder exists.
        /// </summary>
        public static bool FolderExists(string path) {
            return Directory.Exists(Application.persistentDataPath + path);
        }

        /// <summary>
        /// Gets the size of a file.
        /// </summary>
        public static long FileSize(string path) {
            // FileInfo.Length throws if the file does not exist.
            return new FileInfo(Application.persistentDataPath + path).Length;
        }

        /// <summary>
        /// Gets the size of all files in a folder.
        /// </summary>
        public static long FolderSize(string path) {
            // FolderFiles returns full paths, which can go straight to FileInfo. Only files
            // directly in the folder are counted, not those in subfolders.
            string[] files = FolderFiles(path);
            long byteCount = 0;
            for (int i = 0; i < files.Length; i++) {
                byteCount += new FileInfo(files[i]).Length;
            }

            return byteCount;
        }

        /// <summary>
        /// Gets all of the files located in a folder that follow a file exhension.
        /// </summary>
        public static string[] FolderFiles(string path, string fileType = "*") {
            // The search pattern is "*." + fileType, so the default gives "*.*" and "png" gives
            // "*.png". The extension must be passed without its dot.
            return Directory.GetFiles(Application.persistentDataPath + path, "*." + fileType);
        }

        /// <summary>
        /// Deletes an existing file.
        /// </summary>
        public static void FileDelete(string path) {
            File.Delete(Application.persistentDataPath + path);
        }

        /// <summary>
        /// Deletes a folder and all it's sub objects.
        /// </summary>
        public static void FolderDelete(string path) {
            // With recursive set to true, the folder's contents are removed too; without it, a
            // non-empty folder would throw.
            Directory.Delete(Application.persistentDataPath + path, true);
        }
    }
}

/*
 * Saves and loads objects and textures by pairing Unity's JsonUtility and PNG encoding with the
 * FileUtils file and cipher helpers. Each read method undoes its matching write: plain JSON text,
 * encrypted JSON, or encrypted PNG bytes. The same path and key must therefore be used on both
 * sides. Every call blocks until the file work is finished.
 */
using UnityEngine;

namespace Misalia.SaveTools {
    /// <summary>
    /// Static class used to manage a save file on disc.
    /// </summary>
    public static class SaveUtils {
        /// <summary>
        /// Writes an object to a file as JSON.
        /// </summary>
        public static void WriteSync<T>(T save, string path) where T : class {
            string data = JsonUtility.ToJson(save);
            FileUtils.WriteFile(data, path);
        }

        /// <summary>
        /// Writes an image to a file as an encrypted PNG file.
        /// </summary>
        public static void TextureWriteSync(Texture2D image, string path, string key) {
            // The whole PNG byte array is encrypted as one blob, using the hash-IV-ciphertext
            // layout from FileUtils.CipherData.
            byte[] data = FileUtils.CipherData(image.EncodeToPNG(), key);
            FileUtils.WriteFile(data, path);
        }

        /// <summary>
        /// Writes an object to a file as encrypted JSON.
        /// </summary>
        public static void SecureWriteSync<T>(T save, string path, string key) where T : class {
            string json = JsonUtility.ToJson(save);
            byte[] data = FileUtils.CipherString(json, key);
            FileUtils.WriteFile(data, path);
        }

        /// <summary>
        /// Reads an object from a file as JSON.
        /// </summary>
        public static T ReadSync<T>(string path) where T : class {
            string data = FileUtils.ReadFileToString(path);
            // JsonUtility.FromJson creates a new instance of T; fields that are absent from the
            // JSON keep their default values.
            return JsonUtility.FromJson<T>(data);
        }

        /// <summary>
        /// Reads an image from a file as an encrypted PNG file.
        /// </summary>
        public static Texture2D TextureReadSync(string path, string key) {
            byte[] cipheredData = FileUtils.ReadFileToBytes(path);
            byte[] data = FileUtils.DecipherData(cipheredData, key);
            // The 2x2 size is only a starting value, because LoadImage resizes the texture to the
            // dimensions stored in the PNG.
            Texture2D image = new Texture2D(2, 2);
            image.LoadImage(data);
            return image;
        }

        /// <summary>
        /// Reads an object from a file as encrypted JSON.
        /// </summary>
        public static T SecureReadSync<T>(string path, string key) where T : class {
            byte[] cipheredData = FileUtils.ReadFileToBytes(path);
            // A file whose ciphertext no longer matches its stored hash throws a SecurityException
            // here, before any JSON is parsed.
            string json = FileUtils.DecipherString(cipheredData, key);
            return JsonUtility.FromJson<T>(json);
        }
    }
}

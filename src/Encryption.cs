/*
 * Encrypts and decrypts strings with Rijndael using the class's static key and IV. Each call turns
 * the text into UTF-16 bytes, runs them through a CryptoStream layered over a MemoryStream, and
 * turns the resulting bytes back into a UTF-16 string.
 */
using System.Text;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace atela
{
    /// <summary>
    /// 暗号化クラス
    /// </summary>
    static class Encryption
    {
        /// <summary> 暗号鍵 </summary>
        static byte[] key;

        /// <summary> 初期化ベクトル </summary>
#pragma warning disable 0414
        static byte[] IV;
#pragma warning restore 0414


        /// <summary>
        /// 文字列を暗号化
        /// </summary>
        public static string encrypt(string str)
        {
            // 暗号化して、文字列にして返す
            byte[] bf = Encoding.Unicode.GetBytes(str);
            var rm = new RijndaelManaged();

            // バイト配列
            byte[] buffer;

            // The plaintext is written through the encryptor into the memory stream.
            // FlushFinalBlock pads and emits the last block before the buffer is read, so the
            // cipher bytes are complete when ToArray copies them.
            using (var ms = new MemoryStream())
            using (var encryptor = rm.CreateEncryptor(key, IV))
            using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
            {
                // 暗号化したデータを先のバイト配列に変換
                cs.Write(bf, 0, bf.Length);
                cs.FlushFinalBlock();

                buffer = ms.ToArray();
            }

            // The raw cipher bytes are read back as UTF-16 text so the result can be returned as a
            // string.
            return Encoding.Unicode.GetString(buffer);
        }

        /// <summary>
        /// 複合化
        /// </summary>
        public static string decrypt(string str)
        {
            // 復号化して、文字列にして返す
            byte[] bf = UnicodeEncoding.Unicode.GetBytes(str);
            var rm = new RijndaelManaged();

            // バイト配列
            byte[] buffer;

            // Mirrors encrypt: it uses a decryptor and a read-mode CryptoStream over its own
            // memory stream.
            using (var ms = new MemoryStream())
            using (var encryptor = rm.CreateDecryptor(key, IV))
            using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Read))
            {
                // 暗号化したデータを先のバイト配列に変換
                cs.Read(bf, 0, bf.Length);
                cs.FlushFinalBlock();

                buffer = ms.ToArray();
            }

            // 複合化した値を文字列として返す
            return Encoding.Unicode.GetString(buffer);
        }
    }
}

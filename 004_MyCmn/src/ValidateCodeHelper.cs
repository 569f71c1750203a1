/*
 * Produces fingerprint strings for files and text. The SHA-1 methods return a lowercase hex
 * digest, then a colon, then a numeric check value (the sum of the bytes or characters); the MD5 methods return only the lowercase hex
 * digest. The path overload opens the file read-only and passes the stream to the stream overload.
 * The hyphens that BitConverter puts between bytes are removed before lowercasing.
 */
using System.Security.Cryptography;
using System.Text;
using System;
using System.IO;

namespace MyCmn
{
    /// <summary>
    /// 文件校验码相关
    /// </summary>
    public class ValidateCodeHelper
    {
        #region File

        public static string GetFileCode(string file)
        {
            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return GetFileCode(fileStream);
            }
        }
        public static string GetFileCode(Stream file)
        {
            string fileCode = "";
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                fileCode += BitConverter.ToString(sha1.ComputeHash(file)).Remove("-").ToLower();
            }
            UInt32 fileVerifyCode = 0;
            // ComputeHash leaves the stream at its end, so it is rewound before the check value is
            // read, which means the stream must be seekable.
            file.Seek(0, SeekOrigin.Begin);
            // Disposing the BinaryReader also closes the caller's stream, so the stream cannot be
            // reused after this call.
            // Sums every byte and wraps on overflow, as GetStringCode does for the characters; an
            // empty stream gives 0.
            using (BinaryReader br = new BinaryReader(file))
            {
                foreach (var b in br.ReadBytes((int)file.Length))
                {
                    fileVerifyCode += b;
                }
            }
            return fileCode + ":" + fileVerifyCode;
        }

        #endregion

        #region String

        public static string GetStringCode(string Value)
        {
            // Null or empty input yields an empty string instead of a digest.
            if (string.IsNullOrEmpty(Value)) return string.Empty;

            string ValueCode = "";
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                ValueCode += BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(Value))).Remove("-").ToLower();
            }
            UInt32 strVerifyCode = 0;
            // Sums UTF-16 code units and wraps on overflow because the sum is unchecked; for "ab"
            // this is 97 + 98 = 195, so the result ends in ":195".
            foreach (char c in Value)
            {
                strVerifyCode += c;
            }
            return ValueCode + ":" + strVerifyCode;
        }

        #endregion

        #region Md5
        public static string GetMd5StringCode(string Value)
        {
            using (MD5 codec = new MD5CryptoServiceProvider())
            {
                return BitConverter.ToString(codec.ComputeHash(Encoding.UTF8.GetBytes(Value))).Remove("-").ToLower();
            }
        }

        public static string GetMd5FileCode(Stream inputStream)
        {
            using (MD5 codec = new MD5CryptoServiceProvider())
            {
                return BitConverter.ToString(codec.ComputeHash(inputStream)).Remove("-").ToLower();
            }
        }
        #endregion
    }
}

/*
 * Hashes a string's UTF-8 bytes with MD5. The 16-byte digest is returned as 32 lowercase hex
 * characters.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;
namespace Meltenix.Transcoding
{
    public class MD5
    {
        public MD5()
        { }
        /// <summary>
        /// 获取小写的MD5签名结果
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string Encode(string code)
        {


            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(code));


                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // The "x2" format writes each byte as two lowercase digits with a leading
                    // zero, so 10 becomes "0a".
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}

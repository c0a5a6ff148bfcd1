using System;
using System.Security.Cryptography;
using System.Text;

namespace EncryptAndDecrypt
{
    /// <summary>
    /// AES with a key and IV fixed in the class, so every program built with it reads the same
    /// data files. Output is Base64, which XML attributes and text hold as they are.
    /// </summary>
    public class EncryptAndDecrypt
    {
        private static readonly byte[] khoa = Encoding.ASCII.GetBytes("CoVua-DAO-KhoaMaHoaDuLieu-2026!!");
        private static readonly byte[] vectoKhoiTao = Encoding.ASCII.GetBytes("CoVua-DAO-IV-16B");

        public static string EncryptString(string chuoi)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = khoa;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(chuoi), vectoKhoiTao));
            }
        }

        public static string DecryptString(string chuoiMaHoa)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = khoa;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(chuoiMaHoa), vectoKhoiTao));
            }
        }
    }
}

/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns 32 uppercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace eElectronicPriceTag.Module.Helper
{
    public static class Md5Helper
    {
        public static string GetMD5(string src)
        {
            byte[] data;
            using (MD5 md5Hash = MD5.Create())
            {
                data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(src));
            }
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // "X2" gives two digits per byte, so 0x0A becomes "0A", not "A".
                sBuilder.Append(data[i].ToString("X2"));
            }
            return sBuilder.ToString();
        }
    }
}

using System.IO;
using System.Windows.Forms;

namespace eElectronicPriceTag.Module.Helper
{
    /// <summary>
    /// Resolves the folder that holds certificate files and writes certificate bytes into it.
    /// </summary>
    public static class CertificateHelper
    {
        /// <summary>
        /// Application.StartupPath has no trailing separator, so one is put before "Resources".
        /// </summary>
        static string _urlCertificate = $"{Application.StartupPath}\\Resources\\Certificate";
        /// <summary>
        /// Every branch returns the same path; the folder is created the first time it is missing.
        /// </summary>
        internal static string CertificateDirectory
        {
            get
            {
                if (Directory.Exists(_urlCertificate))
                {
                    return _urlCertificate;
                }
                lock (_urlCertificate)
                {
                    if (!Directory.Exists(_urlCertificate))
                    {
                        Directory.CreateDirectory(_urlCertificate);
                    }
                }
                return _urlCertificate;
            }
        }

        /// <summary>
        /// An existing file is kept and its bytes are not overwritten, so a changed certificate
        /// needs the old file removed first.
        /// </summary>
        internal static string CreateFile( string fileName,byte[] bytes)
        {
            string url = (CertificateDirectory + "\\" + fileName);
            if (!File.Exists(url))
            {
                File.WriteAllBytes(url, bytes);
            }
            return url;
        }
    }
}

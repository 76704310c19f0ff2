/*
 * A WebClient whose requests carry a client certificate when one was passed to the constructor.
 * GetWebRequest casts each request to HttpWebRequest, so only http and https addresses work with
 * it.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace eElectronicPriceTag.Module.Helper
{
    /// <summary>
    /// 用于Https
    /// </summary>
    public class CertificateWebClient : WebClient
    {
        private readonly X509Certificate2 certificate;
        public CertificateWebClient(X509Certificate2 cert)
        {
            this.certificate = cert;
        }
        public CertificateWebClient()
        {
        }
        protected override WebRequest GetWebRequest(System.Uri address)
        {
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
            if (certificate != null)
            {
                request.ClientCertificates.Add(certificate);
            }
            return request;
        }
    }
}

/*
 * Turns an XML string into an object of type T with XmlSerializer, and returns null instead of
 * throwing when the content cannot be read.
 */
using System.IO;
using System.Xml.Serialization;

namespace eScaleApi.Module.Helper
{
    internal class XmlHelper
    {
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="content"></param>
        /// <returns></returns>
        public static T Deserializer<T>(string content) where T : class
        {
            try
            {
                using (StringReader stringreader = new StringReader(content))
                {
                    var xmlserializer = new XmlSerializer(typeof(T));
                    return xmlserializer.Deserialize(stringreader) as T;
                }
            }
            catch
            {
                // Any failure yields null, including null content and XML that does not match T.
                return default(T);
            }
        }
    }
}

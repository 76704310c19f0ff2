/*
 * Writes an object to a file as protobuf data encrypted with DES, and reads it back with the same
 * fixed key. Each public call hands its path and object to a new thread through a SerializeObj or
 * DeserializeObj. It then polls that object's rett every millisecond until the worker sets it to 1
 * or -1. On success the caller gets true or the object; on failure it gets false or default(T),
 * and the out overloads also copy the exception message.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace eScaleServices.Helper
{
    public class SerializeCls
    {
        /// <summary>
        /// Shared between the calling thread and the worker: the caller fills in the inputs and
        /// then only reads rett and err, while the worker writes the results once.
        /// </summary>
        internal class SerializeObj
        {
            public object myObject = null;
            public string key = null;
            public string filepath = null;
            public int rett = 0;//0:无返回，1：成功；-1：异常；
            public string err = "";
        }

        internal class DeserializeObj
        {
            public object myObject = null;
            public string key = null;
            public string filepath = null;
            public int rett = 0;//0:无返回，1：成功；-1：异常；
            public string err = "";
        }

        /// <summary>
        /// The ASCII bytes of this string serve as both the DES key and the IV. DES takes exactly 8
        /// bytes, so the constant must stay eight ASCII characters or every call ends with rett -1.
        /// </summary>
        private const string STR_DESKEY = "CHANGEME";
        /// <summary>
        /// 序列化对象
        /// </summary>
        public static bool Serialize<T>(T myObj, string path)
        {
            SerializeObj SerializeObj = new SerializeObj();
            SerializeObj.myObject = myObj;
            SerializeObj.filepath = path;
            SerializeObj.key = STR_DESKEY;

            SerializeObj.rett = 0;
            SerializeObj.err = "";

            System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadToSerialize<T>));
            th.Start(SerializeObj);

            // Blocks the caller until the worker finishes. The worker sets rett on both its
            // success path and in a catch of every exception, so the loop ends once the worker is
            // done.
            while (SerializeObj.rett == 0)
            {
                System.Threading.Thread.Sleep(1);
            }

            if (SerializeObj.rett == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works like the overload above, but on failure err holds the exception message; on
        /// success it stays empty.
        /// </summary>
        public static bool Serialize<T>(T myObj, string path, out string err)
        {
            SerializeObj SerializeObj = new SerializeObj();
            SerializeObj.myObject = myObj;
            SerializeObj.filepath = path;
            SerializeObj.key = STR_DESKEY;

            SerializeObj.rett = 0;
            SerializeObj.err = "";
            err = "";

            System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadToSerialize<T>));
            th.Start(SerializeObj);

            while (SerializeObj.rett == 0)
            {
                System.Threading.Thread.Sleep(1);
            }

            if (SerializeObj.rett == 1)
            {
                return true;
            }

            err = SerializeObj.err;
            return false;
        }

        private static void ThreadToSerialize<T>(object sObj)
        {
            SerializeObj SerializeObj = sObj as SerializeObj;
            try
            {
                T myObj = (T)SerializeObj.myObject;
                // File.Create truncates an existing file, so a failure partway through leaves a
                // partial file in place of the old content.
                using (FileStream fs = File.Create(SerializeObj.filepath))
                {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(SerializeObj.key);
                    des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(SerializeObj.key);
                    CryptoStream encStream = new CryptoStream(fs, des.CreateEncryptor(), CryptoStreamMode.Write);
                    ProtoBuf.Serializer.Serialize<T>(encStream, myObj);
                    // Closing the CryptoStream writes the final padded block; without it the file
                    // is cut short and cannot be decrypted.
                    encStream.Close();
                    fs.Close();
                }
                SerializeObj.rett = 1;
            }
            catch (System.Exception ex)
            {
                SerializeObj.err = ex.Message;
                SerializeObj.rett = -1;
            }
        }

        /// <summary>
        /// 反序列化对象
        /// </summary>
        public static T Deserialize<T>(string path)
        {
            DeserializeObj DeserializeObj = new DeserializeObj();
            DeserializeObj.myObject = null;
            DeserializeObj.filepath = path;
            DeserializeObj.key = STR_DESKEY;

            DeserializeObj.rett = 0;
            DeserializeObj.err = "";

            System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadToDeserialize<T>));
            th.Start(DeserializeObj);

            while (DeserializeObj.rett == 0)
            {
                System.Threading.Thread.Sleep(1);
            }

            if (DeserializeObj.rett == 1)
            {
                return (T)DeserializeObj.myObject;
            }

            // default(T) is null for reference types and zero for numbers, so without the err
            // overload a failure looks the same as a default result.
            return default(T);
        }

        public static T Deserialize<T>(string path, out string err)
        {
            DeserializeObj DeserializeObj = new DeserializeObj();
            DeserializeObj.myObject = null;
            DeserializeObj.filepath = path;
            DeserializeObj.key = STR_DESKEY;

            DeserializeObj.rett = 0;
            DeserializeObj.err = "";
            err = "";

            System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadToDeserialize<T>));
            th.Start(DeserializeObj);

            while (DeserializeObj.rett == 0)
            {
                System.Threading.Thread.Sleep(1);
            }

            if (DeserializeObj.rett == 1)
            {
                return (T)DeserializeObj.myObject;
            }

            err = DeserializeObj.err;
            return default(T);
        }

        private static void ThreadToDeserialize<T>(object dObj)
        {
            DeserializeObj DeserializeObj = dObj as DeserializeObj;
            try
            {
                // Decryption uses the same key and IV as ThreadToSerialize, so a file reads back
                // only if it was written with that constant.
                using (FileStream fs = File.OpenRead(DeserializeObj.filepath))
                {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(DeserializeObj.key);
                    des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(DeserializeObj.key);
                    CryptoStream decStream = new CryptoStream(fs, des.CreateDecryptor(), CryptoStreamMode.Read);
                    DeserializeObj.myObject = ProtoBuf.Serializer.Deserialize<T>(decStream);
                    decStream.Close();
                    fs.Close();
                }
                // rett is set only after myObject is assigned, and the caller reads myObject only
                // when rett is 1.
                DeserializeObj.rett = 1;
            }
            catch (System.Exception ex)
            {
                DeserializeObj.err = ex.Message;
                DeserializeObj.rett = -1;
            }
        }
    }
}

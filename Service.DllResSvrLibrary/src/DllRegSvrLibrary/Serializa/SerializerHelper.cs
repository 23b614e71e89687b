/*
 * Converts objects to and from JSON text. DataContractJsonSerializer handles deserialization and
 * one serializer, and Newtonsoft.Json handles a second serializer that leaves out null members.
 * Each method catches every exception: deserialization then returns default(T) and the serializers
 * return an empty string. The methods keep no shared state.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;

namespace DllRegSvrLibrary.Serializa
{
    public static class SerializerHelper
    {
        public static T DeserializeObject<T>(string json)
        {
            T t;
            T t1;
            try
            {
                // The instance is created only to get T's runtime type for the serializer. A
                // reference type without a public parameterless constructor throws here, so the
                // call returns default.
                T t2 = Activator.CreateInstance<T>();
                using (MemoryStream mStream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
                {
                    DataContractJsonSerializer dataContractJsonSerializer = new DataContractJsonSerializer(t2.GetType());
                    object obj = dataContractJsonSerializer.ReadObject(mStream);
                    t = (T)obj;

                }
            }
            catch (Exception exception1)
            {
                System.Diagnostics.Trace.TraceInformation("Json DeserializeObject Exception:" + exception1.StackTrace);
                t1 = default(T);
                return t1;
            }
            return t;
        }

        public static string SerializerObject(object obj)
        {
            String jsonString = "";
            try
            {
                // A null obj throws on GetType, and the catch turns that into an empty string.
                var js = new DataContractJsonSerializer(obj.GetType());
                MemoryStream stream = new MemoryStream();
                js.WriteObject(stream, obj);
                // WriteObject leaves the stream positioned at its end. Resetting Position to 0
                // lets ReadToEnd return the whole JSON rather than an empty string.
                using (StreamReader sr = new StreamReader(stream) { BaseStream = { Position = 0 } })
                {
                    string serializerJson = sr.ReadToEnd();
                    sr.Close();
                    stream.Close();
                    return serializerJson;
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceInformation("Json serializer exception:" + ex.Message);
            }
            return jsonString;
        }

        public static string SerializerObjectJson(object serializerObject)
        {
            String jsonString = "";
            try
            {
                // A null input yields an empty string rather than the JSON literal null.
                if (serializerObject == null)
                {
                    return jsonString;
                }
                var jsonSetting = new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore };
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(serializerObject, jsonSetting);

            }
            catch (Exception)
            {
            }
            return jsonString;
        }
    }
}

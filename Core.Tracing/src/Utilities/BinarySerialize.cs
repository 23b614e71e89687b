/*
 * Writes an object to a file with BinaryFormatter and reads it back, returning the type's default
 * when the file is missing or unreadable. Reading binds only the requested type, string and
 * string[].
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Core.Tracing.Utilities
{
    internal class BinarySerialize
    {
        public static void Serialize<T>(T obj, string strFilePath)
        {
            // An existing file is never overwritten, so callers must delete it first, as
            // GoogleDataManger's loader does.
            if (string.IsNullOrEmpty(strFilePath) || File.Exists(strFilePath))
            {
                return;
            }
            using (FileStream fs = new FileStream(strFilePath, FileMode.Create))
            {
                BinaryFormatter bfFormatter = new BinaryFormatter();
                try
                {
                    // A serialization error is logged, but the file already created above stays in
                    // place, possibly empty.
                    bfFormatter.Serialize(fs, obj);
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("serialize tracking to path <" + strFilePath + "> failed: " + ex.Message);
                }
            }
        }

        public static T Deserialize<T>(string filePath)
        {
            T result;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                result = default(T);
                return result;
            }
            // Opened with ReadWrite sharing so that another open handle on the file does not block
            // the read.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // Any type other than T, string or string[] makes BindToType throw, and the catch
                // below turns that into default(T). string[] is allowed so that a Queue<string>
                // and the array holding its items can bind.
                binaryFormatter.Binder = new AllowedTypeBinder(typeof(T));
                try
                {
                    result = (T)((object)binaryFormatter.Deserialize(fileStream));
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("deserialize tracking of path <" + filePath + "> failed: " + ex.Message);
                    result = default(T);
                }
            }
            return result;
        }

        /// <summary>
        /// only lets the expected type through when reading tracking data
        /// </summary>
        private sealed class AllowedTypeBinder : SerializationBinder
        {
            private readonly Type _allowedType;

            public AllowedTypeBinder(Type allowedType)
            {
                _allowedType = allowedType;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, an unresolvable name gives null and is rejected like a
                // disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && (type == _allowedType || type == typeof(string) || type == typeof(string[])))
                {
                    return type;
                }
                throw new SerializationException("type <" + typeName + "> is not allowed in tracking data");
            }
        }
    }
}

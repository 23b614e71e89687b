/*
 * Reads embedded resources of this assembly, either writing them to a file or returning their
 * bytes. ReleaseResource uses the fixed prefix "Core.AndroidConnect.New.Resources.", while
 * ReadResource builds its prefix from the assembly name.
 */
using System;
using System.IO;
using System.Reflection;

namespace Core.AndroidConnect.New.Driver
{
    internal static class ResourceTool
    {
        public static void ReleaseResource(string sourceName, string releasePath)
        {
            byte[] buffBytes = GetResourceFileBytes("Core.AndroidConnect.New.Resources." + sourceName); 
            // A missing or empty resource writes no file and throws nothing, so callers have to
            // check for the file themselves.
            if (buffBytes != null && buffBytes.Length > 0)
            {
                // FileMode.Create overwrites an existing file at releasePath.
                using (FileStream outputStream = new FileStream(releasePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    BinaryWriter writer = new BinaryWriter(outputStream);
                    writer.Write(buffBytes);
                    writer.Close();
                    writer.Dispose();
                }
            }
        }

        public static byte[] ReadResource(string sourceName)
        {
            return GetResourceFileBytes(Assembly.GetExecutingAssembly().GetName().Name + ".Resources." + sourceName);
        }

        private static byte[] GetResourceFileBytes(string resourceUrl)
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceUrl);
            // A name with no matching manifest resource gives null, not an exception.
            if (stream == null)
            {
                return null;
            }

            // The stream length is cast to Int32 to size the buffer.
            Int32 streamLength = (Int32)stream.Length;
            byte[] buff = new byte[streamLength];
            stream.Read(buff, 0, streamLength);
            stream.Close();
            stream.Dispose();
            return buff;
        }
    }
}

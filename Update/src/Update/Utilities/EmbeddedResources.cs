/*
 * Writes a named manifest resource of an assembly to a file, replacing any existing one; it
 * returns true only when the resource exists, the old file is removed and the bytes are written.
 */
using System.Reflection;

namespace Update.Utilities
{
    internal static class EmbeddedResources
    {
        public static bool ReleasingResources(Assembly assembly, string sourcePath, string releasePath)
        {
            bool b = false;
            var stream = assembly?.GetManifestResourceStream(sourcePath);

            if (stream != null && FileTool.DeleteFile(releasePath))
            {
                var fileByte = FileTool.ReadStream(stream);
                b = FileTool.SaveFile(releasePath, fileByte);
                stream.Dispose();
            }

            return b;
        }
    }
}

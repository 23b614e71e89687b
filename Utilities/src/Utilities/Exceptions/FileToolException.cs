/*
 * Exception carrying public path and isFile fields that the thrower sets; it defines no
 * constructor or logic of its own.
 */
namespace Utilities.Exceptions
{
    public class FileToolException : ExceptionBase
    {
        public string path;
        public bool isFile;
    }
}

/*
 * Reduces an exception to a small integer code: the low 16 bits of its HResult, read by
 * reflection, with one value remapped.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Utilities.Exceptions
{
    public static class ExceptionTool
    {
        public static int GetExceptionHash(Exception exception)
        {
            int exceptionHash = 0;
            // Instance properties of any visibility are listed, and the first one named HResult is
            // read; First throws if there is none, and a null exception throws here.
            var properties = exception.GetType().GetProperties(BindingFlags.Instance |BindingFlags.Public| BindingFlags.NonPublic);

            if (properties != null && properties.Count() > 0)
            {
                // Masking keeps the low 16 bits: an HResult of 0x80070005 gives 5.
                exceptionHash = (int)properties.Where(z => z.Name.Equals("HResult")).First().GetValue(exception) & 0xFFFF;
            }
            //当文件被抢占时，直接返回0x70，通过异常信息去定位报错location
            if (exceptionHash == 5664)
            {
                return 112;
            }
            return exceptionHash;
        }
    }
}

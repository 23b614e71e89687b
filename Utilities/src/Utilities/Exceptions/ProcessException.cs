/*
 * Plain holder of an exception and a message; it does not derive from Exception, so it can be
 * returned or stored but not thrown.
 */
using System;

namespace Utilities.Exceptions
{
    public class ProcessException
    {
        public Exception Exception { get; set; }
        public string Message { get; set; }
    }
}

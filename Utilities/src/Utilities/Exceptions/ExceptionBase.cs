/*
 * Abstract base for this library's exceptions, adding a public exception field that callers fill
 * separately from InnerException.
 */
using System;

namespace Utilities.Exceptions
{
    public abstract class ExceptionBase : Exception
    {
        public Exception exception;
    }
}

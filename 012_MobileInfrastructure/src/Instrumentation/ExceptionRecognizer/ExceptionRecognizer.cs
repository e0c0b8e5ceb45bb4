/*
 * Base for deciding whether an exception is recognized. The real exception is unwrapped first; an
 * exact OutOfMemoryException matches, and otherwise the subclass decides.
 */
using System;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Instrumentation.ExceptionRecognizer
{
    public abstract class ExceptionRecognizer : IExceptionRecognizer
    {
        public bool IsRecognized(Exception exception)
        {
            exception = exception.GetRealException();

            // Compares exact types, so subclasses of OutOfMemoryException fall through to the
            // subclass check.
            return exception.GetType() == typeof(OutOfMemoryException) || IsRecognizedSystemException(exception);
        }

        protected abstract bool IsRecognizedSystemException(Exception exception);
    }
}

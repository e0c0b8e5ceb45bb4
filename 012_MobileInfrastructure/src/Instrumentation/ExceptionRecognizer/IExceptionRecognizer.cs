/*
 * Declares a boolean test over an Exception.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation.ExceptionRecognizer
{
    public interface IExceptionRecognizer
    {
        bool IsRecognized(Exception exception);
    }
}

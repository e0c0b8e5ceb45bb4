/*
 * Makes ExceptionRecognizer treat JavaOutOfMemoryException, which DroidExceptionHandler builds
 * from java.lang.OutOfMemoryError, as a recognized system exception; every other exception returns
 * false here.
 */
using System;
using Mobile.Infrastructure.Exceptions;
using Mobile.Infrastructure.Instrumentation.ExceptionRecognizer;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

public class DroidExceptionRecognizer : ExceptionRecognizer
{
    protected override bool IsRecognizedSystemException(Exception exception)
    {
        return exception is JavaOutOfMemoryException;
    }
}

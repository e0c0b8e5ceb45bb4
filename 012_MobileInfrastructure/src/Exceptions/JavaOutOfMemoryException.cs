using System;

namespace Mobile.Infrastructure.Exceptions;

/// <summary>
/// Stands for an out-of-memory error of the platform's (Java) runtime, which cannot be rethrown as
/// it is; the error's own stack trace goes to the log.
/// </summary>
public sealed class JavaOutOfMemoryException : Exception
{
    public JavaOutOfMemoryException(string message) : base(message)
    {
    }
}

/*
 * Startup exception for a missing account; one constructor takes a message, the other wraps an
 * inner exception with an empty message.
 */
using System;

namespace Mobile.Infrastructure.Bootstrapper;

internal class AccountNotFoundStartupException : Exception
{
    public AccountNotFoundStartupException(string message) : base(message)
    {
    }

    public AccountNotFoundStartupException(Exception innerException)
        : base(string.Empty, innerException)
    {
    }
}

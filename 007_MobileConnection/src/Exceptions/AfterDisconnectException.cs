/*
 * Exception that carries a message and the inner exception that caused it.
 */
using System;

namespace Mobile.Connection.Exceptions;

public class AfterDisconnectException : Exception
{
    public AfterDisconnectException(string message, Exception innerException) 
        : base(message, innerException)
    {
    }
}

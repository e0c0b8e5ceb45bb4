/*
 * Exception with a fixed message that NetworkErrorHandler downgrades to a warning.
 */
using System;

namespace Mobile.Connection.Connection.Sockets;

public class MobileSslStreamIgnorableException : Exception
{
    public MobileSslStreamIgnorableException()
        : base("Exception in SSL stream is ignorable")
    {
    }
}

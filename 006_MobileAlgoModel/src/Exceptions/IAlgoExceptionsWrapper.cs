/*
 * Declares factories for activation and aborted exceptions, each taking an optional message and
 * inner exception.
 */
using System;

namespace Mobile.AlgoModel.Exceptions;

public interface IAlgoExceptionsWrapper
{
    Exception CreateAlgoActivationException(string message = null, Exception innerException = null);
    Exception CreateAlgoAbortedException(string message = null, Exception innerException = null);
}

/*
 * Gives callers a static way to build an AlgoActivationException, passing the message and inner
 * exception straight to its Create factory.
 */
using System;
using Mobile.AlgoModel.Exceptions;

namespace Mobile.AlgoModel.Extensions;

public static class AlgoExceptionExtensions
{
    public static AlgoActivationException CreateAlgoActivationException(string message, Exception innerException)
    {
        return AlgoActivationException.Create(message, innerException);
    }
}

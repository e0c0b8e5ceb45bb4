/*
 * Declares registering either an error string or an Exception, each call returning a boolean.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IObdaViaSpamPreventionService
    {
        bool RegisterError(string error);
        bool RegisterException(Exception exception);
    }
}

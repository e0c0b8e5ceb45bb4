/*
 * Declares three string composers: an exception parameter and a subject built from an Exception,
 * and an error subject built from a description string.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IObdaViaErrorComposer
    {
        string ComposeExceptionParameter(Exception exception);

        string ComposeErrorSubject(string description);

        string ComposeSubjectForException(Exception exception);
    }
}

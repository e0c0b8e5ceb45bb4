/*
 * Declares two string projections of an Exception: a title and a hash code rendered as text.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IExceptionSerializer
    {
        string ComposeTitle(Exception exception);
        string ComposeHashCode(Exception exception);
    }
}

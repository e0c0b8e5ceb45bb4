/*
 * Declares a boolean check on whether an Exception must be rethrown immediately, and a void Report
 * for an Exception.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public interface ILogExceptionsFallbackReporter
    {
        bool MustBeRethrownImmediately(Exception exception);

        void Report(Exception exception);
    }
}

/*
 * Fallback for failures inside log processing: it writes the exception to the console, and marks
 * stack overflow, thread abort and out-of-memory exceptions as ones the caller must rethrow
 * instead of reporting.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public class ConsoleLogExceptionsFallbackFallbackReporter : ILogExceptionsFallbackReporter
    {
        public bool MustBeRethrownImmediately(Exception exception)
        {
            return
                exception is StackOverflowException ||
                exception is System.Threading.ThreadAbortException ||
                exception is OutOfMemoryException;
        }

        public void Report(Exception exception)
        {
            Console.WriteLine("Exception while processing log events: " + exception);
        }
    }
}

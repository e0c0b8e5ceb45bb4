/*
 * Builds log events stamped with the calling thread's managed id, a short thread label, the
 * milliseconds since start and the local wall-clock time.
 */
using System;
using System.Threading;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public class LogEventsFactory : ILogEventsFactory
    {
        public ILogEvent Create(string loggerName, LogLevel logLevel, string messageOrNull, Exception exceptionOrNull)
        {
            var managedThreadId = Environment.CurrentManagedThreadId;
            return new LogEvent(logLevel, messageOrNull, managedThreadId, TimeFromStartService.Instance.GetMillisecondsPassedFromStart(), loggerName, exceptionOrNull, DateTime.Now, GetThreadNameOrPlaceHolder(managedThreadId));
        }

        /// <summary>
        /// Precedence: managed id 1 is UI, a thread named MT is MT, pool threads are TP, or TP?
        /// when unnamed, and others are NT(name), or ?? when unnamed; the name checks read the
        /// current thread, whose id is the one passed in.
        /// </summary>
        private static string GetThreadNameOrPlaceHolder(int threadId)
        {
            if (threadId == 1)
                return "UI";

            if (Thread.CurrentThread.Name == "MT")
                return "MT";

            if (Thread.CurrentThread.IsThreadPoolThread)
                return Thread.CurrentThread.Name == null ? "TP?" : "TP";

            return Thread.CurrentThread.Name == null ? "??" : "NT(" + Thread.CurrentThread.Name + ")";
        }
    }
}

/*
 * Named logger that turns level-specific calls into log events and hands them to the shared log
 * service. Debug, Trace, Info and Warn fill composite-format placeholders from their arguments and
 * fall back to the raw text when that fails. The Error overloads pass their description through
 * unformatted and can mark the event as a crash. Every call builds its event through the factory,
 * which adds thread and time details, and LogService then decides whether to queue the event or
 * report it at once.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public class Logger : ILogger
    {
        private readonly ILogEventsFactory _logEventsFactory;
        private readonly ILogService _logService;

        public Logger(string name, ILogService logService, ILogEventsFactory logEventsFactory)
        {
            Name = name;
            _logService = logService;
            _logEventsFactory = logEventsFactory;
        }

        public string Name { get; }

        public void Debug(string message, params object[] args)
        {
            Log(LogLevel.Debug, TryFormat(message, args));
        }

        public void Trace(string message, params object[] args)
        {
            Log(LogLevel.Trace, TryFormat(message, args));
        }

        public void Info(string message, params object[] args)
        {
            Log(LogLevel.Info, TryFormat(message, args));
        }

        public void Info(Exception exception, string? message = null, params object[] args)
        {
            Log(LogLevel.Info, TryFormat(message, args), exception);
        }

        public void Warn(string format, params object[] args)
        {
            Log(LogLevel.Warn, TryFormat(format, args));
        }

        public void Warn(Exception exception, string? format = null, params object[] args)
        {
            Log(LogLevel.Warn, TryFormat(format, args), exception);
        }

        public void Error(string shortErrorDescriptionWithoutDynamicInfo, bool isCrash = false)
        {
            Log(LogLevel.Error, shortErrorDescriptionWithoutDynamicInfo, null, isCrash);
        }

        public void Error(Exception exception, string? shortErrorDescriptionWithoutDynamicInfo = null, bool isCrash = false)
        {
            Log(LogLevel.Error, shortErrorDescriptionWithoutDynamicInfo, exception, isCrash);
        }

        public void DevError(string shortErrorDescriptionWithoutDynamicInfo)
        {
            // If this helper throws, the error below is never logged.
            LoggerFailHelper.ThrowIfTestToolsEnabled(null, shortErrorDescriptionWithoutDynamicInfo);
            Error(shortErrorDescriptionWithoutDynamicInfo);
        }

        public void Flush()
        {
            _logService.Flush();
        }

        /// <summary>
        /// A null format gives null. With no arguments the text is returned as is, so braces in it
        /// are not read as placeholders. With a bad format, such as "id {1}" given one argument,
        /// the unformatted text is returned.
        /// </summary>
        private static string TryFormat(string format, object[] args)
        {
            try
            {
                if (format == null)
                {
                    return null;
                }

                return args.Length == 0 ? format : string.Format(format, args);
            }
            catch (FormatException)
            {
            }

            return format;
        }

        private void Log(LogLevel logLevel, string? message = null, Exception? exception = null, bool isCrash = false)
        {
            _logService.AddEvent(_logEventsFactory.Create(Name, logLevel, message, exception), isCrash);
        }
    }
}

/*
 * Classifies log events by severity and sends critical ones to the ObdaVia service. LogService
 * calls GetEventType on each event to choose its handling. Anything below Error is Unknown, an
 * OutOfMemoryException is set apart, and every other error counts as a crash. For a critical
 * event, ReportCriticalEvent joins the rendered tail into one line-per-event text, adds the
 * contents of a last-logout file from the cache directory, and sends both under a fresh Guid.
 * GetFormattedLogs builds the same text for callers that only want the tail.
 */
using System;
using System.IO;
using System.Text;
using Core.Tools.Application.Instrumentation.Log.Sentry;
using Core.Tools.FileManagement;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Infrastructure.FileManagement;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public class CriticalEventsReporter : ICriticalEventsReporter
    {
        /// <summary>
        /// Same text that ObdaViaNetworkLogAttachmentGenerator returns when its summary is
        /// unavailable.
        /// </summary>
        public const string NoExtraLogsAdded = "Network activity log is disabled";

        private readonly IAppDataDirectoryProvider _appDataDirectoryProvider;
        private readonly IObdaViaService _obdaViaService;
        private readonly IFileService _fileService;
        private readonly ISentryWrapperService _sentryWrapperService;

        public CriticalEventsReporter(ISentryWrapperService sentryWrapperService, IObdaViaService obdaViaService, IFileService fileService, IAppDataDirectoryProvider appDataDirectoryProvider)
        {
            _obdaViaService = obdaViaService;
            _sentryWrapperService = sentryWrapperService;
            _fileService = fileService;
            _appDataDirectoryProvider = appDataDirectoryProvider;
        }

        public LogEventType GetEventType(ILogEvent logEvent)
        {
            // Levels below Error yield Unknown, which LogService treats as routine and leaves to
            // background processing.
            if (logEvent.Level < LogLevel.Error)
                return LogEventType.Unknown;

            // Checked before the generic Crash case, so LogService can report out-of-memory
            // without first rendering every pending event.
            if (logEvent.Exception is OutOfMemoryException)
                return LogEventType.CrashLikeOutOfMemory;                

            return LogEventType.Crash;
        }

        public void ReportCriticalEvent(RenderedLogEvent criticalEvent, RenderedLogEvent[] logTail, bool isCrash = false)
        {
            var sb = new StringBuilder();
            foreach (var logEvent in logTail)
            {
                sb.AppendLine(logEvent.FormattedMessage);
            }

            var activityLog = sb.ToString();
            var lastSessionLogoutLog = ReadLastLogoutLogs();
            // A new id is made on every call, so repeated identical events are still sent with
            // distinct ids.
            var guid = Guid.NewGuid();

            // Without an exception, the overload that takes none is used, and only the rendered
            // description identifies the error.
            if (criticalEvent.LogEvent.Exception == null)
            {
                _obdaViaService.SendErrorAsync(guid, 
                    criticalEvent.Description, isCrash, activityLog, lastSessionLogoutLog);
                return;
            }

            _obdaViaService.SendErrorAsync(criticalEvent.LogEvent.Exception, guid,
                criticalEvent.Description, isCrash, activityLog, lastSessionLogoutLog);
        }

        public string GetFormattedLogs(RenderedLogEvent[] logTail)
        {
            var sb = new StringBuilder();

            foreach (var logEvent in logTail)
            {
                sb.AppendLine(logEvent.FormattedMessage);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns an empty string when last_logout.log is absent; a read failure is not caught
        /// here and propagates to the caller.
        /// </summary>
        private string ReadLastLogoutLogs()
        {
            var path = Path.Combine(_appDataDirectoryProvider.CacheDirectory, "last_logout.log");
            if (!_fileService.FileExists(path))
                return "";
            var lastLogout = _fileService.ReadAllText(path);
            return lastLogout;
        }
    }
}

/*
 * Creates a LogService wired with a new renderer, a console fallback reporter and a
 * CriticalEventsReporter built from the services passed to Create. The tail size is read from the
 * instrumentation configuration on each Create call, and the log level comes from the value given
 * at construction. Subclasses supply the output targets in AddDefaultTargets, which Create calls
 * before returning the service.
 */
using Core.Tools.FileManagement;
using Core.Tools.Tasks;
using Mobile.Domain.Application;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Infrastructure.FileManagement;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public abstract class LogServiceFactory : ILogServiceFactory
    {
        private readonly IAppDataDirectoryProvider _appDataDirectoryProvider;
        private readonly LogLevel _defaultLogLevel;
        private readonly IFileService _fileService;
        private readonly ITaskFactory _taskFactory;
        private readonly ITaskSchedulersProvider _taskSchedulerProvider;
        /// <summary>
        /// Protected, so subclasses can read the configuration.
        /// </summary>
        protected readonly IInstrumentationConfigurationService InstrumentationConfigurationService;

        protected LogServiceFactory(IInstrumentationConfigurationService instrumentationConfigurationService,
            ITaskSchedulersProvider taskSchedulerProvider, ITaskFactory taskFactory, LogLevel defaultLogLevel, IFileService fileService, IAppDataDirectoryProvider appDataDirectoryProvider)
        {
            InstrumentationConfigurationService = instrumentationConfigurationService;
            _taskSchedulerProvider = taskSchedulerProvider;
            _taskFactory = taskFactory;
            _defaultLogLevel = defaultLogLevel;
            _fileService = fileService;
            _appDataDirectoryProvider = appDataDirectoryProvider;
        }

        public ILogService Create(Core.Tools.Application.Instrumentation.Log.Sentry.ISentryWrapperService sentryWrapperService, IObdaViaService obdaViaService)
        {
            var logService = new LogService(InstrumentationConfigurationService.MemoryLogMaxMessages, _defaultLogLevel,
                new NotThreadSafeLogEventRenderer(), _taskFactory, _taskSchedulerProvider,
                new ConsoleLogExceptionsFallbackFallbackReporter(),
                new CriticalEventsReporter(sentryWrapperService, obdaViaService, _fileService, _appDataDirectoryProvider));
            AddDefaultTargets(logService);
            return logService;
        }

        /// <summary>
        /// Runs once per Create on the new service before it is returned, so targets added here
        /// receive every event; it gets the concrete LogService, whose AddTarget takes the
        /// processing lock.
        /// </summary>
        protected abstract void AddDefaultTargets(LogService logService);
    }
}

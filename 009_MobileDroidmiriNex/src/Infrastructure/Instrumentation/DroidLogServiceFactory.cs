/*
 * Supplies the Android log targets to the base LogServiceFactory, which is also given the console
 * minimum level from ConsoleLogTargetSettings. AddDefaultTargets always adds a Crashlytics target.
 * It adds a console target only when the build configuration enables test tools.
 */
using System;
using Core.Tools.FileManagement;
using Core.Tools.Tasks;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.Application;
using Mobile.Infrastructure.FileManagement;
using Mobile.Infrastructure.Instrumentation;
using Mobile.Infrastructure.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

public class DroidLogServiceFactory : LogServiceFactory
{
    private readonly IBuildConfiguration _buildConfiguration;
    /// <summary>
    /// Invoked only when the console target is needed, so no console target is built otherwise.
    /// </summary>
    private readonly Func<IConsoleLogEventsTarget> _consoleLogEventsTargetFactory;

    public DroidLogServiceFactory(IInstrumentationConfigurationService instrumentationConfigurationService, ITaskSchedulersProvider taskSchedulerProvider,
        ITaskFactory taskFactory, Func<IConsoleLogEventsTarget> consoleLogEventsTargetFactory, IBuildConfiguration buildConfiguration, IFileService fileService,
        IAppDataDirectoryProvider appDataDirectoryProvider)
        : base(instrumentationConfigurationService, taskSchedulerProvider, taskFactory, ConsoleLogTargetSettings.MinLogLevel, fileService, appDataDirectoryProvider)
    {
        _consoleLogEventsTargetFactory = consoleLogEventsTargetFactory;
        _buildConfiguration = buildConfiguration;
    }

    protected override void AddDefaultTargets(LogService logService)
    {
        // Two different ShowTestTools sources are used here. The instrumentation configuration
        // decides whether Crashlytics failures are rethrown, while the build configuration below
        // decides whether a console target exists.
        logService.AddTarget(new DroidCrashlyticsLogTarget(InstrumentationConfigurationService.ShowTestTools));
        if (_buildConfiguration.ShowTestTools)
        {
            logService.AddTarget(_consoleLogEventsTargetFactory());
        }
    }
}

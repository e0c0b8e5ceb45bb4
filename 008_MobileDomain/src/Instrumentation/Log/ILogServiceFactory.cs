/*
 * Creates the log service from a Sentry wrapper and an IObdaViaService.
 */
using Core.Tools.Application.Instrumentation.Log.Sentry;
using Mobile.Domain.Instrumentation.IntelligenceLogging;

namespace Mobile.Domain.Instrumentation.Log;

public interface ILogServiceFactory
{
    ILogService Create(ISentryWrapperService sentryWrapperService, IObdaViaService obdaViaService);
}

/*
 * Base handler for failures while fetching public settings. Cancellations are dropped with no
 * report, and every other exception is reported at info level. An extra error is added only when
 * the build shows test tools and the exception is neither a WebException nor an
 * HttpRequestException and the subclass does not skip it.
 */
using System.Net;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Domain.Application.Configuration;

public abstract class PublicSettingsGetRequestExceptionHandlerBase : IPublicSettingsGetRequestExceptionHandler
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IErrorReporter _errorReporter;

    protected PublicSettingsGetRequestExceptionHandlerBase(IErrorReporter errorReporter, IBuildConfiguration buildConfiguration)
    {
        _errorReporter = errorReporter;
        _buildConfiguration = buildConfiguration;
    }

    public void Handle(Exception exception)
    {
        if (exception is OperationCanceledException)
        {
            return;
        }

        // CanBeSkipped runs only when test tools are on and the common check failed, because &&
        // short-circuits. For example, with test tools on, an HttpRequestException gets just the
        // plain info report.
        if (_buildConfiguration.ShowTestTools && !CanBeSkippedCommon(exception) && !CanBeSkipped(exception))
        {
            _errorReporter.Info(exception, "Error handled, Please, recheck.");
            _errorReporter.Error("Error while downloading of public settings");
        }
        else
        {
            _errorReporter.Info(exception, "Error handled");
        }
    }

    protected abstract bool CanBeSkipped(Exception exception);

    private static bool CanBeSkippedCommon(Exception exception)
    {
        return exception is WebException or HttpRequestException;
    }
}

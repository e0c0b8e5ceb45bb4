using Core.Tools.Exceptions;

namespace Core.Tools.Application.Instrumentation.Log;

/// <summary>
/// Makes a developer error fail at once while the test tools are on; in production it only gets
/// logged by the caller.
/// </summary>
public static class LoggerFailHelper
{
    public static void ThrowIfTestToolsEnabled(Exception exception, string message)
    {
        if (!TestTools.AreEnabled)
        {
            return;
        }

        throw exception != null
            ? new FailOnlyIfTestToolsEnabledException(exception)
            : new FailOnlyIfTestToolsEnabledException(message);
    }
}

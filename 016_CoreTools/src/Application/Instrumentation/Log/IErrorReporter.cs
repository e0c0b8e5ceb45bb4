namespace Core.Tools.Application.Instrumentation.Log;

/// <summary>
/// Where handled errors are reported; every logger is one.
/// </summary>
public interface IErrorReporter
{
    void Info(Exception exception, string message = null, params object[] args);

    void Error(string shortErrorDescriptionWithoutDynamicInfo, bool isCrash = false);
}

namespace Core.Tools.Application.Instrumentation.Log;

public interface ILogger : IErrorReporter
{
    string Name { get; }

    void Trace(string message, params object[] args);

    void Debug(string message, params object[] args);

    void Info(string message, params object[] args);

    void Info(Exception exception, string message = null, params object[] args);

    void Warn(string format, params object[] args);

    void Warn(Exception exception, string format = null, params object[] args);

    /// <summary>
    /// The text is logged as is, never formatted.
    /// </summary>
    void Error(string shortErrorDescriptionWithoutDynamicInfo, bool isCrash = false);

    void Error(Exception exception, string shortErrorDescriptionWithoutDynamicInfo = null, bool isCrash = false);

    /// <summary>
    /// An error that points at a bug of the program, not of the environment.
    /// </summary>
    void DevError(string shortErrorDescriptionWithoutDynamicInfo);

    void Flush();
}

namespace Core.Tools.Application.Instrumentation.Log;

/// <summary>
/// Makes the logger for a name; the application picks the strategy (real log, console, none).
/// </summary>
public interface ILoggerCreationStrategy
{
    ILogger CreateLogger(string name);
}

/*
 * Each logging call picks a level tag and formats its text with string.Format only when arguments
 * are given. It then passes the text to Write, which adds the UTC time of day and the logger name
 * and appends any exception text. A single static lock is shared by every instance, so lines from
 * different loggers and threads do not interleave, and Flush cannot run in the middle of a write.
 */
namespace Core.Tools.Application.Instrumentation.Log;

/// <summary>
/// The logger used until the application sets LoggerFactory.LoggerCreator: one line a message on
/// standard error, "time level name: text".
/// </summary>
internal sealed class ConsoleLogger : ILogger
{
    private static readonly object Sync = new();

    public ConsoleLogger(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public void Trace(string message, params object[] args) => Write("TRACE", Format(message, args), null);

    public void Debug(string message, params object[] args) => Write("DEBUG", Format(message, args), null);

    public void Info(string message, params object[] args) => Write("INFO", Format(message, args), null);

    public void Info(Exception exception, string message = null, params object[] args) => Write("INFO", Format(message, args), exception);

    public void Warn(string format, params object[] args) => Write("WARN", Format(format, args), null);

    public void Warn(Exception exception, string format = null, params object[] args) => Write("WARN", Format(format, args), exception);

    /// <summary>
    /// Error and DevError text skips Format, so braces print exactly as written; isCrash only
    /// switches the tag from ERROR to CRASH.
    /// </summary>
    public void Error(string shortErrorDescriptionWithoutDynamicInfo, bool isCrash = false) =>
        Write(isCrash ? "CRASH" : "ERROR", shortErrorDescriptionWithoutDynamicInfo, null);

    public void Error(Exception exception, string shortErrorDescriptionWithoutDynamicInfo = null, bool isCrash = false) =>
        Write(isCrash ? "CRASH" : "ERROR", shortErrorDescriptionWithoutDynamicInfo, exception);

    public void DevError(string shortErrorDescriptionWithoutDynamicInfo) => Write("DEVERROR", shortErrorDescriptionWithoutDynamicInfo, null);

    public void Flush()
    {
        lock (Sync)
        {
            Console.Error.Flush();
        }
    }

    private static string Format(string format, object[] args)
    {
        // Without arguments the text is returned unchanged, so a message such as "set {x}" keeps
        // its braces; a null message stays null and Write prints it as empty text.
        if (format == null || args == null || args.Length == 0)
        {
            return format;
        }

        try
        {
            return string.Format(format, args);
        }
        catch (FormatException)
        {
            // Example: "a {1}" with one argument throws FormatException, and the raw "a {1}" is
            // logged instead of the call failing.
            return format;
        }
    }

    private void Write(string level, string message, Exception exception)
    {
        // Only the time of day in UTC is printed; for example, logger "Net" warning "timeout"
        // gives "09:05:03.120 WARN Net: timeout".
        var line = $"{DateTime.UtcNow:HH:mm:ss.fff} {level} {Name}: {message}";
        if (exception != null)
        {
            // The exception's text follows on new lines, so one call can span several lines.
            line += Environment.NewLine + exception;
        }

        lock (Sync)
        {
            Console.Error.WriteLine(line);
        }
    }
}

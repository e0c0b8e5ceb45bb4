using System.Text;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

/// <summary>
/// Writes a Java throwable for the log: its Java class and message, its stack trace, then each cause
/// in turn ("Caused by: ...").
/// </summary>
public static class JavaExceptionFormatter
{
    private const int MaxCauseDepth = 10;

    public static string Format(Java.Lang.Throwable throwable)
    {
        var builder = new StringBuilder();
        var current = throwable;
        for (var depth = 0; current is not null && depth < MaxCauseDepth; depth++)
        {
            if (depth > 0)
            {
                builder.Append("Caused by: ");
            }

            builder.Append(GetClassName(current)).Append(": ").AppendLine(current.LocalizedMessage);
            if (!string.IsNullOrEmpty(current.StackTrace))
            {
                builder.AppendLine(current.StackTrace);
            }

            current = current.Cause;
        }

        return builder.ToString();
    }

    private static string GetClassName(Java.Lang.Throwable throwable)
    {
        try
        {
            return throwable.Class?.Name ?? throwable.GetType().FullName;
        }
        catch (System.Exception)
        {
            return throwable.GetType().FullName;
        }
    }
}

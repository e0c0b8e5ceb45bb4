/*
 * Debug tracing helpers; Conditional("DEBUG") removes the calls and their argument evaluation from
 * builds without the DEBUG symbol.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Mobile.ViewModels.Chart;

public static class ChartLog
{
    /// <summary>
    /// Readonly and false, so both methods return at their first check.
    /// </summary>
    private static readonly bool IsEnabled = false;

    [Conditional("DEBUG")]
    public static void WriteLine(string message)
    {
        if (!IsEnabled)
            return;

        if (Debugger.IsAttached == true)
        {
        }
    }

    /// <summary>
    /// The compiler fills in the caller's file path and member name when the arguments are omitted.
    /// </summary>
    [Conditional("DEBUG")]
    public static void WriteMethodName([CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "")
    {
        if (!IsEnabled)
            return;

        if (Debugger.IsAttached == true)
        {
        }
    }
}

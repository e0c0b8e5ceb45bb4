/*
 * Writes each rendered log event to the Android system log at Info priority, tagged with the
 * event's logger name, making one write call per piece that ChunksUpTo returns for the formatted
 * message.
 */
using System.Reactive.Concurrency;
using Android.Content;
using Core.Tools.Extensions;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Infrastructure.Instrumentation.Log;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

public class DroidConsoleLogTarget : IConsoleLogEventsTarget
{
    /// <summary>
    /// Length limit passed to ChunksUpTo together with the newline character.
    /// </summary>
    private const int AndroidMaxLogLineLength = 400;

    public void OnLogEvent(RenderedLogEvent newLogEvent)
    {
        var logChunks = newLogEvent.FormattedMessage.ChunksUpTo(AndroidMaxLogLineLength, '\n');
        foreach (var logChunk in logChunks)
        {
            Android.Util.Log.WriteLine(Android.Util.LogPriority.Info, newLogEvent.LogEvent.LoggerName, logChunk);
        }
    }
}

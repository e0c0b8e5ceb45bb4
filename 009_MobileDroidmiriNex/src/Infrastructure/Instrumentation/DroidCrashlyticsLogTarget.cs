/*
 * Forwards each rendered log event's formatted message to Firebase Crashlytics as a log line. An
 * exception from that call is swallowed, unless test tools were enabled at construction; then it
 * is rethrown wrapped in FailOnlyIfTestToolsEnabledException.
 */
using System;
using Core.Tools.Exceptions;
using Core.Tools.Extensions;
using Firebase.Crashlytics;
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

public class DroidCrashlyticsLogTarget : ILogEventsTarget
{
    private readonly bool _areTestToolsEnabled;

    /// <summary>
    /// The Crashlytics instance is fetched at the first log event, not at construction.
    /// </summary>
    private readonly Lazy<FirebaseCrashlytics> _crashlyticsLazy = new(() => FirebaseCrashlytics.Instance);

    public DroidCrashlyticsLogTarget(bool areTestToolsEnabled)
    {
        _areTestToolsEnabled = areTestToolsEnabled;
    }

    private FirebaseCrashlytics Crashlytics => _crashlyticsLazy.Value;

    public void OnLogEvent(RenderedLogEvent newLogEvent)
    {
        try
        {
            Crashlytics.Log(newLogEvent.FormattedMessage);
        }
        catch (Exception e)
        {
            if (_areTestToolsEnabled)
            {
                throw new FailOnlyIfTestToolsEnabledException(e);
            }
        }
    }
}

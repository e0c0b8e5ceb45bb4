using System.Collections.Generic;

namespace Mobile.Infrastructure.Analytic.CustomInAppEvents
{
    /// <summary>
    /// Sends analytics events to Firebase; the platform implements it.
    /// </summary>
    public interface IFirebaseAnalyticsService
    {
        void LogEvent(string eventName, Dictionary<string, string> data);
    }
}

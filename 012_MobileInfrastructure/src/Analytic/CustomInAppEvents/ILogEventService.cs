
/*
 * Logs one named event together with its properties as string pairs.
 */
namespace Mobile.Infrastructure.Analytic.CustomInAppEvents
{
    public interface ILogEventService
    {
        void LogEvent(string eventName, Dictionary<string, string> data);
    }
}

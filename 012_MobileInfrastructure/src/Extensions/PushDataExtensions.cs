using System.Linq;
using Mobile.Infrastructure.Pushes.Messages;

namespace Mobile.Infrastructure.Extensions
{
    public static class PushDataExtensions
    {
        /// <summary>
        /// The push's data entries as "key=value" pairs for the log, in key order. Values are not
        /// masked, so callers must not log pushes that carry secrets.
        /// </summary>
        public static string FormatForLog(this IPushData pushData)
        {
            if (pushData?.Data == null)
            {
                return "Push: <no data>";
            }

            return "Push: " + string.Join(", ", pushData.Data.OrderBy(pair => pair.Key).Select(pair => $"{pair.Key}={pair.Value}"));
        }
    }
}

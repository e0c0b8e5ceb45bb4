/*
 * Wraps a parameterless event in a set of handlers so that subscriptions can be counted. When test
 * tools are enabled and an add brings the set to 500 or more, it logs how many handlers each
 * declaring type holds, largest first. It then passes the error title to DevError.
 */
using System.Text;

using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Domain.Performance
{
    public sealed class EventWithPerformanceAssert
    {
        private const int WarnSubscriptionCount = 500;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("EventWithPerformanceAssert");
        private readonly string _errorTitle;
        /// <summary>
        /// Because this is a HashSet, subscribing the same delegate twice keeps one entry and a
        /// single remove drops it. This differs from a normal event, and the invocation order is
        /// not guaranteed.
        /// </summary>
        private readonly HashSet<Action> _subscriptions = new();

        public EventWithPerformanceAssert(string eventDisplayName)
        {
            _errorTitle = $"Too many subscriptions for event {eventDisplayName}. It causes slow app performance";
        }

        public event Action? Event
        {
          add {
            _subscriptions.Add(value!);
            if (!Core.Tools.Application.Instrumentation.TestTools.AreEnabled)
              return;
            // trying to detect common mistakes with event subscription (i.e. subscribe to Trends instead of PositionChanged)
            // Shouldn't have many subscribers at a time
            if (_subscriptions.Count < WarnSubscriptionCount)
              return;

            ThrowException();
          }
          remove => _subscriptions.Remove(value!);
        }

        private void ThrowException()
        {
            var counter = new Dictionary<Type, int>();
            // Handlers whose method has no declaring type are skipped, so the per-type counts can
            // add up to less than the set size.
            foreach (var subscription in _subscriptions)
            {
                var declaringType = subscription.Method.DeclaringType;
                if (declaringType is null)
                    continue;
                if (!counter.ContainsKey(declaringType))
                  counter[declaringType] = 0;
                counter[declaringType]++;
            }
            var builder = new StringBuilder();
            builder.AppendLine(_errorTitle);
            foreach (var pair in counter.OrderByDescending(pair => pair.Value))
              builder.AppendLine($"{pair.Key}: {pair.Value}");
            _logger.Info(builder.ToString());
            _logger.DevError(_errorTitle);
        }

        public void Raise()
        {
          // ToArray copies the handlers first, so a handler that subscribes or unsubscribes does
          // not break the loop. Such changes take effect on the next Raise.
          foreach (var handler in _subscriptions.ToArray())
            handler();
        }
    }
}

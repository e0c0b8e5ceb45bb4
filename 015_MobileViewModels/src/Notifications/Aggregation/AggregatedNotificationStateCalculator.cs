using System.Linq;
using Core.Container;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.Aggregation
{
    /// <summary>
    /// The panel shows the most pressing state among its notifications: an error, then work still in progress,
    /// then a partial result, then a success; information otherwise (also when there are none).
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IAggregatedNotificationStateCalculator))]
    public class AggregatedNotificationStateCalculator : IAggregatedNotificationStateCalculator
    {
        private static readonly PopupNotificationState[] _statesByPriority =
        {
            PopupNotificationState.Error,
            PopupNotificationState.InProgress,
            PopupNotificationState.Partial,
            PopupNotificationState.Success,
        };

        public PopupNotificationState Calculate(PopupNotificationState[] states)
        {
            foreach (var state in _statesByPriority)
            {
                if (states.Contains(state))
                    return state;
            }

            return PopupNotificationState.Information;
        }
    }
}

using Core.Container;
using Mobile.Domain.Persistence;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Persistence
{
    /// <summary>
    /// Whether the positions tab shows positions grouped by symbol and side, kept in the positions
    /// tab memento. Changed fires only on a real change, then the memento is saved.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IMobileAggregatedPositionModeService), typeof(IAggregatedPositionStateProvider))]
    public class MobileAggregatedPositionModeService : IMobileAggregatedPositionModeService
    {
        private readonly PositionsTabViewModelMemento _memento;
        private readonly IPersistenceService _persistenceService;

        public MobileAggregatedPositionModeService(PositionsTabViewModelMemento memento, IPersistenceService persistenceService)
        {
            _memento = memento;
            _persistenceService = persistenceService;
        }

        public bool IsAggregatedModeEnabled => _memento.IsAggregated;

        public event Action<bool> Changed;

        public void SetAggregationMode(bool isAggregatedModeEnabled)
        {
            if (_memento.IsAggregated == isAggregatedModeEnabled)
            {
                return;
            }

            _memento.IsAggregated = isAggregatedModeEnabled;
            Changed?.Invoke(isAggregatedModeEnabled);
            _persistenceService.SaveMementoAsync<PositionsTabViewModelMemento>();
        }
    }
}

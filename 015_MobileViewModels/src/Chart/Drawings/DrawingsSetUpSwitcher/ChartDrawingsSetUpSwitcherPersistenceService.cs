/*
 * Keeps the flag that records whether the drawings set-up dialog was already shown. The flag is
 * stored in an injected memento, and the persistence service is asked to save whenever the flag
 * changes.
 */
using Core.Container;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher
{
    [Export(InstanceKind.SingleInstancePerApp, typeof(IChartDrawingsSetUpSwitcherPersistenceService))]
    public sealed class ChartDrawingsSetUpSwitcherPersistenceService : IChartDrawingsSetUpSwitcherPersistenceService
    {
        private readonly ChartDrawingsSetUpSwitcherMemento _memento;
        private readonly IPersistenceService _persistenceService;

        public ChartDrawingsSetUpSwitcherPersistenceService(
            ChartDrawingsSetUpSwitcherMemento memento,
            IPersistenceService persistenceService)
        {
            _memento = memento;
            _persistenceService = persistenceService;
        }

        public bool IsShown
        {
            get => _memento.IsShown;

            set
            {
                // Assigning the value the flag already holds returns here, so no save is requested
                // for a no-op write.
                if (_memento.IsShown == value)
                {
                    return;
                }

                _memento.IsShown = value;
                _persistenceService.SaveAsync(nameof(IsShown));
            }
        }
    }
}

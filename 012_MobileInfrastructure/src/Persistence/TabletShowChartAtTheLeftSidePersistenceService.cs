/*
 * Keeps the tablet's chart-at-left-side flag in platform settings under a fixed key. The flag is
 * read once at construction, then served from a field. Storage is written only when the value
 * actually changes.
 */
using Core.Container;
using Mobile.Infrastructure.PlatformSpecificSettings;

namespace Mobile.Infrastructure.Persistence
{
    public class TabletShowChartAtTheLeftSidePersistenceService : IShowChartAtTheLeftSidePersistenceService
    {
        private readonly IPlatformSpecificSettingsStorage _platformSpecificSettingsStorage;
        /// <summary>
        /// The platform settings key. Changing it would make previously saved values unreachable,
        /// so the flag would read as false.
        /// </summary>
        private const string Key = "current.tablet.ui.chartatleftside";
        private bool _chartAtTheLeftSide;

        public TabletShowChartAtTheLeftSidePersistenceService(IPlatformSpecificSettingsStorage platformSpecificSettingsStorage)
        {
            _platformSpecificSettingsStorage = platformSpecificSettingsStorage;
            // The comparison `== true` turns a null from GetBoolean into false. A fresh install
            // therefore starts with the chart not on the left.
            _chartAtTheLeftSide = _platformSpecificSettingsStorage.GetBoolean(Key) == true;
        }

        public bool ShowChartAtTheLeftSide
        {
            get => _chartAtTheLeftSide;
            set
            {
                // Skips the storage write when the value is unchanged, so repeated sets of the
                // same value cost nothing.
                if (_chartAtTheLeftSide == value)
                    return;
                _chartAtTheLeftSide = value;

                _platformSpecificSettingsStorage.SetBoolean(Key, _chartAtTheLeftSide);
            }
        }
    }
}

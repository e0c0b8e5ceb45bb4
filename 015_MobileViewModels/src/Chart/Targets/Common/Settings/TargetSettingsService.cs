/*
 * Exposes the persisted target settings, writing changes straight into the memento and raising
 * Updated when a value changes.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Targets.Common.Settings
{
    [Export(typeof(ITargetSettingsService))]
    public class TargetSettingsService : ITargetSettingsService
    {
        private readonly TargetSettingsMemento _memento;

        public TargetSettingsService(TargetSettingsMemento memento)
        {
            _memento = memento;
        }

        public event Action? Updated;

        public bool DisplayAllSupportResistances
        {
            get => _memento.DisplayAllSupportResistances;

            set
            {
                // Equal values return early, so Updated fires only on a real change; setting true
                // twice raises it once.
                if (_memento.DisplayAllSupportResistances == value)
                    return;

                _memento.DisplayAllSupportResistances = value;
                Updated.Raise();
            }
        }
    }
}

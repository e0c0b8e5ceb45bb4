/*
 * Offers every magnet type as a display name and maps the chosen name back to a type stored in the
 * chart settings persistence service. The option list and the type array share one order, so a
 * list index picks the type. Changes made anywhere come back through the service's update event,
 * which re-raises SelectedOption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Drawings.Magnet;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Options
{
    /// <summary>
    /// The magnet mode new drawings get, kept in the local chart settings.
    /// </summary>
    [Export(typeof(IMagnetTypeOptionViewModel), InstanceKind.Factory)]
    public sealed class MagnetTypeOptionViewModel : ViewModel, IMagnetTypeOptionViewModel
    {
        /// <summary>
        /// Distinct drops enum names that share a value, so each stored value appears once and its
        /// index matches OptionsList.
        /// </summary>
        private static readonly MagnetType[] _magnetTypes = Enum.GetValues<MagnetType>().Distinct().ToArray();
        private readonly IChartSettingsPersistenceService _chartSettingsPersistenceService;

        public MagnetTypeOptionViewModel(IChartSettingsPersistenceService chartSettingsPersistenceService)
        {
            _chartSettingsPersistenceService = chartSettingsPersistenceService;
            OptionsList = _magnetTypes.Select(magnetType => magnetType.ToDisplayName()).ToArray();
            _chartSettingsPersistenceService.MagnetTypeUpdated += OnMagnetTypeUpdated;
        }

        public string Name => MobileStrings.Magnet;

        public IReadOnlyList<string> OptionsList { get; }

        public string SelectedOption
        {
            get => _chartSettingsPersistenceService.MagnetType.ToDisplayName();
            set
            {
                // An unknown name gives -1 and is ignored; choosing the current type writes
                // nothing, so no update event follows.
                var index = Array.IndexOf(OptionsList.ToArray(), value);
                if (index < 0 || _magnetTypes[index] == _chartSettingsPersistenceService.MagnetType)
                {
                    return;
                }

                _chartSettingsPersistenceService.MagnetType = _magnetTypes[index];
            }
        }

        private void OnMagnetTypeUpdated() => RaisePropertyChanged(nameof(SelectedOption));

        public override void Dispose()
        {
            // Unhooking stops the shared service from calling into, and holding a reference to, a
            // disposed view model.
            _chartSettingsPersistenceService.MagnetTypeUpdated -= OnMagnetTypeUpdated;
            base.Dispose();
        }
    }
}

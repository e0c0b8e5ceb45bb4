/*
 * Exposes the chart's persisted magnet mode as a bindable property, together with a command that
 * cycles through the modes. The property reads the persistence service through a calculated field,
 * and the field is refreshed whenever the service raises MagnetTypeUpdated, so a change made from
 * anywhere reaches the view. A click advances the mode and shows an alert with the new mode's name
 * and icon. The command and the event subscription are added to CompositeDisposable, so they are
 * released with the base view model.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Drawings.Magnet;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Extensions;
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.Magnet
{
    /// <summary>
    /// PerResolve gives every resolution its own instance, each with its own subscription.
    /// </summary>
    [Export(typeof (IChartMagnetOptionSheetItemViewModel), InstanceKind.PerResolve)]
    public class ChartMagnetOptionSheetItemViewModel: ViewModel, IChartMagnetOptionSheetItemViewModel
    {
        #region Construction

        public ChartMagnetOptionSheetItemViewModel(IAlertMessageService alertMessageService, IMobileRelayCommandFactory mobileRelayCommandFactory, IChartSettingsPersistenceService chartSettingsPersistenceService)
        {
            _alertMessageService = alertMessageService;
            _chartSettingsPersistenceService = chartSettingsPersistenceService;

            // The field re-reads the service's MagnetType when refreshed and is tied to the
            // CurrentMagnetType property name.
            _magnetTypeField = CalculatedFields.CreateCalculatedField(this, nameof (CurrentMagnetType), () => _chartSettingsPersistenceService.MagnetType);

            ClickCommand = mobileRelayCommandFactory.Create(SwitchToNextMagnetType).AddTo(CompositeDisposable);
            // FromEvent over an Action event produces Unit values, which is why the handler takes
            // an ignored Unit.
            Observable.FromEvent(h => _chartSettingsPersistenceService.MagnetTypeUpdated += h, h => _chartSettingsPersistenceService.MagnetTypeUpdated -= h).Subscribe(OnMagnetTypeUpdated).AddTo(CompositeDisposable);
        }

        #endregion

        #region IChartMagnetOptionSheetItemViewModel Implementation

        public MagnetType CurrentMagnetType => _magnetTypeField.Value;
        public IMobileCommand ClickCommand { get; }

        #endregion

        #region Methods

        void OnMagnetTypeUpdated(Unit _)
        {
            _magnetTypeField.Refresh();
        }

        void SwitchToNextMagnetType()
        {
            // Cycles UseAnchorsAndHigh to UseAnchors to NotUse and back again, so three clicks
            // return to the starting mode. Any other value throws.
            var newMagnetType = _chartSettingsPersistenceService.MagnetType switch
                                {
                                    MagnetType.UseAnchorsAndHigh => MagnetType.UseAnchors,
                                    MagnetType.UseAnchors => MagnetType.NotUse,
                                    MagnetType.NotUse => MagnetType.UseAnchorsAndHigh,
                                    _							=> throw new ArgumentOutOfRangeException()
                                };
            // The field is not refreshed here, so the displayed value changes only through
            // OnMagnetTypeUpdated.
            _chartSettingsPersistenceService.MagnetType = newMagnetType;
            _alertMessageService.ShowAlert(newMagnetType.ToDisplayName(), newMagnetType.ToAlertIcon());
        }

        #endregion

        readonly IAlertMessageService _alertMessageService;
        readonly IChartSettingsPersistenceService _chartSettingsPersistenceService;

        readonly ICalculatedField<MagnetType> _magnetTypeField;
    }
}

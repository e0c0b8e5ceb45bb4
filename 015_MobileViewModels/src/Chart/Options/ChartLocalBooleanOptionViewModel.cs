/*
 * Boolean option backed by a single flag within the ChartOption flags value held by the settings
 * persistence service, not by the chart JSON. The getter tests that flag, SetValue sets or clears
 * it, and the service's OptionsUpdated event resyncs the toggle. Save is not overridden, so a
 * change here only assigns Options.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Container;
using Core.Binding.Core;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.ViewModels.Chart.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartLocalBooleanOptionViewModel), InstanceKind.Factory)]
    public class ChartLocalBooleanOptionViewModel : ChartBooleanOptionViewModelBase, IChartLocalBooleanOptionViewModel
    {
        private readonly ChartOption _chartOption;
        protected readonly IChartSettingsPersistenceService ChartSettingsPersistenceService;

        /// <summary>
        /// The getter captures the constructor parameters, because the base constructor calls it
        /// before ChartSettingsPersistenceService and _chartOption are assigned.
        /// </summary>
        public ChartLocalBooleanOptionViewModel(ChartOption chartOption, IChartSettingsPersistenceService chartSettingsPersistenceService, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(mobileRelayCommandFactory, () => chartSettingsPersistenceService.Options.HasBitFlag(chartOption))
        {
            ChartSettingsPersistenceService = chartSettingsPersistenceService;
            _chartOption = chartOption;
            // Subscribing lets this toggle follow flag changes made through the same service
            // elsewhere.
            ChartSettingsPersistenceService.OptionsUpdated += OnOptionsUpdated;
        }

        public string Name => _chartOption.ToDisplayName();

        protected override void SetValue(bool latestValue)
        {
            if (latestValue)
            {
                // OR turns on only this option's bits and leaves the others as they are. For
                // example, with a flag of 0b10, an Options value of 0b01 becomes 0b11.
                ChartSettingsPersistenceService.Options |= _chartOption;
            }
            else
            {
                // AND with the complement clears only this option's bits. With a flag of 0b10, the
                // value 0b11 becomes 0b01.
                ChartSettingsPersistenceService.Options &= ~_chartOption;
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // Unsubscribing keeps the service from calling back into this disposed instance.
            ChartSettingsPersistenceService.OptionsUpdated -= OnOptionsUpdated;
        }
    }
}

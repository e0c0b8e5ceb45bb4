/*
 * Lets the user pick the time span shown by spark charts from three fixed options and persists the
 * choice. The selection lives in a thread-safe field whose change callback writes the period to
 * storage and, after its first call, sends an analytics event. The constructor seeds the selection
 * from storage, which runs the callback once without tracking. The picker command then writes each
 * user choice back through the same property.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Persistence;
using Mobile.ViewModels.PickerPage;

namespace Mobile.ViewModels.Settings
{
    [Export(typeof(ISparkChartSettingsViewModel))]
    public sealed class SparkChartSettingsViewModel : ViewModel, ISparkChartSettingsViewModel
    {
        private readonly IAnalyticService _analyticService;
        private readonly IThreadSafeField<IListOptionViewModelWithValue<SparkChartPeriod>> _sparkChartPeriodThreadSafeField;
        private readonly ISparkChartSettingsStorage _sparkChartSettingsStorage;
        /// <summary>
        /// False until the first change callback runs, so the constructor's initial selection is
        /// stored but not tracked.
        /// </summary>
        private bool _isInitialized;

        public SparkChartSettingsViewModel(ISparkChartSettingsStorage sparkChartSettingsStorage,
            IAnalyticService analyticService,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IListOptionViewModelsFactory listOptionViewModelsFactory)
        {
            _sparkChartSettingsStorage = sparkChartSettingsStorage;
            _analyticService = analyticService;

            _sparkChartPeriodThreadSafeField = ThreadSafeFields.CreateMutable<IListOptionViewModelWithValue<SparkChartPeriod>>(this, OnSparkChartPeriodChanged);

            // Labels are passed as lambdas, so each option reads its localized string when asked
            // rather than at construction.
            Options = new[]
            {
                listOptionViewModelsFactory.Create(() => MobileStrings.PastHour_m1, SparkChartPeriod.Hour),
                listOptionViewModelsFactory.Create(() => MobileStrings.PastDay_m30, SparkChartPeriod.Day),
                listOptionViewModelsFactory.Create(() => MobileStrings.PastWeek_H3, SparkChartPeriod.Week)
            };

            // First throws if the stored period matches none of the three options. A stored Day,
            // for example, selects the second option.
            SelectedSparkChartPeriod = Options.First(period => _sparkChartSettingsStorage.SparkChartPeriod == period.Value);

            // The picker returns its result into SelectedSparkChartPeriod, so every user choice
            // goes through the field's change callback.
            SelectSparkChartPeriodCommand = pickerNavigationCommandFactory.Create(
                result => SelectedSparkChartPeriod = result,
                () => MobileStrings.Settings_TimeframeForSparkCharts,
                () => Options,
                () => SelectedSparkChartPeriod);
        }

        public IEnumerable<IListOptionViewModelWithValue<SparkChartPeriod>> Options { get; }

        public IMobileCommand SelectSparkChartPeriodCommand { get; }

        public IListOptionViewModelWithValue<SparkChartPeriod> SelectedSparkChartPeriod
        {
            get => _sparkChartPeriodThreadSafeField.Get();
            set => _sparkChartPeriodThreadSafeField.Set(value);
        }

        private void OnSparkChartPeriodChanged(IListOptionViewModelWithValue<SparkChartPeriod> sparkChartPeriod)
        {
            // Tracks the chosen period by its enum name, for example "Week".
            if (_isInitialized)
                _analyticService.Track(new SparkChartsSettingsOpenedEvent(sparkChartPeriod.Value.ToString()));

            _sparkChartSettingsStorage.SparkChartPeriod = sparkChartPeriod.Value;

            _isInitialized = true;
        }

        public override void Dispose()
        {
            SelectSparkChartPeriodCommand.Dispose();
            _sparkChartPeriodThreadSafeField.Dispose();
            Options.DisposeAll();

            base.Dispose();
        }
    }
}

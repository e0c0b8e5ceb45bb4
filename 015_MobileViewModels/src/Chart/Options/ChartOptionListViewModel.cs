/*
 * Creates and owns every chart option view model. Ten of them are built from factories that share
 * one chart JSON context. Two are local flag options, for manual drawing placement and vibration,
 * and one is a magnet type option. Initialize then assembles the ordered OptionsList: positions
 * and orders are included only on request, and targets only while IsTargetsOptionEnabled is true.
 * That flag is a calculated field over the broker configuration and the build configuration,
 * refreshed when the current broker configuration changes. Dispose unsubscribes and disposes every
 * option, including those left out of the list.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Chart;
using Mobile.Domain.Parameters;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartOptionListViewModel), InstanceKind.Factory)]
    public sealed class ChartOptionListViewModel : ViewModel, IChartOptionListViewModel
    {
        /// <summary>
        /// Kept so that Dispose can remove the broker-change handler.
        /// </summary>
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        /// <summary>
        /// Backs IsTargetsOptionEnabled. It is recomputed only when Refresh is called from the
        /// broker-change handler.
        /// </summary>
        private readonly ICalculatedField<bool> _isTargetOptionEnabledField;

        public ChartOptionListViewModel
        (
            IChartJsonContext chartJsonContext,
            Func<ChartOption, IChartLocalBooleanOptionViewModel> chartBooleanOptionViewModelFactory,
            Func<IChartJsonContext, IChartAskOptionViewModel> chartAskOptionViewModelFactory,
            Func<IChartJsonContext, IChartBidOptionViewModel> chartBidOptionViewModelFactory,
            Func<IChartJsonContext, IChartPositionsOptionViewModel> chartPositionsOptionViewModelFactory,
            Func<IChartJsonContext, IChartOrdersOptionViewModel> chartOrdersOptionViewModelFactory,
            Func<IChartJsonContext, IChartPriceAlertsOptionViewModel> chartPriceAlertsOptionViewModelFactory,
            Func<IChartJsonContext, IChartTargetsOptionViewModel> chartTargetsOptionViewModelFactory,
            Func<IChartJsonContext, IChartTickVolumeOptionViewModel> chartTickVolumeOptionViewModelFactory,
            Func<IChartJsonContext, IChartPeriodSeparatorsOptionViewModel> chartPeriodSeparatorsOptionViewModelFactory,
            Func<IChartJsonContext, IChartGridOptionViewModel> chartGridOptionViewModelFactory,
            Func<IChartJsonContext, IChartIndicatorTitlesOptionViewModel> chartIndicatorTitlesOptionViewModelFactory,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IBuildConfiguration buildConfiguration,
            Func<IMagnetTypeOptionViewModel> magnetTypeOptionViewModelFactory)
        {
            _brokerConfigurationRepository = brokerConfigurationRepository;

            // All of the JSON-backed options get the same context instance. When one of them
            // saves, the OptionsUpdated it raises reaches every sibling, and each re-reads its own
            // value.
            AskOption = chartAskOptionViewModelFactory(chartJsonContext);
            BidOption = chartBidOptionViewModelFactory(chartJsonContext);
            PositionsOption = chartPositionsOptionViewModelFactory(chartJsonContext);
            OrdersOption = chartOrdersOptionViewModelFactory(chartJsonContext);
            GridOption = chartGridOptionViewModelFactory(chartJsonContext);
            PeriodSeparatorsOption = chartPeriodSeparatorsOptionViewModelFactory(chartJsonContext);
            TickVolumeOption = chartTickVolumeOptionViewModelFactory(chartJsonContext);
            IndicatorTitlesOption = chartIndicatorTitlesOptionViewModelFactory(chartJsonContext);
            TargetsOption = chartTargetsOptionViewModelFactory(chartJsonContext);
            PriceAlertsOption = chartPriceAlertsOptionViewModelFactory(chartJsonContext);
            // These use the ChartOption flag factory, so their state lives in the settings
            // persistence service rather than in the chart JSON.
            ManualDrawingPlacementOption = chartBooleanOptionViewModelFactory(ChartOption.ManualDrawingPlacement);
            MagnetTypeOption = magnetTypeOptionViewModelFactory();
            VibrationOption = chartBooleanOptionViewModelFactory(ChartOption.Vibration);

            // True when the current broker configuration has ShowTradingCentral set or the build
            // has IsBbspEnabled. Only broker changes trigger a refresh; the build configuration is
            // not watched.
            _isTargetOptionEnabledField = CalculatedFields.CreateCalculatedField(this, nameof(IsTargetsOptionEnabled),
                () => brokerConfigurationRepository.CurrentBrokerConfiguration.ShowTradingCentral || buildConfiguration.IsBbspEnabled);

            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnBrokerConfigurationOnCurrentBrokerConfigurationChanged;
        }

        /// <summary>
        /// OptionsList stays null until this runs. IsTargetsOptionEnabled is sampled only here, so
        /// a later broker change updates the flag but does not add or remove TargetsOption until
        /// Initialize is called again. Each call replaces the whole list.
        /// </summary>
        public void Initialize(bool showPositionsAndOrdersOptions)
        {
            // Insertion order becomes the order of OptionsList: ask and bid first, then the
            // optional and fixed groups, and the four always-present entries last.
            var list = new List<IChartOptionViewModel>
            {
                AskOption,
                BidOption,

            };

            if (showPositionsAndOrdersOptions)
            {
                // The array is typed as IChartBooleanOptionViewModel but is accepted by AddRange
                // on a list of IChartOptionViewModel, so that interface must convert to
                // IChartOptionViewModel. The same holds for the second AddRange.
                list.AddRange(new IChartBooleanOptionViewModel[]
                {
                    PositionsOption,
                    OrdersOption
                });
            }
            
            list.AddRange(new IChartBooleanOptionViewModel[]
            {
                GridOption,
                PeriodSeparatorsOption,
                TickVolumeOption,
                IndicatorTitlesOption
            });
            
            if (IsTargetsOptionEnabled)
            {
                list.Add(TargetsOption);
            }
            
            list.Add(PriceAlertsOption);
            list.Add(ManualDrawingPlacementOption);
            // The magnet type option is not a boolean option, but it still goes into the same
            // IChartOptionViewModel list.
            list.Add(MagnetTypeOption);
            list.Add(VibrationOption);
            
            // Both properties have plain private setters with no built-in notification, so each
            // assignment is followed by an explicit RaisePropertyChanged.
            OptionsList = list;
            RaisePropertyChanged(nameof(OptionsList));
            
            // When false, PositionsOption and OrdersOption still exist but are missing from
            // OptionsList.
            ArePositionsAndOrdersOptionsEnabled = showPositionsAndOrdersOptions;
            RaisePropertyChanged(nameof(ArePositionsAndOrdersOptionsEnabled));
        }

        public bool IsTargetsOptionEnabled => _isTargetOptionEnabledField.Value;
        public bool ArePositionsAndOrdersOptionsEnabled { get; private set; }
        public IChartBooleanOptionViewModel TickVolumeOption { get; }
        public IChartBooleanOptionViewModel PeriodSeparatorsOption { get; }
        public IChartBooleanOptionViewModel GridOption { get; }
        public IChartBooleanOptionViewModel BidOption { get; }
        public IChartBooleanOptionViewModel AskOption { get; }
        public IChartBooleanOptionViewModel TargetsOption { get; }
        public IChartBooleanOptionViewModel PositionsOption { get; }
        public IChartBooleanOptionViewModel OrdersOption { get; }
        public IChartBooleanOptionViewModel IndicatorTitlesOption { get; }
        public IChartBooleanOptionViewModel PriceAlertsOption { get; }
        public IChartBooleanOptionViewModel ManualDrawingPlacementOption { get; }
        public IMagnetTypeOptionViewModel MagnetTypeOption { get; }
        public IChartBooleanOptionViewModel VibrationOption { get; }

        public IEnumerable<IChartOptionViewModel> OptionsList { get; private set; }

        private void OnBrokerConfigurationOnCurrentBrokerConfigurationChanged()
        {
            // Refresh re-runs the calculation. Any notification under the IsTargetsOptionEnabled
            // name then comes from the calculated field.
            _isTargetOptionEnabledField.Refresh();
        }

        public override void Dispose()
        {
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnBrokerConfigurationOnCurrentBrokerConfigurationChanged;
            
            // Every option was created in the constructor whatever Initialize later chose, so all
            // thirteen are disposed here, including those never listed.
            TickVolumeOption.Dispose();
            PeriodSeparatorsOption.Dispose();
            GridOption.Dispose();
            BidOption.Dispose();
            AskOption.Dispose();
            TargetsOption.Dispose();
            PositionsOption.Dispose();
            OrdersOption.Dispose();
            IndicatorTitlesOption.Dispose();
            PriceAlertsOption.Dispose();
            ManualDrawingPlacementOption.Dispose();
            MagnetTypeOption.Dispose();
            VibrationOption.Dispose();

            base.Dispose();
        }
    }
}

/*
 * Runs one indicator across two threads. The UI-thread constructor posts work to the main thread,
 * which builds the main-thread instance at once or when the data manager appears, then links its
 * series to the UI-thread ones and starts parameter synchronization back on the UI thread. Dispose
 * sets a flag every later step checks, tears down UI-thread parts directly and main-thread parts
 * on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Indicators.Parameters;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.DataSource;
using Mobile.ViewModels.Chart.Panels.Indicators.DataSeries;
using Mobile.ViewModels.Chart.Panels.Indicators.Lines;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	/// <summary>
	/// The UI-thread side of one indicator on a panel. Created on the UI thread with a UI-thread data series per
	/// output line; once the chart's main-thread data manager exists, a main-thread instance calculates the values on
	/// it and they are copied into these series. Parameters and styles follow the settings.
	/// </summary>
	public sealed class UIThreadIndicatorInstance : IUIThreadIndicatorInstance
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UIThreadIndicatorInstance));

		private readonly IMobileUIThreadChartDataSource _dataSource;
		private readonly IIndicatorDataSeriesSynchronizationServiceFactory _indicatorDataSeriesSynchronizationServiceFactory;
		private readonly ISynchronizeIndicatorLineStylesUIThreadService _lineStylesSynchronization;
		private readonly IMainThreadDispatcher _mainThreadDispatcher;
		/// <summary>
		/// Lazy, so the main-thread factory is only resolved when the first main-thread instance is
		/// built, on the main thread.
		/// </summary>
		private readonly Lazy<IMainThreadIndicatorInstanceFactory> _mainThreadIndicatorInstanceFactory;
		private readonly IPanelContext _panelContext;
		/// <summary>
		/// UI-thread copy of the parameters, seeded from the settings below and later handed to the
		/// parameter synchronization service.
		/// </summary>
		private readonly ParameterValues _parameterValues = new();
		private readonly ISynchronizeIndicatorParameterValuesUIThreadServiceFactory _synchronizeIndicatorParameterValuesUIThreadServiceFactory;
		private readonly IndicatorDataSeries[] _uiThreadDataSeries;
		/// <summary>
		/// Set on the main thread once the data manager exists; stays null if the indicator never
		/// started, which Dispose allows for.
		/// </summary>
		private IIndicatorDataSeriesSynchronizationService _dataSeriesSynchronization;
		private IMainThreadIndicatorInstance _mainThreadInstance;
		private ISynchronizeIndicatorParameterValuesUIThreadService _parameterValuesSynchronization;
		/// <summary>
		/// Volatile because Dispose writes it on the UI thread while main-thread work posted
		/// earlier reads it.
		/// </summary>
		private volatile bool _isDisposed;

		public UIThreadIndicatorInstance(IUIThreadIndicatorSettings settings, IPanelContext panelContext, IMainThreadDispatcher mainThreadDispatcher,
			IUIThreadLineFactory uiThreadLineFactory, IIndicatorDataSeriesFactory indicatorDataSeriesFactory,
			IIndicatorDataSeriesSynchronizationServiceFactory indicatorDataSeriesSynchronizationServiceFactory,
			Lazy<IMainThreadIndicatorInstanceFactory> mainThreadIndicatorInstanceFactory,
			ISynchronizeIndicatorParameterValuesUIThreadServiceFactory synchronizeIndicatorParameterValuesUIThreadServiceFactory,
			ISynchronizeIndicatorLineStylesUIThreadServiceFactory synchronizeIndicatorLineStylesUIThreadServiceFactory,
			Func<IPanelContext, IIndicatorYTransformation> indicatorYTransformationFactory)
		{
			ThreadAssert.IsUI();
			Settings = settings;
			_panelContext = panelContext;
			_mainThreadDispatcher = mainThreadDispatcher;
			_indicatorDataSeriesSynchronizationServiceFactory = indicatorDataSeriesSynchronizationServiceFactory;
			_mainThreadIndicatorInstanceFactory = mainThreadIndicatorInstanceFactory;
			_synchronizeIndicatorParameterValuesUIThreadServiceFactory = synchronizeIndicatorParameterValuesUIThreadServiceFactory;

			// One series per metadata line, in metadata order, each created for the UI thread and
			// tagged with the instance id.
			_uiThreadDataSeries = settings.Metadata.Lines
				.Select(line => indicatorDataSeriesFactory.Create(line, settings.Metadata, settings.InstanceId, ThreadKind.UI))
				.ToArray();
			foreach (var series in _uiThreadDataSeries)
			{
				series.AllValuesChanged += OnAllValuesChanged;
			}

			Lines = new UIThreadLineStyles(settings.LineStyles.Select(uiThreadLineFactory.Create));
			_lineStylesSynchronization = synchronizeIndicatorLineStylesUIThreadServiceFactory.Create(settings, Lines);
			_parameterValues.Update(settings.ParameterValues.ToDictionary(pair => pair.Key, pair => pair.Value));
			YTransformation = indicatorYTransformationFactory(panelContext);

			_dataSource = panelContext.ChartContext.UIThreadChartDataSource;
			// The data manager is checked and, if absent, subscribed to on the main thread, which
			// is also where CreateMainThreadInstance asserts it runs.
			_mainThreadDispatcher.ExecuteAsync(() =>
				{
					if (_dataSource.MainThreadDataManager != null)
					{
						CreateMainThreadInstance(_dataSource.MainThreadDataManager);
					}
					else
					{
						_dataSource.MainThreadDataManagerCreated += CreateMainThreadInstance;
					}
				},
				nameof(UIThreadIndicatorInstance) + ".Start");
		}

		public IUIThreadIndicatorSettings Settings { get; }

		public IReadOnlyList<IndicatorDataSeries> DataSeries => _uiThreadDataSeries;

		public IUIThreadLineStyles Lines { get; }

		public IUIThreadReadOnlyParameterValues ParameterValues => _parameterValues;

		public IIndicatorYTransformation YTransformation { get; }

		public event Action AllValuesChanged;

		private void CreateMainThreadInstance(IMainThreadDataManager mainThreadDataManager)
		{
			ThreadAssert.IsMain();
			// Unsubscribing first means a later creation event cannot call this again, whichever
			// path reached it.
			_dataSource.MainThreadDataManagerCreated -= CreateMainThreadInstance;
			// Nothing is built if Dispose already ran, or if an earlier call already built an
			// instance.
			if (_isDisposed || _mainThreadInstance != null)
			{
				return;
			}

			try
			{
				var chartContext = _panelContext.ChartContext;
				// Parameters are snapshotted from the settings at this moment, which may differ
				// from the copy taken in the constructor.
				_mainThreadInstance = _mainThreadIndicatorInstanceFactory.Value.Create(new MainThreadIndicatorInstanceParameters(Settings.InstanceId,
					chartContext.SymbolName, mainThreadDataManager, Settings.Metadata,
					Settings.ParameterValues.ToDictionary(pair => pair.Key, pair => pair.Value), chartContext.ChartFramePeriodContext));
				// The main-thread series are copied to an array and handed over together with the
				// UI-thread series built in the constructor.
				_dataSeriesSynchronization = _indicatorDataSeriesSynchronizationServiceFactory.Create(_mainThreadInstance.DataSeries.ToArray(), _uiThreadDataSeries);
			}
			catch (Exception e)
			{
				// A failed start is logged and the indicator keeps no calculated values; parameter
				// synchronization is never started.
				_logger.Error(e, $"Failed to start the indicator {Settings.InstanceId}");
				return;
			}

			// A local copy lets the UI-thread callback use this instance without reading the field
			// from another thread.
			var mainThreadInstance = _mainThreadInstance;
			// The parameters are kept in step from the UI thread, where the settings change.
			InfrastructureServices.UIThreadDispatcher.ExecuteAsync(() =>
				{
					// Dispose also runs on the UI thread, so if it came first this check sees the
					// flag and nothing is created.
					if (!_isDisposed)
					{
						_parameterValuesSynchronization = _synchronizeIndicatorParameterValuesUIThreadServiceFactory.Create(Settings, _parameterValues, mainThreadInstance);
					}
				},
				nameof(UIThreadIndicatorInstance) + ".SynchronizeParameters");
		}

		/// <summary>
		/// The series argument is dropped; subscribers learn only that some line changed.
		/// </summary>
		private void OnAllValuesChanged(WritableDataSeries<double> series) => AllValuesChanged.Raise();

		public void Dispose()
		{
			ThreadAssert.IsUI();
			// Set first so work still queued on either thread sees the instance as disposed.
			_isDisposed = true;
			foreach (var series in _uiThreadDataSeries)
			{
				series.AllValuesChanged -= OnAllValuesChanged;
			}

			_lineStylesSynchronization.Dispose();
			_parameterValuesSynchronization?.Dispose();
			_mainThreadDispatcher.ExecuteAsync(() =>
				{
					// Unsubscribes again in case the data manager never appeared; the main-thread
					// objects are disposed on the thread that created them and may be null.
					_dataSource.MainThreadDataManagerCreated -= CreateMainThreadInstance;
					_dataSeriesSynchronization?.Dispose();
					_mainThreadInstance?.Dispose();
				},
				nameof(UIThreadIndicatorInstance) + ".Dispose");
		}
	}
}

/*
 * Holds one named chart's deserialized JSON and exposes its symbol, period, plot type, panels and
 * indicators as properties. The symbol, period, plot type and main-panel-height setters skip
 * unchanged values, write the JSON, call SaveChart and raise a change event. The panel and
 * indicator edit methods change the in-memory JSON but do not call SaveChart themselves. Per-chart
 * services are built lazily from injected factories, several of which receive this context, and
 * Dispose releases only those that were built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Drawings;
using Mobile.Infrastructure.Chart.Settings;
using Mobile.ViewModels.Chart.ChartDispatcher;

namespace Mobile.Infrastructure.Chart;

[Export(InstanceKind.PerDependency, typeof(IChartJsonContext))]
public class ChartJsonContext : IChartJsonContext
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ChartJsonContext");

	private readonly Func<IChartJsonContext, IChartFramePeriodContext> _chartFramePeriodContextFactory;

	private readonly Func<IChartMessageDispatcher> _chartMessageDispatcherFactory;

	private readonly IChartPlotTypeJsonConverter _chartPlotTypeJsonConverter;

	private readonly IChartsPersistenceService _chartsPersistenceService;

	private readonly IFramePeriodJsonConverter _framePeriodJsonConverter;

	private readonly Func<IChartJsonContext, IMainThreadDrawingRepository>
		_mainThreadDrawingRepositoryFactory;

	private readonly Func<IChartJsonContext, IChartMessageDispatcher, IMainThreadIndicatorService>
		_mainThreadIndicatorServiceFactory;

	private readonly IUIThreadDispatcher _uiThreadDispatcher;

	private readonly Func<IChartMessageDispatcher, IUIThreadIndicatorService>
		_uiThreadIndicatorServiceFactory;

	private IChartFramePeriodContext? _chartFramePeriodContext;

	private DateRanges? _dateRanges;

	private IMainThreadDrawingRepository? _mainThreadDrawingRepository;

	private IMainThreadIndicatorService? _mainThreadIndicatorService;

	private IChartMessageDispatcher? _messageDispatcher;

	private IUIThreadIndicatorService? _uiThreadIndicatorService;

	/// <summary>
	/// Stores the arguments, then logs panel and indicator counts and the main panel's size and pin
	/// flag.
	/// </summary>
	public ChartJsonContext(
		string chartName, ChartJson chartJson, IChartMetadata metadata,
		IChartsPersistenceService chartsPersistenceService,
		IFramePeriodJsonConverter framePeriodJsonConverter,
		IChartPlotTypeJsonConverter chartPlotTypeJsonConverter,
		Func<IChartMessageDispatcher> chartMessageDispatcherFactory,
		Func<
			IChartJsonContext,
			IChartMessageDispatcher,
			IMainThreadIndicatorService> mainThreadIndicatorServiceFactory,
		Func<IChartMessageDispatcher, IUIThreadIndicatorService>
			uiThreadIndicatorServiceFactory,
		Func<IChartJsonContext, IMainThreadDrawingRepository>
			mainThreadDrawingRepositoryFactory, IUIThreadDispatcher uiThreadDispatcher,
		Func<IChartJsonContext, IChartFramePeriodContext> chartFramePeriodContextFactory)
	{
		Name = chartName;
		CurrentChart = chartJson;
		Metadata = metadata;
		_chartsPersistenceService = chartsPersistenceService;
		_framePeriodJsonConverter = framePeriodJsonConverter;
		_chartPlotTypeJsonConverter = chartPlotTypeJsonConverter;
		_chartMessageDispatcherFactory = chartMessageDispatcherFactory;
		_mainThreadIndicatorServiceFactory = mainThreadIndicatorServiceFactory;
		_uiThreadIndicatorServiceFactory = uiThreadIndicatorServiceFactory;
		_mainThreadDrawingRepositoryFactory = mainThreadDrawingRepositoryFactory;
		_uiThreadDispatcher = uiThreadDispatcher;
		_chartFramePeriodContextFactory = chartFramePeriodContextFactory;

		_logger.Info(
			$"Panels count: {CurrentChart.ChartPanels?.Count}, Indicators count: {CurrentChart.Indicators?.Count}");
		// Reading MainChartPanel here means construction throws when no panel has IsMainChartPanel
		// set to true.
		_logger.Info(
			$"Main panel height:{MainChartPanel.Mobile.NotNull().Size.NotNull()}");
		_logger.Info(
			$"Main panel is pinned:{MainChartPanel.Mobile.NotNull().IsPinned}");
	}

	/// <summary>
	/// Created on first use and then cached, so both indicator services get the same dispatcher
	/// instance.
	/// </summary>
	private IChartMessageDispatcher MessageDispatcher =>
		_messageDispatcher ??= _chartMessageDispatcherFactory.Invoke();

	private GeneralSettingsJson GeneralSettings => CurrentChart.GeneralSettings.NotNull();


	public string Name { get; }

	public ChartJson CurrentChart { get; }

	public IChartMetadata Metadata { get; }

	public string SymbolName
	{
		get => GeneralSettings.SymbolName.NotNull();

		// An unchanged name returns early with no save and no event. Otherwise the JSON is saved
		// before SymbolNameChanged is raised.
		set
		{
			if (GeneralSettings.SymbolName == value)
			{
				return;
			}

			GeneralSettings.SymbolName = value;

			SaveChart();

			SymbolNameChanged.Raise();
		}
	}

	public ChartFramePeriod Period
	{
		get => _framePeriodJsonConverter.FromJson(GeneralSettings.Period);
		// The comparison is made on the converted JSON form, so any two values that ToJson maps to
		// the same JSON count as unchanged.
		set
		{
			var periodInJson = _framePeriodJsonConverter.ToJson(value);

			if (GeneralSettings.Period == periodInJson)
			{
				return;
			}

			GeneralSettings.Period = periodInJson;

			SaveChart();

			PeriodChanged.Raise();
		}
	}

	public ChartPlotType ChartPlotType
	{
		get => _chartPlotTypeJsonConverter.FromJson(GeneralSettings.ChartType);
		set
		{
			var plotTypeInJson = _chartPlotTypeJsonConverter.ToJson(value);

			if (GeneralSettings.ChartType == plotTypeInJson)
			{
				return;
			}

			GeneralSettings.ChartType = plotTypeInJson;

			SaveChart();

			ChartPlotTypeUpdated.Raise();
		}
	}

	public DateRanges? ChartDateRange
	{
		get => _dateRanges;
		// The date range lives only in this field. It is neither written to the JSON nor saved,
		// and ChartDateRangeUpdated fires on every set, even when the value is the same.
		set
		{
			_dateRanges = value;
			ChartDateRangeUpdated.Raise();
		}
	}

	public ChartOptionsJson ChartOptions => CurrentChart.ChartOptions.NotNull();

	public IEnumerable<ChartPanelJson> ChartPanels => CurrentChart.ChartPanels.NotNull();

	public IEnumerable<IndicatorJson> ChartIndicators => CurrentChart.Indicators.NotNull();

	/// <summary>
	/// Looked up again on every read. First returns the first panel flagged as main. If none
	/// exists, the catch logs the panel list, or that it is null, and rethrows the original
	/// exception.
	/// </summary>
	public ChartPanelJson MainChartPanel
	{
		get
		{
			try
			{
				return CurrentChart.ChartPanels.NotNull().First(x => x.IsMainChartPanel == true);
			}
			catch (Exception)
			{
				if (CurrentChart.ChartPanels == null)
				{
					_logger.Info("ChartPanels is null");
				}
				else
				{
					_logger.Info($"Chart has {CurrentChart.ChartPanels.Count} panels");
					foreach (var chartPanel in CurrentChart.ChartPanels.NotNull())
					{
						_logger.Info(
							$"Is main chart panel: {chartPanel.IsMainChartPanel}, panel id: {chartPanel.PanelId}");
					}
				}

				throw;
			}
		}
	}

	/// <summary>
	/// Lazy sequence: MainChartPanel is looked up again for each indicator while it is enumerated.
	/// </summary>
	public IEnumerable<IndicatorJson> MainPanelChartIndicators =>
		CurrentChart.Indicators.NotNull()
			.Where(x => x.Data.NotNull().PanelId == MainChartPanel.NotNull().PanelId);

	/// <summary>
	/// The factory runs on first access only. Later reads return the cached instance, which is
	/// disposed in Dispose.
	/// </summary>
	public IChartFramePeriodContext ChartFramePeriodContext =>
		_chartFramePeriodContext ??= _chartFramePeriodContextFactory.Invoke(this);

	public IMainThreadIndicatorService MainThreadIndicatorService =>
		_mainThreadIndicatorService ??= _mainThreadIndicatorServiceFactory.Invoke(
			this, MessageDispatcher);

	public IUIThreadIndicatorService UIThreadIndicatorService =>
		_uiThreadIndicatorService ??= _uiThreadIndicatorServiceFactory.Invoke(MessageDispatcher);

	public IMainThreadDrawingRepository MainThreadDrawingRepository =>
		_mainThreadDrawingRepository ??= _mainThreadDrawingRepositoryFactory.Invoke(this);

	public decimal MainPanelHeightPercentage
	{
		get => MainChartPanel.Mobile.NotNull().Size.NotNull();
		// Unlike the other setters, this one raises its event before SaveChart, so handlers run
		// before the save is started.
		set
		{
			if (MainChartPanel.Mobile.NotNull().Size.NotNull() == value)
			{
				return;
			}

			MainChartPanel.Mobile.NotNull().Size = value;

			MainPanelHeightPercentageUpdated.Raise();

			SaveChart();

			_logger.Info($"MainPanelHeightPercentage changed to {value}");
		}
	}

	public event Action? CurrentChartChanged;

	public event Action? SymbolNameChanged;

	public event Action? PeriodChanged;

	public event Action? ChartPlotTypeUpdated;

	public event Action? ChartDateRangeUpdated;

	public event Action? UIThreadChartFramePeriodSameButDateRangeUpdated;

	public event Action? OptionsUpdated;

	public event Action? IndicatorsUpdated;

	public event Action? MainPanelHeightPercentageUpdated;

	/// <summary>
	/// The persistence result is passed to IgnoreResult. Nothing is returned to the caller, and no
	/// outcome is reported here.
	/// </summary>
	public void SaveChart()
	{
		_chartsPersistenceService.SaveChart(Name, CurrentChart).IgnoreResult();
	}

	/// <summary>
	/// Raises the change events so listeners can refresh everything. SymbolNameChanged,
	/// ChartDateRangeUpdated and the UI-thread date-range event are not included.
	/// </summary>
	public void RaiseEvents()
	{
		CurrentChartChanged.Raise();
		PeriodChanged.Raise();
		ChartPlotTypeUpdated.Raise();
		OptionsUpdated.Raise();
		MainPanelHeightPercentageUpdated.Raise();
		IndicatorsUpdated.Raise();
	}

	public void RaiseOptionsUpdated()
	{
		OptionsUpdated.Raise();
	}

	/// <summary>
	/// Queued on the UI dispatcher at Critical priority and not awaited, so handlers run later on
	/// the UI thread.
	/// </summary>
	public void RaiseFramePeriodSameButDateRangeUpdatedUIThread()
	{
		_uiThreadDispatcher.ExecuteAsync(
			() => { UIThreadChartFramePeriodSameButDateRangeUpdated.Raise(); },
			"ChartFramePeriodContext.UIThreadChartFramePeriodSameButDateRangeUpdated",
			DispatcherPriority.Critical, PublicCancellationToken.None);
	}

	/// <summary>
	/// Appends to the indicator list without a duplicate check and without saving.
	/// </summary>
	public void AddChartIndicator(IndicatorJson indicatorJson)
	{
		AddChartItems(null, [indicatorJson]);
	}

	public IEnumerable<IndicatorJson> GetPanelIndicators(ChartPanelJson panelJson)
	{
		return CurrentChart.Indicators.NotNull()
			.Where(x => x.Data?.PanelId == panelJson.PanelId);
	}

	/// <summary>
	/// Panels are appended first, then indicators, in the order given. A null array is skipped.
	/// Duplicates are not checked.
	/// </summary>
	public void AddChartItems(ChartPanelJson[]? chartPanels, IndicatorJson[]? indicators)
	{
		if (chartPanels != null)
		{
			foreach (var chartPanel in chartPanels)
			{
				CurrentChart.ChartPanels.NotNull().Add(chartPanel);
			}
		}

		if (indicators != null)
		{
			foreach (var indicator in indicators)
			{
				CurrentChart.Indicators.NotNull().Add(indicator);
			}
		}
	}

	/// <summary>
	/// An indicator on the main panel is removed and returned without touching any panel. For any
	/// other indicator, its panel is also removed once no indicator refers to it. For example, if
	/// panel P holds A and B, removing A keeps P and removing B then removes P. Returns null when
	/// the id is not found.
	/// </summary>
	public IndicatorJson? RemoveIndicator(string instanceId)
	{
		var mainPanelIndicator = MainPanelChartIndicators
			.FirstOrDefault(x => x.Data.NotNull().IndicatorId == instanceId);

		if (mainPanelIndicator != null)
		{
			CurrentChart.Indicators.NotNull().Remove(mainPanelIndicator);

			return mainPanelIndicator;
		}

		var indicator = CurrentChart.Indicators.NotNull().FirstOrDefault(
			x => x.Data.NotNull().IndicatorId == instanceId);

		if (indicator != null)
		{
			CurrentChart.Indicators.NotNull().Remove(indicator);

			if (CurrentChart.Indicators.NotNull().All(
					x => x.Data.NotNull().PanelId != indicator.Data.NotNull().PanelId))
			{
				var chartPanel = CurrentChart.ChartPanels.NotNull().FirstOrDefault(
					x => x.PanelId == indicator.Data.NotNull().PanelId);

				if (chartPanel != null)
				{
					CurrentChart.ChartPanels.NotNull().Remove(chartPanel);
				}
			}
		}

		return indicator;
	}

	/// <summary>
	/// The filter never selects the main panel, yet indicators whose PanelId equals groupId are
	/// removed either way. SingleOrDefault throws if two non-main panels share the id.
	/// </summary>
	public void RemovePanel(string groupId)
	{
		var group = CurrentChart.ChartPanels.NotNull().SingleOrDefault(
			x => x.IsMainChartPanel != true && x.PanelId == groupId);

		if (group != null)
		{
			CurrentChart.ChartPanels.NotNull().Remove(group);
		}

		// ToArray takes a snapshot so that removing items does not modify the list being
		// enumerated.
		foreach (var indicatorJson in CurrentChart.Indicators.NotNull()
			         .Where(x => x.Data.NotNull().PanelId == groupId)
			         .ToArray())
		{
			CurrentChart.Indicators.NotNull().Remove(indicatorJson);
		}
	}

	/// <summary>
	/// A null groupId moves the indicator to the main panel. The source panel is kept even if it is
	/// left empty; RemoveEmptyPanels can drop it later. An unknown id does nothing.
	/// </summary>
	public void MoveIndicatorToGroup(string instanceId, string? groupId)
	{
		var indicator = CurrentChart.Indicators.NotNull().SingleOrDefault(
			x => x.Data.NotNull().IndicatorId == instanceId);

		if (indicator != null)
		{
			indicator.Data.NotNull().PanelId = groupId ?? MainChartPanel.PanelId;
		}
	}

	/// <summary>
	/// Uses null-conditional access, so a missing list or missing Data yields null instead of
	/// failing. SingleOrDefault still throws on duplicate ids.
	/// </summary>
	public IndicatorJson? FindIndicator(string instanceId)
	{
		return CurrentChart.Indicators?.SingleOrDefault(x => x.Data?.IndicatorId == instanceId);
	}

	public ChartPanelJson? FindPanel(string groupId)
	{
		return CurrentChart.ChartPanels?.SingleOrDefault(x => x.PanelId == groupId);
	}

	/// <summary>
	/// Removes every non-main panel that no indicator refers to. The snapshot taken with ToArray
	/// lets the removal loop edit the panel list.
	/// </summary>
	public void RemoveEmptyPanels()
	{
		foreach (var chartPanelJson in CurrentChart.ChartPanels.NotNull()
			         .Where(
				         x => x.IsMainChartPanel != true
				              && !CurrentChart.Indicators.NotNull()
					              .Any(y => y.Data.NotNull().PanelId == x.PanelId)).ToArray())
		{
			CurrentChart.ChartPanels.NotNull().Remove(chartPanelJson);
		}
	}

	/// <summary>
	/// Only services that were actually created are disposed. The UI-thread indicator service is
	/// disposed through the UI dispatcher, so its disposal may finish after this method returns.
	/// </summary>
	public void Dispose()
	{
		_mainThreadIndicatorService?.Dispose();
		_uiThreadDispatcher.ExecuteAsync(
			() => { _uiThreadIndicatorService?.Dispose(); }, "ChartJsonContext.Dispose",
			DispatcherPriority.Critical, CancellationToken.None);
		_mainThreadDrawingRepository?.Dispose();
		_chartFramePeriodContext?.Dispose();
	}
}

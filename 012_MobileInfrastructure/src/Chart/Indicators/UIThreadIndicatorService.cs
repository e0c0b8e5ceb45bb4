using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.ChartDispatcher;

namespace Mobile.Infrastructure.Chart.Indicators;

/// <summary>
/// Mirrors the main thread's indicator groups for the chart's UI. The main group's indicators are
/// the on-chart indicators; the other groups are the indicator panels. Settings and groups keep
/// their instances across updates, matched by instance id and group id.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IUIThreadIndicatorService))]
public class UIThreadIndicatorService : IUIThreadIndicatorService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UIThreadIndicatorService));

	private readonly RepositoryItemsCollection<UIThreadIndicatorGroup> _indicatorGroups = new(ThreadKind.UI);
	private readonly RepositoryItemsCollection<UIThreadIndicatorSettings> _onChartIndicators = new(ThreadKind.UI);
	private bool _isDisposed;

	public UIThreadIndicatorService(IChartMessageDispatcher messageDispatcher)
	{
		messageDispatcher.Subscribe<IndicatorGroupsUpdatedMessage>(OnIndicatorGroupsUpdated);
		// Groups sent before this service existed were held back for want of a subscriber.
		messageDispatcher.ReceiveAllMessages();
	}

	public IRepositoryItems<UIThreadIndicatorSettings> OnChartIndicators => _onChartIndicators;

	public IRepositoryItems<UIThreadIndicatorGroup> IndicatorGroups => _indicatorGroups;

	public decimal MainPanelHeightPercentage { get; private set; }

	public event Action? IndicatorGroupsSortingChanged;

	public event Action? MainPanelHeightPercentageChanged;

	public void Dispose()
	{
		_isDisposed = true;
		_onChartIndicators.Clear();
		_indicatorGroups.Clear();
	}

	private void OnIndicatorGroupsUpdated(IndicatorGroupsUpdatedMessage message)
	{
		if (_isDisposed)
		{
			return;
		}

		var mainGroup = message.Groups.FirstOrDefault(x => x.IsMainGroup);

		if (mainGroup != null && MainPanelHeightPercentage != mainGroup.HeightPercentage)
		{
			MainPanelHeightPercentage = mainGroup.HeightPercentage;
			MainPanelHeightPercentageChanged.Raise();
		}

		Sync(_onChartIndicators, mainGroup != null ? message.IndicatorsOf(mainGroup) : Enumerable.Empty<IMainThreadIndicatorSettings>());

		var panels = message.Groups.Where(x => !x.IsMainGroup).ToList();
		var oldOrder = _indicatorGroups.OrderBy(x => x.SortOrder).Select(x => x.Id).ToList();

		_indicatorGroups.RemoveRange(_indicatorGroups.Where(x => panels.All(p => p.Id != x.Id)).ToList());

		var added = new List<UIThreadIndicatorGroup>();

		foreach (var panel in panels)
		{
			var group = _indicatorGroups.FirstOrDefault(x => x.Id == panel.Id);

			if (group == null)
			{
				group = new UIThreadIndicatorGroup(panel.Id, panel.SortOrder, panel.HeightPercentage);
				added.Add(group);
			}
			else
			{
				group.UpdateSortOrder(panel.SortOrder);

				if (group.HeightPercentage != panel.HeightPercentage)
				{
					group.UpdateHeightPercentage(panel.HeightPercentage);
				}
			}

			Sync(group.Indicators, message.IndicatorsOf(panel));
		}

		// The groups are filled before they are announced, so listeners see their indicators.
		_indicatorGroups.AddRange(added);

		_logger.Info($"Mirrored: on-chart indicators {_onChartIndicators.Count}, indicator panels {_indicatorGroups.Count}");

		if (!oldOrder.SequenceEqual(_indicatorGroups.OrderBy(x => x.SortOrder).Select(x => x.Id)))
		{
			IndicatorGroupsSortingChanged.Raise();
		}
	}

	/// <summary>
	/// Brings a UI-thread list in line with the main thread's indicators of one group.
	/// </summary>
	private static void Sync(
		IRepositoryItemsCollection<UIThreadIndicatorSettings> target,
		IEnumerable<IMainThreadIndicatorSettings> source)
	{
		var sourceList = source.ToList();

		target.RemoveRange(target.Where(x => sourceList.All(s => s.InstanceId != x.InstanceId)).ToList());

		var added = new List<UIThreadIndicatorSettings>();

		foreach (var settings in sourceList)
		{
			var existing = target.FirstOrDefault(x => x.InstanceId == settings.InstanceId);

			if (existing == null)
			{
				added.Add(new UIThreadIndicatorSettings(
					settings.Metadata, settings.InstanceId,
					settings.ParameterValues.ToDictionary(x => x.Key, x => x.Value),
					settings.LineStyles.Select(ToLineStyle).ToList(), settings.SortOrder));

				continue;
			}

			IMutableIndicatorSettings mutable = existing;

			if (existing.SortOrder != settings.SortOrder)
			{
				mutable.UpdateSortOrder(settings.SortOrder);
			}

			if (!existing.ParameterValues.OrderBy(x => x.Key)
				    .SequenceEqual(settings.ParameterValues.OrderBy(x => x.Key)!))
			{
				mutable.UpdateParameterValues(
					settings.ParameterValues.ToDictionary(x => x.Key, x => x.Value));
			}

			foreach (var lineStyle in settings.LineStyles)
			{
				var current = existing.LineStyles.FirstOrDefault(x => x.Metadata == lineStyle.Metadata);

				if (current == null || !current.Argb.Equals(lineStyle.Argb) || current.LineDash != lineStyle.LineDash
				    || current.LineWidth != lineStyle.LineWidth)
				{
					mutable.UpdateStyle(lineStyle);
				}
			}
		}

		target.AddRange(added);
	}

	private static IndicatorLineStyle ToLineStyle(IIndicatorLineStyle lineStyle) =>
		new(lineStyle.Metadata, lineStyle.Argb, lineStyle.LineDash, lineStyle.LineWidth);
}

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.ChartDispatcher;
using Mobile.ViewModels.Chart.Settings;

namespace Mobile.Infrastructure.Chart.Indicators;

/// <summary>
/// Keeps a chart's indicators on the main thread. The chart JSON is the record: every change is
/// made there, saved, and the groups are built again from it and sent to the UI thread.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IMainThreadIndicatorService))]
public class MainThreadIndicatorService : IMainThreadIndicatorService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MainThreadIndicatorService));

	private const decimal NewPanelShare = 0.25m;

	private readonly IChartJsonContext _chartJsonContext;
	private readonly IDefaultIndicatorJsonFactory _defaultIndicatorJsonFactory;
	private readonly RepositoryItemsCollection<IMainThreadIndicatorGroup> _groups = new();
	private readonly IIndicatorRegistry _indicatorRegistry;
	private readonly IChartMessageDispatcher _messageDispatcher;

	public MainThreadIndicatorService(
		IChartJsonContext chartJsonContext, IChartMessageDispatcher messageDispatcher,
		IIndicatorRegistry indicatorRegistry, IDefaultIndicatorJsonFactory defaultIndicatorJsonFactory)
	{
		_chartJsonContext = chartJsonContext;
		_messageDispatcher = messageDispatcher;
		_indicatorRegistry = indicatorRegistry;
		_defaultIndicatorJsonFactory = defaultIndicatorJsonFactory;

		Rebuild();
	}

	public IRepositoryItems<IMainThreadIndicatorGroup> IndicatorGroups => _groups;

	public void AddIndicator(IndicatorMetadata metadata)
	{
		var indicatorJson = _defaultIndicatorJsonFactory.Create(Guid.NewGuid().ToString(), metadata);
		var data = indicatorJson.Data.NotNull();
		data.Visible = true;

		if (metadata.IsOverlay)
		{
			data.PanelId = _chartJsonContext.MainChartPanel.PanelId;
			data.Order = NextIndicatorOrder(data.PanelId);
			_chartJsonContext.AddChartIndicator(indicatorJson);
		}
		else
		{
			var panel = NewPanel();
			data.PanelId = panel.PanelId;
			data.Order = 1;
			_chartJsonContext.AddChartItems([panel], [indicatorJson]);
		}

		Commit();
	}

	public void RemoveIndicator(string instanceId)
	{
		var panelId = _chartJsonContext.FindIndicator(instanceId)?.Data?.PanelId;
		var panel = panelId == null ? null : _chartJsonContext.FindPanel(panelId);

		if (_chartJsonContext.RemoveIndicator(instanceId) == null)
		{
			return;
		}

		// RemoveIndicator drops the panel it emptied; its height goes back to the main panel.
		if (panel != null && !_chartJsonContext.ChartPanels.Contains(panel))
		{
			GiveHeightToMainPanel(panel);
		}

		Commit();
	}

	public void RemoveGroup(string groupId)
	{
		var panel = _chartJsonContext.FindPanel(groupId);

		_chartJsonContext.RemovePanel(groupId);

		if (panel != null && panel.IsMainChartPanel != true)
		{
			GiveHeightToMainPanel(panel);
		}

		Commit();
	}

	public void MoveToGroup(string instanceId, string groupId, string previousIndicatorInstanceId = null)
	{
		var indicatorJson = _chartJsonContext.FindIndicator(instanceId);

		if (indicatorJson == null)
		{
			return;
		}

		var oldPanel = _chartJsonContext.FindPanel(indicatorJson.Data.NotNull().PanelId ?? string.Empty);

		_chartJsonContext.MoveIndicatorToGroup(instanceId, groupId);

		// The moved indicator goes right after the previous one, or first when there is none.
		var panelIndicators = _chartJsonContext.GetPanelIndicators(_chartJsonContext.FindPanel(groupId).NotNull())
			.Where(x => x != indicatorJson)
			.OrderBy(x => x.Data?.Order ?? 0)
			.ToList();
		var previousIndex = panelIndicators.FindIndex(x => x.Data?.IndicatorId == previousIndicatorInstanceId);
		panelIndicators.Insert(previousIndex + 1, indicatorJson);

		for (var i = 0; i < panelIndicators.Count; i++)
		{
			panelIndicators[i].Data.NotNull().Order = i + 1;
		}

		RemoveIfEmpty(oldPanel);

		Commit();
	}

	public void MoveToNewGroup(string instanceId)
	{
		var indicatorJson = _chartJsonContext.FindIndicator(instanceId);

		if (indicatorJson == null)
		{
			return;
		}

		var oldPanel = _chartJsonContext.FindPanel(indicatorJson.Data.NotNull().PanelId ?? string.Empty);
		var panel = NewPanel();
		_chartJsonContext.AddChartItems([panel], null);
		_chartJsonContext.MoveIndicatorToGroup(instanceId, panel.PanelId);
		indicatorJson.Data.NotNull().Order = 1;

		RemoveIfEmpty(oldPanel);

		Commit();
	}

	public int UpdateSortOrder(string indicatorInstanceId, int sortOrder)
	{
		var indicatorJson = _chartJsonContext.FindIndicator(indicatorInstanceId);

		if (indicatorJson?.Data == null)
		{
			return sortOrder;
		}

		indicatorJson.Data.Order = sortOrder;
		Commit();

		return sortOrder;
	}

	public int UpdateGroupSortOrder(string groupId, int sortOrder)
	{
		var panel = _chartJsonContext.FindPanel(groupId);

		if (panel == null)
		{
			return sortOrder;
		}

		panel.Order = sortOrder;
		Commit();

		return sortOrder;
	}

	public void UpdateLineColor(string indicatorInstanceId, string lineType, Argb argb)
	{
		UpdateLine(indicatorInstanceId, lineType, line => line.Color = argb);
	}

	public void UpdateLineDash(string indicatorInstanceId, string lineType, int lineDash)
	{
		UpdateLine(indicatorInstanceId, lineType, line => line.Stroke = (StrokeType)lineDash);
	}

	public void UpdateLineWidth(string indicatorInstanceId, string lineType, int lineWidth)
	{
		UpdateLine(indicatorInstanceId, lineType, line => line.Width = lineWidth);
	}

	public void UpdateParameterValue(string indicatorInstanceId, string parameterName, object parameterValue)
	{
		var indicatorJson = _chartJsonContext.FindIndicator(indicatorInstanceId);

		if (indicatorJson == null)
		{
			return;
		}

		(indicatorJson.Parameters ??= new Dictionary<string, object?>())[parameterName] = parameterValue;
		Commit();
	}

	public void UpdateMainPanelHeightPercentage(decimal heightPercentage)
	{
		// The chart context saves the height itself.
		_chartJsonContext.MainPanelHeightPercentage = heightPercentage;
		Rebuild();
	}

	public void UpdateGroupHeightPercentage(string groupId, decimal heightPercentage)
	{
		var panel = _chartJsonContext.FindPanel(groupId);

		if (panel == null)
		{
			return;
		}

		(panel.Mobile ??= new ChartPanelMobileJson()).Size = heightPercentage;
		Commit();
	}

	public void Dispose()
	{
		_groups.Clear();
	}

	private void UpdateLine(string indicatorInstanceId, string lineType, Action<IndicatorLineJson> update)
	{
		var indicatorJson = _chartJsonContext.FindIndicator(indicatorInstanceId);

		if (indicatorJson == null)
		{
			return;
		}

		var lines = indicatorJson.Lines ??= new Dictionary<string, IndicatorLineJson>();

		if (!lines.TryGetValue(lineType, out var line))
		{
			line = new IndicatorLineJson { Visible = true };
			lines[lineType] = line;
		}

		update(line);
		Commit();
	}

	private int NextIndicatorOrder(string? panelId) =>
		_chartJsonContext.ChartIndicators.Where(x => x.Data?.PanelId == panelId)
			.Select(x => x.Data?.Order ?? 0).DefaultIfEmpty(0).Max() + 1;

	/// <summary>
	/// A new panel goes below the others and takes its height from the main panel.
	/// </summary>
	private ChartPanelJson NewPanel()
	{
		var mainPanel = _chartJsonContext.MainChartPanel;
		var mainSize = mainPanel.Mobile?.Size ?? 1m;
		var size = Math.Min(NewPanelShare, mainSize / 2);
		(mainPanel.Mobile ??= new ChartPanelMobileJson()).Size = mainSize - size;

		return new ChartPanelJson
		{
			PanelId = Guid.NewGuid().ToString(),
			Order = _chartJsonContext.ChartPanels.Select(x => x.Order ?? 0).DefaultIfEmpty(0).Max() + 1,
			IsMainChartPanel = false,
			Mobile = new ChartPanelMobileJson { IsPinned = false, Size = size }
		};
	}

	private void RemoveIfEmpty(ChartPanelJson? panel)
	{
		if (panel == null || panel.IsMainChartPanel == true || _chartJsonContext.GetPanelIndicators(panel).Any())
		{
			return;
		}

		_chartJsonContext.RemovePanel(panel.PanelId.NotNull());
		GiveHeightToMainPanel(panel);
	}

	private void GiveHeightToMainPanel(ChartPanelJson removedPanel)
	{
		var mainPanel = _chartJsonContext.MainChartPanel;
		(mainPanel.Mobile ??= new ChartPanelMobileJson()).Size =
			(mainPanel.Mobile.Size ?? 0m) + (removedPanel.Mobile?.Size ?? 0m);
	}

	private void Commit()
	{
		_chartJsonContext.SaveChart();
		Rebuild();
	}

	/// <summary>
	/// Builds the groups from the chart JSON: the main panel first, then the other panels by their
	/// order. Indicators whose type is unknown are left out.
	/// </summary>
	private void Rebuild()
	{
		var groups = new List<IMainThreadIndicatorGroup>();

		foreach (var panel in _chartJsonContext.ChartPanels
			         .OrderBy(x => x.IsMainChartPanel == true ? 0 : 1)
			         .ThenBy(x => x.Order ?? 0))
		{
			var group = new MainThreadIndicatorGroup(
				panel.PanelId.NotNull(), panel.Order ?? 0, panel.Mobile?.Size ?? 0m,
				panel.IsMainChartPanel == true);

			foreach (var indicatorJson in _chartJsonContext.GetPanelIndicators(panel)
				         .OrderBy(x => x.Data?.Order ?? 0))
			{
				var settings = CreateSettings(indicatorJson);

				if (settings != null)
				{
					group.AddIndicator(settings);
				}
			}

			groups.Add(group);
		}

		_groups.Clear();
		_groups.AddRange(groups);

		_messageDispatcher.Publish(new IndicatorGroupsUpdatedMessage(groups));
		_logger.Info($"Indicator groups: {groups.Count}, indicators: {groups.Sum(x => x.Indicators.Count)}");
	}

	private IMainThreadIndicatorSettings? CreateSettings(IndicatorJson indicatorJson)
	{
		var metadata = _indicatorRegistry.IndicatorMetadatas.FirstOrDefault(
			               x => x.TypeGuid.ToString() == indicatorJson.TypeId)
		               ?? _indicatorRegistry.IndicatorMetadatas.FirstOrDefault(
			               x => x.Type?.Name == indicatorJson.TypeName || x.Name == indicatorJson.TypeName);

		if (metadata == null || indicatorJson.Data?.IndicatorId == null)
		{
			return null;
		}

		// Values missing from the JSON take the metadata's defaults.
		var parameterValues = metadata.GetDefaultParameterValues().ToDictionary(x => x.Key, x => x.Value);

		foreach (var parameter in indicatorJson.Parameters ?? [])
		{
			parameterValues[parameter.Key] = parameter.Value!;
		}

		var lineStyles = metadata.Lines.Select(
				lineMetadata =>
				{
					var lineJson = indicatorJson.Lines?.GetValueOrDefault(lineMetadata.JsonPropertyName);

					return (IIndicatorLineStyle)new IndicatorLineStyle(
						lineMetadata, lineJson?.Color ?? lineMetadata.Argb, (int)(lineJson?.Stroke ?? StrokeType.Solid),
						lineJson?.Width ?? (int)lineMetadata.Thickness);
				})
			.ToList();

		return new MainThreadIndicatorSettings(
			metadata, indicatorJson.Data.IndicatorId, parameterValues, lineStyles, indicatorJson.Data.Order ?? 0);
	}
}

using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

/// <summary>
/// The panel's content as plain text beside its drawing: its plot type, how many bars it holds, the last bar's open time and prices,
/// the open times of the first and last bars on screen (the view port's),
/// the panel's title lines (the bar's values and each indicator's) and the chart's drawings (a drawing still to be
/// placed marked so; a placed line with its prices, a risk/reward one with its side, entry, stop and target), as the panel's view model gives them. It is refreshed whenever the
/// panel asks for a redraw, its view port moves or its bars, title lines or drawings change.
/// </summary>
[Register("mirinex.PanelSummaryView")]
public class PanelSummaryView : TextView
{
	private IPanelViewModel? _panelViewModel;
	private IUIThreadReadOnlyDataManager? _dataManager;

	public PanelSummaryView(Context context, IAttributeSet? attrs = null) : base(context, attrs)
	{
	}

	public IPanelViewModel? PanelViewModel
	{
		get => _panelViewModel;
		set
		{
			if (_panelViewModel != null)
			{
				_panelViewModel.RedrawRequired -= Refresh;
				_panelViewModel.ChartContext.ViewPort.Changed -= Refresh;
				_panelViewModel.PlotTypeViewModel.PropertyChanged -= OnPlotTypeChanged;
				_panelViewModel.ChartContext.UIThreadDrawingRepository.Items.Changed -= Refresh;
				if (_panelViewModel.TitleCollectionViewModel != null)
					_panelViewModel.TitleCollectionViewModel.Titles.CollectionChanged -= OnTitlesChanged;
				_dataManager!.AllDataSeriesChanged -= Refresh;
				_dataManager.SingleItemChanged -= OnSingleItemChanged;
			}

			_panelViewModel = value;
			_dataManager = value?.ChartContext.UIThreadDataManager;

			if (_panelViewModel != null)
			{
				_panelViewModel.RedrawRequired += Refresh;
				_panelViewModel.ChartContext.ViewPort.Changed += Refresh;
				_panelViewModel.PlotTypeViewModel.PropertyChanged += OnPlotTypeChanged;
				_panelViewModel.ChartContext.UIThreadDrawingRepository.Items.Changed += Refresh;
				if (_panelViewModel.TitleCollectionViewModel != null)
					_panelViewModel.TitleCollectionViewModel.Titles.CollectionChanged += OnTitlesChanged;
				_dataManager!.AllDataSeriesChanged += Refresh;
				_dataManager.SingleItemChanged += OnSingleItemChanged;
			}

			Refresh();
		}
	}

	private void OnSingleItemChanged(SingleItemChangedEventArgs args) => Refresh();

	private void OnTitlesChanged(object? sender, NotifyCollectionChangedEventArgs args) => Refresh();

	private void OnPlotTypeChanged(object? sender, PropertyChangedEventArgs args) => Refresh();

	private void Refresh()
	{
		if (_panelViewModel == null || _dataManager == null)
		{
			Text = string.Empty;
			return;
		}

		var count = _dataManager.RecordCount;
		var lines = count == 0
			? [$"{_panelViewModel.PlotTypeViewModel.PlotType}, no bars"]
			: new[] { string.Format(CultureInfo.InvariantCulture, "{0}, {1} bars, last {2:yyyy-MM-dd HH:mm} O {3} H {4} L {5} C {6}",
				_panelViewModel.PlotTypeViewModel.PlotType, count,
				_dataManager.OpenTime[count - 1].DateTime, _dataManager.Open[count - 1], _dataManager.High[count - 1],
				_dataManager.Low[count - 1], _dataManager.Close[count - 1]), Shown(count) }.ToList();
		lines.AddRange((_panelViewModel.TitleCollectionViewModel?.Titles.AsEnumerable() ?? []).Select(title =>
			string.Join(" ", new[] { title.Title }.Concat(title.Values.Where(v => v.IsVisible).Select(v => v.DisplayValue)).Where(s => !string.IsNullOrEmpty(s)))));
		var drawings = _panelViewModel.ChartContext.UIThreadDrawingRepository.Items
			.Select(d => d.IsPrototype ? $"{d.DrawingType} (to place)" : $"{d.DrawingType}{Prices(d)}{Settings(d)}{Levels(d)}").ToArray();
		if (drawings.Length > 0)
		{
			lines.Add("Drawings: " + string.Join(", ", drawings));
		}

		Text = string.Join("\n", lines.Where(l => l.Length > 0));
	}

	// The bars on screen: from the view port's first bar, as many as it shows.
	private string Shown(int count)
	{
		var viewPort = _panelViewModel!.ChartContext.ViewPort;
		var first = System.Math.Clamp(viewPort.XCoordinate.Index, 0, count - 1);
		var last = System.Math.Clamp(first + viewPort.VisibleRecordCount - 1, first, count - 1);
		return string.Format(CultureInfo.InvariantCulture, "shown {0:yyyy-MM-dd HH:mm} to {1:yyyy-MM-dd HH:mm}",
			_dataManager!.OpenTime[first].DateTime, _dataManager.OpenTime[last].DateTime);
	}

	// What the drawing is drawn with: a text's words, size, style and colour; another drawing's colour, opacity and switches.
	private static string Settings(IUIThreadDrawing drawing) => drawing switch
	{
		IUIThreadText text => $" \"{text.Text}\" size {text.TextSize}{(text.IsBold ? " bold" : "")}{(text.IsItalic ? " italic" : "")} colour {text.TextArgb} {text.TextColorOpacityPercent}%",
		IUIThreadBeamBase beam => $" colour {beam.Argb} {beam.OpacityPercent}%{(beam.ExtendToInfinity ? " extended" : "")}{(beam.ShowAngle ? " angle" : "")}",
		IUIThreadRiskReward => string.Empty,
		_ => $" colour {drawing.Argb} {drawing.OpacityPercent}%"
	};

	private string Prices(IUIThreadDrawing drawing)
	{
		var digits = _panelViewModel!.ChartContext.SymbolWrapper.UIThreadSymbol?.DigitsInfo.Digits ?? 5;
		string Price(double? price) => price?.ToString("F" + digits, CultureInfo.InvariantCulture) ?? "-";
		return drawing switch
		{
			IUIThreadHorizontalLine line => " " + Price(line.Price),
			IUIThreadBeamBase beam => $" {Price(beam.StartPoint.Price)} to {Price(beam.EndPoint.Price)}",
			IUIThreadFibonacciRetracement retracement => $" {Price(retracement.StartPoint.Price)} to {Price(retracement.EndPoint.Price)}",
			IUIThreadFibonacciArc arc => $" {Price(arc.StartPoint.Price)} to {Price(arc.EndPoint.Price)}",
			IUIThreadFibonacciFan fan => $" {Price(fan.StartPoint.Price)} to {Price(fan.EndPoint.Price)}",
			IUIThreadFibonacciTimezones timezones => $" {Price(timezones.StartPoint.Price)} to {Price(timezones.EndPoint.Price)}",
			IUIThreadFibonacciExpansion expansion => $" {Price(expansion.APoint.Price)}, {Price(expansion.BPoint.Price)}, {Price(expansion.CPoint.Price)}",
			// A buy's target is its top line and its stop its bottom one; a sell's the other way round; then the colours of its sides.
			IUIThreadRiskReward riskReward => $" {riskReward.OrderDirection} {riskReward.OrderType} entry {Price(riskReward.BPoint.Price)}, stop {Price((riskReward.OrderDirection == TradeSide.Buy ? riskReward.CPoint : riskReward.APoint).Price)}, target {Price((riskReward.OrderDirection == TradeSide.Buy ? riskReward.APoint : riskReward.CPoint).Price)}, risk {riskReward.RiskColor}, reward {riskReward.RewardColor}",
			_ => string.Empty
		};
	}

	/// <summary>
	/// The shown levels of a drawing that has them, in percent.
	/// </summary>
	private static string Levels(IUIThreadDrawing drawing)
	{
		var levels = drawing switch
		{
			IUIThreadFibonacciRetracement retracement => retracement.Levels,
			IUIThreadFibonacciArc arc => arc.Levels,
			IUIThreadFibonacciTimezones timezones => timezones.Levels,
			IUIThreadFibonacciExpansion expansion => expansion.Levels,
			IUIThreadFibonacciFan fan => fan.PriceLevels.Concat(fan.TimeLevels).ToArray(),
			IUIThreadPitchfork pitchfork => pitchfork.Levels,
			_ => null
		};
		return levels == null ? string.Empty
			: " levels " + string.Join(" ", levels.Select(l => (l.Percentage * 100).ToString("0.#", CultureInfo.InvariantCulture) + "%"));
	}
}

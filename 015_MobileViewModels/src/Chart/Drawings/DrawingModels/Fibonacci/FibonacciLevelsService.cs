/*
 * Places and labels the horizontal levels of a Fibonacci retracement from its pivot line's pixel
 * ends. UpdateRenderingModel rebuilds every level from the source drawing. AdjustLevels moves the
 * existing levels after the pivot or the view changes. Both end in AdjustLevel, which sets each
 * level's line, its label position and text, and whether it is visible.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

[Export(typeof(IFibonacciLevelsService))]
public class FibonacciLevelsService(
	ILineParametersFactory lineParametersFactory,
	IFormatFibonacciTitleService formatTitleService,
	IIsLineTappedService isLineTappedService) : IFibonacciLevelsService
{
	/// <summary>
	/// Pixel gap between a level line and its label below it.
	/// </summary>
	public const int TextTopPadding = 5;

	public void UpdateRenderingModel(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement sourceDrawing,
		IUIThreadTransformationsProvider uiThreadTransformationsProvider)
	{
		IThreePointsLineModel pivotLineModel = renderingModel.PivotLineModel;
		IChartSymbolWrapper symbolWrapper = renderingModel.ChartSymbolWrapper;
		// Replaces the whole Levels array, so the level objects held before this call are dropped.
		renderingModel.Levels = sourceDrawing.Levels.Select(l => CreateLevelRenderingModel(pivotLineModel, l, sourceDrawing.ShowPrices, symbolWrapper, uiThreadTransformationsProvider)).ToArray();
	}

	public void AdjustLevels(IFibonacciRetracementRenderingModel renderingModel, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
	{
		// Reuses each level's stored ShowPrice, so a change to the drawing's setting needs
		// UpdateRenderingModel to take effect.
		foreach (ILevelRenderingModel level in renderingModel.Levels)
			AdjustLevel(level, renderingModel.PivotLineModel, renderingModel.ChartSymbolWrapper, level.ShowPrice, uiThreadTransformationsProvider);
	}

	private ILevelRenderingModel CreateLevelRenderingModel(IThreePointsLineModel pivotLineRenderingModel, UIThreadDrawingLevel drawingLevel, bool showPrice,
		IChartSymbolWrapper chartSymbolWrapper, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
	{
		var lineParameters = lineParametersFactory.CreateFromDrawingLevel(drawingLevel);

		var level = new LevelRenderingModel(drawingLevel.Percentage, isLineTappedService);
		level.LineShape.LineParameters = lineParameters;
		level.ShowPrice = showPrice;

		AdjustLevel(level, pivotLineRenderingModel, chartSymbolWrapper, showPrice, uiThreadTransformationsProvider);

		ConfigureTextShapePresentation(level.TextShape, lineParameters.Argb);

		return level;
	}

	private static void ConfigureTextShapePresentation(ITextShape textShape, Core.Tools.System.Argb argb)
	{
		textShape.VerticalAlignment = TextShapeVerticalAlignment.Below;
		textShape.Argb = argb;
		textShape.IsVisible = true;
		textShape.HorizontalAlignment = TextShapeHorizontalAlignment.Right;
	}

	private void AdjustLevel(ILevelRenderingModel level, IThreePointsLineModel pivotLineRenderingModel, IChartSymbolWrapper chartSymbolWrapper, bool showPrice, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
	{
		ILineShape pivot = pivotLineRenderingModel.LineShape;

		double startX = pivot.StartPixelCoordinates.X;
		double endX = pivot.EndPixelCoordinates.X;
		double minX = Math.Min(startX, endX);
		// The level lines start at the pivot's left end and span three times its width. Example: X
		// values of 300 and 100 give minX 100 and maxX 700.
		double maxX = minX + Math.Abs(startX - endX) * 3;

		double yPixel = GetYPixel(level.Percentage, pivot);

		level.LineShape.StartPixelCoordinates = new PixelCoordinates(minX, yPixel);
		level.LineShape.EndPixelCoordinates = new PixelCoordinates(maxX, yPixel);

		// The label X is clamped to 0, so the label stays on screen when the pivot starts to the
		// left of the view.
		level.TextShape.PixelCoordinates = new PixelCoordinates(Math.Max(minX, 0),
			yPixel + TextTopPadding);

		double price = GetPrice(yPixel, uiThreadTransformationsProvider);

		level.TextShape.Text = formatTitleService.Format(level.Percentage, price, chartSymbolWrapper, showPrice);

		// A pivot whose ends coincide hides the level, since every percentage would map to the
		// same point.
		level.IsVisible = pivot.StartPixelCoordinates != pivot.EndPixelCoordinates;
	}

	private static double GetPrice(double yPixel, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
	{
		// Only Y matters for price, so X is fixed at 0. A missing price becomes 0.
		var point = uiThreadTransformationsProvider.GetPoint(new PixelCoordinates(0, yPixel));
		double price = point.Price.GetValueOrDefault();
		return price;
	}

	private static double GetYPixel(double percentage, ILineShape pivotShape)
	{
		double startY = pivotShape.StartPixelCoordinates.Y;
		double endY = pivotShape.EndPixelCoordinates.Y;
		// Percentage 0 falls on the end point and 1 on the start. Example: startY 400 and endY 100
		// at 0.618 give 100 + 300 × 0.618 = 285.4.
		return endY + (startY - endY) * percentage;
	}
}

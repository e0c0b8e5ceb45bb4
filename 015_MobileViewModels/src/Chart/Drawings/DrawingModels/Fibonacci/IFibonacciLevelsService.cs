/*
 * Contract for Fibonacci retracement levels. UpdateRenderingModel works from the source drawing.
 * AdjustLevels needs no drawing, only the model and the current transformations.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

public interface IFibonacciLevelsService
{
	void UpdateRenderingModel(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement sourceDrawing, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
	void AdjustLevels(IFibonacciRetracementRenderingModel renderingModel, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
}

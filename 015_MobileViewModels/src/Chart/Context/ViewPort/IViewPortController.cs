/*
 * Declares a disposable controller that moves a view port: it updates the position toward a
 * requested x coordinate under a coercion mode, scrolls to the rightmost position, reacts to zoom
 * parameter changes and exposes its horizontal size provider.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Chart.Extensions;
using System;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart.Context.ViewPort
{
	public interface IViewPortController : IDisposable
	{
		IHorizontalSizeProvider HorizontalSizeProvider { get; }
		bool UpdatePosition(ChartXCoordinate desiredXCoordinate, CoercionMode coercionMode);
		bool ScrollToTheRightestPosition();
		void OnZoomParametersChanged();
	}
}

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

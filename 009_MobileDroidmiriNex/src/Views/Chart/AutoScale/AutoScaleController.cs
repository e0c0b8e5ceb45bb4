using System;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.AutoScale;

/// <summary>
/// Panels do not redraw while a fling runs; when it ends, a panel in auto rescale mode fits its
/// price scale to the bars that are now visible.
/// </summary>
public sealed class AutoScaleController : IDisposable
{
	private readonly IPanelViewModel _panelViewModel;

	public AutoScaleController(IPanelViewModel panelViewModel)
	{
		_panelViewModel = panelViewModel;
		_panelViewModel.ChartContext.FlingEffect.FlingFinished += OnFlingFinished;
	}

	private void OnFlingFinished()
	{
		if (_panelViewModel.ScaleMode == ScaleMode.AutoRescale)
		{
			_panelViewModel.ScaleToFit();
		}
	}

	public void Dispose()
	{
		_panelViewModel.ChartContext.FlingEffect.FlingFinished -= OnFlingFinished;
	}
}

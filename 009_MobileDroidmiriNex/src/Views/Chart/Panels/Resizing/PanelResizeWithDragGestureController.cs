using System;
using Android.Views;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.Panels.Resizing;

/// <summary>
/// Resizes an indicator panel when its top edge (the separator or the resize handle's area) is
/// dragged: up makes the panel taller. While dragging, the new share of the chart's height goes
/// to the view model as the height during resizing (highlighting the separator); on release it
/// is stored.
/// </summary>
public sealed class PanelResizeWithDragGestureController : IDisposable
{
	private const byte HighlightAlpha = 128;
	private readonly View _panelView;
	private readonly View _separatorView;
	private readonly Func<Argb> _separatorColor;
	private readonly IPanelViewModel _panelViewModel;
	private readonly View[] _dragAreas;
	private float _startRawY;
	private int _startHeight;
	private decimal _startPercentage;

	public PanelResizeWithDragGestureController(View panelView, View separatorView, Func<Argb> separatorColor,
		IPanelViewModel panelViewModel, View separatorResizeArea, View resizeArea)
	{
		_panelView = panelView;
		_separatorView = separatorView;
		_separatorColor = separatorColor;
		_panelViewModel = panelViewModel;
		_dragAreas = [separatorResizeArea, resizeArea];

		foreach (View area in _dragAreas)
		{
			area.Touch += OnTouch;
		}
	}

	private void OnTouch(object? sender, View.TouchEventArgs e)
	{
		var motionEvent = e.Event;
		e.Handled = motionEvent != null;
		if (motionEvent == null)
		{
			return;
		}

		switch (motionEvent.Action)
		{
			case MotionEventActions.Down:
				_startRawY = motionEvent.RawY;
				_startHeight = _panelView.Height;
				_startPercentage = _panelViewModel.HeightPercentageFromStorage;
				_panelViewModel.IsPanelResizingInProgress = true;
				_separatorView.SetBackgroundColor(_separatorColor().WithAlpha(HighlightAlpha).ToAndroidColor());
				break;
			case MotionEventActions.Move:
				if (_startHeight > 0 && _panelViewModel.IsPanelResizingInProgress)
				{
					decimal newHeight = (decimal)(_startHeight - (motionEvent.RawY - _startRawY));
					_panelViewModel.TrySetHeightPercentageDuringResizing(_startPercentage * newHeight / _startHeight);
				}

				break;
			case MotionEventActions.Up:
			case MotionEventActions.Cancel:
				if (_panelViewModel.IsPanelResizingInProgress)
				{
					decimal percentage = _panelViewModel.HeightPercentageDuringResizing;
					_panelViewModel.IsPanelResizingInProgress = false;
					_panelViewModel.SetHeightPercentageFromStorage(percentage);
					_separatorView.SetBackgroundColor(_separatorColor().ToAndroidColor());
				}

				break;
		}
	}

	public void Dispose()
	{
		foreach (View area in _dragAreas)
		{
			area.Touch -= OnTouch;
		}
	}
}

using System;
using Android.Content;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Chart
{
	/// <summary>
	/// The drawing area of a chart panel as its controllers see it: its size (for the view port,
	/// crosshair and drawings), its touches (for scrolling) and its edge glow.
	/// </summary>
	public interface IGridArea : IViewWithSize, Mobile.ViewModels.Base.MvcAbstractions.IViewWithSize
	{
		Context Context { get; }

		ChartEdgeEffect EdgeEffect { get; }

		event EventHandler<View.TouchEventArgs> Touch;

		void Invalidate();
	}
}

using Android.Views;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

/// <summary>
/// Outlines a view as its bounds with corners rounded by the given radius in device independent
/// units, so a view clipped to it keeps rounded corners whatever its background.
/// </summary>
public sealed class RoundedCornersOutlineProvider : ViewOutlineProvider
{
	private readonly float _radiusInPixels;

	public RoundedCornersOutlineProvider(int radiusInDiu)
	{
		_radiusInPixels = radiusInDiu.ToPixelsFloat();
	}

	public override void GetOutline(View view, Outline outline)
	{
		outline.SetRoundRect(0, 0, view.Width, view.Height, _radiusInPixels);
	}
}

using Android.Widget;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The image of an image view from a drawable resource id; null or 0 clears it.
/// </summary>
public sealed class ImageResourceFromIdBinding : AndroidTargetBinding<ImageView, int?>
{
	public ImageResourceFromIdBinding(ImageView target) : base(target)
	{
	}

	protected override void SetValueImpl(ImageView target, int? value)
	{
		if (value is { } resourceId && resourceId != 0)
		{
			target.SetImageResource(resourceId);
		}
		else
		{
			target.SetImageDrawable(null);
		}
	}
}

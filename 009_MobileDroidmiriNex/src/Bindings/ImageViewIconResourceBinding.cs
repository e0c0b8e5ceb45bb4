using Android.Widget;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The icon of an image view from a drawable resource id; 0 clears it.
/// </summary>
public sealed class ImageViewIconResourceBinding : AndroidTargetBinding<ImageView, int>
{
	public ImageViewIconResourceBinding(ImageView target) : base(target)
	{
	}

	protected override void SetValueImpl(ImageView target, int value)
	{
		if (value != 0)
		{
			target.SetImageResource(value);
		}
		else
		{
			target.SetImageDrawable(null);
		}
	}
}

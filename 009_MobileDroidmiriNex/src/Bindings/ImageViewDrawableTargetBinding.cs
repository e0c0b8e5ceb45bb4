using Android.Widget;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The drawable of an image view from a resource id; 0 clears it.
/// </summary>
public sealed class ImageViewDrawableTargetBinding : AndroidTargetBinding<ImageView, int>
{
	public ImageViewDrawableTargetBinding(ImageView target) : base(target)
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

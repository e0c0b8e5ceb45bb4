using Android.Graphics;
using Android.Widget;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The image of an image view decoded from encoded bytes (PNG, JPEG, ...); null or empty clears it.
/// </summary>
public sealed class ImageViewFromByteArrayBinding : AndroidTargetBinding<ImageView, byte[]?>
{
	public ImageViewFromByteArrayBinding(ImageView target) : base(target)
	{
	}

	protected override void SetValueImpl(ImageView target, byte[]? value)
	{
		if (value == null || value.Length == 0)
		{
			target.SetImageDrawable(null);
			return;
		}

		target.SetImageBitmap(BitmapFactory.DecodeByteArray(value, 0, value.Length));
	}
}

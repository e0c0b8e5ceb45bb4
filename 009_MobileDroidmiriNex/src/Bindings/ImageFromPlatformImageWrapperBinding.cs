using Android.Widget;

using Mobile.Domain.Broker;
using Mobile.Droid.miriNex.Services;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Shows a broker logo that holds an Android bitmap; any other logo, or none, clears the image.
/// </summary>
public sealed class ImageFromPlatformImageWrapperBinding : AndroidTargetBinding<ImageView, IBrokerLogo?>
{
	public ImageFromPlatformImageWrapperBinding(ImageView target) : base(target)
	{
	}

	protected override void SetValueImpl(ImageView target, IBrokerLogo? value)
	{
		if (value is DroidBitmapBrokerLogo { Bitmap: { } bitmap })
		{
			target.SetImageBitmap(bitmap);
		}
		else
		{
			target.SetImageDrawable(null);
		}
	}
}

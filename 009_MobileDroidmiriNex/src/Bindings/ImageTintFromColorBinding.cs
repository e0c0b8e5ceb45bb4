using Android.Content.Res;
using Android.Graphics;
using Android.Widget;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Tints an image view with one colour for every state.
/// </summary>
public sealed class ImageTintFromColorBinding : AndroidTargetBinding<ImageView, Color>
{
	public ImageTintFromColorBinding(ImageView target) : base(target)
	{
	}

	protected override void SetValueImpl(ImageView target, Color value)
		=> target.ImageTintList = ColorStateList.ValueOf(value);
}

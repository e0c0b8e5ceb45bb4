/*
 * Sets a TextView to bold or normal style from a bool.
 */
using Android.Graphics;
using Android.Widget;

using Core.Binding;

namespace Mobile.Droid.miriNex.Bindings;

public class TrueToBoldBinding(TextView target) : AndroidTargetBinding<TextView, bool>(target)
{
	public static readonly string Name = nameof(TrueToBoldBinding);

	protected override void SetValueImpl(TextView target, bool value)
	{
		var style = value ? TypefaceStyle.Bold : TypefaceStyle.Normal;
		// With a null typeface, Android uses its default family, so any custom font on the view is
		// replaced.
		target.SetTypeface(null, style);
	}
}

/*
 * Applies a bound nullable Android Color as a TextView's text color; a null value leaves the color
 * unchanged.
 */
using Android.Graphics;

using Android.Widget;

using Core.Binding;
using Core.Binding.Extensions;

namespace Mobile.Droid.miriNex.Bindings;
public class TextViewTextColorBinding : AndroidTargetBinding<TextView, Color?>
{
	public static readonly string Name = nameof(TextViewTextColorBinding);
	public TextViewTextColorBinding(TextView target) : base(target)
	{
	}

	protected override void SetValueImpl(TextView textView, Color? color)
	{
		if (color is not { } c)
		{
			return;
		}
		textView.SetTextColor(c);
	}
}

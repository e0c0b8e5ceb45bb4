/*
 * Resolves a bound color resource id to a Color and applies it as the TextView's text color.
 */
using Android.Graphics;

using Android.Widget;

using Core.Binding;
using Core.Binding.Extensions;

using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Bindings;
public class TextViewTextColorResourceIdBinding : AndroidTargetBinding<TextView, int?>
{
	public TextViewTextColorResourceIdBinding(TextView target) : base(target)
	{
	}

	protected override void SetValueImpl(TextView textView, int? value)
	{
		// Null and 0, which is Android's no-resource id, are skipped and keep the current color.
		if (value is not { } resourceId || resourceId == 0)
		{
			return;
		}

		Color color = ColorExtensions.ColorFromResourceId(resourceId);
		textView.SetTextColor(color);
	}
}

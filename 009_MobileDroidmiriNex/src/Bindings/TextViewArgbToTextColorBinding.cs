/*
 * Converts a bound Argb into an Android color and applies it as the TextView's text color; null
 * leaves the current color unchanged.
 */
using Android.Widget;

using Core.Binding;
using Core.Tools.Extensions;
using Core.Tools.System;

using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Bindings;

public class TextViewArgbToTextColorBinding(TextView view) : AndroidTargetBinding<TextView, Argb?>(view)
{
	private readonly TextView _view = view;

	protected override void SetValueImpl(TextView target, Argb? argb)
	{
		if (argb == null)
		{
			return;
		}

		_view.SetTextColor(argb.NotNull().ToAndroidColor());
	}
}

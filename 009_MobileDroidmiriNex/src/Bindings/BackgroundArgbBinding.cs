/*
 * Sets a view's background color from a nullable Argb. A null value leaves the current background
 * as it is instead of clearing it.
 */
using Android.Views;
using Mobile.Droid.miriNex.Extensions;
using Core.Tools.System;

namespace Mobile.Droid.miriNex.Bindings
{
	public sealed class BackgroundArgbBinding : AndroidTargetBinding<View, Argb?>
	{
		public BackgroundArgbBinding(View view) : base(view)
		{
		}

		protected override void SetValueImpl(View target, Argb? argb)
		{
			if (!argb.HasValue)
			{
				return;
			}

			target.SetBackgroundColor(argb.Value.ToAndroidColor());
		}
	}
}

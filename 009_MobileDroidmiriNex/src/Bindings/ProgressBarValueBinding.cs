/*
 * Pushes a bound integer from the view model into an Android ProgressBar's Progress; nothing flows
 * back from the view.
 */
using Android.Widget;

using Core.Binding;
using Core.Binding.Core;

using ProgressBar = Android.Widget.ProgressBar;

namespace Mobile.Droid.miriNex.Bindings;

public class ProgressBarValueBinding(ProgressBar progressBar) : AndroidTargetBinding<ProgressBar, int>(progressBar)
{
	protected override void SetValueImpl(ProgressBar target, int value)
	{
		target.Progress = value;
	}
}

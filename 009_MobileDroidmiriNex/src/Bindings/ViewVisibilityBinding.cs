using Android.Views;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The visibility of a view, from a converted value (Visible, Invisible or Gone).
/// </summary>
public sealed class ViewVisibilityBinding : AndroidTargetBinding<View, ViewStates>
{
	public ViewVisibilityBinding(View target) : base(target)
	{
	}

	protected override void SetValueImpl(View target, ViewStates value)
	{
		if (target.Visibility != value)
		{
			target.Visibility = value;
		}
	}
}

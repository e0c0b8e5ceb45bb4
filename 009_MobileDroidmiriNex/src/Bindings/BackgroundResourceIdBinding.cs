/*
 * Sets a view's background from a resource id. Zero counts as no resource and leaves the current
 * background untouched.
 */
using Android.Views;

namespace Mobile.Droid.miriNex.Bindings
{
	public sealed class BackgroundResourceIdBinding : AndroidTargetBinding<View, int>
	{
		public BackgroundResourceIdBinding(View view) : base(view)
		{
		}

		protected override void SetValueImpl(View target, int resourceId)
		{
			if (resourceId == 0)
			{
				return;
			}
			
			target.SetBackgroundResource(resourceId);
		}
	}
}

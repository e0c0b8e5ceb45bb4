using Android.Content;
using Android.Util;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The small indeterminate progress indicator that pages show while they load.
/// </summary>
public class SmallProgressBar : ProgressBar
{
	public SmallProgressBar(Context context, IAttributeSet attrs = null) : base(context, attrs)
	{
		Indeterminate = true;
	}
}

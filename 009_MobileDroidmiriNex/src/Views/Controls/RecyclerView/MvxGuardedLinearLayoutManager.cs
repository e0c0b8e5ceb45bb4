/*
 * LinearLayoutManager that catches IndexOutOfBoundsException during child layout and logs it at
 * info level instead of letting it propagate.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Core.Tools.Application.Instrumentation.Log;
using Java.Lang;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	public class MvxGuardedLinearLayoutManager : LinearLayoutManager
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MvxGuardedLinearLayoutManager));

		public MvxGuardedLinearLayoutManager(Context context)
			: base(context)
		{
		}

		public override void OnLayoutChildren(AndroidX.RecyclerView.Widget.RecyclerView.Recycler recycler, AndroidX.RecyclerView.Widget.RecyclerView.State state)
		{
			// Only IndexOutOfBoundsException is swallowed, ending that layout pass quietly; any
			// other exception still escapes to the caller.
			try
			{
				base.OnLayoutChildren(recycler, state);
			}
			catch (IndexOutOfBoundsException exception)
			{
				// Workaround for the issue - https://code.google.com/p/android/issues/detail?id=77846#c1
				_logger.Info($"Workaround of issue - https://code.google.com/p/android/issues/detail?id=77846#c1 - IndexOutOfBoundsException {exception.Message}");
			}
		}
	}
}

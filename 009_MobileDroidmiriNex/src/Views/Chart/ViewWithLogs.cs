/*
 * View base class that writes an info log entry, tagged with the runtime type name, when the view
 * is attached to or detached from a window and when it is disposed. It then defers to the
 * memory-tracking base.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.Views.Controls;

namespace Mobile.Droid.miriNex.Views.Chart
{
	public class ViewWithLogs : ViewWithMemoryTracking
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ViewWithLogs));

		/// <summary>
		/// The runtime uses this constructor when it wraps an existing Java object from its JNI
		/// handle.
		/// </summary>
		protected ViewWithLogs(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public ViewWithLogs(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
		}

		public ViewWithLogs(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public ViewWithLogs(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected override void OnAttachedToWindow()
		{
			_logger.Info($"{GetType()} has been attached to window");

			base.OnAttachedToWindow();
		}

		protected override void OnDetachedFromWindow()
		{
			_logger.Info($"{GetType()} has been detached from window");

			base.OnDetachedFromWindow();
		}

		protected override void Dispose(bool disposing)
		{
			// The logged flag tells an explicit Dispose apart from finalization.
			_logger.Info($"{GetType()} has been disposed with flag={disposing}");

			base.Dispose(disposing);
		}
	}
}

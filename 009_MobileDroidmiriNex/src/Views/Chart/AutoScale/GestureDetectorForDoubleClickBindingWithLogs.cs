using System;
using Android.Content;
using Android.Views;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Views.Chart.AutoScale;

/// <summary>
/// A gesture detector for the tap bindings that logs touches arriving after it was disposed
/// instead of failing on them. The bindings dispose it themselves through DisposeFromOurCode.
/// </summary>
public sealed class GestureDetectorForDoubleClickBindingWithLogs : GestureDetector
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(GestureDetectorForDoubleClickBindingWithLogs));

	public GestureDetectorForDoubleClickBindingWithLogs(Context context, IOnGestureListener listener)
		: base(context, listener)
	{
	}

	public override bool OnTouchEvent(MotionEvent ev)
	{
		if (IsDisposed)
		{
			_logger.Warn("Touch event received after the gesture detector was disposed");
			return false;
		}

		return ev != null && base.OnTouchEvent(ev);
	}

	/// <summary>
	/// Disposes the detector; returns false when it was already disposed.
	/// </summary>
	public bool DisposeFromOurCode()
	{
		if (IsDisposed)
		{
			return false;
		}

		Dispose();
		return true;
	}
}

// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	/// <summary>Touch and fling thresholds, scaled to the screen's density.</summary>
	public sealed class ViewConfiguration : Java.Lang.Object
	{
		private readonly float _density;
		private ViewConfiguration(float density) { _density = density; }

		public static ViewConfiguration Get(Context context) => new ViewConfiguration((context?.Resources ?? Content.Res.Resources.System).DisplayMetrics.Density);

		public int ScaledTouchSlop => (int)(8 * _density + 0.5f);
		public int ScaledPagingTouchSlop => (int)(16 * _density + 0.5f);
		public int ScaledDoubleTapSlop => (int)(100 * _density + 0.5f);
		public int ScaledMinimumFlingVelocity => (int)(50 * _density + 0.5f);
		public int ScaledMaximumFlingVelocity => (int)(8000 * _density + 0.5f);
		public static int LongPressTimeout => 500;
		public static int TapTimeout => 100;
		public static int DoubleTapTimeout => 300;
	}

	/// <summary>Turns touches into taps, long presses, double taps, scrolls and flings, as Android's detector does.</summary>
	public class GestureDetector : Java.Lang.Object
	{
		/// <summary>
		/// These are fixed pixel values and the context argument is ignored, unlike Android, which
		/// takes its thresholds from ViewConfiguration scaled by density. The double-tap distance
		/// here is twice TouchSlop, 32 px, not Android's double-tap slop.
		/// </summary>
		private const int TouchSlop = 16;
		private const long LongPressTimeout = 500;
		private const long DoubleTapTimeout = 300;

		private readonly IOnGestureListener _listener;
		private readonly Handler _handler = new Handler(Looper.MainLooper);
		private MotionEvent _down;
		private MotionEvent _previousUp;
		private float _lastX;
		private float _lastY;
		private bool _inTapRegion;
		private bool _longPressed;
		private bool _isDoubleTap;
		private Action _longPress;

		public GestureDetector(Context context, IOnGestureListener listener)
		{
			_listener = listener;
			DoubleTapListener = listener as IOnDoubleTapListener;
		}

		public GestureDetector(IOnGestureListener listener) : this(null, listener) { }

		public IOnDoubleTapListener DoubleTapListener { get; set; }
		public bool IsLongpressEnabled { get; set; } = true;
		public void SetOnDoubleTapListener(IOnDoubleTapListener listener) => DoubleTapListener = listener;

		public virtual bool OnTouchEvent(MotionEvent ev)
		{
			var handled = false;
			switch (ev.ActionMasked)
			{
				case MotionEventActions.Down:
					_isDoubleTap = DoubleTapListener != null && _previousUp != null && ev.EventTime - _previousUp.EventTime <= DoubleTapTimeout
						&& Math.Abs(ev.GetX() - _previousUp.GetX()) < TouchSlop * 2 && Math.Abs(ev.GetY() - _previousUp.GetY()) < TouchSlop * 2;
					if (_isDoubleTap)
					{
						handled |= DoubleTapListener.OnDoubleTap(_down ?? ev);
						handled |= DoubleTapListener.OnDoubleTapEvent(ev);
					}
					_down = MotionEvent.Obtain(ev);
					_lastX = ev.GetX();
					_lastY = ev.GetY();
					_inTapRegion = true;
					_longPressed = false;
					if (IsLongpressEnabled)
					{
						var down = _down;
						_longPress = () =>
						{
							if (_down != down || !_inTapRegion) return;
							_longPressed = true;
							_listener.OnLongPress(down);
						};
						_handler.PostDelayed(_longPress, LongPressTimeout);
					}
					// This detector never calls OnShowPress, unlike Android, which raises it when
					// the finger stays down past the tap timeout.
					handled |= _listener.OnDown(ev);
					break;
				case MotionEventActions.Move:
					if (_down == null) break;
					if (_isDoubleTap) handled |= DoubleTapListener.OnDoubleTapEvent(ev);
					var dx = _lastX - ev.GetX();
					var dy = _lastY - ev.GetY();
					if (_inTapRegion)
					{
						if (Math.Abs(ev.GetX() - _down.GetX()) > TouchSlop || Math.Abs(ev.GetY() - _down.GetY()) > TouchSlop)
						{
							_inTapRegion = false;
							CancelLongPress();
							handled |= _listener.OnScroll(_down, ev, dx, dy);
							_lastX = ev.GetX();
							_lastY = ev.GetY();
						}
					}
					else if (Math.Abs(dx) >= 1 || Math.Abs(dy) >= 1)
					{
						handled |= _listener.OnScroll(_down, ev, dx, dy);
						_lastX = ev.GetX();
						_lastY = ev.GetY();
					}
					break;
				case MotionEventActions.Up:
					if (_down == null) break;
					CancelLongPress();
					var up = MotionEvent.Obtain(ev);
					if (_isDoubleTap) handled |= DoubleTapListener.OnDoubleTapEvent(ev);
					else if (_longPressed) { }
					else if (_inTapRegion)
					{
						handled |= _listener.OnSingleTapUp(ev);
						if (DoubleTapListener != null)
						{
							var down = _down;
							_handler.PostDelayed(() => { if (_previousUp == up) DoubleTapListener.OnSingleTapConfirmed(down); }, DoubleTapTimeout);
						}
					}
					else
					{
						// Fling velocity is the Down-to-Up average in pixels per second against a
						// fixed threshold of 50, unlike Android's VelocityTracker over recent
						// samples. For example, 300 px in 200 ms gives 1500.
						var duration = Math.Max(1, ev.EventTime - _down.EventTime) / 1000f;
						var vx = (ev.GetX() - _down.GetX()) / duration;
						var vy = (ev.GetY() - _down.GetY()) / duration;
						if (Math.Abs(vx) > 50 || Math.Abs(vy) > 50) handled |= _listener.OnFling(_down, ev, vx, vy);
					}
					_previousUp = _isDoubleTap ? null : up;
					_isDoubleTap = false;
					break;
				case MotionEventActions.Cancel:
					CancelLongPress();
					_down = null;
					_isDoubleTap = false;
					break;
			}
			return handled;
		}

		private void CancelLongPress()
		{
			if (_longPress != null) _handler.RemoveCallbacks(_longPress);
			_longPress = null;
		}

		public interface IOnGestureListener : IJavaObject
		{
			bool OnDown(MotionEvent e);
			void OnShowPress(MotionEvent e);
			bool OnSingleTapUp(MotionEvent e);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnLongPress(MotionEvent e);
			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
		}

		public interface IOnDoubleTapListener : IJavaObject
		{
			bool OnSingleTapConfirmed(MotionEvent e);
			bool OnDoubleTap(MotionEvent e);
			bool OnDoubleTapEvent(MotionEvent e);
		}

		public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
		{
			public SimpleOnGestureListener() { }
			protected SimpleOnGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public virtual bool OnDown(MotionEvent e) => false;
			public virtual void OnShowPress(MotionEvent e) { }
			public virtual bool OnSingleTapUp(MotionEvent e) => false;
			public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
			public virtual void OnLongPress(MotionEvent e) { }
			public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
			public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
			public virtual bool OnDoubleTap(MotionEvent e) => false;
			public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
		}
	}

	/// <summary>Turns two-pointer touches into scale gestures: the span between pointers and its change.</summary>
	public class ScaleGestureDetector : Java.Lang.Object
	{
		private readonly IOnScaleGestureListener _listener;
		private bool _inProgress;

		public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) { _listener = listener; }

		public bool IsInProgress => _inProgress;
		public float FocusX { get; private set; }
		public float FocusY { get; private set; }
		public float CurrentSpan { get; private set; }
		public float PreviousSpan { get; private set; }
		public float CurrentSpanX { get; private set; }
		public float CurrentSpanY { get; private set; }
		public float ScaleFactor => PreviousSpan > 0 ? CurrentSpan / PreviousSpan : 1f;
		public long EventTime { get; private set; }
		public long TimeDelta { get; private set; }

		public virtual bool OnTouchEvent(MotionEvent ev)
		{
			var action = ev.ActionMasked;
			TimeDelta = ev.EventTime - EventTime;
			EventTime = ev.EventTime;
			var ending = action == MotionEventActions.Up || action == MotionEventActions.Cancel || action == MotionEventActions.PointerUp;
			var count = ev.PointerCount - (action == MotionEventActions.PointerUp ? 1 : 0);
			if (ending && _inProgress && count < 2)
			{
				_listener.OnScaleEnd(this);
				_inProgress = false;
				return true;
			}
			if (count < 2) return false;
			var skip = action == MotionEventActions.PointerUp ? ev.ActionIndex : -1;
			var points = Enumerable.Range(0, ev.PointerCount).Where(i => i != skip).Select(i => (x: ev.GetX(i), y: ev.GetY(i))).ToList();
			FocusX = points.Average(p => p.x);
			FocusY = points.Average(p => p.y);
			CurrentSpanX = (float)points.Average(p => Math.Abs(p.x - FocusX)) * 2;
			CurrentSpanY = (float)points.Average(p => Math.Abs(p.y - FocusY)) * 2;
			var span = (float)Math.Sqrt(CurrentSpanX * CurrentSpanX + CurrentSpanY * CurrentSpanY);
			// Scaling begins on the first event with two pointers, unlike Android, which waits
			// until the span passes a minimum and a slop.
			if (!_inProgress)
			{
				PreviousSpan = CurrentSpan = span;
				_inProgress = _listener.OnScaleBegin(this);
				return true;
			}
			// A pointer going down or up during the gesture only resets both spans here. Android
			// ends the gesture with OnScaleEnd and then begins a new one.
			if (action == MotionEventActions.Move)
			{
				CurrentSpan = span;
				if (_listener.OnScale(this)) PreviousSpan = CurrentSpan;
			}
			else PreviousSpan = CurrentSpan = span;
			return true;
		}

		public interface IOnScaleGestureListener : IJavaObject
		{
			bool OnScale(ScaleGestureDetector detector);
			bool OnScaleBegin(ScaleGestureDetector detector);
			void OnScaleEnd(ScaleGestureDetector detector);
		}

		public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
		{
			public SimpleOnScaleGestureListener() { }
			protected SimpleOnScaleGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public virtual bool OnScale(ScaleGestureDetector detector) => false;
			public virtual bool OnScaleBegin(ScaleGestureDetector detector) => true;
			public virtual void OnScaleEnd(ScaleGestureDetector detector) { }
		}
	}

	/// <summary>A placeholder that inflates its layout in its place when asked.</summary>
	[Register("android/view/ViewStub")]
	public sealed class ViewStub : View
	{
		public ViewStub(Context context) : this(context, null) { }
		public ViewStub(Context context, int layoutResource) : this(context, null) { LayoutResource = layoutResource; }
		public ViewStub(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			// Setting Visibility to Visible does not inflate the layout here, unlike Android's
			// ViewStub; only Inflate does.
			Visibility = ViewStates.Gone;
			var layout = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout");
			if (layout != null && Content.Res.ResourceTable.TryGetIdOfReference(layout, out var id)) LayoutResource = id;
			var inflatedId = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "inflatedId");
			if (inflatedId != null && Content.Res.ResourceTable.TryGetIdOfReference(inflatedId, out var iid)) InflatedId = iid;
		}

		public int LayoutResource { get; set; }
		public int InflatedId { get; set; } = NoId;
		public LayoutInflater LayoutInflater { get; set; }

		public event EventHandler<InflateEventArgs> InflateEvent;

		/// <summary>Inflates the layout and puts it where the stub was, with the stub's layout parameters.</summary>
		public View Inflate()
		{
			if (Parent is not ViewGroup parent) throw new Java.Lang.IllegalStateException("ViewStub must have a non-null ViewGroup viewParent");
			if (LayoutResource == 0) throw new Java.Lang.IllegalArgumentException("ViewStub must have a valid layoutResource");
			var view = (LayoutInflater ?? LayoutInflater.From(Context)).Inflate(LayoutResource, parent, false);
			if (InflatedId != NoId) view.Id = InflatedId;
			var index = parent.IndexOfChild(this);
			parent.RemoveViewAt(index);
			parent.AddView(view, index, LayoutParameters ?? view.LayoutParameters);
			InflateEvent?.Invoke(this, new InflateEventArgs(this, view));
			return view;
		}

		public class InflateEventArgs : EventArgs
		{
			public InflateEventArgs(ViewStub stub, View inflated) { Stub = stub; Inflated = inflated; }
			public ViewStub Stub { get; }
			public View Inflated { get; }
		}
	}
}

namespace Android
{
	/// <summary>The platform's permission names (android.Manifest.permission).</summary>
	public static class Manifest
	{
		public static class Permission
		{
			public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
			public const string ReadMediaImages = "android.permission.READ_MEDIA_IMAGES";
			public const string ReadMediaVideo = "android.permission.READ_MEDIA_VIDEO";
			public const string ReadMediaVisualUserSelected = "android.permission.READ_MEDIA_VISUAL_USER_SELECTED";
			public const string GetAccounts = "android.permission.GET_ACCOUNTS";
			public const string Internet = "android.permission.INTERNET";
			public const string Camera = "android.permission.CAMERA";
		}
	}
}

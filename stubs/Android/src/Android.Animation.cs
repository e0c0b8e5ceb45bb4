// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Animation
{
	public interface ITimeInterpolator : IJavaObject
	{
		float GetInterpolation(float input);
	}

	/// <summary>An animation over time, run by frames posted to the main looper (every 16 ms).</summary>
	public abstract class Animator : Java.Lang.Object
	{
		private readonly List<IAnimatorListener> _listeners = new List<IAnimatorListener>();

		public virtual long Duration { get; set; } = 300;
		public long StartDelay { get; set; }
		public ITimeInterpolator Interpolator { get; set; }
		public bool IsRunning { get; protected set; }
		public bool IsStarted { get; protected set; }

		public event EventHandler AnimationStart;
		public event EventHandler AnimationEnd;
		public event EventHandler AnimationCancel;
		/// <summary>
		/// This stub never raises AnimationRepeat or calls OnAnimationRepeat and has no repeat
		/// count, unlike Android, which raises it each time a repeating animation restarts.
		/// </summary>
		public event EventHandler AnimationRepeat;

		public void AddListener(IAnimatorListener listener) => _listeners.Add(listener);
		public void RemoveListener(IAnimatorListener listener) => _listeners.Remove(listener);
		public void RemoveAllListeners() => _listeners.Clear();
		public void SetInterpolator(ITimeInterpolator value) => Interpolator = value;

		public abstract void Start();
		public abstract void Cancel();
		public virtual void End() => Cancel();

		protected void RaiseStart()
		{
			foreach (var l in _listeners.ToList()) l.OnAnimationStart(this);
			AnimationStart?.Invoke(this, EventArgs.Empty);
		}

		protected void RaiseEnd()
		{
			foreach (var l in _listeners.ToList()) l.OnAnimationEnd(this);
			AnimationEnd?.Invoke(this, EventArgs.Empty);
		}

		protected void RaiseCancel()
		{
			foreach (var l in _listeners.ToList()) l.OnAnimationCancel(this);
			AnimationCancel?.Invoke(this, EventArgs.Empty);
		}

		public interface IAnimatorListener : IJavaObject
		{
			void OnAnimationStart(Animator animation);
			void OnAnimationEnd(Animator animation);
			void OnAnimationCancel(Animator animation);
			void OnAnimationRepeat(Animator animation);
		}
	}

	/// <summary>Animates a value between floats (or ints), telling its update listeners at each frame.</summary>
	public class ValueAnimator : Animator
	{
		private const long FrameMillis = 16;
		private readonly List<IAnimatorUpdateListener> _updateListeners = new List<IAnimatorUpdateListener>();
		private float[] _floats;
		private int[] _ints;
		private long _startTime;
		private Action _frame;

		public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { _floats = values };
		public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { _ints = values };

		public Java.Lang.Object AnimatedValue { get; private set; }
		public float AnimatedFraction { get; private set; }

		public event EventHandler<AnimatorUpdateEventArgs> Update;

		public void AddUpdateListener(IAnimatorUpdateListener listener) => _updateListeners.Add(listener);
		public void RemoveUpdateListener(IAnimatorUpdateListener listener) => _updateListeners.Remove(listener);
		public void RemoveAllUpdateListeners() => _updateListeners.Clear();
		public ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
		public void SetFloatValues(params float[] values) { _floats = values; _ints = null; }
		public void SetIntValues(params int[] values) { _ints = values; _floats = null; }

		public override void Start()
		{
			Cancel();
			IsStarted = true;
			var handler = new Handler(Looper.MainLooper);
			Action frame = null;
			frame = () =>
			{
				if (_frame != frame) return;
				if (!IsRunning)
				{
					IsRunning = true;
					_startTime = SystemClock.UptimeMillis();
					RaiseStart();
				}
				var t = Duration <= 0 ? 1f : Math.Min(1f, (SystemClock.UptimeMillis() - _startTime) / (float)Duration);
				SetFraction(t);
				if (t >= 1f)
				{
					_frame = null;
					IsRunning = IsStarted = false;
					RaiseEnd();
				}
				else handler.PostDelayed(frame, FrameMillis);
			};
			_frame = frame;
			handler.PostDelayed(frame, StartDelay);
		}

		public override void Cancel()
		{
			if (_frame == null) return;
			_frame = null;
			IsRunning = IsStarted = false;
			RaiseCancel();
			RaiseEnd();
		}

		public override void End()
		{
			if (_frame == null) return;
			_frame = null;
			SetFraction(1f);
			IsRunning = IsStarted = false;
			RaiseEnd();
		}

		private void SetFraction(float fraction)
		{
			AnimatedFraction = fraction;
			// With no interpolator the fraction is used as is, so the motion is linear; Android's
			// ValueAnimator defaults to an accelerate-decelerate interpolator.
			var f = Interpolator?.GetInterpolation(fraction) ?? fraction;
			// Int values are rounded with Math.Round, half to even; Android's IntEvaluator
			// truncates toward zero.
			AnimatedValue = _ints != null ? new Java.Lang.Integer((int)Math.Round(Interpolate(_ints.Select(i => (float)i).ToArray(), f))) : new Java.Lang.Float(Interpolate(_floats ?? new[] { 0f, 1f }, f));
			foreach (var l in _updateListeners.ToList()) l.OnAnimationUpdate(this);
			Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
		}

		private static float Interpolate(float[] values, float f)
		{
			if (values.Length == 1) return values[0] * f;
			var segments = values.Length - 1;
			var position = Math.Min(segments - 1e-6f, f * segments);
			var i = Math.Max(0, (int)position);
			if (f >= 1f) return values[segments];
			return values[i] + (values[i + 1] - values[i]) * (position - i);
		}

		public interface IAnimatorUpdateListener : IJavaObject
		{
			void OnAnimationUpdate(ValueAnimator animation);
		}

		public class AnimatorUpdateEventArgs : EventArgs
		{
			public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
			public ValueAnimator Animation { get; }
		}
	}

	public class LayoutTransition : Java.Lang.Object
	{
		public enum TransitionType { ChangeAppearing = 0, ChangeDisappearing = 1, Appearing = 2, Disappearing = 3, Changing = 4 }
		/// <summary>
		/// Only records which types are enabled; no layout change is animated, unlike Android's
		/// LayoutTransition.
		/// </summary>
		private readonly HashSet<TransitionType> _enabled = new HashSet<TransitionType> { TransitionType.Appearing, TransitionType.Disappearing, TransitionType.ChangeAppearing, TransitionType.ChangeDisappearing };
		public void EnableTransitionType(TransitionType type) => _enabled.Add(type);
		public void DisableTransitionType(TransitionType type) => _enabled.Remove(type);
		public bool IsTransitionTypeEnabled(TransitionType type) => _enabled.Contains(type);
	}
}

namespace Android.Transitions
{
	public class Transition : Java.Lang.Object
	{
		/// <summary>
		/// 300 here until set; Android's Transition reports -1, meaning its default is used.
		/// </summary>
		public long Duration { get; set; } = 300;
		public Transition SetDuration(long duration) { Duration = duration; return this; }
	}

	public class AutoTransition : Transition
	{
	}

	public class Fade : Transition
	{
	}

	public class Slide : Transition
	{
		public Slide() { }
		public Slide(Views.GravityFlags slideEdge) { SlideEdge = slideEdge; }
		public Views.GravityFlags SlideEdge { get; set; } = Views.GravityFlags.Bottom;
	}

	/// <summary>Starts transitions: the scene's changes are applied at once (no frames are drawn in between).</summary>
	public static class TransitionManager
	{
		public static void BeginDelayedTransition(Views.ViewGroup sceneRoot) => BeginDelayedTransition(sceneRoot, new AutoTransition());
		public static void BeginDelayedTransition(Views.ViewGroup sceneRoot, Transition transition) => sceneRoot.RequestLayout();
	}
}

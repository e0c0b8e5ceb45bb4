/*
 * Turns a view into a press-and-hold repeater. On touch down a UI-thread timer starts. Its first
 * tick raises Triggered and then re-raises it every delay through a main-looper Handler until
 * touch up or cancel. The _handler field doubles as the "gesture in progress" flag, so a second
 * down is ignored and an up with no gesture does nothing. On release the repeat is removed and
 * ButtonUpTriggered reports whether the timer had ticked. Both events are dispatched
 * asynchronously with a token that Dispose cancels.
 */
using System;
using Android.OS;
using Android.Views;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Timers.UIThreadTimer;
using Java.Lang;
using Mobile.Infrastructure;

namespace Mobile.Droid.miriNex.Views.Controls
{
	public class TapAndHoldTriggerBehavior : Java.Lang.Object, View.IOnTouchListener
	{
		private readonly IPrivateCancellationToken _cancellationToken;
		private readonly TimeSpan _delayBetweenTriggers;
		private readonly IUIThreadTimer _timer;
		private View? _view;
		private bool _buttonWasHold;
		private Handler? _handler;

		/// <summary>Fires after button is down for <see cref="delayBetweenTriggers"/> and then every <see cref="delayBetweenTriggers"/> while the button is hold.</summary>
		public event Action? Triggered;

		/// <summary>Fires on button up with the info if the button was hold.</summary>
		/// <remarks>?buttonWasHold is value from the last <see cref="Triggered"/> event.</remarks>
		public event Action<bool>? ButtonUpTriggered;

		public TapAndHoldTriggerBehavior(View view, TimeSpan delayBetweenTriggers)
		{
			_view = view;
			_delayBetweenTriggers = delayBetweenTriggers;
			_view.SetOnTouchListener(this);
			_timer = CommonInfrastructureServices.UIThreadTimerFactory.CreateUIThreadTimer(OnTick, delayBetweenTriggers);
			_cancellationToken = new PrivateCancellationToken();
		}

		public bool OnTouch(View? view, MotionEvent? e)
		{
			// The listener belongs to one view; a touch from any other view is treated as misuse
			// and throws.
			if (!ReferenceEquals(view, _view))
			{
				throw new InvalidOperationException($"The view {view} differs from the attached view {_view}.");
			}

			if (e == null)
			{
				return false;
			}

			// Returning true for Down keeps the rest of the gesture coming to this listener. Moves
			// and other actions fall through and return false.
			return e.Action switch
			{
				MotionEventActions.Down => OnButtonDown(),
				MotionEventActions.Up or MotionEventActions.Cancel => OnButtonUp(),
				_ => false
			};
		}

		private void OnTick()
		{
			ThreadAssert.IsUI();
			// The timer supplies only the first delay, and repetition then moves to the Handler.
			// For example, with 300 ms Triggered fires at about 300, 600 and 900 ms while the view
			// is held.
			_timer.Stop();
			_buttonWasHold = true;

			TriggerAndScheduleNextTrigger();
		}

		private void TriggerAndScheduleNextTrigger()
		{
			InfrastructureServices.UIThreadDispatcher.ExecuteAsync(() =>
			{
				Triggered.Raise();
				// _handler is read inside the dispatched action. After touch up sets it to null,
				// an already-queued trigger fires once but posts no further repeat.
				_handler?.PostDelayed(TriggerAndScheduleNextTrigger, (long)_delayBetweenTriggers.TotalMilliseconds);
			}, nameof(TapAndHoldTriggerBehavior) + '.' + nameof(TriggerAndScheduleNextTrigger), DispatcherPriority.High, _cancellationToken.PublicToken);
		}

		private void ButtonUpTrigger(bool buttonWasHold)
		{
			InfrastructureServices.UIThreadDispatcher.ExecuteAsync(() =>
			{
				ButtonUpTriggered.Raise(buttonWasHold);
			}, nameof(TapAndHoldTriggerBehavior) + '.' + nameof(ButtonUpTrigger), DispatcherPriority.High, _cancellationToken.PublicToken);
		}

		private bool OnButtonDown()
		{
			_view.Pressed = true;

			// A repeated down during an active gesture leaves the running timer alone instead of
			// restarting it.
			if (_handler != null)
			{
				return true;
			}

			_handler = new Handler(Looper.MainLooper);
			_buttonWasHold = false;
			_timer.Start();

			return true;
		}

		private bool OnButtonUp()
		{
			_view.Pressed = false;

			if (_handler == null)
			{
				return true;
			}

			_timer.Stop();
			// remove all callbacks prior to scheduling ButtonUpTrigger()
			_handler.RemoveCallbacks(TriggerAndScheduleNextTrigger);
			_handler = null;
			// The flag is passed before it is reset, so the listener receives this gesture's
			// value.
			ButtonUpTrigger(_buttonWasHold);
			_buttonWasHold = false;

			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Cancelling first drops any queued Triggered or ButtonUpTriggered actions before
				// the timer, view and handler are released.
				_cancellationToken.Cancel();
				_timer.Stop();
				_timer.Dispose();
				_view.SetOnTouchListener(null);
				_view = null;
				_handler?.RemoveCallbacks(TriggerAndScheduleNextTrigger);
				_handler = null;
			}

			base.Dispose(disposing);
		}
	}
}

using System;
using Android.Views;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Base.MvcAbstractions;
using IView = Mobile.ViewModels.Base.MvcAbstractions.IView;

namespace Mobile.Droid.miriNex.Views.GestureRecognizers;

/// <summary>
/// The touch, single tap, long tap and single-pointer scroll recognizers of the chart's controllers, on the touches of
/// the Android view they are given, through Android's gesture detector. Scrolls come as the detector gives them, at most
/// one a touch event, so the throttled recognizer is the plain one.
/// </summary>
public sealed class DroidChartGestureRecognizerFactory : ISingleTapGestureRecognizerFactory, ISinglePointerScrollGestureRecognizerFactory,
	ITouchGestureRecognizerFactory, ILongTapGestureRecognizerFactory
{
	ITouchGestureRecognizer ITouchGestureRecognizerFactory.Create(IView view) => new Recognizer((View)view);

	ILongTapGestureRecognizer ILongTapGestureRecognizerFactory.Create(IView view) => new Recognizer((View)view);

	ISingleTapGestureRecognizer ISingleTapGestureRecognizerFactory.Create(IView view) => new Recognizer((View)view);

	ISinglePointerScrollGestureRecognizer ISinglePointerScrollGestureRecognizerFactory.Create(IView view) => new Recognizer((View)view);

	public ISinglePointerScrollGestureRecognizer CreateWithThrottling(IView view) => new Recognizer((View)view);

	private sealed class Recognizer : GestureDetector.SimpleOnGestureListener, ISingleTapGestureRecognizer, ISinglePointerScrollGestureRecognizer,
		ITouchGestureRecognizer, ILongTapGestureRecognizer
	{
		private readonly View _view;
		private readonly GestureDetector _detector;

		public Recognizer(View view)
		{
			_view = view;
			_detector = new GestureDetector(view.Context, this);
			_view.Touch += OnTouch;
		}

		public event Action<PixelCoordinates> SingleTap;
		public event Action<PixelCoordinates, PixelDelta> Scroll;
		public event Action ExtraPointerDetected;
		public event Action<PixelCoordinates> TouchDown;
		public event Action<PixelCoordinates> TouchUp;
		public event Action<PixelCoordinates> TouchCancelled;
		public event Action<PixelCoordinates> LongTap;

		private void OnTouch(object sender, View.TouchEventArgs args)
		{
			if (args.Event!.PointerCount > 1)
			{
				ExtraPointerDetected?.Invoke();
			}

			var at = new PixelCoordinates(args.Event.GetX(), args.Event.GetY());
			switch (args.Event.ActionMasked)
			{
				case MotionEventActions.Down:
					TouchDown?.Invoke(at);
					break;
				case MotionEventActions.Up:
					TouchUp?.Invoke(at);
					break;
				case MotionEventActions.Cancel:
					TouchCancelled?.Invoke(at);
					break;
			}

			args.Handled = _detector.OnTouchEvent(args.Event);
		}

		public override void OnLongPress(MotionEvent e) => LongTap?.Invoke(new PixelCoordinates(e.GetX(), e.GetY()));

		public override bool OnDown(MotionEvent e) => true;

		public override bool OnSingleTapUp(MotionEvent e)
		{
			SingleTap?.Invoke(new PixelCoordinates(e.GetX(), e.GetY()));
			return true;
		}

		public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
		{
			if (e2.PointerCount > 1)
			{
				return false;
			}

			// The detector gives the distance moved back since the last scroll; the delta is the finger's move.
			Scroll?.Invoke(new PixelCoordinates(e2.GetX(), e2.GetY()), new PixelDelta(-distanceX, -distanceY));
			return true;
		}

		public void Release() => _view.Touch -= OnTouch;
	}
}

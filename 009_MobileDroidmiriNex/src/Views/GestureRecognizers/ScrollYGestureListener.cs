using System;
using Android.Views;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.Droid.miriNex.Views.GestureRecognizers;

/// <summary>
/// Reports vertical drags as the change of the fingers' mean Y since the previous event; a change
/// of finger count starts from the new position. When the touch ends it gives up its claims on the
/// gesture coordinator.
/// </summary>
public class ScrollYGestureListener : Java.Lang.Object, View.IOnTouchListener
{
    private readonly IGestureCoordinator _gestureCoordinator;
    private float? _previousY;
    private int _previousPointerCount;

    public ScrollYGestureListener(IGestureCoordinator gestureCoordinator)
    {
        _gestureCoordinator = gestureCoordinator;
    }

    public event Action<float> Scrolled;

    public bool OnTouch(View v, MotionEvent e)
    {
        switch (e.ActionMasked)
        {
            case MotionEventActions.Up:
            case MotionEventActions.Cancel:
                _previousY = null;
                _gestureCoordinator.StopOneFingerGesture(this);
                _gestureCoordinator.ReleaseExclusiveForTwoFingerGestures(this);
                return true;
        }

        var y = GetMeanY(e);

        if (_previousY != null && _previousPointerCount == e.PointerCount && e.ActionMasked == MotionEventActions.Move)
        {
            var delta = y - _previousY.Value;
            if (delta != 0)
                Scrolled?.Invoke(delta);
        }

        _previousY = y;
        _previousPointerCount = e.PointerCount;
        return true;
    }

    private static float GetMeanY(MotionEvent e)
    {
        var sum = 0f;
        for (var i = 0; i < e.PointerCount; i++)
            sum += e.GetY(i);

        return sum / e.PointerCount;
    }
}

using Android.Views;

namespace Mobile.Droid.miriNex.Views.GestureRecognizers;

/// <summary>
/// Passes every touch of a view to a gesture detector and leaves the touch to the view itself.
/// </summary>
public class OnTouchListener : Java.Lang.Object, View.IOnTouchListener
{
    private readonly GestureDetector _gestureDetector;

    public OnTouchListener(GestureDetector gestureDetector)
    {
        _gestureDetector = gestureDetector;
    }

    public bool OnTouch(View v, MotionEvent e)
    {
        _gestureDetector.OnTouchEvent(e);
        return false;
    }
}

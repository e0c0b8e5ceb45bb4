using System;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.GestureRecognizers;

/// <summary>
/// Reports the direction of each swipe as soon as a scroll or fling shows it: the axis on which the
/// finger moved farther decides, and the sign decides the side. Touches are never consumed, so the
/// view under the finger still scrolls.
/// </summary>
public class SwipeGestureListener : GestureDetector.SimpleOnGestureListener
{
    public event Action<SwipeDirection> Swiped;

    public override bool OnDown(MotionEvent e) => false;

    public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
    {
        // The distances are the previous position less the current one, so they point against
        // the finger's movement.
        RaiseSwiped(-distanceX, -distanceY);
        return false;
    }

    public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
    {
        RaiseSwiped(velocityX, velocityY);
        return false;
    }

    private void RaiseSwiped(float dx, float dy)
    {
        if (dx == 0 && dy == 0)
        {
            return;
        }

        var direction = Math.Abs(dx) >= Math.Abs(dy)
            ? dx < 0 ? SwipeDirection.Left : SwipeDirection.Right
            : dy < 0 ? SwipeDirection.Up : SwipeDirection.Down;

        Swiped?.Invoke(direction);
    }
}

/*
 * Keeps horizontal gestures over its children from being taken by the parent. On touch down it
 * asks the parent not to intercept, and records the start point and the child under the finger. On
 * each move it compares horizontal and vertical travel against the touch slop. Vertical travel
 * hands the gesture back to the parent, and horizontal travel over a child that is not a
 * HorizontalScrollView makes this layout intercept and consume the gesture. Up or cancel resets
 * the state for the next gesture.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SuppressParentHorizontalScrollConstraintLayout")]
    public sealed class SuppressParentHorizontalScrollConstraintLayout : ConstraintLayout
    {
        /// <summary>
        /// Minimum travel in pixels before movement counts as a drag. It is 0 if the view
        /// configuration is unavailable, and then any movement counts.
        /// </summary>
        private readonly int _touchSlop;
        /// <summary>
        /// Becomes true once this layout has taken over the gesture; it keeps both
        /// OnInterceptTouchEvent and OnTouchEvent claiming events.
        /// </summary>
        private bool _isHandlingTouch;
        private bool _shouldBlockParent;
        private float _initialX;
        private float _initialY;
        /// <summary>
        /// The child under the initial touch point, or null; it decides which move rule applies.
        /// </summary>
        private View _activeChild;

        public SuppressParentHorizontalScrollConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _touchSlop = ViewConfiguration.Get(context)?.ScaledTouchSlop ?? 0;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev == null)
            {
                return false;
            }

            return ev.Action switch
            {
                MotionEventActions.Down => HandleTouchDown(ev),
                MotionEventActions.Move => HandleTouchMove(ev),
                MotionEventActions.Up or MotionEventActions.Cancel => HandleTouchUp(),
                _ => false
            };
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Consumes events only after interception; otherwise it returns false, so the events
            // propagate.
            return _isHandlingTouch;
        }

        private View FindChildUnderTouch(float x, float y)
        {
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                // Child bounds are in this layout's coordinates, the same space as GetX and GetY
                // here. The first visible child in index order that contains the point wins.
                if (child is {Visibility: ViewStates.Visible} &&
                    x >= child.Left &&
                    x <= child.Right &&
                    y >= child.Top &&
                    y <= child.Bottom)
                {
                    return child;
                }
            }

            return null;
        }

        private bool HandleTouchDown(MotionEvent ev)
        {
            _isHandlingTouch = false;
            _shouldBlockParent = false;
            _initialX = ev.GetX();
            _initialY = ev.GetY();
            _activeChild = FindChildUnderTouch(ev.GetX(), ev.GetY());

            // Заранее блокируем родительские перехватчики
            Parent?.RequestDisallowInterceptTouchEvent(true);

            // Returning false lets the down event reach the children.
            return false;
        }

        private bool HandleTouchUp()
        {
            // Releases the parent only when this layout took over the gesture.
            if (_shouldBlockParent)
            {
                Parent?.RequestDisallowInterceptTouchEvent(false);
            }

            _isHandlingTouch = false;
            _shouldBlockParent = false;
            _activeChild = null;
            return false;
        }

        private bool IsVerticalScrolling(float diffX, float diffY)
        {
            // Example with a slop of 8: diffX 3 and diffY 12 count as vertical, while diffX 10 and
            // diffY 9 do not, because horizontal travel dominates.
            return diffY > diffX && diffY > _touchSlop;
        }

        private bool HandleHorizontalScrollView(float diffX, float diffY)
        {
            // Vertical travel over a horizontal scroller returns the gesture to the parent, while
            // horizontal travel is left for the HorizontalScrollView itself.
            if (IsVerticalScrolling(diffX, diffY))
            {
                Parent?.RequestDisallowInterceptTouchEvent(false);
                return false;
            }

            _isHandlingTouch = false;
            return false;
        }

        private bool HandleOtherViews(float diffX, float diffY)
        {
            // Horizontal travel past the slop is checked first. For example, with slop 8, diffX 12
            // and diffY 20 still intercepts, because this test runs before the vertical one.
            if (diffX > _touchSlop)
            {
                _isHandlingTouch = true;
                _shouldBlockParent = true;
                return true;
            }

            if (IsVerticalScrolling(diffX, diffY))
            {
                Parent?.RequestDisallowInterceptTouchEvent(false);
            }

            return false;
        }

        private bool HandleTouchMove(MotionEvent ev)
        {
            if (_isHandlingTouch)
            {
                // Once the gesture is intercepted, every later move is claimed without
                // recomputing.
                return true;
            }

            // Distances are measured from the down position, not from the previous move.
            var diffX = Java.Lang.Math.Abs(_initialX - ev.GetX());
            var diffY = Java.Lang.Math.Abs(_initialY - ev.GetY());

            return _activeChild is HorizontalScrollView
                ? HandleHorizontalScrollView(diffX, diffY)
                : HandleOtherViews(diffX, diffY);
        }
    }
}

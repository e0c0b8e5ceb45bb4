/*
 * A ScrollView that never intercepts touch events, so touches always go to its children first
 * instead of being taken over as a scroll gesture.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.ScrollViewWithDisabledScroll")]
    public class ScrollViewWithDisabledScroll : ScrollView
    {
        public ScrollViewWithDisabledScroll(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            
        }

        /// <summary>
        /// Returning false means the scroll view never takes over a gesture its children are
        /// handling.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }
    }
}

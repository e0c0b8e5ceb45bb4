/*
 * Text view helpers: applying a text appearance style across API levels, and turning a touch into
 * the character offset under it.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class TextViewExtensions
    {
        public static void SetTextAppearanceCompat(this TextView textView, Context context, int resId)
        {
            // Below API 23 only the overload taking a Context exists.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                textView.SetTextAppearance(context, resId);
                return;
            }

            textView.SetTextAppearance(resId);
        }

        public static int GetOffset(this TextView textView, MotionEvent motionEvent)
        {
            // A missing event or view gives offset 0, the same as the start of the text.
            if (motionEvent == null || textView == null)
            {
                return 0;
            }

            // Moves the touch into layout space: a touch at x=50 with 10 px total padding and 0
            // scroll becomes x=40.
            var x = (int)motionEvent.GetX() - textView.TotalPaddingLeft + textView.ScrollX;
            var y = (int)motionEvent.GetY() - textView.TotalPaddingTop + textView.ScrollY;

            var line = textView.Layout.GetLineForVertical(y);
            return textView.Layout.GetOffsetForHorizontal(line, x);
        }
    }
}

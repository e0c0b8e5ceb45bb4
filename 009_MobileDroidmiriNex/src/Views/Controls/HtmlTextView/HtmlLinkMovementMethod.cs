/*
 * Touch handling for HtmlTextView links. On a down or up event it looks for an AHtmlTagURLSpan
 * under the touch point. A down selects the link's text as press feedback, and an up calls its
 * OnClick. With no such span the selection is cleared and the event goes to the default Touch
 * handling. Other actions, such as moves, go straight to Touch so the text can still scroll.
 */
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Mobile.Droid.miriNex.Extensions;
using AHtmlTagURLSpan = Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles.AHtmlTagURLSpan;
using Object = Android.Text.ISpannable;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    public class HtmlLinkMovementMethod : LinkMovementMethod
    {
        public override bool OnTouchEvent(TextView? widget, Object? buffer, MotionEvent? motionEvent)
        {
            var action = motionEvent.Action;
            if (action == MotionEventActions.Up || action == MotionEventActions.Down)
            {
                return HandleAction(widget, buffer, motionEvent, action);
            }

            return Touch.OnTouchEvent(widget, buffer, motionEvent);
        }

        private static bool HandleAction(TextView widget, Object buffer, MotionEvent motionEvent, MotionEventActions action)
        {
            var urlSpan = GetAHtmlTagUrlSpan(widget, buffer, motionEvent);
            if (urlSpan is null)
            {
                Android.Text.Selection.RemoveSelection(buffer);
                Touch.OnTouchEvent(widget, buffer, motionEvent);
                // Returning false reports the event as not consumed.
                return false;
            }

            HandleUrlSpan(widget, buffer, action, urlSpan);
            return true;
        }

        private static void HandleUrlSpan(TextView widget, Object buffer, MotionEventActions action, AHtmlTagURLSpan urlSpan)
        {
            if (action == MotionEventActions.Down)
            {
                Android.Text.Selection.SetSelection(buffer, buffer.GetSpanStart(urlSpan), buffer.GetSpanEnd(urlSpan));
                return;
            }

            if (action == MotionEventActions.Up)
            {
                urlSpan.OnClick(widget);
            }
        }

        private static AHtmlTagURLSpan? GetAHtmlTagUrlSpan(TextView widget, Object buffer, MotionEvent motionEvent)
        {
            var offset = widget.GetOffset(motionEvent);
            var spans = buffer.GetSpans(offset, offset, Java.Lang.Class.FromType(typeof(Android.Text.Style.ClickableSpan)));

            if (spans.Length == 0)
            {
                return null;
            }

            // Only the first clickable span at the offset is considered. If that span is another
            // ClickableSpan, such as ActionUrlSpan, the cast gives null and the touch counts as
            // off-link.
            return spans[0] as AHtmlTagURLSpan;
        }
    }
}

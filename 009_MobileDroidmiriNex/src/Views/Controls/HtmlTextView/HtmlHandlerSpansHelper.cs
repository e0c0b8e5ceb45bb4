/*
 * Implements a mark-then-replace pattern for custom tags. An opening tag drops a zero-length
 * marker span at the current end of the output. The closing tag finds the latest marker of the
 * same type and replaces it with real spans covering all text appended since.
 */
using Android.Text;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    public static class HtmlHandlerSpansHelper
    {
        public static void MarkTagWithClass(IEditable output, Java.Lang.Object mark)
        {
            var length = output.Length();
            output.SetSpan(mark, length, length, SpanTypes.MarkMark);
        }

        public static T? GetLastMarkedPositionSpanOf<T>(IEditable text) where T : Java.Lang.Object
        {
            var spans = text.GetSpans(0, text.Length(), Java.Lang.Class.FromType(typeof(T)));
            if (spans.Length == 0)
            {
                return null;
            }

            // Scans from the end of the returned array and accepts only spans whose flags are
            // exactly MarkMark.
            for (var i = spans.Length; i > 0; i--)
            {
                if (text.GetSpanFlags(spans[i - 1]) == SpanTypes.MarkMark)
                {
                    return spans[i - 1] as T;
                }
            }

            return null;
        }

        public static void SetSpansFor<T>(IEditable output, Java.Lang.Object[] replaces) where T : Java.Lang.Object
        {
            var tag = GetLastMarkedPositionSpanOf<T>(output);
            if (tag is null)
            {
                return;
            }

            var where = output.GetSpanStart(tag);
            output.RemoveSpan(tag);
            var len = output.Length();
            // If the element contains no text, its mark is removed and no spans are set. For
            // example, a mark at 5 with length 12 gives spans over 5 to 12.
            if (where == len)
            {
                return;
            }

            foreach (var replace in replaces)
            {
                output.SetSpan(replace, where, len, SpanTypes.ExclusiveExclusive);
            }
        }
    }
}

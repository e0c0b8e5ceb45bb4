/*
 * A TextView that underlines every non-null text it is given, so the text looks like a link.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using Java.Lang;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("mirinex.HyperlinkView")]
public class HyperlinkView : TextView
{
    public HyperlinkView(Context context, IAttributeSet attrs) : base(context, attrs) { }

    protected HyperlinkView(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

    public override void SetText(ICharSequence text, BufferType type)
    {
        if (text is not null)
        {
            var spannableString = new SpannableString(text);
            // The underline covers the whole text from index 0 to its length. Exclusive bounds
            // mean it does not stretch over text inserted at either edge.
            spannableString.SetSpan(new UnderlineSpan(), 0, text.Length(), SpanTypes.ExclusiveExclusive);

            base.SetText(spannableString, BufferType.Spannable);
        }
        else
        {
            // Null text is passed to the base TextView unchanged.
            base.SetText(text, type);
        }
    }
}

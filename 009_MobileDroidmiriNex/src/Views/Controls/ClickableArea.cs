/*
 * A frame layout that inflates its own child layout and exposes the text of a child TextView as
 * its Text property.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using FrameLayout = Android.Widget.FrameLayout;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("ctrader.ClickableArea")]
public sealed class ClickableArea : FrameLayout
{
    public ClickableArea(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
        // The inflated children are attached to this frame, so the FindViewById lookups below
        // search them.
        LayoutInflater.From(Context)?.Inflate(2131427503, this, true);
    }

    public string Text
    {
        // Reading gives null and writing is ignored when the TextView is not found, since the
        // child is looked up again on each access.
        get => TextView?.Text;
        set
        {
            if (TextView != null)
            {
                TextView.Text = value;
            }
        }
    }

    private TextView TextView => FindViewById<TextView>(2131231806);
    private ImageView ImageView => FindViewById<ImageView>(2131231805);
}

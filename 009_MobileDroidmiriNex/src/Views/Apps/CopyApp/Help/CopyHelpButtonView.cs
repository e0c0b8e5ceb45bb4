using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Help;

/// <summary>
/// The round help button of an app's toolbar: a help icon and, over it, the area that takes the
/// taps, which screens bind their help command to.
/// </summary>
[Register("mirinex.CopyHelpButtonView")]
public class CopyHelpButtonView : FrameLayout
{
    public CopyHelpButtonView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        var layoutParams = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        Icon = new ImageView(context);
        Icon.SetImageResource(Resource.Drawable.ic_details);
        AddView(Icon, layoutParams);

        ClickArea = new FrameLayout(context) { Clickable = true, Focusable = true };
        AddView(ClickArea, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
    }

    public ImageView Icon { get; }

    public View ClickArea { get; }
}

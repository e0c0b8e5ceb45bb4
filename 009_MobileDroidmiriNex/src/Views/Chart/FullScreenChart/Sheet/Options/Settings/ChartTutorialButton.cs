/*
 * Builds a toolbar button by inflating its layout into a FrameLayout and setting a localized
 * Tutorial label.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Settings
{
    public class ChartTutorialButton : FrameLayout
    {
        private const int LayoutResource = Resource.Layout.ChartTutorialButton;

        public ChartTutorialButton(Context context) : base(context)
        {
            // attachToRoot true adds the inflated content as a child of this frame, so
            // TutorialTextView can be found on the next line.
            LayoutInflater.From(context).Inflate(LayoutResource, this, attachToRoot: true);
      
            TutorialTextView.Text = MobileStrings.Tutorial;
        }

        private TextView TutorialTextView => FindViewById<TextView>(Resource.Id.ChartTutorialButtonText);
    }
}

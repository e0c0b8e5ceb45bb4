/*
 * Shows the chart colours entry of the options sheet in the shared card layout. Its only binding
 * links ClickCommand to tap handling and enabled state. The icon and title are fixed values, set
 * in ApplyStyles and Localize rather than bound.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Items
{
    [Register("mirinex.ChartOptionsSheetChartColorsItemView")]
    public sealed class ChartOptionsSheetChartColorsItemView
        : BindableConstraintView<ChartOptionsSheetChartColorsItemView, IChartOptionsSheetColorsViewModel>
    {
        public ChartOptionsSheetChartColorsItemView(Context context, IAttributeSet? attributeSet = null) : base(context,
            attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.ChartOptionsSheetItemView;

        public override InflatePriority InflatePriority => InflatePriority.Medium;

        protected override void CreateBindings(
            BindingDescriptionSet<ChartOptionsSheetChartColorsItemView, IChartOptionsSheetColorsViewModel> bindingSet
        )
        {
            base.CreateBindings(bindingSet);

            bindingSet
                .BindClickAndEnability(this, x => x.ClickCommand);
        }

        /// <summary>
        /// This writes through Title without a null check, so the shared layout must contain the
        /// card text view.
        /// </summary>
        protected override void Localize()
        {
            base.Localize();

            Title.Text = MobileStrings.ChartColourSettings;
        }

        /// <summary>
        /// The icon comes from a fixed drawable, not from the view model.
        /// </summary>
        protected override void ApplyStyles()
        {
            base.ApplyStyles();

            // The null-conditional call skips setting the image when no icon view is found.
            Icon?.SetImageResource(Resource.Drawable.ChartOptionSheetIcColorsNew);
        }

        private ImageView Icon => FindViewById<ImageView>(Resource.Id.ChartOptionsSheetCardItemIcon);

        private TextView Title => FindViewById<TextView>(Resource.Id.ChartOptionsSheetCardItemText);
    }
}

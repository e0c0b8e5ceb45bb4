/*
 * Shows the tutorial entry of the options sheet using its own layout, not the shared card layout.
 * Its only binding links ClickCommand to taps and enabled state. The title is written from the
 * localized Tutorial string in Localize.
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
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.Tutorial;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Items
{
    [Register("mirinex.ChartOptionsSheetTutorialItemView")]
    public sealed class ChartOptionsSheetTutorialItemView
        : BindableConstraintView<ChartOptionsSheetTutorialItemView, IChartOptionsSheetTutorialViewModel>
    {
        public ChartOptionsSheetTutorialItemView(Context context, IAttributeSet? attributeSet = null) : base(context,
            attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.ChartOptionsSheetTutorialItemView;

        public override InflatePriority InflatePriority => InflatePriority.Medium;

        /// <summary>
        /// The title is looked up by its id in the tutorial item layout on each access.
        /// </summary>
        private TextView Title => FindViewById<TextView>(Resource.Id.ChartOptionsSheetTutorialItemViewTitle);

        protected override void CreateBindings(
            BindingDescriptionSet<ChartOptionsSheetTutorialItemView, IChartOptionsSheetTutorialViewModel> bindingSet
        )
        {
            base.CreateBindings(bindingSet);

            bindingSet
                .BindClickAndEnability(this, x => x.ClickCommand);
        }

        protected override void Localize()
        {
            base.Localize();

            // Title is used without a null check, so the layout must contain this text view.
            Title.Text = MobileStrings.Tutorial;
        }
    }
}

/*
 * Shows the magnet entry of the chart options sheet, using the card layout shared with the other
 * option items. The current magnet type picks the icon through a converter. The same type also
 * decides whether the ring, icon and title are marked selected. ClickCommand drives both tap
 * handling and enabled state. The title is not bound: it is written from the localized strings in
 * Localize.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.Magnet;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Items
{
    /// <summary>
    /// Register gives the class this Java-side name, which layout XML can use to refer to the view.
    /// </summary>
    [Register("mirinex.ChartMagnetOptionSheetItemView")]
    public sealed class ChartMagnetOptionSheetItemView
        : BindableConstraintView<ChartMagnetOptionSheetItemView, IChartMagnetOptionSheetItemViewModel>
    {
        public ChartMagnetOptionSheetItemView(Context context, IAttributeSet? attributeSet = null) : base(context,
            attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.ChartOptionsSheetItemView;

        public override InflatePriority InflatePriority => InflatePriority.Medium;
        
        protected override void CreateBindings(BindingDescriptionSet<ChartMagnetOptionSheetItemView,
            IChartMagnetOptionSheetItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // All three selection bindings watch CurrentMagnetType, so one change to the type
            // updates the ring, icon and title together.
            bindingSet
                .BindDrawableId(Icon, x => x.CurrentMagnetType, MagnetTypeToImageIdConverter.Instance)
                .BindClickAndEnability(this, x => x.ClickCommand)
                .BindOneWay(Ring, SetSelected, x => x.CurrentMagnetType)
                .BindOneWay(Icon, SetSelected, x => x.CurrentMagnetType)
                .BindOneWay(Title, SetSelected, x => x.CurrentMagnetType);
        }

        /// <summary>
        /// Selection only means a magnet mode other than None is active. MagnetType.None gives
        /// false, and any other value gives true.
        /// </summary>
        private static void SetSelected(View view, MagnetType value) => view.Selected = value != MagnetType.None;

        protected override void Localize()
        {
            base.Localize();

            // The title is a fixed localized label and does not depend on the view model.
            Title.Text = MobileStrings.Magnet;
        }

        /// <summary>
        /// Ring, Icon and Title are looked up by id in the shared card layout on every access.
        /// </summary>
        private ImageView Ring => FindViewById<ImageView>(Resource.Id.ChartOptionsSheetCardItemRing);

        private ImageView Icon => FindViewById<ImageView>(Resource.Id.ChartOptionsSheetCardItemIcon);

        private TextView Title => FindViewById<TextView>(Resource.Id.ChartOptionsSheetCardItemText);
    }
}

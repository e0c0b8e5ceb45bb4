/*
 * Shows one boolean chart option in the shared card layout. Name fills the title, and ClickCommand
 * drives taps and enabled state. IsSelected marks the ring, icon and title as selected. IsDisabled
 * sets the item's Alpha through a converter. No binding sets the icon, so the owning code supplies
 * it through SetIcon.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Items
{
    [Register("mirinex.ChartOptionsSheetItemView")]
    public sealed class ChartOptionsSheetItemView : BindableConstraintView<ChartOptionsSheetItemView, IChartBooleanOptionViewModel>
    {
        public ChartOptionsSheetItemView(Context context, IAttributeSet? attributeSet = null) : base(context, attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.ChartOptionsSheetItemView;

        public override InflatePriority InflatePriority => InflatePriority.Medium;

        /// <summary>
        /// Public so that whoever builds the item can pick its drawable, since the view model does
        /// not supply an icon.
        /// </summary>
        public void SetIcon(int drawableId)
        {
            // The null-conditional call does nothing when the icon view is not found.
            Icon?.SetImageResource(drawableId);
        }

        protected override void CreateBindings(BindingDescriptionSet<ChartOptionsSheetItemView, IChartBooleanOptionViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            
            // Selected state and dimming are separate: IsSelected drives Selected on three child
            // views, and IsDisabled drives the Alpha of the whole item.
            bindingSet
                .BindText(Title, x => x.Name, BindingMode.OneWay)
                .BindClickAndEnability(this, vm => vm.ClickCommand)
                .BindOneWay(Ring, SetSelected, vm => vm.IsSelected)
                .BindOneWay(Icon, SetSelected, vm => vm.IsSelected)
                .BindOneWay(Title, SetSelected, vm => vm.IsSelected)
                .BindProperty(this, v => v.Alpha, vm => vm.IsDisabled, BoolToTwoThirdsTransparentConverter.Instance, null, BindingMode.Default);
        }
        
        /// <summary>
        /// Pass-through setter, so each of the three child views mirrors IsSelected directly.
        /// </summary>
        private static void SetSelected(View view, bool selected) => view.Selected = selected;

        private ImageView Ring => FindViewById<ImageView>(Resource.Id.ChartOptionsSheetCardItemRing);

        private ImageView Icon => FindViewById<ImageView>(Resource.Id.ChartOptionsSheetCardItemIcon);

        private TextView Title => FindViewById<TextView>(Resource.Id.ChartOptionsSheetCardItemText);
    }
}

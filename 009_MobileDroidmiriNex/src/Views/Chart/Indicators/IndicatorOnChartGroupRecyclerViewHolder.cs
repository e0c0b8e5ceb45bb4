/*
 * Header row for the on-chart indicator group, with a fixed localized title and a pin toggle. When
 * an item of this type sits at adapter position 0, the rearrange callback counts it as a fixed
 * header. CanDropOver then refuses to drop an indicator at that position.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.IndicatorList;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators
{
    public class IndicatorOnChartGroupRecyclerViewHolder : BaseRecyclerViewHolder<IOnChartIndicatorGroupViewModel>
    {
        #region Controls

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.NameTextView);

        private ImageView PinImageView => FindViewById<ImageView>(Resource.Id.PinImageView);

        #endregion

        #region Constructors

        public IndicatorOnChartGroupRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        #endregion

        #region Methods

        protected override void Localize(View view)
        {
            base.Localize(view);

            // The title is a constant localized string, not bound to the view model.
            NameTextView.Text = MobileStrings.OnChart;
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IOnChartIndicatorGroupViewModel>, IOnChartIndicatorGroupViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The icon follows IsPinned: true shows ic_vector_pin_specified and false shows
            // ic_vector_pin_default. The same image doubles as the button that runs
            // TogglePinCommand.
            bindingSet.BindDrawableId(PinImageView, vm => vm.IsPinned, v => v ? Resource.Drawable.ic_vector_pin_specified : Resource.Drawable.ic_vector_pin_default)
                      .BindClick(PinImageView, vm => vm.TogglePinCommand);
        }

        #endregion
    }
}

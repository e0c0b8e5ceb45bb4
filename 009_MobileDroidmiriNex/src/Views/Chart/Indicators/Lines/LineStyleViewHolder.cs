using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.IndicatorList.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators.Lines
{
    /// <summary>
    /// Row for the colour of an indicator line: its name and a swatch of the colour. A tap opens
    /// the colour picker.
    /// </summary>
    public class LineStyleViewHolder : BaseRecyclerViewHolder<ColorParameterViewModel>
    {
        public LineStyleViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ColorParameterViewModel>, ColorParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet
                .BindText(NameTextView, vm => vm.Name)
                .BindBackgroundToArgb(ColorView, vm => vm.Argb)
                .BindClickAndEnability(view, vm => vm.SelectColorCommand);
        }

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.LineStyleName);

        private View ColorView => FindViewById<View>(Resource.Id.LineStyleColor);
    }
}

/*
 * Row holder for one level of a drawing. A check box toggles the level's IsDisplayed flag, and a
 * numeric control shows its Percentage through PercentConverter. The control's lower bound is not
 * bound; it is forced to zero each time the row attaches to a window.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    public sealed class DrawingParameterLevelItemView : BaseRecyclerViewHolder<LevelDrawingParameterViewModel>
    {
        public DrawingParameterLevelItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<LevelDrawingParameterViewModel>, LevelDrawingParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Both bindings target the same view model, and neither gives a binding mode, so the
            // binding layer's default applies to each.
            bindingSet.BindChecked(CheckBox, vm => vm.IsDisplayed)
                       .BindProperty(NumericControl, v => v.Value, vm => vm.Percentage, PercentConverter.Instance);
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            NumericControl.MinValue = decimal.Zero;
        }

        private CheckBox CheckBox => FindViewById<CheckBox>(Resource.Id.CheckBox);

        private MaterialIncrementableNumericControl NumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.IncrementableNumericControl);
    }
}

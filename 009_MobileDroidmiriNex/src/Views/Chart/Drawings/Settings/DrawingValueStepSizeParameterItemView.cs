using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// A decimal row edited in steps (a risk/reward drawing's entry price or size): its value both ways, its step,
    /// digits and name one way; a row with rules (a stop loss or take profit price) shows its error.
    /// </summary>
    public class DrawingValueStepSizeParameterItemView : BaseRecyclerViewHolder<IValueStepSizeParameterViewModel>
    {
        public DrawingValueStepSizeParameterItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IValueStepSizeParameterViewModel>, IValueStepSizeParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindOneWay(NumericControl, (v, value) => v.MaxDigitsAfterDot = value, vm => vm.MaxDigitsAfterDot)
                       .BindOneWay(NumericControl, (v, value) => v.StepSize = value, vm => vm.StepSize)
                       .BindProperty(NumericControl, v => v.Value, vm => vm.Value)
                       .BindOneWay(NumericControl, (v, value) => v.Hint = value, vm => vm.Name);
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (DataContext is IViewModelWithValidation validated && validated != _validated)
            {
                _validated = validated;
                validated.ErrorsChanged += () => NumericControl.Post(() => NumericControl.Error = validated.Errors[nameof(IValueStepSizeParameterViewModel.Value)]);
            }
        }

        private IViewModelWithValidation _validated;

        private MaterialIncrementableNumericControl NumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.PriceControlDataPrice);
    }
}

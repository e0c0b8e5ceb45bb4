using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// A row of a drawing's levels page: the check box shows and hides the level, the numeric control edits its value in
    /// percent (not below zero), and the colour is shown as its value.
    /// </summary>
    public sealed class DrawingLevelItemView : BaseRecyclerViewHolder<IExtendedDrawingLevelViewModel>
    {
        public DrawingLevelItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IExtendedDrawingLevelViewModel>, IExtendedDrawingLevelViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindChecked(CheckBox, vm => vm.IsDisplayed, BindingMode.TwoWay)
                       .BindProperty(NumericControl, v => v.Value, vm => vm.Percentage, PercentConverter.Instance, null, BindingMode.TwoWay)
                       .BindOneWay(ColorView, (v, argb) => v.Text = argb.ToString(), vm => vm.Argb);
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            NumericControl.MinValue = decimal.Zero;
        }

        private CheckBox CheckBox => FindViewById<CheckBox>(Resource.Id.CheckBox);

        private MaterialIncrementableNumericControl NumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.IncrementableNumericControl);

        private TextView ColorView => FindViewById<TextView>(Resource.Id.DrawingLevelColor);
    }
}

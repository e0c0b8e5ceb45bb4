/*
 * Row holder for a colour-and-opacity drawing setting that hands all display to a
 * ColorAndOpacityControl.
 */
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    public sealed class DrawingSettingColorAndOpacityRowItemView : BaseRecyclerViewHolder<IColorAndOpacityRowParameterViewModel>
    {
        public DrawingSettingColorAndOpacityRowItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        { }

        /// <summary>
        /// Found anew on each access.
        /// </summary>
        private ColorAndOpacityControl ColorAndOpacityControl => FindViewById<ColorAndOpacityControl>(Resource.Id.ColorAndOpacityControl);

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IColorAndOpacityRowParameterViewModel>, IColorAndOpacityRowParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The whole row view model, not one of its properties, becomes the control's data
            // context, so this holder binds no individual colour or opacity values itself.
            bindingSet.BindDataContext(ColorAndOpacityControl, vm => vm);
        }
    }
}

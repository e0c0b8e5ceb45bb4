using Android.Views;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// Row of a text drawing's words: a field written back to the drawing, showing the row's error (an empty text).
    /// </summary>
    public sealed class DrawingParameterTextItemView : BaseRecyclerViewHolder<ITextParameterViewModel>
    {
        public DrawingParameterTextItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<ITextParameterViewModel>, ITextParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindTextWithValidation(TextInputLayout, vm => vm.Text, bindMode: BindingMode.TwoWay);
        }

        private TextInputLayout TextInputLayout => FindViewById<TextInputLayout>(Resource.Id.DrawingParameterTextLayout);
    }
}

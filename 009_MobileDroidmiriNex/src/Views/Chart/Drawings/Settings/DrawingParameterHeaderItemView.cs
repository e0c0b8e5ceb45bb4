/*
 * Row holder for a header entry in the drawing settings list. Once the base bindings are created,
 * it shows the view model's Name in a single TextView and binds nothing else.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    public class DrawingParameterHeaderItemView : BaseRecyclerViewHolder<IHeaderDrawingParameterViewModel>
    {
        public DrawingParameterHeaderItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }
        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IHeaderDrawingParameterViewModel>, IHeaderDrawingParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(TitleView, vm => vm.Name);
        }

        /// <summary>
        /// This is an expression-bodied property, so every access runs a fresh FindViewById lookup
        /// instead of caching the view.
        /// </summary>
        private TextView TitleView => FindViewById<TextView>(Resource.Id.TitleView);
    }
}

/*
 * Binds a level group row's TitleView to the group's Header, reusing the header row layout that
 * the selector assigns to level groups.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// The header of a group of levels (a Fibonacci fan's price or time levels).
    /// </summary>
    public class DrawingLevelGroupItemView : BaseRecyclerViewHolder<IDrawingLevelGroupViewModel>
    {
        public DrawingLevelGroupItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IDrawingLevelGroupViewModel>, IDrawingLevelGroupViewModel> bindingSet)
        {
            // The base holder's bindings are set up before the title binding.
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(TitleView, vm => vm.Header);
        }

        /// <summary>
        /// Looked up again on every read; it is read only once here, while the bindings are built.
        /// </summary>
        private TextView TitleView => FindViewById<TextView>(Resource.Id.TitleView);
    }
}

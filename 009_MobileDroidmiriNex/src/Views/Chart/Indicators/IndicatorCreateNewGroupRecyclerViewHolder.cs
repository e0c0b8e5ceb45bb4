/*
 * Row for the "create new panel" entry in the indicator list. It shows a fixed, localized label
 * and shows or hides itself from IsVisible. The rearrange callback treats this entry as a barrier:
 * a group drag that would cross it is refused in both CanDropOver and OnMove.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.IndicatorList;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators
{
    public class IndicatorCreateNewGroupRecyclerViewHolder : BaseRecyclerViewHolder<ICreateNewIndicatorGroupViewModel>
    {
        #region Controls

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.NameTextView);

        public object DoNotMoveRegion => null;

        #endregion

        #region Constructors

        public IndicatorCreateNewGroupRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        #endregion

        #region Methods

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<ICreateNewIndicatorGroupViewModel>, ICreateNewIndicatorGroupViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The binding targets the whole row view, not just the label, so hiding it hides the
            // entire entry.
            bindingSet.BindVisibility(view, vm => vm.IsVisible);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);
            // The label is set during localization rather than bound, so it does not follow any
            // view model property.
            NameTextView.Text = LocalizedStrings.MobileStrings.CreateNewPanel;
        }

        #endregion
    }
}

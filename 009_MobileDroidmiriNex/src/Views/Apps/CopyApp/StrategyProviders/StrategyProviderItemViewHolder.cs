using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// One strategy of the list: its main figures; a click opens its details.
    /// </summary>
    public class StrategyProviderItemViewHolder : BaseRecyclerViewHolder<IStrategyProviderListItemViewModel>
    {
        public StrategyProviderItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IStrategyProviderListItemViewModel>, IStrategyProviderListItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindClickAndEnability(ItemView, vm => vm.ShowDetailsCommand);
            StrategyProviderMainDetailsBindings.Bind(bindingSet, ItemView, vm => vm.MainDetailsViewModel);
        }
    }
}

using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// One strategy of the list: its main figures and its star (checked while a favourite; a click marks or unmarks it); a
    /// click elsewhere opens its details.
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

            var favoriteCheckBox = FindViewById<CheckBox>(Resource.Id.strategyFavoriteCheckBox);
            bindingSet.BindClickAndEnability(ItemView, vm => vm.ShowDetailsCommand)
                .BindChecked(favoriteCheckBox, vm => vm.IsFavorite)
                .BindClickAndEnability(favoriteCheckBox, vm => vm.ToggleIsFavoriteStatusCommand);
            StrategyProviderMainDetailsBindings.Bind(bindingSet, ItemView, vm => vm.MainDetailsViewModel);
        }
    }
}

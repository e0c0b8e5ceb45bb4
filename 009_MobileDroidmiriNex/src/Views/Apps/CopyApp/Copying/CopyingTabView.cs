/*
 * Shows the copying tab as one expandable list of three row kinds: brokers, the accounts under
 * them, and followers under those accounts. CreateBindings installs the nested template selector
 * before binding BrokersExpandableCollection. The selector maps each item's runtime type to a view
 * type, then that view type to a layout and to one of the nested view holders. Each holder binds
 * its row to its own view model. The loading and empty states are separate views bound beside the
 * list.
 */
using System;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Apps.CopyApp.Copying.Grouping;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// The copying tab: the brokers (a tap on the status tells what it means), under each the user's accounts that copy, under
    /// each its followers with their status, equity, all-time ROI, whether their strategy has stopped, and actions.
    /// </summary>
    public class CopyingTabView : TabFragment<ICopyingTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.copying_tab_view;

        private DecoratedExpandableRecyclerView FollowersRecyclerView => FindViewById<DecoratedExpandableRecyclerView>(Resource.Id.copyingRecyclerView);
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.copyingProgressBar);
        private TextView EmptyTextView => FindViewById<TextView>(Resource.Id.copyingEmptyTextView);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ICopyingTabViewModel>, ICopyingTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Set before the items source binding below, so the first rows already go through the
            // selector.
            FollowersRecyclerView.SetItemTemplateSelector(new CopyingItemTemplateSelector());
            bindingSet.BindExpandableItemsSource(FollowersRecyclerView, vm => vm.BrokersExpandableCollection)
                .BindVisibility(ProgressBar, vm => vm.IsLoading)
                .BindVisibility(EmptyTextView, vm => vm.IsListEmpty);
            EmptyTextView.Text = MobileStrings.EmptyStateBasic;
        }

        /// <summary>
        /// A broker and an account are a line of text (a click on an account opens or closes it); a follower has its own row.
        /// </summary>
        private sealed class CopyingItemTemplateSelector : IExtendedTemplateSelector
        {
            /// <summary>
            /// Shared by the three lookups below, which must agree on these values.
            /// </summary>
            private const int Broker = 1;
            private const int Account = 2;
            private const int Follower = 3;

            /// <summary>
            /// Arms are tried in order, so an object implementing both interfaces becomes a broker.
            /// Anything else, null included, is treated as a follower.
            /// </summary>
            public int GetItemViewType(object item) => item switch
            {
                IBrokerViewModel => Broker,
                IExpandableParentAccountViewModel => Account,
                _ => Follower,
            };

            /// <summary>
            /// Brokers and accounts share copy_list_item, so both holders look up the same title
            /// view. Only followers get copying_follower_item.
            /// </summary>
            public int GetItemLayoutId(int viewType) => viewType == Follower ? Resource.Layout.copying_follower_item : Resource.Layout.copy_list_item;

            public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType) => viewType switch
            {
                Broker => (view, context) => new BrokerViewHolder(view, context),
                Account => (view, context) => new AccountViewHolder(view, context),
                _ => (view, context) => new FollowerViewHolder(view, context),
            };
        }

        private sealed class BrokerViewHolder : BaseRecyclerViewHolder<IBrokerViewModel>
        {
            public BrokerViewHolder(View view, IAndroidBindingContext context) : base(view, context)
            {
            }

            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IBrokerViewModel>, IBrokerViewModel> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                // The value text shows PlantStatusTitle. Tapping that text, not the row, runs
                // InfoTooltipCommand.
                bindingSet.BindText(FindViewById<TextView>(Resource.Id.copyListItemTitleTextView), vm => vm.Name)
                    .BindText(FindViewById<TextView>(Resource.Id.copyListItemValueTextView), vm => vm.PlantStatusTitle)
                    .BindClick(FindViewById<TextView>(Resource.Id.copyListItemValueTextView), vm => vm.InfoTooltipCommand);
            }
        }

        private sealed class AccountViewHolder : BaseRecyclerViewHolder<IExpandableParentAccountViewModel>
        {
            public AccountViewHolder(View view, IAndroidBindingContext context) : base(view, context)
            {
            }

            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IExpandableParentAccountViewModel>, IExpandableParentAccountViewModel> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                bindingSet.BindText(FindViewById<TextView>(Resource.Id.copyListItemTitleTextView), vm => vm.Name)
                    .BindClickAndEnability(ItemView, vm => vm.ToggleIsExpandedCommand);
            }
        }

        private sealed class FollowerViewHolder : BaseRecyclerViewHolder<IFollowerViewModel>
        {
            public FollowerViewHolder(View view, IAndroidBindingContext context) : base(view, context)
            {
            }

            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IFollowerViewModel>, IFollowerViewModel> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                // The stopped-strategy notice has fixed text. Only its visibility is bound, to
                // StrategyProviderHasStoppedOrDeleted.
                FindViewById<TextView>(Resource.Id.followerStrategyStoppedTextView).Text = MobileStrings.TheStrategyWasRemovedByProvider;
                bindingSet.BindText(FindViewById<TextView>(Resource.Id.followerStrategyTextView), vm => vm.StrategyProviderName)
                    .BindText(FindViewById<TextView>(Resource.Id.followerStatusTextView), vm => vm.CopyingStatusDescription)
                    .BindText(FindViewById<TextView>(Resource.Id.followerEquityTextView), vm => vm.EquityText)
                    .BindProperty(FindViewById<TextView>(Resource.Id.followerRoiTextView), v => v.Text, vm => vm.AllTimeRoiViewModel.Value,
                        roi => roi is { } value ? $"ROI {value:0.##}%" : string.Empty)
                    .BindVisibility(FindViewById<TextView>(Resource.Id.followerStrategyStoppedTextView), vm => vm.StrategyProviderHasStoppedOrDeleted)
                    .BindProperty(FindViewById<ActionMenuItemsView>(Resource.Id.followerActionsView), v => v.ItemsSource, vm => vm.ActionMenuItems)
                    .BindClickAndEnability(FindViewById<TextView>(Resource.Id.followerStrategyTextView), vm => vm.ShowDetailsCommand);
            }
        }
    }
}

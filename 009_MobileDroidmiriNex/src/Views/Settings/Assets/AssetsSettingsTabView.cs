/*
 * A settings tab that lists the asset classes in a recycler view, one AssetClassSettingsViewHolder
 * per row. The holder creator is set when the layout is created, and the rows follow the view
 * model's Assets through the binding. Each row binds its name and the title of its selected
 * trading option. A tap on the whole row goes to the row's select command.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Settings.AssetsSettings;

namespace Mobile.Droid.miriNex.Views.Settings.Assets
{
    /// <summary>
    /// The settings' assets tab: one row per asset class with its trading mode (units or lots); a
    /// tap opens the picker of the modes.
    /// </summary>
    public sealed class AssetsSettingsTabView : TabFragment<IAssetsSettingsTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.AssetsSettingsTabView;

        private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.assetsSettings_recyclerView);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            // Every row uses this one holder, and no template selector is set on this list.
            RecyclerView.SetViewHolderCreator((itemView, context) => new AssetClassSettingsViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IAssetsSettingsTabViewModel>, IAssetsSettingsTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet.BindItemsSource(RecyclerView, vm => vm.Assets);
        }
    }

    public class AssetClassSettingsViewHolder : BaseRecyclerViewHolder<AssetClassSettingsViewModel>
    {
        public AssetClassSettingsViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.assetClassSettings_name);
        private TextView ModeTextView => FindViewById<TextView>(Resource.Id.assetClassSettings_mode);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<AssetClassSettingsViewModel>, AssetClassSettingsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            // The mode text follows the title of the nested SelectedTradingOption. The click is
            // bound to the row's root view, so a tap anywhere on the row runs the command.
            bindingSet.BindText(NameTextView, vm => vm.Name)
                .BindText(ModeTextView, vm => vm.SelectedTradingOption.Title)
                .BindClick(view, vm => vm.SelectValueCommand);
        }
    }
}

/*
 * Lists the view model's Plugins in a recycler view, with an empty-state panel and an add-plugin
 * button. OnLayoutCreated gives the recycler a factory for ManagePluginsItemViewHolder rows.
 * CreateBindings feeds the recycler the Plugins collection and shows or hides the empty panel.
 * Localize fills in the empty-state and button captions.
 */
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.Button;
using Google.Android.Material.TextView;
using Mobile.Droid.miriNex.Extensions;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Plugins.ManagePlugins;

namespace Mobile.Droid.miriNex.Views.Plugins.ManagePlugins
{
    public class ManagePluginsView : BaseFullScreenFragment<IManagePluginsViewModel>
    {
        protected override int LayoutId => Resource.Layout.ManagePluginsFragment;
        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IManagePluginsViewModel>, IManagePluginsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // NoPluginsView's visibility follows IsEmpty directly. AddPluginButton is bound with
            // BindClick only, so unlike the row buttons its enabled state is not tied to
            // AddCommand.
            bindingSet
                .BindItemsSource(RecyclerView, vm=> vm.Plugins)
                .BindVisibility(NoPluginsView, vm => vm.IsEmpty)
                .BindClick(AddPluginButton, vm => vm.AddCommand);
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            // The creator builds a ManagePluginsItemViewHolder from each inflated row view and the
            // binding context the recycler passes in.
            RecyclerView.SetViewHolderCreator((itemView, context) => new ManagePluginsItemViewHolder(itemView, context));
        }

        protected override void Localize(View view)
        {
            base.Localize(view);
            NoPluginsTitle.Text = MobileStrings.NoPluginsYet;
            NoPluginsMessage.Text = MobileStrings.EnhanceMobileWithWebViewPlugins;
            AddPluginButton.Text = MobileStrings.AddPlugin;
        }

        private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.plugins_virtual_list)!;
        private TextView NoPluginsTitle => FindViewById<TextView>(Resource.Id.no_plugins_text)!;
        private TextView NoPluginsMessage => FindViewById<TextView>(Resource.Id.no_plugins_body_text)!;
        private MaterialButton AddPluginButton => FindViewById<MaterialButton>(Resource.Id.add_plugin_button)!;
        private ConstraintLayout NoPluginsView => FindViewById<ConstraintLayout>(Resource.Id.no_plugins_view)!;

    }
}

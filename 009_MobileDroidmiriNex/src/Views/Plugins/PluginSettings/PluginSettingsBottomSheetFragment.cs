/*
 * A bottom sheet that edits one plugin's settings through bindings. The on switch and the
 * placement check boxes write straight back into the view model. Each check box is shown only when
 * the view model says its placement is available. The Info and Reorder buttons pass their taps to
 * the view model's commands. The toolbar has a fixed Settings title and an empty right view, and
 * all fixed texts are set in Localize.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Plugins.PluginSettings;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginSettings
{
    /// <summary>
    /// A plugin's settings sheet: its icon and title with the switch that turns it on, a check box for each
    /// placement the plugin offers, and the buttons that open its Info and Reorder sheets.
    /// </summary>
    public class PluginSettingsBottomSheetFragment : BaseBottomSheetFragment<IPluginSettingsBottomSheetViewModel>
    {
        protected override int LayoutId => Resource.Layout.PluginSettingsBottomSheetFragment;

        protected override View CreateToolbarTitleView() => MobileStrings.Settings.ToTextView(Context!);

        protected override View CreateToolbarRightView() => new View(Context);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPluginSettingsBottomSheetViewModel>, IPluginSettingsBottomSheetViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The checked bindings are two-way: a user tap writes the flag back, and a flag
            // changed in the view model moves the control.
            bindingSet
                .BindImageFromByteArray(IconImageView, vm => vm.IconBytes)
                .BindText(PluginTitleTextView, vm => vm.PluginTitle)
                .BindChecked(EnabledSwitch, vm => vm.IsEnabled, BindingMode.TwoWay)
                .BindChecked(TradeTabsCheckBox, vm => vm.IsTradeTabsChecked, BindingMode.TwoWay)
                .BindVisibility(TradeTabsCheckBox, vm => vm.IsTradeTabsPlacementAvailable)
                .BindChecked(SymbolOverviewTabsCheckBox, vm => vm.IsSymbolOverviewTabsChecked, BindingMode.TwoWay)
                .BindVisibility(SymbolOverviewTabsCheckBox, vm => vm.IsSymbolOverviewTabsPlacementAvailable)
                .BindChecked(SymbolOverviewEmbeddedCheckBox, vm => vm.IsSymbolOverviewEmbeddedChecked, BindingMode.TwoWay)
                .BindVisibility(SymbolOverviewEmbeddedCheckBox, vm => vm.IsSymbolOverviewEmbeddedPlacementAvailable)
                .BindClick(InfoButton, vm => vm.InfoCommand)
                .BindClick(ReorderButton, vm => vm.ReorderCommand);
        }

        /// <summary>
        /// Texts that never depend on the view model are set here once, after the base has
        /// localized its own parts.
        /// </summary>
        protected override void Localize(View view)
        {
            base.Localize(view);
            PlacementTextView.Text = MobileStrings.Placement;
            TradeTabsCheckBox.Text = MobileStrings.TradeTabs;
            SymbolOverviewTabsCheckBox.Text = MobileStrings.Overview;
            SymbolOverviewEmbeddedCheckBox.Text = MobileStrings.PluginPlacementEmbedInSymbolOverview;
            InfoButton.Text = MobileStrings.Info;
            ReorderButton.Text = MobileStrings.Reorder;
        }

        private ImageView IconImageView => FindViewById<ImageView>(Resource.Id.plugin_icon_imageview)!;
        private TextView PluginTitleTextView => FindViewById<TextView>(Resource.Id.title_textview)!;
        /// <summary>
        /// CompoundButton covers both the switch and the check boxes, so the checked bindings work
        /// for whichever checkable widget the layout uses under these ids.
        /// </summary>
        private CompoundButton EnabledSwitch => FindViewById<CompoundButton>(Resource.Id.plugin_enabled_switch)!;
        private TextView PlacementTextView => FindViewById<TextView>(Resource.Id.plugin_placement_textview)!;
        private CompoundButton TradeTabsCheckBox => FindViewById<CompoundButton>(Resource.Id.plugin_trade_tabs_checkbox)!;
        private CompoundButton SymbolOverviewTabsCheckBox => FindViewById<CompoundButton>(Resource.Id.plugin_symbol_overview_tabs_checkbox)!;
        private CompoundButton SymbolOverviewEmbeddedCheckBox => FindViewById<CompoundButton>(Resource.Id.plugin_symbol_overview_embedded_checkbox)!;
        private Button InfoButton => FindViewById<Button>(Resource.Id.plugin_info_button)!;
        private Button ReorderButton => FindViewById<Button>(Resource.Id.plugin_reorder_button)!;
    }
}

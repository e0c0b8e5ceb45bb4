/*
 * Tab fragment for quick-trade settings. It binds a single-tap switch, a mode drop-down, three
 * child controls and disclaimer texts to IGenericQuickTradeSettingsTabViewModel. OnLayoutCreated
 * configures how drop-down items render. CreateBindings wires visibility and enablement to the
 * flags IsQuickTradeModeAllowed and IsQuickTradeModeEnabled, and Localize fills the static labels.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.Protections;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Settings.QuickTrade;

namespace Mobile.Droid.miriNex.Views.Settings.QuickTradeSettings
{
    public sealed class QuickTradeSettingsView : TabFragment<IGenericQuickTradeSettingsTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.FragmentQuickTradeSettingsPage;

        /// <summary>
        /// Lookups go through the fragment's View, so they work only after the view exists, and
        /// they are repeated on every access.
        /// </summary>
        private TextView QuickTradeModeDisclaimerTextView => View.FindViewById<TextView>(Resource.Id.quickTrade_modeDisclaimerTextView);

        private ImageView QuickTradeModeDisclaimerImageView => View.FindViewById<ImageView>(Resource.Id.quickTrade_modeDisclaimerImageView);

        private TextView EnableSingleTapTextView => View.FindViewById<TextView>(Resource.Id.quickTrade_enableSingleTapTextView);

        private TextView QuickTradeModeAgreementTextView => View.FindViewById<TextView>(Resource.Id.quickTrade_modeAgreementTextView);

        private LanmeTorControl LanmeTorControl => View.FindViewById<LanmeTorControl>(Resource.Id.quickTrade_lanmeTorControl);

        private StopLossControl StopLossControl => View.FindViewById<StopLossControl>(Resource.Id.quickTrade_stopLossControl);

        private MarketRangeControl MarketRangeControl => View.FindViewById<MarketRangeControl>(Resource.Id.quickTrade_marketRangeControl);

        private SwitchMaterial EnableSingleTapSwitcher => View.FindViewById<SwitchMaterial>(Resource.Id.quickTrade_enableSingleTapSwitcher);

        private TextInputLayoutDropDown TextInputLayoutDropDown => View.FindViewById<TextInputLayoutDropDown>(Resource.Id.quickTrade_modeDropDown);

        private TextView QuickTradeModeDescriptionTextView => View.FindViewById<TextView>(Resource.Id.quickTrade_modeDescriptionTextView);

        private Group QuickTradeModeGroup => View.FindViewById<Group>(Resource.Id.quickTrade_modeGroup);

        /// <summary>
        /// Sets up the drop-down before bindings give it items. The first delegate builds each list
        /// row as a plain text item showing the option's Title. The second gives the text for the
        /// selected value. A null selection yields a null title through the ?. operator instead of
        /// throwing.
        /// </summary>
        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            TextInputLayoutDropDown.Setup((inflater, dataContext, parent, layoutId) =>
                PlainTextSpinnerItemView<IListOptionViewModelWithValue<QuickTradeMode>, string>.CreateAndInitialize(inflater, dataContext, parent, layoutId, s => s.Title),
                s => ((IListOptionViewModelWithValue<QuickTradeMode>)s)?.Title);
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IGenericQuickTradeSettingsTabViewModel>, IGenericQuickTradeSettingsTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Two-way, so toggling the switch updates IsQuickTradeModeEnabled in the view model.
            bindingSet.BindChecked(EnableSingleTapSwitcher, vm => vm.IsQuickTradeModeEnabled, Core.Binding.Bindings.BindingMode.TwoWay)
                .BindOneWay(EnableSingleTapSwitcher, (b, value) => b.Enabled = value, model => model.IsQuickTradeModeAllowed)
                .BindDataContext(MarketRangeControl, vm => vm.MarketRangeViewModel)
                .BindDataContext(StopLossControl, vm => vm.StopLossViewModel)
                .BindDataContext(LanmeTorControl, vm => vm.LanmeTorViewModel)
                .BindInvertedVisibility(QuickTradeModeDisclaimerImageView, vm => vm.IsQuickTradeModeAllowed)
                .BindInvertedVisibility(QuickTradeModeDisclaimerTextView, vm => vm.IsQuickTradeModeAllowed)
                .BindVisibility(QuickTradeModeGroup, vm => vm.IsQuickTradeModeEnabled)
                .BindText(QuickTradeModeDescriptionTextView, vm => vm.ModeDescription)
                .BindManyProperties(QuickTradeModeAgreementTextView, "TextFormatted", QuickTradeSettingsAgreementCombiner.Instance, vm => vm.AgreementHeader, vm => vm.BrokerName)
                .BindItemsSourceAndSelectedItem(TextInputLayoutDropDown, vm => vm.ModeOptions, vm => vm.SelectedMode);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            EnableSingleTapTextView.Text = MobileStrings.QuickTrade;
            // RefreshLocalization follows SetHint so the drop-down redraws its localized text
            // after the hint changes.
            TextInputLayoutDropDown.SetHint(MobileStrings.QuickTradeMode);
            TextInputLayoutDropDown.RefreshLocalization();
            QuickTradeModeDisclaimerTextView.Text = MobileStrings.QuickTradeSettingsTabView_NotAvailableForLimitedRiskAccounts;
        }
    }
}

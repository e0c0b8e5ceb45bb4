/*
 * Quick-trade settings tab for an IElronexQuickTradeSettingsTabViewModel. It shows a single-tap
 * switch, a mode dropdown with its description, a market-order checkbox, an agreement text, and
 * stop-loss and LanmeTor child controls. OnLayoutCreated sets how the dropdown draws mode options,
 * CreateBindings ties each control to the view model, and Localize sets the fixed captions. The
 * child controls get sub-view-models as their data context, so their own bindings work on those
 * objects instead of this tab's view model.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Settings.QuickTrade.Elronex;

namespace Mobile.Droid.miriNex.Views.Settings.QuickTradeSettings
{
    public sealed class ElronexQuickTradeSettingsTabView : TabFragment<IElronexQuickTradeSettingsTabViewModel>
    {
        #region Properties

        protected override int LayoutId => Resource.Layout.ElronexQuickTradeSettingsTabView;

        #region Bindable

        #endregion

        #region ItemsSource

        #endregion

        #region Visual elements

        /// <summary>
        /// Each property calls FindViewById on every read. The ConstraintLayout Group at the end
        /// sets visibility for all the views it references.
        /// </summary>
        private SwitchMaterial EnableSingleTapSwitcher => FindViewById<SwitchMaterial>(Resource.Id.enableSingleTapSwitcher);
        private StopLossControl StopLossControl => FindViewById<StopLossControl>(Resource.Id.stopLossControl);
        private LanmeTorControl LanmeTorControl => FindViewById<LanmeTorControl>(Resource.Id.lanmeTorControl);
        private ImageView QuickTradeModeDisclaimerImageView => FindViewById<ImageView>(Resource.Id.quickTradeModeDisclaimerImageView);
        private TextView QuickTradeModeAgreement => FindViewById<TextView>(Resource.Id.quickTradeModeAgreement);

        private CheckBox MarketOrderCheckBox => FindViewById<CheckBox>(Resource.Id.marketOrderCheckBox);
        private TextView MarketOrderCheckBoxDescription => FindViewById<TextView>(Resource.Id.marketOrderCheckBoxDescription);
        private TextView SingleTapTextView => FindViewById<TextView>(Resource.Id.singleTapTextView);
        private TextView QuickTradeModeDisclaimerTextView => FindViewById<TextView>(Resource.Id.quickTradeModeDisclaimerTextView);
        private TextInputLayoutDropDown TextInputLayoutDropDown => FindViewById<TextInputLayoutDropDown>(Resource.Id.textInputLayoutDropDown);
        private TextView QuickTradeModeDescriptionTextView => FindViewById<TextView>(Resource.Id.quickTradeModeDescriptionTextView);
        private Group QuickTradeModeGroup => FindViewById<Group>(Resource.Id.quickTradeModeGroup);

        #endregion

        #endregion

        /// <summary>
        /// Starts as InflatePriority.StopLoss and, having a public setter, can be reassigned.
        /// </summary>
        public override InflatePriority InflatePriority { get; set; } = InflatePriority.StopLoss;

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            // Setup takes two delegates. The first builds plain-text rows showing each option's
            // Title. The second gives the text for the chosen item and casts its argument, so
            // every item in ModeOptions must be an IListOptionViewModelWithValue<QuickTradeMode>
            // or the cast throws.
            TextInputLayoutDropDown.Setup((inflater, dataContext, parent, layoutId) => PlainTextSpinnerItemView<
                    IListOptionViewModelWithValue<QuickTradeMode>, string>.CreateAndInitialize(inflater, dataContext, parent, layoutId, s => s.Title),
                s => ((IListOptionViewModelWithValue<QuickTradeMode>)s).Title);
        }

        /// <summary>
        /// The agreement text is built by QuickTradeSettingsAgreementCombiner from AgreementHeader
        /// and BrokerName into the TextFormatted property. The dropdown takes ModeOptions as items
        /// and SelectedMode as the choice.
        /// </summary>
        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IElronexQuickTradeSettingsTabViewModel>, IElronexQuickTradeSettingsTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The switch's checked state follows IsQuickTradeModeEnabled, but it is enabled only
            // while IsQuickTradeModeAllowed is true. When that flag is false, inverted visibility
            // shows the disclaimer text and icon instead. The mode group appears only while the
            // mode is enabled.
            bindingSet.BindChecked(EnableSingleTapSwitcher, vm => vm.IsQuickTradeModeEnabled)
                .BindOneWay(EnableSingleTapSwitcher, (switcher, value) => switcher.Enabled = value, model => model.IsQuickTradeModeAllowed)
                .BindDataContext(StopLossControl, vm => (IStopLossViewModel)vm.StopLossViewModel)
                .BindDataContext(LanmeTorControl, vm => (IProtectionViewModel)vm.LanmeTorViewModel)
                .BindChecked(MarketOrderCheckBox, vm => vm.IsMarketOrderEnabled)
                .BindInvertedVisibility(QuickTradeModeDisclaimerTextView, vm => vm.IsQuickTradeModeAllowed)
                .BindInvertedVisibility(QuickTradeModeDisclaimerImageView, vm => vm.IsQuickTradeModeAllowed)
                .BindVisibility(QuickTradeModeGroup, vm => vm.IsQuickTradeModeEnabled)
                .BindText(QuickTradeModeDescriptionTextView, vm => vm.ModeDescription)
                .BindManyProperties(QuickTradeModeAgreement, "TextFormatted", QuickTradeSettingsAgreementCombiner.Instance, vm => vm.AgreementHeader, vm => vm.BrokerName)
                .BindItemsSourceAndSelectedItem(TextInputLayoutDropDown, vm => vm.ModeOptions, vm => vm.SelectedMode);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            SingleTapTextView.Text = Mobile.LocalizedStrings.MobileStrings.QuickTrade;
            // The null-conditional call sets the hint only when the dropdown view was found.
            TextInputLayoutDropDown?.SetHint(Mobile.LocalizedStrings.MobileStrings.QuickTradeMode);
            MarketOrderCheckBox.Text = Mobile.LocalizedStrings.MobileStrings.ElronexQuickTradeSettingsView_MarketOrderIncludingOrdersToClosePosition;
            MarketOrderCheckBoxDescription.Text = Mobile.LocalizedStrings.MobileStrings.ElronexQuickTradeSettingsView_MarketOrderCheckBoxDescription;

            // The disclaimer caption is always set, and the bindings decide whether it is visible.
            QuickTradeModeDisclaimerTextView.Text = Mobile.LocalizedStrings.MobileStrings.ElronexQuickTradeSettingsTabView_QuickTradeSingleTapModeIsNotAvailableForLimitedRiskAccounts;
        }
    }
}

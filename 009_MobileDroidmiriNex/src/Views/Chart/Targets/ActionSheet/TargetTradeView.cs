/*
 * Binds a chart target's trade panel to an ITargetTradeViewModel: a size control, buy and sell
 * buttons, and stop-loss, guaranteed stop-loss and LanmeTor protection switches with their titles,
 * subtitles and warning icons. Child views are found by id in the view_target_trade layout each
 * time a property is read, so they can be used only once that layout is in place. CreateBindings
 * wires data and commands in one fluent chain, ApplyStyles sets each button's trade side, and
 * Localize fills in the one title that is not bound. Each of these three methods calls its base
 * version first.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.SwitchMaterial;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.Domain.Symbols.Quotes;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Services;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Core.Binding.Mvvm;
using Mobile.ViewModels.Converters;
using Core.Binding.Core;
using Mobile.Domain.Traders;
using AndroidX.ConstraintLayout.Widget;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.Controls;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.TradeButtons;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.ActionSheet
{
    /// <summary>
    /// Registers the class with the Java side under this name, so layout XML can refer to it as
    /// mirinex.TargetTradeView.
    /// </summary>
    [Register("mirinex.TargetTradeView")]
    public class TargetTradeView : BindableConstraintView<TargetTradeView, ITargetTradeViewModel>
    {
        /// <summary>
        /// Each of these properties runs FindViewById on every read, with no caching, and returns
        /// null if the inflated layout lacks the id.
        /// </summary>
        private SizeControlWithHeader SizeControlWithHeader => FindViewById<SizeControlWithHeader>(Resource.Id.size_ctrl);

        private TradeButtonWithoutTrendDirection BuyButton => FindViewById<TradeButtonWithoutTrendDirection>(Resource.Id.btn_buy);

        private TradeButtonWithoutTrendDirection SellButton => FindViewById<TradeButtonWithoutTrendDirection>(Resource.Id.btn_sell);

        private SwitchMaterial LanmeTorSwitch => FindViewById<SwitchMaterial>(Resource.Id.switch_take_profit);

        private SwitchMaterial GuaranteedStopLossSwitch => FindViewById<SwitchMaterial>(Resource.Id.switch_guaranteed_stop_loss);

        private SwitchMaterial StopLossSwitch => FindViewById<SwitchMaterial>(Resource.Id.switch_stop_loss);

        private TextView LanmeTorTitleTextView => FindViewById<TextView>(Resource.Id.txtv_take_profit_title);

        private TextView GuaranteedStopLossTitleTextView => FindViewById<TextView>(Resource.Id.txtv_guaranteed_stop_loss_title);

        private TextView StopLossTitleTextView => FindViewById<TextView>(Resource.Id.txtv_stop_loss_title);

        private TextView LanmeTorSubtitleTextView => FindViewById<TextView>(Resource.Id.txtv_take_profit_subtitle);

        private TextView GuaranteedStopLossSubtitleTextView => FindViewById<TextView>(Resource.Id.txtv_guaranteed_stop_loss_subtitle);

        private TextView StopLossSubtitleTextView => FindViewById<TextView>(Resource.Id.txtv_stop_loss_subtitle);

        private ImageView StopLossWarningTriangleImageView => FindViewById<ImageView>(Resource.Id.view_stop_loss_warning_triangle);

        private ImageView LanmeTorWarningTriangleImageView => FindViewById<ImageView>(Resource.Id.view_take_profit_warning_triangle);

        private Group GuaranteedStopLossGroup => FindViewById<Group>(Resource.Id.group_guaranteed_stop_loss);

        /// <summary>
        /// The (Context, IAttributeSet) signature is the one Android calls when it inflates this
        /// view from XML; the default null also allows creation from code.
        /// </summary>
        public TargetTradeView(Context context, IAttributeSet attributeSet = null)
            : base(context, attributeSet)
        {
        }

        /// <summary>
        /// Turns on the base class option of this name for this panel.
        /// </summary>
        protected override bool HasHideKeyboardOnTouchIfNotFocusedBehavior => true;

        /// <summary>
        /// Any layout given here must contain every id used by the lookup properties above.
        /// </summary>
        protected override int LayoutId => Resource.Layout.view_target_trade;

        protected override void CreateBindings(BindingDescriptionSet<TargetTradeView, ITargetTradeViewModel> bindingSet)
        {
            // Calling the base first keeps whatever bindings the base class sets up before these
            // are added.
            base.CreateBindings(bindingSet);

            // Bid goes to the sell button and Ask to the buy button. Both buttons bind the same
            // IsRising value through different converters, so they can show differently. The
            // guaranteed stop-loss switch's Enabled state comes from comparing its state value
            // with GuaranteedStopLossState.Enabled. Its group's visibility is converted with None
            // as the parameter. Each warning icon gets both a command and a visibility binding.
            bindingSet
                .BindDataContext(vm => vm.SizeViewModel, SizeControlWithHeader)
                .BindChecked(vm => vm.ProtectionsViewModel.IsStopLossChecked, StopLossSwitch)
                .BindChecked(vm => vm.ProtectionsViewModel.IsLanmeTorChecked, LanmeTorSwitch)
                .BindChecked(vm => vm.ProtectionsViewModel.IsGuaranteedStopLossChecked, GuaranteedStopLossSwitch)
                .BindOneWay(vm => vm.ProtectionsViewModel.IsStopLossSwitchEnabled, StopLossSwitch, (view, value) => view.Enabled = value)
                .BindOneWay(vm => vm.ProtectionsViewModel.IsLanmeTorSwitchEnabled, LanmeTorSwitch, (view, value) => view.Enabled = value)
                .BindProperty(GuaranteedStopLossSwitch, v => v.Enabled, vm => vm.ProtectionsViewModel.GuaranteedStopLossStateViewModel.Value, EqualsToBooleanConverter.Instance, GuaranteedStopLossState.Enabled)
                .BindText(vm => vm.ProtectionsViewModel.LanmeTorTitle, LanmeTorTitleTextView)
                .BindText(vm => vm.ProtectionsViewModel.StopLossTitle, StopLossTitleTextView)
                .BindText(vm => vm.ProtectionsViewModel.LanmeTorSubtitle, LanmeTorSubtitleTextView)
                .BindText(vm => vm.ProtectionsViewModel.StopLossSubtitle, StopLossSubtitleTextView)
                .BindText(vm => vm.ProtectionsViewModel.GuaranteedStopLossSubtitle, GuaranteedStopLossSubtitleTextView)
                .BindOneWay(vm => vm.QuotesViewModel.Bid, SellButton, (v, value) => v.Quote = value)
                .BindSingleClickAndEnability(vm => vm.SellSingleTapCommand, SellButton)
                .BindDoubleClick(vm => vm.SellDoubleTapCommand, SellButton)
                .BindVisibility(vm => vm.IsRising, SellButton, TrueOrNullToInVisibleFalseToVisibleConverter.Instance)
                .BindOneWay(vm => vm.TapTradeMode, SellButton, (v, value) => v.TapTradeMode = value)
                .BindOneWay(vm => vm.QuotesViewModel.Ask, BuyButton, (v, value) => v.Quote = value)
                .BindSingleClickAndEnability(vm => vm.BuySingleTapCommand, BuyButton)
                .BindDoubleClick(vm => vm.BuyDoubleTapCommand, BuyButton)
                .BindVisibility(vm => vm.IsRising, BuyButton, TrueToVisibleFalseOrNullToInVisibleConverter.Instance)
                .BindOneWay(vm => vm.TapTradeMode, BuyButton, (v, value) => v.TapTradeMode = value)
                .BindClickAndEnability(vm => vm.ProtectionsViewModel.StopLossWarningCommand, StopLossWarningTriangleImageView).BindVisibility(vm => vm.ProtectionsViewModel.IsCorrectedStopLoss, StopLossWarningTriangleImageView)

                .BindClickAndEnability(vm => vm.ProtectionsViewModel.LanmeTorWarningCommand, LanmeTorWarningTriangleImageView).BindVisibility(vm => vm.ProtectionsViewModel.IsCorrectedLanmeTor, LanmeTorWarningTriangleImageView)
                .BindVisibility(vm => vm.ProtectionsViewModel.GuaranteedStopLossStateViewModel.Value, GuaranteedStopLossGroup, EqualToGoneConverter.Instance, GuaranteedStopLossState.None)

                .BindVisibility(vm => vm.ProtectionsViewModel.IsGuaranteedStopLossSubtitleVisible, GuaranteedStopLossSubtitleTextView);
        }

        /// <summary>
        /// The layout uses the same button type for both sides, so the buy or sell role is set here
        /// in code.
        /// </summary>
        protected override void ApplyStyles()
        {
            base.ApplyStyles();

            BuyButton.TradeSide = TradeSide.Buy;

            SellButton.TradeSide = TradeSide.Sell;
        }

        /// <summary>
        /// Only the guaranteed stop-loss title is set from MobileStrings here. The stop-loss and
        /// LanmeTor titles are bound to the view model in CreateBindings.
        /// </summary>
        protected override void Localize()
        {
            base.Localize();

            GuaranteedStopLossTitleTextView.Text = MobileStrings.GuaranteedStopLoss;
        }
    }
}

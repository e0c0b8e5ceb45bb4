/*
 * Shows the unrealised profit breakdown of an open position as a card. It works like the realised
 * card: a layout, value texts bound to the view model, and fixed captions written in Localize. It
 * differs in three ways. It has no total commission row. It adds a conversion fee value that is
 * always shown. Its net profit caption is a fixed localized string rather than a bound one. The
 * swap row and the three commission rows show and hide in label and value pairs, following
 * IsSwapVisible and IsCommissionsVisible.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify.Details;

/// <summary>
/// Card of the position details tab. Unrealised profit of the open position and what it is made of; commissions and swaps show only where they apply.
/// </summary>
public class PositionDetailsUnrealizedPnlCardView : BindableView<PositionDetailsUnrealizedPnlCardView, IPositionDetailsUnrealizedPnLCardViewModel>
{
	/// <summary>
	/// attrs defaults to null so the card can be built in code too. Setup comes from the overrides
	/// below, not from the constructor.
	/// </summary>
	public PositionDetailsUnrealizedPnlCardView(Context context, IAttributeSet attrs = null) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.position_details_unrealized_pnl_card_view;

	/// <summary>
	/// Each read re-runs FindViewById against the card's layout. The conversion fee has only a
	/// value view here; no label for it is looked up or set in code.
	/// </summary>
	private TextView GrossProfitTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_gross_profit_value);
	private TextView GrossProfitLabelTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_gross_profit_label);
	private TextView SwapTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_swap_value);
	private TextView SwapLabelTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_swap_label);
	private TextView BrokerCommissionTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_broker_commission_value);
	private TextView BrokerCommissionLabelTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_broker_commission_label);
	private TextView FollowerCommissionTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_follower_commission_value);
	private TextView FollowerCommissionLabelTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_follower_commission_label);
	private TextView PartnerCommissionTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_partner_commission_value);
	private TextView PartnerCommissionLabelTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_partner_commission_label);
	private TextView PnlConversionFeeTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_pnl_conversion_fee_value);
	private TextView NetProfitTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_net_profit_value);
	private TextView NetProfitLabelTextView => FindViewById<TextView>(Resource.Id.position_details_unrealized_pnl_card_view_net_profit_label);

	/// <summary>
	/// The swap label gets both its text (UnrealizedSwapsTitle) and its visibility from the view
	/// model, and so does its value. Broker, follower and partner commissions all share
	/// IsCommissionsVisible, so they appear or vanish as one block. The gross profit, conversion
	/// fee and net profit texts have no visibility binding, so they always show.
	/// </summary>
	protected override void CreateBindings(BindingDescriptionSet<PositionDetailsUnrealizedPnlCardView, IPositionDetailsUnrealizedPnLCardViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet
			.BindText(GrossProfitTextView, vm => vm.GrossProfit)
			.BindText(SwapTextView, vm => vm.Swap)
			.BindText(SwapLabelTextView, vm => vm.UnrealizedSwapsTitle)
			.BindVisibility(SwapLabelTextView, vm => vm.IsSwapVisible)
			.BindVisibility(SwapTextView, vm => vm.IsSwapVisible)
			.BindText(BrokerCommissionTextView, vm => vm.BrokerCommission)
			.BindVisibility(BrokerCommissionLabelTextView, vm => vm.IsCommissionsVisible)
			.BindVisibility(BrokerCommissionTextView, vm => vm.IsCommissionsVisible)
			.BindText(FollowerCommissionTextView, vm => vm.FollowerCommission)
			.BindVisibility(FollowerCommissionLabelTextView, vm => vm.IsCommissionsVisible)
			.BindVisibility(FollowerCommissionTextView, vm => vm.IsCommissionsVisible)
			.BindText(PartnerCommissionTextView, vm => vm.PartnerCommission)
			.BindVisibility(PartnerCommissionLabelTextView, vm => vm.IsCommissionsVisible)
			.BindVisibility(PartnerCommissionTextView, vm => vm.IsCommissionsVisible)
			.BindText(PnlConversionFeeTextView, vm => vm.PnlConversionFee)
			.BindText(NetProfitTextView, vm => vm.NetProfit);
	}

	/// <summary>
	/// These are the captions no binding provides. The net profit caption is fixed here, unlike the
	/// realised card, where it is bound. The swap caption is bound, so it is not set here.
	/// </summary>
	protected override void Localize()
	{
		base.Localize();

		GrossProfitLabelTextView.Text = MobileStrings.UnrealisedGrossPnLShort;
		BrokerCommissionLabelTextView.Text = MobileStrings.UnrealisedBrokerCommissionShort;
		FollowerCommissionLabelTextView.Text = MobileStrings.UnrealisedCopyingCommissionShort;
		PartnerCommissionLabelTextView.Text = MobileStrings.UnrealisedPartnerCommissionShort;
		NetProfitLabelTextView.Text = MobileStrings.UnrealisedNetPnLShort;
	}
}

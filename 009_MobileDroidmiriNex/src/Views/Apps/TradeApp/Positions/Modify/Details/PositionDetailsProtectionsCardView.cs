/*
 * Binds the protections card of the position details tab to an
 * IPositionDetailsProtectionsCardViewModel. Stop loss and LanmeTor each have a value, a distance
 * in pips and captions for both. The distance captions are bound to titles from the view model.
 * The main stop loss and LanmeTor captions are fixed strings set in Localize.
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
/// Card of the position details tab. The position's stop loss and take profit, each with its distance in pips.
/// </summary>
public class PositionDetailsProtectionsCardView : BindableView<PositionDetailsProtectionsCardView, IPositionDetailsProtectionsCardViewModel>
{
	public PositionDetailsProtectionsCardView(Context context, IAttributeSet attrs = null) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.position_details_protections_card_view;

	/// <summary>
	/// Each value and caption is its own view, looked up by id on every read.
	/// </summary>
	private TextView StopLossTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_stop_loss_value);
	private TextView StopLossLabelTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_stop_loss_label);
	private TextView DistanceInPipsForStopLossTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_distance_in_pips_for_stop_loss_value);
	private TextView DistanceInPipsForStopLossLabelTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_distance_in_pips_for_stop_loss_label);
	private TextView LanmeTorTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_lanme_tor_value);
	private TextView LanmeTorLabelTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_lanme_tor_label);
	private TextView DistanceInPipsForLanmeTorTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_distance_in_pips_for_lanme_tor_value);
	private TextView DistanceInPipsForLanmeTorLabelTextView => FindViewById<TextView>(Resource.Id.position_details_protections_card_view_distance_in_pips_for_lanme_tor_label);

	protected override void CreateBindings(BindingDescriptionSet<PositionDetailsProtectionsCardView, IPositionDetailsProtectionsCardViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// Both distance captions come from the view model (StopLossDistancePipsTitle and
		// LanmeTorDistancePipsTitle), so their text changes with the data. The value views show
		// whatever text the view model provides.
		bindingSet
			.BindText(StopLossTextView, vm => vm.StopLoss)
			.BindText(DistanceInPipsForStopLossTextView, vm => vm.DistanceInPipsForStopLoss)
			.BindText(DistanceInPipsForStopLossLabelTextView, vm => vm.StopLossDistancePipsTitle)
			.BindText(LanmeTorTextView, vm => vm.LanmeTor)
			.BindText(DistanceInPipsForLanmeTorTextView, vm => vm.DistanceInPipsForLanmeTor)
			.BindText(DistanceInPipsForLanmeTorLabelTextView, vm => vm.LanmeTorDistancePipsTitle);
	}

	protected override void Localize()
	{
		base.Localize();

		// Only the two main captions are fixed; the distance captions are not set here because
		// bindings supply them.
		StopLossLabelTextView.Text = MobileStrings.StopLoss;
		LanmeTorLabelTextView.Text = MobileStrings.LanmeTor;
	}
}

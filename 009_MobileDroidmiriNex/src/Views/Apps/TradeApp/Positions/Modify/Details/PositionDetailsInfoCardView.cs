/*
 * Binds the main position card of the details tab to an IPositionDetailsInfoCardViewModel. Every
 * value view takes text from the view model. Captions follow one of two rules. The symbol and
 * quantity captions are bound to titles from the view model, so they can change with the data. The
 * side, entry price, id and margin captions are fixed strings set in Localize. The status and the
 * two date-time values have no caption view in this class. The base view inflates LayoutId and
 * then calls CreateBindings and Localize.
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
/// Card of the position details tab. The position itself: symbol, side, status, quantity, times, entry price, id and margin.
/// </summary>
public class PositionDetailsInfoCardView : BindableView<PositionDetailsInfoCardView, IPositionDetailsInfoCardViewModel>
{
	public PositionDetailsInfoCardView(Context context, IAttributeSet attrs = null) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.position_details_info_card_view;

	/// <summary>
	/// The value and caption pairs are separate views in the layout; each id is looked up again on
	/// every read.
	/// </summary>
	private TextView SymbolNameTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_symbol_name_value);
	private TextView SymbolNameLabelTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_symbol_name_label);
	private TextView TradeSideTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_trade_side_value);
	private TextView TradeSideLabelTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_trade_side_label);
	private TextView StatusTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_status_value);
	private TextView QuantityTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_quantity_value);
	private TextView QuantityLabelTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_quantity_label);
	private TextView OpenDateTimeTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_open_date_time_value);
	private TextView EntryPriceTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_entry_price_value);
	private TextView EntryPriceLabelTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_entry_price_label);
	private TextView PositionIdStringTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_position_id_string_value);
	private TextView PositionIdStringLabelTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_position_id_string_label);
	private TextView MarginTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_margin_value);
	private TextView MarginLabelTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_margin_label);
	private TextView LastUpdateDateTimeTextView => FindViewById<TextView>(Resource.Id.position_details_info_card_view_last_update_date_time_value);

	protected override void CreateBindings(BindingDescriptionSet<PositionDetailsInfoCardView, IPositionDetailsInfoCardViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// The SymbolTitle and QuantityTitle bindings target caption views, not values, so those
		// captions update with the view model. All the other bindings fill value views.
		bindingSet
			.BindText(SymbolNameTextView, vm => vm.SymbolName)
			.BindText(SymbolNameLabelTextView, vm => vm.SymbolTitle)
			.BindText(TradeSideTextView, vm => vm.TradeSide)
			.BindText(StatusTextView, vm => vm.Status)
			.BindText(QuantityTextView, vm => vm.Quantity)
			.BindText(QuantityLabelTextView, vm => vm.QuantityTitle)
			.BindText(OpenDateTimeTextView, vm => vm.OpenDateTime)
			.BindText(EntryPriceTextView, vm => vm.EntryPrice)
			.BindText(PositionIdStringTextView, vm => vm.PositionIdString)
			.BindText(MarginTextView, vm => vm.Margin)
			.BindText(LastUpdateDateTimeTextView, vm => vm.LastUpdateDateTime);
	}

	protected override void Localize()
	{
		base.Localize();

		// These four captions are set once here and never rebound; the symbol and quantity
		// captions are left to their bindings and are not set in this method.
		TradeSideLabelTextView.Text = MobileStrings.Side;
		EntryPriceLabelTextView.Text = MobileStrings.EntryPrice;
		PositionIdStringLabelTextView.Text = MobileStrings.ID;
		MarginLabelTextView.Text = MobileStrings.Margin;
	}
}

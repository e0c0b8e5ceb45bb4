/*
 * Binds one position row to its IPositionViewModel. The constructor records whether the row sits
 * inside a symbol group, and CreateBindings uses that flag to hide the symbol name before binding
 * the rest. The side, price and protection texts are built in code from raw values. Protection
 * turns a missing stop loss or LanmeTor price into an empty string. The whole row opens the
 * details, and three buttons are tied to the close, double and reverse commands.
 */
using System.Globalization;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions
{
	/// <summary>
	/// One position row: symbol, side and size, entry price, stop loss and take profit (blank when
	/// not set), net profit. A tap opens the
	/// position's details, the close button closes it, the double and reverse buttons ask and then
	/// double or reverse it. Inside a symbol group the symbol name is
	/// left out, as the group row shows it.
	/// </summary>
	public class PositionsRecyclerViewHolder : BaseRecyclerViewHolder<IPositionViewModel>
	{
		/// <summary>
		/// This is fixed for the holder's lifetime. When true, the symbol name view is gone; the
		/// holder never changes it afterwards.
		/// </summary>
		private readonly bool _isInsideGroup;

		public PositionsRecyclerViewHolder(View itemView, IAndroidBindingContext context, bool isInsideGroup) : base(itemView, context)
		{
			_isInsideGroup = isInsideGroup;
		}

		private TextView SymbolNameTextView => FindViewById<TextView>(Resource.Id.position_symbol_name_text_view);
		private TextView SideTextView => FindViewById<TextView>(Resource.Id.position_side_text_view);
		private TextView SizeTextView => FindViewById<TextView>(Resource.Id.position_size_text_view);
		private TextView PriceTextView => FindViewById<TextView>(Resource.Id.position_price_text_view);
		private TextView StopLossTextView => FindViewById<TextView>(Resource.Id.position_stop_loss_text_view);
		private TextView LanmeTorTextView => FindViewById<TextView>(Resource.Id.position_take_profit_text_view);
		private TextView NetProfitTextView => FindViewById<TextView>(Resource.Id.position_net_profit_text_view);
		private ImageView CloseButton => FindViewById<ImageView>(Resource.Id.position_close_button);
		private Button DoubleButton => FindViewById<Button>(Resource.Id.position_double_button);
		private Button ReverseButton => FindViewById<Button>(Resource.Id.position_reverse_button);

		protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPositionViewModel>, IPositionViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			// This visibility is set directly rather than bound, because it depends on where the
			// holder sits, not on the view model. The symbol name binding below still runs while
			// the view is hidden.
			SymbolNameTextView.Visibility = _isInsideGroup ? ViewStates.Gone : ViewStates.Visible;
			DoubleButton.Text = MobileStrings.Double;
			ReverseButton.Text = MobileStrings.Reverse;

			// Any side other than TradeSide.Buy shows the Sell caption. Price uses the current
			// culture's decimal separator. The stop loss and LanmeTor texts read the decimal?
			// values of vm.Position through Protection, using the SL and TP captions. BindClick on
			// the root view makes a tap anywhere on the row run ShowPositionDetailsCommand. The
			// close, double and reverse buttons each get their own command.
			bindingSet
				.BindText(SymbolNameTextView, vm => vm.SymbolName)
				.BindOneWay(SideTextView, (v, side) => v.Text = side == TradeSide.Buy ? MobileStrings.Buy : MobileStrings.Sell, vm => vm.Side)
				.BindText(SizeTextView, vm => vm.FormattedSize.Value)
				.BindOneWay(PriceTextView, (v, price) => v.Text = price.ToString(CultureInfo.CurrentCulture), vm => vm.Price)
				.BindOneWay(StopLossTextView, (v, price) => v.Text = Protection(MobileStrings.SL, price), vm => vm.Position.StopLoss)
				.BindOneWay(LanmeTorTextView, (v, price) => v.Text = Protection(MobileStrings.TP, price), vm => vm.Position.LanmeTor)
				.BindText(NetProfitTextView, vm => vm.NetProfit)
				.BindClick(view, vm => vm.ShowPositionDetailsCommand)
				.BindClickAndEnability(CloseButton, vm => vm.CloseSingleTapCommand)
				.BindClickAndEnability(DoubleButton, vm => vm.DoubleCommand)
				.BindClickAndEnability(ReverseButton, vm => vm.ReverseCommand);
		}

		/// <summary>
		/// Builds "&lt;name&gt;: &lt;price&gt;" with the current culture, or an empty string when
		/// no price is set. For example, a price of 1.2500m keeps its trailing zeros and gives
		/// "&lt;name&gt;: 1.2500", or "&lt;name&gt;: 1,2500" in a comma-decimal culture. A null
		/// price gives "", so the row leaves that slot blank.
		/// </summary>
		private static string Protection(string name, decimal? price) =>
			price.HasValue ? $"{name}: {price.Value.ToString(CultureInfo.CurrentCulture)}" : string.Empty;
	}
}

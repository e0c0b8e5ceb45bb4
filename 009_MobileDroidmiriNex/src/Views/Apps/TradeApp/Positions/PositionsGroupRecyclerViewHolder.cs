using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions
{
	/// <summary>
	/// Group row of the aggregated positions list: the symbol whose positions it holds; the list
	/// expands it to show them.
	/// </summary>
	public class PositionsGroupRecyclerViewHolder : BaseRecyclerViewHolder<IAggregatedPositionViewModel>
	{
		public PositionsGroupRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
		{
		}

		private TextView SymbolNameTextView => FindViewById<TextView>(Resource.Id.positions_group_symbol_name_text_view);

		protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IAggregatedPositionViewModel>, IAggregatedPositionViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			bindingSet.BindText(SymbolNameTextView, vm => vm.SymbolName);
		}
	}
}

/*
 * Binds the header row of the positions list to the whole tab's view model. The count text follows
 * PositionsCount and is formatted with the current culture. The title is the fixed Positions
 * string, written once in Localize.
 */
using System.Globalization;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions
{
	/// <summary>
	/// Header of a positions list, bound to the whole tab: the number of open positions.
	/// </summary>
	public class PositionsHeaderRecyclerViewHolder : BaseRecyclerViewHolder<IPositionsTabViewModel>
	{
		public PositionsHeaderRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
		{
		}

		private TextView TitleTextView => FindViewById<TextView>(Resource.Id.positions_header_title_text_view);
		private TextView CountTextView => FindViewById<TextView>(Resource.Id.positions_header_count_text_view);

		protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPositionsTabViewModel>, IPositionsTabViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			// Without a format string, the number uses the general format, so no group separators
			// are added. A count of 1234 shows as "1234", and 0 shows as "0".
			bindingSet.BindOneWay(CountTextView, (v, count) => v.Text = count.ToString(CultureInfo.CurrentCulture), vm => vm.PositionsCount);
		}

		protected override void Localize(View view)
		{
			base.Localize(view);

			TitleTextView.Text = MobileStrings.Positions;
		}
	}
}

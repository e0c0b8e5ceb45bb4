/*
 * Chooses, for each row in the positions list, whether it is a plain position or a group. It also
 * supplies the layout and the view holder for that row. GetItemViewType turns an item into a view
 * type code, and the list then passes that code back to GetItemLayoutId and GetViewHolderCreator.
 * The three methods must use the same two constants.
 */
using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions
{
	public class PositionItemTemplateSelector<T> : IExtendedTemplateSelector
    {
        private const int Item = 1;
        private const int Group = 2;

        public int GetItemLayoutId(int viewType)
        {
            // Any code other than Item or Group falls through to the exception below. A new row
            // kind therefore needs a case here and in GetViewHolderCreator.
            switch (viewType)
            {
                case Item:
                    return Resource.Layout.view_item_position;
                case Group:
                    return Resource.Layout.include_group_positions_recyclerview_item;
            }

            throw new ArgumentOutOfRangeException(nameof(viewType), $"Unsupported {nameof(viewType)}: {viewType}");
        }

        public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType)
        {
            switch (viewType)
            {
                case Item:
                    return ItemViewHolderFactory;
                case Group:
                    return GroupViewHolderFactory;
            }

            throw new ArgumentOutOfRangeException(nameof(viewType), $"Unsupported {nameof(viewType)}: {viewType}");
        }

        /// <summary>
        /// Only items that implement IExpandableGroup&lt;T&gt; for this exact T become groups.
        /// Anything else, null included, is treated as a plain position row.
        /// </summary>
        public int GetItemViewType(object item) => item is IExpandableGroup<T> ? Group : Item;

        private static RecyclerViewHolder ItemViewHolderFactory(View itemView, IAndroidBindingContext context)
        {
            // The third argument is fixed to true for every plain position row made by this
            // selector.
            return new PositionsRecyclerViewHolder(itemView, context, true);
        }

        private static RecyclerViewHolder GroupViewHolderFactory(View itemView, IAndroidBindingContext context)
        {
            return new PositionsGroupRecyclerViewHolder(itemView, context);
        }
    }
}

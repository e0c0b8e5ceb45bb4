/*
 * Maps each chart option view model to a view type, each view type to a layout, and each view type
 * to a row factory. For example, an IChartListOptionViewModel gives view type 2, which uses the
 * ChartListOption layout and a ChartListOptionRecyclerViewHolder. Any other view model type, or
 * any view type other than 1 or 2, throws ArgumentOutOfRangeException.
 */
using System;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.Droid.miriNex.Views.Chart.Options
{
    public class ChartOptionTemplateSelector : IExtendedTemplateSelector, IMvxTemplateSelector
    {
        /// <summary>
        /// These values only need to differ from each other. All three methods below switch on
        /// them.
        /// </summary>
        private const int BooleanOptionViewType = 1;
        private const int ListOptionViewType = 2;

        #region IMvxTemplateSelector implementation

        public int GetItemViewType(object viewModel)
        {
            // The switch arms are checked in order. A view model implementing both interfaces gets
            // the boolean row.
            int viewType = viewModel switch
            {
                IChartBooleanOptionViewModel => BooleanOptionViewType,
                IChartListOptionViewModel => ListOptionViewType,
                _ => throw new ArgumentOutOfRangeException($"Unknown view model type: {viewModel.GetType().FullName ?? "null"}")
            };
            return viewType;
        }

        /// <summary>
        /// An invalid view type throws here instead of falling back to a default layout.
        /// </summary>
        public int GetItemLayoutId(int fromViewType) =>
            fromViewType switch
            {
                BooleanOptionViewType => Resource.Layout.ChartBooleanOption,
                ListOptionViewType => Resource.Layout.ChartListOption,
                _ => throw new ArgumentOutOfRangeException($"Unknown view type: {fromViewType}.")
            };

        /// <summary>
        /// The factory builds the holder that matches the layout returned for the same view type.
        /// </summary>
        public Func<Android.Views.View, IAndroidBindingContext, RecyclerViewHolder>? GetViewHolderCreator(int viewType) =>
            viewType switch
            {
                BooleanOptionViewType => (itemView, context) => new ChartBooleanOptionRecyclerViewHolder(itemView, context),
                ListOptionViewType => (itemView, context) => new ChartListOptionRecyclerViewHolder(itemView, context),
                _ => throw new ArgumentOutOfRangeException($"Unknown view type: {viewType}.")
            };
        #endregion
    }
}

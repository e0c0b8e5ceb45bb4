/*
 * Maps each item of the indicator list to a numeric view type, the layout to inflate for it, and a
 * factory that builds the matching holder. GetItemViewType chooses by the runtime type of the view
 * model, and the id it returns is what GetItemLayoutId and GetViewHolderCreator take. All three
 * switches share the constants below, so a new kind of item needs a case in each. The
 * ItemTouchHelper given to the constructor reaches only the indicator and group holders, the rows
 * that can be dragged.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Text.Method;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Bindables;
using Mobile.Droid.miriNex.Views.Chart.Indicators.Lines;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.IndicatorList.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Trades;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators.Parameters
{
    public class IndicatorItemTemplateSelector : IExtendedTemplateSelector
    {
        /// <summary>
        /// Ids 0 to 8 must stay distinct, since each is both the view type and the key for the
        /// layout and factory switches.
        /// </summary>
        private const int IndicatorTypeId = 0;
        private const int OnChartGroupTypeId = 1;
        private const int GroupTypeId = 2;
        private const int CreateNewGroupTypeId = 3;
        private const int IntegerParameterTypeId = 4;
        private const int DoubleParameterTypeId = 5;
        private const int MovingAverageParameterTypeId = 6;
        private const int SourceParameterTypeId = 7;
        private const int ColorParameterTypeId = 8;
        /// <summary>
        /// Needed only by the drag-capable holders, which is why their factories are instance
        /// methods and the rest are static.
        /// </summary>
        private readonly ItemTouchHelper _itemTouchHelper;

        public IndicatorItemTemplateSelector(ItemTouchHelper itemTouchHelper)
        {
            _itemTouchHelper = itemTouchHelper;
        }

        public int GetItemViewType(object viewModel)
        {
            // The first matching case wins, so a view model implementing both IExpandableGroup and
            // a group interface gets IndicatorTypeId. Example: a NumberParameterViewModel<int>
            // returns 4, which maps to indicator_parameter_integer and an
            // IntegerParameterRecyclerViewHolder.
            switch (viewModel)
            {
                case IExpandableGroup _:
                    return IndicatorTypeId;
                case IOnChartIndicatorGroupViewModel _:
                    return OnChartGroupTypeId;
                case IIndicatorGroupViewModel __:
                    return GroupTypeId;
                case ICreateNewIndicatorGroupViewModel _:
                    return CreateNewGroupTypeId;
                // The generic argument separates the int and double cases; a
                // NumberParameterViewModel with any other argument, or a null item, matches
                // nothing and reaches default.
                case NumberParameterViewModel<int> _:
                    return IntegerParameterTypeId;
                case NumberParameterViewModel<double> _:
                    return DoubleParameterTypeId;
                case MovingAverageParameterViewModel _:
                    return MovingAverageParameterTypeId;
                case SourceParameterViewModel _:
                    return SourceParameterTypeId;
                case ColorParameterViewModel _:
                    return ColorParameterTypeId;
                default:
                    // An unrecognised item type throws instead of falling back to some generic
                    // row.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int GetItemLayoutId(int viewTypeId)
        {
            switch (viewTypeId)
            {
                case IndicatorTypeId:
                    return Resource.Layout.indicator_item;
                case OnChartGroupTypeId:
                    return Resource.Layout.indicator_oncharts_group_item;
                case GroupTypeId:
                    return Resource.Layout.indicator_group_item;
                case CreateNewGroupTypeId:
                    return Resource.Layout.indicator_group_new_item;
                case IntegerParameterTypeId:
                    return Resource.Layout.indicator_parameter_integer;
                case DoubleParameterTypeId:
                    return Resource.Layout.indicator_parameter_double;
                // Moving average and source parameters share one layout but get different holders,
                // so they still need separate ids.
                case MovingAverageParameterTypeId:
                case SourceParameterTypeId:
                    return Resource.Layout.indicator_parameter_moving_average;
                case ColorParameterTypeId:
                    return Resource.Layout.indicator_parameter_color;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType)
        {
            switch (viewType)
            {
                case IndicatorTypeId:
                    return IndicatorRecyclerViewHolderFactory;
                case OnChartGroupTypeId:
                    return IndicatorOnChartGroupRecyclerViewHolderFactory;
                case GroupTypeId:
                    return IndicatorGroupRecyclerViewHolderFactory;
                case CreateNewGroupTypeId:
                    return IndicatorCreateNewGroupRecyclerViewHolderFactory;
                case IntegerParameterTypeId:
                    return IntegerParameterViewHolderFactory;
                case DoubleParameterTypeId:
                    return DoubleParameterViewHolderFactory;
                case MovingAverageParameterTypeId:
                    return MovingAverageParameterViewHolderFactory;
                case SourceParameterTypeId:
                    return SourceParameterViewHolderFactory;
                // Colour parameters are built as LineStyleViewHolder.
                case ColorParameterTypeId:
                    return LineStyleViewHolderFactory;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Instance method because it passes _itemTouchHelper to the holder.
        /// </summary>
        private RecyclerViewHolder IndicatorRecyclerViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new IndicatorRecyclerViewHolder(view, bindingContext, _itemTouchHelper);

        /// <summary>
        /// Static because it needs no selector state; the same applies to the other static
        /// factories.
        /// </summary>
        private static RecyclerViewHolder IndicatorOnChartGroupRecyclerViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new IndicatorOnChartGroupRecyclerViewHolder(view, bindingContext);

        /// <summary>
        /// Group rows also receive _itemTouchHelper.
        /// </summary>
        private RecyclerViewHolder IndicatorGroupRecyclerViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new IndicatorGroupRecyclerViewHolder(view, bindingContext, _itemTouchHelper);

        private static RecyclerViewHolder IndicatorCreateNewGroupRecyclerViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new IndicatorCreateNewGroupRecyclerViewHolder(view, bindingContext);

        private static RecyclerViewHolder MovingAverageParameterViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new MovingAverageParameterRecyclerViewHolder(view, bindingContext);

        private static RecyclerViewHolder SourceParameterViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new SourceParameterRecyclerViewHolder(view, bindingContext);

        private static RecyclerViewHolder IntegerParameterViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new IntegerParameterRecyclerViewHolder(view, bindingContext);

        private static RecyclerViewHolder DoubleParameterViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new DoubleParameterRecyclerViewHolder(view, bindingContext);

        private static RecyclerViewHolder LineStyleViewHolderFactory(View view, IAndroidBindingContext bindingContext)
            => new LineStyleViewHolder(view, bindingContext);

    }
}

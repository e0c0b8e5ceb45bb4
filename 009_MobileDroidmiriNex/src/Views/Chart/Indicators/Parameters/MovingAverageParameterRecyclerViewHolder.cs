/*
 * A recycler row that edits an indicator's moving-average type with a drop-down. The base holder
 * binds the list and the selection through the two expressions given here.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Bindables;
using Mobile.Indicators.Internals;
using Mobile.ViewModels.Chart.IndicatorList.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators.Parameters
{
    /// <summary>
    /// Row for the moving-average type of an indicator, picked from a drop-down.
    /// </summary>
    public class MovingAverageParameterRecyclerViewHolder : DropDownParameterRecyclerViewHolder<MovingAverageParameterViewModel, MovingAverageType>
    {
        public MovingAverageParameterRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        /// <summary>
        /// The drop-down's choices come from the view model's MovingAverageTypes.
        /// </summary>
        protected override Expression<Func<MovingAverageParameterViewModel, IEnumerable>> Items => vm => vm.MovingAverageTypes;

        /// <summary>
        /// The selected choice is bound to the parameter's Value.
        /// </summary>
        protected override Expression<Func<MovingAverageParameterViewModel, object>> SelectedItem => vm => vm.Value;
    }
}

/*
 * Hands the drop-down base holder two expressions over a SourceParameterViewModel: where its list
 * of sources comes from and which value is the chosen one.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Bindables;
using Mobile.ViewModels.Chart.IndicatorList.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators.Parameters
{
    /// <summary>
    /// Row for the source series of an indicator, picked from a drop-down of series names.
    /// </summary>
    public class SourceParameterRecyclerViewHolder : DropDownParameterRecyclerViewHolder<SourceParameterViewModel, string>
    {
        public SourceParameterRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        /// <summary>
        /// The entries come from the view model's Sources, typed here only as a non-generic
        /// IEnumerable.
        /// </summary>
        protected override Expression<Func<SourceParameterViewModel, IEnumerable>> Items => vm => vm.Sources;

        /// <summary>
        /// The view model's Value, typed as object here, is the chosen entry.
        /// </summary>
        protected override Expression<Func<SourceParameterViewModel, object>> SelectedItem => vm => vm.Value;
    }
}

/*
 * Builds one child view per level wrapper for a layered items control. It picks the view class
 * from the wrapper's runtime type: target wrappers get a target level view, pivot wrappers a pivot
 * line view, and any other wrapper the plain line view. Each new view gets its wrapper as
 * DataContext.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral
{
    [Register("mirinex.ChartTradingCentralTargetLevelCollectionView")]
    public class ChartTradingCentralTargetLevelCollectionView : LayeredItemsControl<TradingCentralLevelWrapperViewModel>
    {
        public ChartTradingCentralTargetLevelCollectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Switch arms are tried in order, so both typed arms must stay above the discard arm. A
        /// wrapper that matches neither falls through to the plain line view.
        /// </summary>
        protected override View CreateViewByViewModel(TradingCentralLevelWrapperViewModel wrapperViewModel)
        {
            View view = wrapperViewModel switch
            {
                TradingCentralTargetLevelWrapperViewModel targetLevelWrapperViewModel => new TradingCentralTargetLevelView(Context) { DataContext = targetLevelWrapperViewModel },

                TradingCentralPivotLevelWrapperViewModel pivotLevelWrapperViewModel => new TradingCentralPivotTradingCentralLineLevelView(Context) { DataContext = pivotLevelWrapperViewModel },
                _ => new TradingCentralTradingCentralLineLevelView(Context) { DataContext = wrapperViewModel }
            };

            return view;
        }
    }
}

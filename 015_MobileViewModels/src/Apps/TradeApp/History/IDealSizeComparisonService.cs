/*
 * Compares two sizes, each paired with its own asset-to-USD rate; the history comparer uses it to
 * sort by size.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public interface IDealSizeComparisonService
    {
        int Compare(Size size1, decimal assetToUsdConversionRate1, Size size2, decimal assetToUsdConversionRate2);
    }
}

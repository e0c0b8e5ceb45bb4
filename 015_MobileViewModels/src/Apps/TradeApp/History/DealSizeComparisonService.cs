/*
 * Orders two deal sizes for sorting. Equity or quantity sizes compare by volume converted with
 * each side's own rate, and stake sizes compare by stake alone.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    [Export(InstanceKind.Singleton, typeof(IDealSizeComparisonService))]
    public class DealSizeComparisonService : IDealSizeComparisonService
    {
        public int Compare(Size size1, decimal assetToUsdConversionRate1, Size size2, decimal assetToUsdConversionRate2)
        {
            // A null on either side counts as equal instead of throwing.
            if (size1 == null || size2 == null)
            {
                return 0;
            }

            // Sizes of different kinds are rejected before the switch runs.
            if (size1.Kind != size2.Kind)
            {
                throw new InvalidOperationException("Cannot operate with different kind of sizes");
            }

            switch (size1.Kind)
            {
                case DomainSizeKind.EquityOrQuantity:
                    // Each volume is scaled by its own rate first, so 100 at 1.2 (120) ranks above
                    // 150 at 0.7 (105).
                    return (size1.Volume * assetToUsdConversionRate1).CompareTo(size2.Volume * assetToUsdConversionRate2);
                case DomainSizeKind.Stake:
                    return size1.Stake.CompareTo(size2.Stake);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}

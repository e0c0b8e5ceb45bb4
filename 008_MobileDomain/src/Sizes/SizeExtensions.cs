/*
 * Returns a new size with the absolute volume or stake, keeping the kind and lot size.
 */
using System;

namespace Mobile.Domain.Sizes
{
    public static class SizeExtensions
    {
        public static Size Abs(this Size size)
        {
            return size.Kind == DomainSizeKind.Stake ? Size.FromStake(Math.Abs(size.Stake)) : Size.FromVolume(Math.Abs(size.Volume), size.LotSize);
        }
    }
}

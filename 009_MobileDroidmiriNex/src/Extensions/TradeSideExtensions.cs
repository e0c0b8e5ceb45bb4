/*
 * Maps a trade side to fixed color attribute ids, two per side, and resolves one of them to a
 * Color. Any other side throws ArgumentOutOfRangeException carrying the value.
 */
using Android.Graphics;
using Android.Views;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Views.Extensions;
using System;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class TradeSideExtensions
    {
        /// <summary>
        /// Only the PositiveOrNegative id is resolved here; a caller that needs the
        /// OnPositiveOrNegative color must resolve it through the view itself.
        /// </summary>
        public static Color ToColor(this TradeSide tradeSide, View view) 
            => view.GetMaterialColor(tradeSide.ToColorPositiveOrNegativeId());

        public static int ToColorPositiveOrNegativeId(this TradeSide tradeSide)
            => tradeSide switch
            {
                TradeSide.Buy => 2130903324,
                TradeSide.Sell => 2130903303,
                _ => throw new ArgumentOutOfRangeException(nameof(tradeSide), tradeSide, null)
            };

        public static int ToColorOnPositiveOrNegativeId(this TradeSide tradeSide)
            => tradeSide switch
            {
                TradeSide.Buy => 2130903310,
                TradeSide.Sell => 2130903309,
                _ => throw new ArgumentOutOfRangeException(nameof(tradeSide), tradeSide, null)
            };
    }
}

/*
 * Turns a trade side into a bitmap by choosing a fixed vector resource id per side and loading it
 * through BitmapCache.
 */
using System;
using Android.Content;
using Android.Graphics;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Views.Chart;


namespace Mobile.Droid.miriNex.Converters;

public static class TradeSideToArrowImageConverter
{
    public static Bitmap ToBitmap(Context context, TradeSide tradeSide)
    {
        var resourceId = GetResourceId(tradeSide);
        var bitmap = BitmapCache.GetByVectorResourceId(context, resourceId);

        return bitmap;
    }

    /// <summary>
    /// A side other than Buy or Sell throws ArgumentOutOfRangeException before any bitmap is
    /// loaded.
    /// </summary>
    private static int GetResourceId(TradeSide value)
    {
        return value switch
        {
            TradeSide.Buy => 2131165432,
            TradeSide.Sell => 2131165446,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        };
    }
}

/*
 * Turns a ShapeInterIcons value into a Bitmap in two steps. GetResourceId picks the vector
 * drawable id for the icon, and ToBitmap asks BitmapCache for the bitmap of that id. It is a
 * static helper, not a binding converter, so callers pass the Context themselves.
 */
using System;
using Android.Content;
using Android.Graphics;
using Mobile.Domain.Drawings;
using Mobile.Droid.miriNex.Views.Chart;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The bitmap of an icon drawn inside a drawing's bubble (the risk/reward order icons and the pin),
/// loaded through BitmapCache.
/// </summary>
public static class ShapeInterIconsToImageConverter
{
    public static Bitmap ToBitmap(Context context, ShapeInterIcons icon)
    {
        // The resource id is resolved first, so an unknown icon throws before BitmapCache is used.
        return BitmapCache.GetByVectorResourceId(context, GetResourceId(icon));
    }

    private static int GetResourceId(ShapeInterIcons icon)
    {
        // The market, stop, limit and stop-limit variants each have separate buy and sell
        // drawables. An unlisted value throws ArgumentOutOfRangeException.
        return icon switch
        {
            ShapeInterIcons.Pin => Resource.Drawable.ic_vector_pin_specified,
            ShapeInterIcons.RiskRewardBuyMarket => Resource.Drawable.ic_trade_side_buy,
            ShapeInterIcons.RiskRewardSellMarket => Resource.Drawable.ic_trade_side_sell,
            ShapeInterIcons.RiskRewardBuyStop => Resource.Drawable.ic_order_buy_stop,
            ShapeInterIcons.RiskRewardSellStop => Resource.Drawable.ic_order_sell_stop,
            ShapeInterIcons.RiskRewardBuyLimit => Resource.Drawable.ic_order_buy_limit,
            ShapeInterIcons.RiskRewardSellLimit => Resource.Drawable.ic_order_sell_limit,
            ShapeInterIcons.RiskRewardBuyStopLimit => Resource.Drawable.ic_order_buy_stop_limit,
            ShapeInterIcons.RiskRewardSellStopLimit => Resource.Drawable.ic_order_sell_stop_limit,
            _ => throw new ArgumentOutOfRangeException(nameof(icon), icon, null),
        };
    }
}

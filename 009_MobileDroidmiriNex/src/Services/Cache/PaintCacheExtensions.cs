/*
 * Maps an Android Color to a fill-type PaintKey and returns the cache's shared immutable Paint for
 * that key.
 */
using Android.Graphics;
using Core.Tools.System;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Services.Cache
{
    public static class PaintCacheExtensions
    {
        /// <summary>
        /// The shared anti-aliased fill paint of a colour.
        /// </summary>
        public static Paint GetImmutableFillPaint(this PaintCache paintCache, Color color)
        {
            // All four channels go into the key, so the same colour with a different alpha gets a
            // different paint.
            var paintKey = new PaintKey(new Argb(color.A, color.R, color.G, color.B), fillType: FillType.Fill);
            return paintCache.GetImmutablePaint(in paintKey);
        }
    }
}

using System.Collections.Generic;
using Android.Graphics;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Extensions
{
    /// <summary>
    /// Text measuring with the cached paint of a key. Results are kept in the caller's dictionary
    /// per text and key; the returned Rect is shared, so callers must not change it.
    /// </summary>
    public static class PaintKeyExtensions
    {
        /// <summary>
        /// The tight ink box of the text, relative to its baseline origin.
        /// </summary>
        public static Rect GetTextBounds(this in PaintKey paintKey, string text, Dictionary<StringPaintKeyKey, Rect> cache)
        {
            var key = new StringPaintKeyKey(text, paintKey);
            if (cache.TryGetValue(key, out var bounds))
                return bounds;

            bounds = new Rect();
            var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
            paint.GetTextBounds(text, 0, text.Length, bounds);
            cache[key] = bounds;
            return bounds;
        }

        /// <summary>
        /// The text's width with the full height of the font (ascent to descent), so labels with
        /// and without tall or descending glyphs get boxes of one height.
        /// </summary>
        public static Rect GetMaxTextBounds(this in PaintKey paintKey, string text, Dictionary<StringPaintKeyKey, Rect> cache)
        {
            var key = new StringPaintKeyKey(text, paintKey);
            if (cache.TryGetValue(key, out var bounds))
                return bounds;

            var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
            var inkBounds = new Rect();
            paint.GetTextBounds(text, 0, text.Length, inkBounds);
            bounds = new Rect(inkBounds.Left, (int)System.Math.Floor(paint.Ascent()), inkBounds.Right, (int)System.Math.Ceiling(paint.Descent()));
            cache[key] = bounds;
            return bounds;
        }
    }
}

/*
 * Caches Android Paint objects by PaintKey so that drawing code reuses a paint instead of
 * allocating a new one on each draw. GetImmutablePaint looks the key up in the cache held by
 * DroidInfrastructureServices. On a miss it builds a Paint or TextPaint from the key's fields and
 * stores it. Returned paints are shared, so a caller that changes one changes it for every other
 * holder of an equal key.
 */
using Android.Graphics;
using Android.Text;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Views.Canvas;
using static Mobile.Droid.miriNex.Extensions.ColorExtensions;
using static Mobile.Droid.miriNex.Extensions.PaintExtensions;
using static Mobile.Droid.miriNex.Extensions.PaintStyleExtensions;
using static Mobile.Droid.miriNex.Extensions.PorterDuffModeExtensions;

namespace Mobile.Droid.miriNex.Services.Cache
{
    //Problem: repeated object allocations are resource heavy, so better to create once and reuse.

    public class PaintCache
    {
        /// <summary>
        /// Single shared instance; the constructor is private, so no other cache can be created
        /// from outside.
        /// </summary>
        public static readonly PaintCache Instance = new PaintCache();

        private PaintCache()
        {
        }

        private readonly System.Collections.Generic.Dictionary<PaintKey, Paint> _paints = new();

        /// <summary>
        /// The paint stored for an equal key, if any.
        /// </summary>
        public bool TryGetValue(in PaintKey paintKey, out Paint paint) => _paints.TryGetValue(paintKey, out paint);

        /// <summary>
        /// Stores a paint for a key; a key that is already stored throws.
        /// </summary>
        public void Add(in PaintKey paintKey, Paint paint) => _paints.Add(paintKey, paint);

        /// <summary>
        /// Works as get-or-create: on a miss the paint is built and added, so the next call with an
        /// equal key returns the same object.
        /// </summary>
        public Paint GetImmutablePaint(in PaintKey paintKey)
        {
            if (DroidInfrastructureServices.PaintCache.TryGetValue(paintKey, out var paint))
            {
                return paint;
            }

            var newPaint = CreatePaint(paintKey);

            DroidInfrastructureServices.PaintCache.Add(paintKey, newPaint);

            return newPaint;
        }

        private static Paint CreatePaint(in PaintKey paintKey)
        {
            var color = paintKey.Argb.ToAndroidColor();

            Paint paint;

            // A non-zero text size selects TextPaint and its text setup, while zero gives a plain
            // Paint.
            if (paintKey.TextSize != 0)
            {
                var textPaint = new TextPaint();
                paint = textPaint;

                SetupTextSpecificProperties(paintKey, textPaint);
            }
            else
            {
                paint = new Paint();
            }

            paint.Color = color;
            paint.StrokeWidth = paintKey.StrokeWidth;
            paint.AntiAlias = paintKey.AntiAlias;
            paint.TextSize = paintKey.TextSize;
            paint.Dither = paintKey.Dither;
            paint.SetStyle(paintKey.FillType.ToAndroidPaintStyle());
            paint.SetLineJoin(paintKey.LineJoin);

            // The line type is applied only when it carries a pattern, so a default LineType
            // leaves the paint untouched by SetLineType.
            if (paintKey.LineType.Pattern != null)
            {
                paint.SetLineType(paintKey.LineType);
            }

            if (paintKey.Cap != null)
            {
                paint.SetCap(paintKey.Cap.Value);
            }
            
            // The miter limit is set only for miter joins that have a value; other joins ignore
            // StrokeMiter.
            if (paintKey.LineJoin == LineJoin.Miter)
            {
                if (paintKey.StrokeMiter != null)
                {
                    paint.StrokeMiter = paintKey.StrokeMiter.Value;
                }
            }

            // The filter is added only when a Porter-Duff mode is set. Argb is read with .Value
            // here, so it is expected to be set whenever the mode is.
            if (paintKey.ColorFilterSettings.PorterDuffMode != null)
            {
                var filter = new PorterDuffColorFilter(paintKey.ColorFilterSettings.Argb.Value.ToAndroidColor(),
                                                       paintKey.ColorFilterSettings.PorterDuffMode.Value.ToAndroidMode());
                paint.SetColorFilter(filter);
            }

            return paint;
        }

        private static void SetupTextSpecificProperties(PaintKey paintKey, TextPaint paint)
        {
            paint.TextAlign = Paint.Align.Left;
            paint.TextSize = paint.TextSize;

            // Bold and italic together are checked first; with neither flag set, the typeface is
            // left at its default.
            if (paintKey.IsBold && paintKey.IsItalic)
            {
                paint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.BoldItalic));
            }
            else if (paintKey.IsBold)
            {
                paint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold));
            }
            else if (paintKey.IsItalic)
            {
                paint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Italic));
            }
        }
    }
}

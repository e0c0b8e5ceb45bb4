using Android.Graphics;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Extensions
{
    /// <summary>
    /// Applies the platform-neutral line settings of a PaintKey to an Android paint.
    /// </summary>
    public static class PaintExtensions
    {
        public static void SetLineJoin(this Paint paint, LineJoin lineJoin)
        {
            paint.SetStrokeJoin(lineJoin switch
            {
                LineJoin.Round => Paint.Join.Round,
                LineJoin.Bevel => Paint.Join.Bevel,
                _ => Paint.Join.Miter,
            });
        }

        /// <summary>
        /// A dashed or dotted line type becomes a dash path effect with its on/off pattern.
        /// </summary>
        public static void SetLineType(this Paint paint, LineType lineType)
        {
            paint.SetPathEffect(lineType.Pattern != null ? new DashPathEffect(lineType.Pattern, 0) : null);
        }

        public static void SetCap(this Paint paint, Cap cap)
        {
            paint.SetStrokeCap(cap == Cap.Round ? Paint.Cap.Round : Paint.Cap.Butt);
        }
    }
}

/*
 * Maps the canvas fill type to an Android paint style; any value other than Fill or FillAndStroke
 * becomes Stroke.
 */
using Android.Graphics;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class PaintStyleExtensions
    {
        public static Paint.Style ToAndroidPaintStyle(this FillType fillType) => fillType switch
        {
            FillType.Fill => Paint.Style.Fill,
            FillType.FillAndStroke => Paint.Style.FillAndStroke,
            _ => Paint.Style.Stroke,
        };
    }
}

using Android.Graphics;
using Android.Graphics.Drawables;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings;

/// <summary>
/// The swatch of a colour field: a circle filled with the colour inside a thin grey ring, so that a
/// white or transparent colour still shows its edge.
/// </summary>
public static class ColorRingDrawableFactory
{
    private static readonly Color RingColor = Color.Argb(255, 0xBD, 0xBD, 0xBD);

    public static Drawable CreateColorRingDrawable(Color color)
    {
        var drawable = new GradientDrawable();
        drawable.SetShape(ShapeType.Oval);
        drawable.SetColor(color);
        drawable.SetStroke(1.DpToPx(), RingColor);
        return drawable;
    }
}

using Android.Content;
using Android.Graphics;
using AndroidX.AppCompat.Graphics.Drawable;
using AndroidX.DrawerLayout.Widget;

namespace Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The drawer's hamburger icon with a red dot in its top right corner while ShowRedDot is true
/// (the menu has something new). Changing ShowRedDot redraws the icon.
/// </summary>
public class DrawerArrowDrawableWithRedDot : DrawerArrowDrawable
{
    private const float DotRadiusFraction = 0.15f;

    private readonly DrawerLayout _drawerLayout;
    private readonly Paint _dotPaint = new() { Color = Color.Red };
    private bool _showRedDot;

    public DrawerArrowDrawableWithRedDot(Context context, DrawerLayout drawerLayout) : base(context)
    {
        _drawerLayout = drawerLayout;
    }

    public bool ShowRedDot
    {
        get => _showRedDot;
        set
        {
            if (_showRedDot == value)
            {
                return;
            }

            _showRedDot = value;
            InvalidateSelf();
            _drawerLayout?.Invalidate();
        }
    }

    public override void Draw(Canvas canvas)
    {
        base.Draw(canvas);

        if (!_showRedDot)
        {
            return;
        }

        var bounds = Bounds;
        var radius = System.Math.Min(bounds.Width(), bounds.Height()) * DotRadiusFraction;
        canvas.DrawCircle(bounds.Right - radius, bounds.Top + radius, radius, _dotPaint);
    }
}

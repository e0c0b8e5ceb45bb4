using Android.Graphics.Drawables;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public abstract partial class QuickTradeButton
    {
        /// <summary>
        /// The button's background is its shape as the one layer of a layer drawable, so that the
        /// states (trend up, trend down, static, disabled) are drawables of one kind.
        /// </summary>
        private static LayerDrawable CreateLayerDrawable(Drawable shapeDrawable) => new LayerDrawable(new[] { shapeDrawable });
    }
}

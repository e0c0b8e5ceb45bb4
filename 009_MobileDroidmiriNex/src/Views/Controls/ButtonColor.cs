/*
 * Derives disabled-button colours from the theme's colorOnSurface, adding a different transparency
 * amount for the background and for the text.
 */
using Android.Graphics;
using Android.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public static class ButtonColor
    {
        private const int MaterialEmphasisDisabledBackground = 12;
        private const int MaterialEmphasisDisabled = 38;

        /// <summary>
        /// Same base colour as the text variant below; only the transparency constant passed to
        /// AddTransparency differs.
        /// </summary>
        public static Color GetDisabledButtonBackgroundColor(View view)
            => view.GetMaterialColor(Resource.Attribute.colorOnSurface).AddTransparency(MaterialEmphasisDisabledBackground);

        public static Color GetDisabledButtonTextBackgroundColor(View view)
            => view.GetMaterialColor(Resource.Attribute.colorOnSurface).AddTransparency(MaterialEmphasisDisabled);
    }
}

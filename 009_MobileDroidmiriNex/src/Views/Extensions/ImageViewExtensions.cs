/*
 * Sets an ImageView's drawable from a resource id, and tints its image with a single color given
 * as an Argb value, an Android color or a color resource id.
 */
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Widget;
using Mobile.Droid.miriNex.Extensions;
using Core.Tools.System;

namespace Mobile.Droid.miriNex.Views.Extensions
{
    public static class ImageViewExtensions
    {
        public static void SetImageDrawableById(this ImageView imageView, int resourceId)
        {
            // The drawable is resolved through the view's own context.
            var drawable = ContextCompat.GetDrawable(imageView.Context, resourceId);
            imageView.SetImageDrawable(drawable);
        }

        public static void SetTint(this ImageView imageView, Argb argb)
        {
            // ValueOf builds a list holding one color for every state, so the tint stays the same
            // when the view is pressed or disabled.
            ImageViewCompat.SetImageTintList(imageView, Android.Content.Res.ColorStateList.ValueOf(argb.ToAndroidColor()));
        }

        public static void SetTint(this ImageView imageView, Android.Graphics.Color color)
        {
            ImageViewCompat.SetImageTintList(imageView, Android.Content.Res.ColorStateList.ValueOf(color));
        }

        public static void SetTintByColorId(this ImageView imageView, int colorId)
        {
            // GetColorById returns Transparent when the view has no context, which makes the tint
            // transparent.
            ImageViewCompat.SetImageTintList(imageView, Android.Content.Res.ColorStateList.ValueOf(imageView.GetColorById(colorId)));
        }
    }
}

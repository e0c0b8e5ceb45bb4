using Android.Content;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Extensions
{
    /// <summary>
    /// Small views made in code, such as the title and the action icon of a sheet's toolbar.
    /// </summary>
    public static class CreateViewExtensions
    {
        public static TextView ToTextView(this string text, Context context)
        {
            return new TextView(context) { Text = text };
        }

        /// <summary>
        /// A clickable image also takes focus, so it can be reached without touch.
        /// </summary>
        public static ImageView ToImageView(this int drawableResourceId, bool isClickable, Context context)
        {
            var imageView = new ImageView(context)
            {
                Clickable = isClickable,
                Focusable = isClickable,
            };
            imageView.SetImageResource(drawableResourceId);
            return imageView;
        }
    }
}

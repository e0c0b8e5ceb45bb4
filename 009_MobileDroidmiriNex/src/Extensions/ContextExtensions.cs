using Android.Content;
using Android.Content.Res;
using Android.Util;
using Mobile.Domain.Application.Themes;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ContextExtensions
    {
        /// <summary>
        /// The app theme the context shows: dark in night mode, light otherwise.
        /// </summary>
        public static Theme GetTheme(this Context context)
        {
            var uiMode = context.Resources?.Configuration?.UiMode ?? UiMode.NightNo;
            return (uiMode & UiMode.NightMask) == UiMode.NightYes ? Theme.Dark : Theme.Light;
        }
    }
}

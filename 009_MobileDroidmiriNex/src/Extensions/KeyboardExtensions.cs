using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class KeyboardExtensions
    {
        /// <summary>
        /// Hides the soft keyboard of the window the view is in. A null view (no focus) does nothing.
        /// </summary>
        public static void HideKeyboard(this View view)
        {
            if (view?.Context?.GetSystemService(Context.InputMethodService) is not InputMethodManager inputMethodManager)
            {
                return;
            }

            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }
    }
}

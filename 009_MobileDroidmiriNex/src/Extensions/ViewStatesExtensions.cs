/*
 * Converts between view visibility states and booleans. Only Visible reads as true, so Invisible
 * and Gone both read false. The bool conversions differ in which hidden state they choose.
 */
using Android.Views;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ViewStatesExtensions
    {
        public static bool ToBoolean(this ViewStates viewState)
            => viewState == ViewStates.Visible;

        public static ViewStates ToViewState(this bool isVisible)
            => isVisible ? ViewStates.Visible : ViewStates.Gone;

        public static ViewStates ToVisibleOrInvisible(this bool isVisible)
            => isVisible ? ViewStates.Visible : ViewStates.Invisible;

        /// <summary>
        /// The meaning is inverted: true selects Gone.
        /// </summary>
        public static ViewStates ToInvertedViewState(this bool isGone)
            => isGone ? ViewStates.Gone : ViewStates.Visible;
    }
}

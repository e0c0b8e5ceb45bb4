using Android.App;
using Android.OS;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class PendingIntentFlagsExtensions
    {
        /// <summary>
        /// Adds FLAG_IMMUTABLE from Android 6 (API 23) on, where it exists; Android 12 requires a
        /// mutability flag on every pending intent.
        /// </summary>
        public static PendingIntentFlags WithImmutableFlag(this PendingIntentFlags flags) =>
            Build.VERSION.SdkInt >= BuildVersionCodes.M ? flags | PendingIntentFlags.Immutable : flags;
    }
}

using Android.OS;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class BundleExtensions
    {
        /// <summary>
        /// Null for a null or empty bundle, so an empty saved state counts as a fresh start.
        /// </summary>
        public static Bundle NullifyIfEmpty(this Bundle bundle) => bundle is null || bundle.IsEmpty ? null : bundle;
    }
}

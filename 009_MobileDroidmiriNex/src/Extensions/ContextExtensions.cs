using System;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Mobile.Domain.Application.Themes;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ContextExtensions
    {
        /// <summary>
        /// Styled attributes for attribute ids in any order. Android looks attributes up in a sorted
        /// array, so a sorted copy is asked for when needed; the returned array is then indexed like
        /// the sorted copy, which is the caller's order when the ids come sorted (one id, or ids
        /// already ascending).
        /// </summary>
        public static TypedArray ObtainUnsortedStyledAttributes(this Context context, IAttributeSet attrs, int[] attributeIds)
        {
            int[] sortedAttributeIds = (int[])attributeIds.Clone();
            Array.Sort(sortedAttributeIds);

            return context.ObtainStyledAttributes(attrs, sortedAttributeIds);
        }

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

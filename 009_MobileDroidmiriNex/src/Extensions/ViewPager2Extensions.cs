using AndroidX.ViewPager2.Widget;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ViewPager2Extensions
    {
        /// <summary>
        /// A horizontal swipe turns the page only after the finger has moved the given multiple of
        /// the usual drag distance, so vertical scrolling inside a page is not taken for a swipe.
        /// </summary>
        public static void ReduceDragSensitivity(this ViewPager2 viewPager, int factor = 4)
        {
            if (viewPager.GetChildRecyclerView() is AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
            {
                recyclerView.TouchSlop *= factor;
            }
        }
    }
}

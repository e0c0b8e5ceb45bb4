/*
 * Jumps a RecyclerView to a position, first stopping any scroll in progress so that scroll does
 * not carry on after the jump.
 */
using AndroidX.RecyclerView.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace Mobile.Droid.miriNex.Views.Extensions
{
    public static class RecyclerViewExtensions
    {
        public static void ScrollToPositionForced(this RecyclerView recyclerView, int position)
        {
            if (recyclerView.ScrollState != RecyclerView.ScrollStateIdle)
                recyclerView.StopScroll();
            recyclerView.ScrollToPosition(position);
        }
    }
}

/*
 * Helpers for walking Android view trees. The searches are lazy iterators that read ChildCount at
 * each step, so changing the tree during enumeration changes what is yielded. The point hit test
 * runs a breadth-first walk built on the direct-child enumeration. The top-of-scroll check treats
 * its two supported containers the same way.
 */
using Android.Views;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using Mobile.Droid.miriNex.Views.Extensions;
using System.Collections.Generic;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ViewGroupExtensions
    {
        public static IEnumerable<TSubview> FindDepthRecursiveAllSubviewsOfType<TSubview>(this ViewGroup viewGroup)
            where TSubview : class
        {
            int i = 0;
            while (i < viewGroup.ChildCount)
            {
                var childView = viewGroup.GetChildAt(i);

                // A matching view is yielded before its own descendants, which gives pre-order:
                // the parent, then its whole subtree, then the next sibling.
                var subView = childView as TSubview;
                if (subView != null)
                {
                    yield return subView;
                }

                if (childView is ViewGroup viewGroupChild)
                {
                    // Each nesting level adds one nested iterator, so a view at depth d is passed
                    // up through d iterators.
                    foreach (var childViewSubView in FindDepthRecursiveAllSubviewsOfType<TSubview>(viewGroupChild))
                    {
                        yield return childViewSubView;
                    }
                }

                i++;
            }
        }

        public static IEnumerable<View> EnumerateDirectChildren(this ViewGroup viewGroup)
        {
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                var child = viewGroup.GetChildAt(i);

                // Null children are skipped, so callers never receive null.
                if (child != null)
                {
                    yield return child;
                }
            }
        }

        public static IReadOnlyCollection<View> FindChildViewsAtPosition(this ViewGroup viewGroup, int x, int y)
        {
            // One buffer is shared by every rectangle lookup in the walk.
            var xyLocation = new int[2];
            var viewsList = new List<View>();

            var queue = new Queue<View>(EnumerateDirectChildren(viewGroup));
            while (queue.TryDequeue(out var childView))
            {
                // A hidden view is dropped along with its whole subtree; IsShown also covers
                // ancestors that are not visible.
                if (childView.Visibility != ViewStates.Visible || !childView.IsShown)
                {
                    continue;
                }

                var childViewRectOnScreen = childView.GetViewRectangleOnScreen(xyLocation);
                // A view whose rectangle misses the point is dropped with its subtree, so a child
                // drawn beyond its parent's bounds is not found.
                if (!childViewRectOnScreen.Contains(x, y))
                {
                    continue;
                }

                // Groups are only descended into and never returned, so the result holds just leaf
                // views containing the point, in breadth-first order.
                if (childView is ViewGroup childViewGroup)
                {
                    EnqueueDirectChildren(queue, childViewGroup);
                }
                else
                {
                    viewsList.Add(childView);
                }
            }

            return viewsList;
        }

        private static void EnqueueDirectChildren(Queue<View> queue, ViewGroup viewGroup)
        {
            foreach (var directChildOfChildViewGroup in viewGroup.EnumerateDirectChildren())
            {
                queue.Enqueue(directChildOfChildViewGroup);
            }
        }

        public static bool IsScrollableViewAtTop(this ViewGroup target)
        {
            if (target is RecyclerView recyclerView)
            {
                // -1 asks about scrolling upward.
                var canScrollUp = recyclerView.CanScrollVertically(-1);
                var scrollPosition = recyclerView.ComputeVerticalScrollOffset();
                // A view counts as at the top if it can't scroll up, or if it is within 20 px of
                // the top. For example, an offset of 15 with upward scroll possible still returns
                // true.
                return !canScrollUp || scrollPosition <= 20;
            }

            // Any ViewGroup other than these two returns false.
            if (!(target is NestedScrollView scrollView))
            {
                return false;
            }

            var canScrollUp2 = scrollView.CanScrollVertically(-1);
            var scrollPosition2 = scrollView.ScrollY;
            return !canScrollUp2 || scrollPosition2 <= 20;
        }
    }
}

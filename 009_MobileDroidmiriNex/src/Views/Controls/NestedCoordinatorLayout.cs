/*
 * A CoordinatorLayout that also acts as a nested-scrolling child, passing scroll and fling events
 * from its own scrolling children up to an outer nested-scrolling parent. It adds a full-size
 * empty View whose DummyBehavior receives the coordinator's nested-scroll callbacks. That behavior
 * redispatches each callback through the NestedScrollingChildHelper. PassMode decides whether
 * pre-scroll distance taken by the outer parent is subtracted from what the coordinator's children
 * receive.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.CoordinatorLayout.Widget;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.NestedCoordinatorLayout")]
    public sealed class NestedCoordinatorLayout : CoordinatorLayout, INestedScrollingChild
    {
        /// <summary>
        /// The outer parent gets a copy of the consumed array, so its consumption is not reported
        /// back and the coordinator's children still see the full delta.
        /// </summary>
        public const int PassModeBoth = 0;
        /// <summary>
        /// The outer parent writes into the consumed array the coordinator reads back, so it
        /// scrolls first and the children get what remains.
        /// </summary>
        public const int PassModeParentFirst = 1;

        public NestedCoordinatorLayout(Context context, IAttributeSet attributeSet)
            : base(context, attributeSet)
        {
            // Created before NestedScrollingEnabled is set, because that property delegates to the
            // helper.
            _helper = new NestedScrollingChildHelper(this);
            NestedScrollingEnabled = true;
            var view = new View(context);
            _dummyBehavior = new DummyBehavior();
            // The placeholder gets the layout's elevation and does not fit system windows.
            ViewCompat.SetElevation(view, ViewCompat.GetElevation(this));
            view.SetFitsSystemWindows(false);
            // Behaviors receive nested-scroll callbacks only when attached to a child's layout
            // params, hence the full-size placeholder.
            var layoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent)
            {
                Behavior = _dummyBehavior
            };
            AddView(view, layoutParams);
        }

        public int PassMode
        {
            get => _dummyBehavior.PassMode;
            set => _dummyBehavior.PassMode = value;
        }

        public override bool NestedScrollingEnabled
        {
            get => _helper.NestedScrollingEnabled;
            set => _helper.NestedScrollingEnabled = value;
        }

        public override bool StartNestedScroll(ScrollAxis axes)
        {
            return _helper.StartNestedScroll((int)axes);
        }

        public override void StopNestedScroll()
        {
            _helper.StopNestedScroll();
        }

        public override bool HasNestedScrollingParent => _helper.HasNestedScrollingParent;

        public override bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed,
            int[]? offsetInWindow)
        {
            return _helper.DispatchNestedScroll(dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed, offsetInWindow);
        }

        public override bool DispatchNestedPreScroll(int dx, int dy, int[]? consumed, int[]? offsetInWindow)
        {
            return _helper.DispatchNestedPreScroll(dx, dy, consumed, offsetInWindow);
        }

        public override bool DispatchNestedFling(float velocityX, float velocityY, bool consumed)
        {
            return _helper.DispatchNestedFling(velocityX, velocityY, consumed);
        }

        public override bool DispatchNestedPreFling(float velocityX, float velocityY)
        {
            return _helper.DispatchNestedPreFling(velocityX, velocityY);
        }

        private readonly NestedScrollingChildHelper _helper;
        private readonly DummyBehavior _dummyBehavior;

        /// <summary>
        /// Forwards the coordinator's nested-scroll callbacks to the NestedCoordinatorLayout's own
        /// child-side dispatch methods.
        /// </summary>
        private class DummyBehavior : Behavior
        {
            /// <summary>
            /// Passes consumed and unconsumed distances upward; the consumed array given here is
            /// not filled in.
            /// </summary>
            public override void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target,
                int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int type, int[] consumed)
            {
                ((NestedCoordinatorLayout)coordinatorLayout).DispatchNestedScroll(dxConsumed, dyConsumed, dxUnconsumed,
                    dyUnconsumed, null);
            }

            public override bool OnNestedFling(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, float velocityX,
                float velocityY, bool consumed)
            {
                return ((NestedCoordinatorLayout)coordinatorLayout).DispatchNestedFling(velocityX, velocityY, consumed);
            }

            public override bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child,
                View directTargetChild, View target, int axes, int type)
            {
                // The behavior joins a scroll only if an outer parent accepted it; otherwise the
                // coordinator sends it no further callbacks for that scroll.
                return ((NestedCoordinatorLayout)coordinatorLayout).StartNestedScroll((ScrollAxis)axes);
            }

            public override void OnStopNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int type)
            {
                ((NestedCoordinatorLayout)coordinatorLayout).StopNestedScroll();
            }

            public override void OnNestedPreScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dx, int dy,
                int[] consumed, int type)
            {
                var thisLayout = ((NestedCoordinatorLayout)coordinatorLayout);
                // Values other than the two constants forward nothing.
                switch (PassMode)
                {
                    case PassModeBoth:
                        // The caller's consumed counts are copied into the reused buffer, so the
                        // parent's changes to it are discarded.
                        _cache[0] = consumed[0];
                        _cache[1] = consumed[1];
                        thisLayout.DispatchNestedPreScroll(dx, dy, _cache, null);
                        break;
                    case PassModeParentFirst:
                        thisLayout.DispatchNestedPreScroll(dx, dy, consumed, null);
                        break;
                }
            }

            public override bool OnNestedPreFling(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target,
                float velocityX, float velocityY)
            {
                ((NestedCoordinatorLayout)coordinatorLayout).DispatchNestedPreFling(velocityX, velocityY);
                // The pre-fling is never claimed here, whatever the outer parent answered.
                return false;
            }

            /// <summary>
            /// Reused on every pre-scroll to avoid allocating an array per event.
            /// </summary>
            private readonly int[] _cache = new int[2];

            public int PassMode { get; set; } = PassModeParentFirst;
        }
    }
}

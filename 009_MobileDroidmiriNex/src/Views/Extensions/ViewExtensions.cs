/*
 * Collects helpers for Android views: a disposable click listener that runs a command when it can
 * execute, color lookups from resources, themes and Material attributes, layout and visibility
 * changes, touch-area enlargement, and hit tests in screen coordinates. Many helpers first check
 * for a missing context, theme, layout parameters or surface color. When one is missing they log
 * through the class logger and return without changing the view, or return a transparent color.
 * IsTapped and ContainsPoint rely on ViewPositionUtilities to turn a view's on-screen location and
 * size into a rectangle. FindViewAtPosition does its own bounds check and descends through view
 * groups.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using Google.Android.Material.Elevation;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Application = Android.App.Application;
using Log = Android.Util.Log;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Extensions;
using Core.Tools.Extensions;
using Core.Tools.System;
using Google.Android.Material.Color;
using System;

namespace Mobile.Droid.miriNex.Views.Extensions
{
    /// <summary>
    /// Keeps the click subscription for as long as the caller holds it. Until Dispose removes the
    /// handler, each click on the view still reaches the command.
    /// </summary>
    public class ViewClickListener : MemoryTrackingObject, IDisposable
    {
        private readonly IMobileCommand _command;
        private readonly View _view;

        public ViewClickListener(View view, IMobileCommand command)
        {
            _view = view;
            _command = command;
            _view.Click += OnClick;
        }

        private void OnClick(object sender, EventArgs eventArgs)
        {
            // CanExecute is checked on every click, so a click that arrives while the command
            // cannot execute is ignored.
            if (!_command.CanExecute())
            {
                return;
            }
            _command.Execute();
        }

        public void Dispose()
        {
            _view.Click -= OnClick;
        }
    }

    public static class ViewExtensions
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ViewExtensions));

        /// <summary>
        /// The caller owns the returned listener and disposes it to unhook the click.
        /// </summary>
        public static ViewClickListener PrebindClick(this View view, IMobileCommand command)
        {
            return new ViewClickListener(view, command);
        }

        /// <summary>
        /// Uses the light color id when the context's theme is Light and the dark id for any other
        /// theme, then applies it as the background. A null view, context or resources leaves the
        /// view unchanged.
        /// </summary>
        public static void SetBackgroundColorIfPossibleByGettingColorFromResources(this View view, int lightThemeId, int darkThemeId)
        {
            var context = view?.Context;
            var resources = context?.Resources;

            if (resources == null)
            {
                return;
            }

            var theme = context.GetTheme();

            try
            {
                // The theme-taking overload of Resources.GetColor does not exist on older Android
                // versions. Calling it there raises NoSuchMethodError, which is logged, and the
                // background is left unchanged.
                var color = resources.GetColor(theme == Domain.Application.Themes.Theme.Light ? lightThemeId : darkThemeId, context.Theme);
                view!.SetBackgroundColor(color);
            }
            catch (Java.Lang.NoSuchMethodError e)
            {
                _logger.Info("Couldn't set background color from resources in current Android version", e.Message);
                return;
            }
        }

        /// <summary>
        /// Replaces the layout parameters with new FrameLayout.LayoutParams that copy only the
        /// width and height, so margins and other settings from the old parameters are not kept.
        /// The gravity takes effect where the parent reads FrameLayout parameters.
        /// </summary>
        public static void UpdateGravity(this View view, GravityFlags gravityFlags)
        {
            if (view.LayoutParameters == null)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError($"Update gravity method can not work with null");
                return;
            }

            var gravityParameters = new FrameLayout.LayoutParams(view.LayoutParameters.Width, view.LayoutParameters.Height)
            {
                Gravity = gravityFlags,
            };

            view.LayoutParameters = gravityParameters;
        }

        public static void SetVisible(this View view)
        {
            // Alpha is set to zero before the view becomes visible, so it fades from transparent
            // to opaque under the default animation instead of appearing at full opacity.
            view.Alpha = 0f;
            view.Visibility = true.ToViewState();
            view.Animate()?.Alpha(1f);
        }

        /// <summary>
        /// Enlarges the view's touch area by extraTapAreaSizeInDiu on each side, using a
        /// TouchDelegate on the parent. It waits for a layout change because the hit rectangle is
        /// empty before layout, and keeps waiting while it stays empty. Without a parent argument,
        /// the view's direct parent is used, and nothing happens if that parent is not a View.
        /// Example: a hit rect of (10, 10, 50, 50) with 8 px extra becomes (2, 2, 58, 58).
        /// </summary>
        public static void IncreaseTapableAreaForOnlyOneViewInParent(this View view, double extraTapAreaSizeInDiu,
                                                                     View parent = null)
        {
            // Declared as null first so the lambda can refer to itself when it unsubscribes after
            // setting the delegate.
            EventHandler<View.LayoutChangeEventArgs> onLayoutChange = null;
            onLayoutChange = (sender, args) =>
                             {
                                 var extraAreaSize = extraTapAreaSizeInDiu.ToPixels().ToInt();

                                 if (parent == null)
                                 {
                                     if (view.Parent is View viewParent == false)
                                         return;

                                     parent = viewParent;
                                 }

                                 var hitArea = new Rect();
                                 view.GetHitRect(hitArea);

                                 if (hitArea.IsEmpty)
                                     return;

                                 hitArea.Left -= extraAreaSize;
                                 hitArea.Top -= extraAreaSize;
                                 hitArea.Right += extraAreaSize;
                                 hitArea.Bottom += extraAreaSize;

                                 // A parent holds only one TouchDelegate, so this replaces any
                                 // delegate set earlier for another child.
                                 parent.TouchDelegate = new TouchDelegate(hitArea, view);
                                 view.LayoutChange -= onLayoutChange;
                             };
            view.LayoutChange += onLayoutChange;
        }

        /// <summary>
        /// Raw coordinates are relative to the screen, which matches the on-screen rectangle that
        /// ContainsPoint tests against.
        /// </summary>
        public static bool IsTapped(this View view, MotionEvent motionEvent)
        {
            return view.ContainsPoint(motionEvent.RawX, motionEvent.RawY);
        }

        public static bool ContainsPoint(this View view, float x, float y)
        {
            // Fractional coordinates are truncated. Rectangle.Contains excludes the right and
            // bottom edges: for a view at x 100 with width 50, x 149 is inside and x 150 is not.
            int[] location = new int[2];
            return ViewPositionUtilities.GetViewRectangleOnScreen(view, location).Contains((int)x, (int)y);
        }

        public static bool IsTappedOutside(this View view, MotionEvent motionEvent)
        {
            return !view.IsTapped(motionEvent);
        }

        /// <summary>
        /// The selectableItemBackground attribute is resolved from the application context's theme,
        /// not the view's context. Focusable and clickable are set before the theme check, so they
        /// remain set even when the theme is null and no background is applied.
        /// </summary>
        public static void AddRippleEffect(this View view)
        {
            view.Focusable = true;
            view.Clickable = true;
            var outValue = new Android.Util.TypedValue();
            var theme = Application.Context.Theme;
            if (theme == null)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError($"Add ripple effect method can not work with null");
                return;
            }

            theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue, true);
            view.SetBackgroundResource(outValue.ResourceId);
        }

        public static Color GetColorById(this View view, int resourceId)
        {
            if (view.Context == null)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError($"Get color by id method can not work with null");
                return Color.Transparent;
            }
            return new Color(ContextCompat.GetColor(view.Context, resourceId));
        }

        /// <summary>
        /// A null view gives color 0, which is fully transparent. MaterialColors returns the same
        /// default of 0 when the attribute cannot be resolved.
        /// </summary>
        public static Color GetMaterialColor(this View view, int colorAttributeResId)
        {
            if (view == null)
                return new Color(0);

            return new Color(MaterialColors.GetColor(view, colorAttributeResId, 0));
        }

        /// <summary>
        /// Resolves the Material surface color for elevation level 0 against the view's context;
        /// the Surface1 method below does the same for level 1.
        /// </summary>
        public static void SetSurface0BackgroundColor(this View view)
        {
            var context = view.Context;
            if (context == null)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError($"View context can not be null");
                return;
            }

            var surface0 = SurfaceColors.Surface0;
            if (surface0 == null)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError($"Surface0 can not be null");
                return;
            }

            var surface0Color = surface0.GetColor(context);
            view.SetBackgroundColor(new Color(surface0Color));
        }

        public static void SetSurface1BackgroundColor(this View view)
        {
            var context = view.Context;
            if (context == null)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError($"View context can not be null");
                return;
            }

            var surface1 = SurfaceColors.Surface1;
            if (surface1 == null)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError($"Surface1 can not be null");
                return;
            }

            var surface1Color = surface1.GetColor(context);
            view.SetBackgroundColor(new Color(surface1Color));
        }

        /// <summary>
        /// Depth-first search that returns true as soon as this view or any descendant can
        /// currently scroll up or down; horizontal scrolling is not checked. Content scrolled to
        /// the top still counts, because it can scroll down.
        /// </summary>
        public static bool HasScrollableView(this View view)
        {
            if (view.CanScrollVertically(1) || view.CanScrollVertically(-1))
            {
                return true;
            }

            if (view is not ViewGroup viewGroup)
            {
                return false;
            }

            for (var i = 0; i < viewGroup.ChildCount; i++)
            {
                var child = viewGroup.GetChildAt(i);
                if (child != null && child.HasScrollableView())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// x and y are screen coordinates, compared against GetLocationOnScreen. Returns null when
        /// the point lies outside a view's bounds; points on the edge count as inside.
        /// </summary>
        public static View FindViewAtPosition(this View parent, float x, float y)
        {
            // Converts the screen point into coordinates relative to this view before the bounds
            // check.
            var location = new int[2];
            parent.GetLocationOnScreen(location);

            var relativeX = x - location[0];
            var relativeY = y - location[1];

            if (relativeX < 0 || relativeX > parent.Width || relativeY < 0 || relativeY > parent.Height)
            {
                return null;
            }

            if (parent is not ViewGroup viewGroup)
            {
                return parent;
            }

            // Children are tried from last to first, so under the default drawing order the child
            // drawn on top wins where views overlap. Invisible and gone children are skipped.
            for (var i = viewGroup.ChildCount - 1; i >= 0; i--)
            {
                var child = viewGroup.GetChildAt(i);
                if (child is { Visibility: ViewStates.Visible })
                {
                    var resultView = child.FindViewAtPosition(x, y);
                    if (resultView != null)
                    {
                        return resultView;
                    }
                }
            }

            // No visible child contains the point, so the group itself is the deepest view that
            // does.
            return parent;
        }
    }
}

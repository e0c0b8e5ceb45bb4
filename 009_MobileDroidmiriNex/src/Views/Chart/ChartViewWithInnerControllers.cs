/*
 * Base for chart views whose inner controllers follow the window lifetime. Subclasses supply the
 * create and dispose hooks, and this class calls them on attach, on detach, and when the data
 * context changes while attached.
 */
using Android.Content;
using Android.Util;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using System;

namespace Mobile.Droid.miriNex.Views.Chart
{
    public abstract class ChartViewWithInnerControllers<TView, TViewModel> : BindableView<TView, TViewModel>
       where TView : BindableView<TView, TViewModel>
       where TViewModel : class
    {
        private bool _isAttached;

        protected ChartViewWithInnerControllers(Context context)
           : base(context, null)
        {
        }

        protected ChartViewWithInnerControllers(Context context, IAttributeSet attributeSet)
           : base(context, attributeSet)
        {
        }

        protected override InflatePriority InflatePriority => InflatePriority.AfterViewModel;

        protected override bool HasHideKeyboardOnTouchIfNotFocusedBehavior => false;

        protected abstract void CreateControllersIfPossible(TViewModel? newViewModel);

        protected abstract void DisposeControllersIfNeeded();

        protected override void OnBeforeInflate()
        {
            // Subscribed before inflation, so a data context set at any later point is seen.
            BindingContext.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object? sender, EventArgs e)
        {
            // While detached, the change is ignored. The next attach creates controllers for
            // whatever DataContext holds by then.
            if (!_isAttached)
            {
                return;
            }

            DisposeControllersIfNeeded();
            CreateControllersIfPossible(DataContext);
        }

        protected override void OnLayoutAttachedToWindow()
        {
            // Controllers are created before the attached flag is set and before the base attach
            // logic runs.
            CreateControllersIfPossible(DataContext);
            _isAttached = true;

            base.OnLayoutAttachedToWindow();
        }

        protected override void OnLayoutDetachedFromWindow()
        {
            DisposeControllersIfNeeded();
            _isAttached = false;

            base.OnLayoutDetachedFromWindow();
        }
    }
}

/*
 * Adds bottom-sheet behavior to the tabbed full-screen fragment. The toolbar title and right-hand
 * views are created in OnCreate, before any layout exists, and disposed with the fragment. While
 * the layout is alive, any device orientation change closes the sheet by running the view model's
 * CloseCommand.
 */
using System;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.DeviceOrientation;

namespace Mobile.Droid.miriNex.Views
{
    public abstract class BaseTabbedBottomSheetFragment<TViewModel> : BaseFullScreenTabbedFragment<TViewModel>, IBottomSheetPageFragment
        where TViewModel : class, ITabbedPageViewModel, IBottomSheetViewModel
    {
        protected abstract global::Android.Views.View CreateToolbarTitleView();

        protected abstract global::Android.Views.View CreateToolbarRightView();

        public virtual global::Android.Views.View ToolbarTitleView { get; set; }

        public virtual global::Android.Views.View ToolbarRightView { get; set; }

        /// <summary>
        /// Subclasses must state what fraction of the full height the sheet takes.
        /// </summary>
        public abstract float PartOfFullHeightTakenByBottomSheet { get; }

        public virtual float MinHeight => 0f;

        public virtual bool IsExpandable => true;

        public event Action<IBottomSheetPageFragment> RefreshHeightRequested;

        public virtual void Close()
        {
            // When there is no view model yet, this does nothing.
            DataContext?.CloseCommand.Execute();
        }

        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ToolbarTitleView = CreateToolbarTitleView();
            ToolbarRightView = CreateToolbarRightView();
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            // Subscribed each time a layout is created and unsubscribed in OnLayoutDestroy, so
            // recreating the layout leaves one handler registered.
            CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread += OnOrientationChanged;
        }

        protected override void OnLayoutDestroy()
        {
            // The handler is removed before the base teardown, so an orientation change during
            // teardown does not call Close.
            CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread -= OnOrientationChanged;
            base.OnLayoutDestroy();
        }

        private void OnOrientationChanged(DeviceOrientation orientation)
        {
            // The sheet closes whatever the new orientation is.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the views to null after disposing them means a repeated Dispose call will
            // not dispose them again.
            ToolbarTitleView?.Dispose();
            ToolbarTitleView = null;

            ToolbarRightView?.Dispose();
            ToolbarRightView = null;

            base.Dispose(disposing);
        }
    }
}

/*
 * Base for view-model-bound fragments shown as bottom sheets. It builds the toolbar title and
 * right-hand views through two abstract factories during OnCreate and exposes sizing defaults that
 * subclasses may override. It closes itself through the view model when the device orientation
 * changes. The orientation handler is attached in OnLayoutCreated and detached in OnLayoutDestroy,
 * so it is live only while the layout exists.
 */
using System;
using Android.OS;
using Android.Views;
using Core.Tools.Extensions;
using Mobile.Infrastructure;
using ViewExtensions = Mobile.Droid.miriNex.Extensions.ViewExtensions;

namespace Mobile.Droid.miriNex.Views
{
    public abstract class BaseBottomSheetFragment<TViewModel> :
        BaseFullScreenFragment<TViewModel>, IBottomSheetPageFragment
        where TViewModel : class, Mobile.ViewModels.Base.INavigatableViewModel, Mobile.ViewModels.Base.IBottomSheetViewModel
    {
        protected abstract View CreateToolbarTitleView();
        protected abstract View CreateToolbarRightView();
        public event Action<IBottomSheetPageFragment> RefreshHeightRequested;
        public Android.Views.View ToolbarTitleView { get; set; }
        public Android.Views.View ToolbarRightView { get; set; }
        /// <summary>
        /// Defaults are half the full height, no minimum height, and expandable.
        /// </summary>
        public virtual float PartOfFullHeightTakenByBottomSheet => 0.5f;
        public virtual float MinHeight => 0f;
        public virtual bool IsExpandable => true;

        /// <summary>
        /// Does nothing when no view model is bound; otherwise closing goes through the view
        /// model's CloseCommand rather than dismissing the fragment directly.
        /// </summary>
        public virtual void Close()
        {
            DataContext?.CloseCommand.Execute();
        }

        protected void RequestHeightRefresh()
        {
            // Lets subclasses notify subscribers of RefreshHeightRequested, passing this fragment
            // as the sheet to re-measure.
            RefreshHeightRequested.Raise( this );
        }

        public override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            ToolbarTitleView = CreateToolbarTitleView();
            ToolbarRightView = CreateToolbarRightView();
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            
            CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread += OnOrientationChanged;
        }

        protected override void OnLayoutDestroy()
        {
            // Unsubscribing before the base teardown stops a destroyed layout from receiving
            // orientation events and stops the static provider from keeping this fragment
            // referenced.
            CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread -= OnOrientationChanged;
            
            base.OnLayoutDestroy();
        }
        
        private void OnOrientationChanged( Mobile.ViewModels.Services.DeviceOrientation.DeviceOrientation orientation )
        {
            Close();
        }
    }
}

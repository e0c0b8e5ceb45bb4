/*
 * A base fragment for a full-screen page with swipeable tabs. It builds a ViewPager2 adapter once
 * the layout exists. Prebind copies the view model's tabs, selected tab and ribbon state straight
 * into the views. CreateBindings then binds the adapter and the tab line two-way to the selected
 * tab, so swiping and tapping stay in step. Any change of selection unlocks swiping. The adapter
 * is unsubscribed and disposed when the layout is torn down.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using AndroidX.ViewPager2.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.TestTools.Performance;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.ViewPager;
using Mobile.Droid.miriNex.Views.Controls.ViewPager.TabsLine;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.Droid.miriNex.Views
{
    public abstract class BaseFullScreenTabbedFragment<TViewModel> : BaseFullScreenFragment<TViewModel>
        where TViewModel : class, ITabbedPageViewModel
    {
        /// <summary>
        /// Null until OnLayoutCreated runs and disposed in OnLayoutDestroy. SetSwipeLocked and the
        /// selection handler check for null, but Prebind and CreateBindings use it without a check,
        /// so they need the layout to have been created first.
        /// </summary>
        private ViewPager2Adapter _viewPager2Adapter;

        protected override int LayoutId => 2131428063;
        /// <summary>
        /// The view lookups below resolve through these overridable IDs, so a subclass with a
        /// different layout overrides them as a set.
        /// </summary>
        protected virtual int TabLayoutId => 2131230934;
        protected virtual int RibbonViewId => 2131230932;
        protected virtual int ViewPager2Id => 2131230931;
        protected virtual int ProgressBarId => 2131230933;

        /// <summary>
        /// Read only once, when the adapter is constructed, so overriding it changes nothing for an
        /// adapter that already exists.
        /// </summary>
        protected virtual bool IsInfiniteScrollEnabled => true;

        public override InflatePriority InflatePriority { get; set; } = InflatePriority.NonUiIntensive;

        /// <summary>
        /// A null value, or a call made before the adapter exists, is ignored without being stored,
        /// so a lock asked for too early is lost.
        /// </summary>
        public void SetSwipeLocked(bool? value)
        {
            if (_viewPager2Adapter == null || value == null)
                return;

            _viewPager2Adapter.IsSwipeLocked = value.Value;
        }

        protected override void OnLayoutCreated()
        {
            // The timing scope covers the base layout work, the adapter setup and the
            // drag-sensitivity change, and it ends when the using block is left.
            using (TimeLog.Start(this, PerformanceLogMark.TabbedFragmentLayoutInflated))
            {
                base.OnLayoutCreated();

                // The adapter gets the view's lifecycle rather than the fragment's, so the pages
                // it hosts follow the layout's lifetime.
                _viewPager2Adapter = new ViewPager2Adapter(ChildFragmentManager, ViewLifecycleOwner.Lifecycle, ViewPager2, IsInfiniteScrollEnabled);
                _viewPager2Adapter.SelectedTabViewModelChanged += OnSelectedTabViewModelChanged;

                ViewPager2.ReduceDragSensitivity();
            }
        }

        /// <summary>
        /// These look the view up again on every access instead of caching it. ProgressBar may be
        /// absent from the layout, which is why CreateBindings checks it for null.
        /// </summary>
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(ProgressBarId);
        private FluidOnBoardingRibbonView FluidOnBoardingRibbonView => FindViewById<FluidOnBoardingRibbonView>(RibbonViewId);
        private TabsLineView TabsLine => FindViewById<TabsLineView>(TabLayoutId);
        private ViewPager2 ViewPager2 => FindViewById<ViewPager2>(ViewPager2Id);

        /// <summary>
        /// Every selection change clears the swipe lock, whether it comes from a swipe, a tab tap
        /// or the view model.
        /// </summary>
        private void OnSelectedTabViewModelChanged(object sender, EventArgs e)
        {
            if (_viewPager2Adapter == null)
                return;

            SetSwipeLocked(false);
        }

        /// <summary>
        /// Sets the ribbon and the adapter directly from the view model so they show current data
        /// before the bindings attach.
        /// </summary>
        public override BindMode Prebind(TViewModel viewModel)
        {
            base.Prebind(viewModel);

            FluidOnBoardingRibbonView.DataContext = viewModel.FluidOnBoardingRibbonViewModel;
            FluidOnBoardingRibbonView.Visibility = viewModel.FluidOnBoardingRibbonViewModel.IsRibbonVisible.ToViewState();

            _viewPager2Adapter.TabViewModels = viewModel.TabViewModelCollection;
            _viewPager2Adapter.SelectedTabViewModel = viewModel.SelectedTabViewModel;

            return BindMode.Instantly;
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Both the adapter and the tab line bind SelectedTabViewModel two-way. A selection
            // made in either one goes through the view model and reaches the other.
            bindingSet
                .BindProperty(_viewPager2Adapter, v => v.TabViewModels, vm => vm.TabViewModelCollection)
                .BindProperty(_viewPager2Adapter, v => v.SelectedTabViewModel, vm => vm.SelectedTabViewModel, BindingMode.TwoWay)
                .BindProperty(TabsLine, v => v.TabViewModels, vm => vm.TabViewModelCollection)
                .BindProperty(TabsLine, v => v.SelectedTabViewModel, vm => vm.SelectedTabViewModel, BindingMode.TwoWay)
                .BindVisibility(TabsLine, v => v.ShowTabBar);

            // The progress bar is optional. When present, it is visible while IsInitialized is
            // false and hidden once it becomes true.
            if (ProgressBar != null)
                bindingSet.BindInvertedVisibility(ProgressBar, vm => vm.IsInitialized);

            bindingSet
                .BindDataContext(FluidOnBoardingRibbonView, model => model.FluidOnBoardingRibbonViewModel)
                .BindVisibility(FluidOnBoardingRibbonView, model => model.FluidOnBoardingRibbonViewModel.IsRibbonVisible);
        }

        protected override void OnLayoutDestroy()
        {
            if (_viewPager2Adapter != null)
            {
                // The handler is detached before disposal so that a disposed adapter can no longer
                // call back into this fragment.
                _viewPager2Adapter.SelectedTabViewModelChanged -= OnSelectedTabViewModelChanged;
                _viewPager2Adapter.Dispose();
            }

            base.OnLayoutDestroy();
        }
    }
}

/*
 * Hosts the full chart screen: a recycler of indicator panels whose header shows the main panel,
 * and a separate holder that receives its own MainPanelView when the view model marks the main
 * panel pinned. Bindings push the pin flag, the resize state and two height percentages from the
 * main panel view model into the properties below. Those properties create or destroy the pinned
 * panel and set the holder height in pixels. Vertical scrolls on the pinned holder are forwarded
 * to the recycler. Detaching from the window tears the pinned panel down, and attaching rebuilds
 * it from the view model.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Panels;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Panels;
using View = Android.Views.View;

namespace Mobile.Droid.miriNex.Views.Chart
{
    [Register("mirinex.ChartView")]
    public class ChartView : ChartViewWithInnerControllers<ChartView, IChartViewModel>, IViewWithSize
    {
        /// <summary>
        /// Mirrors the last applied pin state. The detach handler writes false here directly,
        /// bypassing the setter, so the next assignment of true passes the equality check and
        /// rebuilds the panel.
        /// </summary>
        private bool _isMainPanelPinned;
        private decimal _mainPanelHeightPercentageDuringResizing;
        private decimal _mainPanelHeightPercentageFromStorage;
        private MainPanelView? _mainPanelView;
        private IMainPanelViewModel? _mainPanelViewModel;

        public ChartView(Context context)
            : base(context)
        {
        }

        public ChartView(Context context, IAttributeSet? attrs)
            : base(context, attrs)
        {
        }

        protected override int LayoutId => Resource.Layout.chart_view;

        public bool IsMainPanelPinned
        {
            get => _isMainPanelPinned;
            set
            {
                // Same-value assignments are dropped, so a second MainPanelView is never added to
                // the holder while one is pinned.
                if (_isMainPanelPinned == value)
                {
                    return;
                }

                _isMainPanelPinned = value;

                if (_isMainPanelPinned)
                {
                    // DataContext must be set at this point. The panel takes the main panel view
                    // model straight from it, not from _mainPanelViewModel.
                    _mainPanelView = new MainPanelView(Context, null)
                    {
                        DataContext = DataContext!.PanelsCollectionViewModel.MainPanelViewModel
                    };

                    MainPanelHolder.AddView(_mainPanelView);
                    // The stored percentage is applied as soon as the panel is added. A zero
                    // percentage leaves the holder's current layout height as it is.
                    ResetMainPanelHeight(MainPanelHeightPercentageFromStorage);
                    MainPanelHolder.Visibility = ViewStates.Visible;
                    // The recycler's YAxisWidth is read only at pin time. Later width updates from
                    // the binding reach the holder only when it is pinned again.
                    MainPanelHolder.SetTouchableZoneWidthFromRightSide(PanelsRecyclerView.YAxisWidth);
                    MainPanelHolder.Scrolled += ScrollPanelsRecyclerView;
                }
                else
                {
                    DestroyMainPanel();
                    MainPanelHolder.Visibility = ViewStates.Gone;
                }
            }
        }

        public decimal MainPanelHeightPercentageFromStorage
        {
            get => _mainPanelHeightPercentageFromStorage;
            set
            {
                // Stored values that arrive during a resize are ignored and not kept in the field,
                // so the live resize height is not overwritten mid-gesture.
                if (_mainPanelHeightPercentageFromStorage == value || IsPanelResizingInProgress)
                {
                    return;
                }

                _mainPanelHeightPercentageFromStorage = value;

                ResetMainPanelHeight(value);
            }
        }

        public decimal MainPanelHeightPercentageDuringResizing
        {
            get => _mainPanelHeightPercentageDuringResizing;
            set
            {
                // The counterpart of the stored height: accepted only while
                // IsPanelResizingInProgress is true, so the two height sources never apply at the
                // same moment.
                if (_mainPanelHeightPercentageDuringResizing == value || !IsPanelResizingInProgress)
                {
                    return;
                }

                _mainPanelHeightPercentageDuringResizing = value;

                ResetMainPanelHeight(value);
            }
        }

        public IMainPanelViewModel? MainPanelViewModel
        {
            get => _mainPanelViewModel;
            set
            {
                // With no pinned panel the value is dropped and _mainPanelViewModel keeps its
                // previous value. A panel created later reads DataContext instead.
                if (_mainPanelView is null)
                {
                    return;
                }

                _mainPanelView.DataContext = value;
                _mainPanelViewModel = value;
            }
        }

        public bool IsPanelResizingInProgress { get; set; }

        public event Action? SizeChanged;

        /// <summary>
        /// Converts a fraction of this view's height into pixels and truncates the result. For
        /// example, Height 1200 × 0.35 gives 420, and Height 1000 × 0.3337 gives 333. Zero means no
        /// value and changes nothing. The layout params are written back even while the holder is
        /// hidden.
        /// </summary>
        private void ResetMainPanelHeight(decimal height)
        {
            if (height == decimal.Zero)
            {
                return;
            }

            ViewGroup.LayoutParams layoutParams = MainPanelHolder.LayoutParameters!;

            layoutParams.Height = (int)(Height * height);

            MainPanelHolder.LayoutParameters = layoutParams;
        }

        private void ScrollPanelsRecyclerView(float delta)
        {
            // Posted to the recycler's queue so the scroll runs outside the holder's callback.
            // Fractions are truncated, so 12.7 scrolls 12 pixels. A delta outside the int range
            // throws OverflowException from the checked cast.
            PanelsRecyclerView.Post(()
                => PanelsRecyclerView.SmoothScrollBy(0, checked((int)delta)));
        }

        /// <summary>
        /// The handler is removed before the views, so scroll forwarding stops first. This also
        /// works when nothing is pinned, because the dispose is null-conditional. RemoveAllViews
        /// clears every child of the holder.
        /// </summary>
        private void DestroyMainPanel()
        {
            MainPanelHolder.Scrolled -= ScrollPanelsRecyclerView;
            MainPanelHolder.RemoveAllViews();
            _mainPanelView?.Dispose();
            _mainPanelView = null;
        }

        public override BindMode Prebind(IChartViewModel viewModel)
        {
            base.Prebind(viewModel);

            // Fills the recycler directly from the view model before any binding exists. The
            // bindings below keep both values current afterwards.
            PanelsRecyclerView.HeaderDataContext = viewModel.PanelsCollectionViewModel.MainPanelViewModel;
            PanelsRecyclerView.ItemsSource = viewModel.PanelsCollectionViewModel.IndicatorPanels;

            return BindMode.Early;
        }

        protected override void CreateBindings(BindingDescriptionSet<ChartView, IChartViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet
                .BindProperty(this, v => v.MainPanelViewModel,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel, BindingMode.Default);

            bindingSet
                .BindOneWay(PanelsRecyclerView,
                    (v, value) => v.YAxisWidth = value,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel.ChartContextViewModel.YAxisWidth);

            bindingSet
                .BindOneWayNullifyOnDispose(PanelsRecyclerView,
                    (v, value) => v.HeaderDataContext = value,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel);

            bindingSet
                .BindOneWayNullifyOnDispose(PanelsRecyclerView,
                    (v, value) => v.ItemsSource = value,
                    vm => vm.PanelsCollectionViewModel.IndicatorPanels);

            // The main panel is the recycler header only while unpinned, so it never shows in the
            // header and the holder at once.
            bindingSet
                .BindOneWay(PanelsRecyclerView,
                    (v, value) => v.IsHeaderVisible = !value,
                    vm => vm.PanelsCollectionViewModel.IsMainPanelPinned);

            bindingSet
                .BindProperty(this, v => v.IsMainPanelPinned,
                    vm => vm.PanelsCollectionViewModel.IsMainPanelPinned, BindingMode.Default);

            // Each height setter checks the resize flag as it stands when its value arrives, so
            // the order of these bindings matters.
            bindingSet
                .BindProperty(this, v => v.MainPanelHeightPercentageDuringResizing,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel.HeightPercentageDuringResizing,
                    BindingMode.Default);

            bindingSet
                .BindProperty(this, v => v.IsPanelResizingInProgress,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel.IsPanelResizingInProgress, BindingMode.Default);

            bindingSet
                .BindProperty(this, v => v.MainPanelHeightPercentageFromStorage,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel.HeightPercentageFromStorage,
                    BindingMode.Default);

            bindingSet
                .BindVisibility(InvalidDataWarning, vm => vm.HasInvalidDataError)
                .BindBackgroundToArgb(InvalidDataWarning, vm => vm.ColorsViewModel.Configuration.Background);

            bindingSet
                .BindVisibility(LimitTradesCountWarningImageHolderView,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel.ChartPriceScrollables.MainThreadViewModel.IsWarningImageVisible)
                .BindClickAndEnability(LimitTradesCountWarningImageHolderView,
                    vm => vm.PanelsCollectionViewModel.MainPanelViewModel.ChartPriceScrollables.MainThreadViewModel.ShowLimitWarningDialogCommand);
        }

        protected override void OnLayoutAttachedToWindow()
        {
            base.OnLayoutAttachedToWindow();

            // The detach below destroys a pinned panel, so it is pinned again here.
            if (DataContext is not null)
            {
                IsMainPanelPinned = DataContext.PanelsCollectionViewModel.IsMainPanelPinned;
            }
        }

        protected override void OnLayoutDetachedFromWindow()
        {
            // Runs after the base teardown, which already disposes controllers and clears the
            // attached flag. Here the pinned panel and its scroll forwarding are removed.
            base.OnLayoutDetachedFromWindow();

            DisposeControllersIfNeeded();
            DestroyMainPanel();
            _isMainPanelPinned = false;
            MainPanelHolder.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Empty: this view owns no inner controllers, so the base class's create and dispose calls
        /// do nothing here.
        /// </summary>
        protected override void CreateControllersIfPossible(IChartViewModel? newViewModel)
        {
        }

        protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
        {
            base.OnSizeChanged(width, height, oldWidth, oldHeight);

            SizeChanged?.Raise();

            if (IsMainPanelPinned)
            {
                // The percentage is relative to Height, so it is reapplied after a resize. The
                // work is queued on the UI thread dispatcher rather than run inside this callback,
                // and it is not cancellable.
                InfrastructureServices.UIThreadDispatcher.ExecuteAsync(
                    () => ResetMainPanelHeight(MainPanelHeightPercentageFromStorage),
                    $"{nameof(ChartView)}.{nameof(ResetMainPanelHeight)}",
                    DispatcherPriority.Normal,
                    PublicCancellationToken.None);
            }
        }

        protected override void DisposeControllersIfNeeded()
        {
        }
        
        protected override void Localize()
        {
            base.Localize();

            InvalidDataTextView.Text = MobileStrings.ChartViewModel_InvalidChartDataMessage;
        }

        /// <summary>
        /// Each accessor runs FindViewById on every use and assumes the inflated chart_view layout
        /// contains the id.
        /// </summary>
        private ScrollByYEventProviderLayout MainPanelHolder
            => FindViewById<ScrollByYEventProviderLayout>(Resource.Id.chart_view_main_panel_holder)!;

        private ChartPanelsRecyclerView PanelsRecyclerView
            => FindViewById<ChartPanelsRecyclerView>(Resource.Id.chart_view_panels_recycler_view)!;

        private TextView InvalidDataTextView
            => FindViewById<TextView>(Resource.Id.chart_view_invalid_data_textview)!;

        private LinearLayout InvalidDataWarning
            => FindViewById<LinearLayout>(Resource.Id.chart_view_invalid_data_warning)!;

        private FrameLayout LimitTradesCountWarningImageHolderView
            => FindViewById<FrameLayout>(Resource.Id.chart_view_limit_trades_count_warning_holder)!;

        int IViewWithSize.Width => Width;

        int IViewWithSize.Height => Height;
    }
}

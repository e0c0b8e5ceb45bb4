/*
 * Shows one colour tab's parameters as a horizontally scrolling row of ChartColorParameterView
 * buttons. The tab's Parameters fill the HorizontalItemsControl through CreateItemView. Each new
 * selected parameter posts ScrollToSelectedParameter, which computes and stores the scroll
 * position that centres the selected button. While the view is attached, on API 23 and above,
 * scroll changes that end near that stored position snap back to it. _scrollXCenterPosition links
 * the two paths.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;
using Android.Widget;
using View = Android.Views.View;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.ColorSettings;

[Register("ctrader.ChartColorsButtonsComponent")]
public sealed class ChartColorsButtonsComponent :
    BindableConstraintView<ChartColorsButtonsComponent, IChartColorSettingsTabViewModel>
{
    /// <summary>
    /// This is the smallest snap distance, in scroll pixels. Larger scroll steps widen it.
    /// </summary>
    private const int SnapToCenterMinThreshold = 10;

    public ChartColorsButtonsComponent(Context context, IAttributeSet? attributeSet = null) : base(context, attributeSet)
    {
        // intentional blank
    }

    #region Properties

    public override InflatePriority InflatePriority => InflatePriority.High;

    protected override int LayoutId => Resource.Layout.ChartColorsButtonsComponent;
    
    /// <summary>
    /// The getter always returns null, so this property only receives values from the binding. Null
    /// values are ignored. Non-null values post the centring work to run later on the UI thread,
    /// not inside the binding update.
    /// </summary>
    public IChartColorsParameterViewModel? SelectedParameter
    {
        get => null;
        set
        {
            if (value is null)
                return;

            Post(ScrollToSelectedParameter);
        }
    }

    #endregion
    protected override void OnLayoutReady()
    {
        base.OnLayoutReady();

        HorizontalItemsControl.SetViewFactory(CreateItemView);
    }

    private static View CreateItemView(object viewModel, Context context)
    {
        // Any item that is not an IChartColorsParameterViewModel throws InvalidOperationException.
        return viewModel is IChartColorsParameterViewModel parameterViewModel
            ? new ChartColorParameterView(context, null) { DataContext = parameterViewModel }
            : throw new InvalidOperationException();
    }

    protected override void CreateBindings(BindingDescriptionSet<ChartColorsButtonsComponent, IChartColorSettingsTabViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindProperty(HorizontalItemsControl, v => v.ItemsSource, vm => vm.Parameters, BindingMode.Default)
            .BindProperty(this, v => v.SelectedParameter, vm => vm.SelectedParameter, BindingMode.Default);
    }

    protected override void OnLayoutAttachedToWindow()
    {
        base.OnLayoutAttachedToWindow();

        // View.ScrollChange is available only from API 23. On older versions the row never snaps.
        if (OperatingSystem.IsAndroidVersionAtLeast(23) && HorizontalScrollView is not null)
            HorizontalScrollView.ScrollChange += SnapToCenterIfNeeded;
    }

    protected override void OnLayoutDetachedFromWindow()
    {
        if (OperatingSystem.IsAndroidVersionAtLeast(23) && HorizontalScrollView is not null)
            HorizontalScrollView.ScrollChange -= SnapToCenterIfNeeded;

        base.OnLayoutDetachedFromWindow();
    }

    /// <summary>
    /// Stops early when the views or the selection are missing, when no button matches, or when the
    /// content fits inside the container. In those cases _scrollXCenterPosition keeps its previous
    /// value.
    /// </summary>
    private void ScrollToSelectedParameter()
    {
        if (HorizontalScrollView is not { } horizontalScrollView
            || HorizontalItemsControl is not { } horizontalItemsControl
            || DataContext?.SelectedParameter is not { } selectedParameter)
            return;

        _selectedParameterView = FindViewForSelectedParameter();
        if (_selectedParameterView is null)
            return;

        var contentWidth = horizontalItemsControl.Width;
        var containerWidth = horizontalScrollView.Width;
        if (contentWidth <= containerWidth)
            return;

        _scrollXCenterPosition = CalculateScrollXCenterPosition();
        horizontalScrollView.Post(() => horizontalScrollView.SmoothScrollTo(_scrollXCenterPosition, 0));
    }

    private View? FindViewForSelectedParameter()
    {
        if (HorizontalItemsControl is not { } horizontalItemsControl
            || DataContext?.SelectedParameter is not { } selectedParameter)
            return null;

        // Each item sits inside a LinearLayout child of the items control, so the search goes two
        // levels deep. It matches by reference equality of the DataContext.
        for (var i = 0; i < horizontalItemsControl.ChildCount; i++)
        {
            if (horizontalItemsControl.GetChildAt(i) is not LinearLayout linearLayout)
                continue;

            for (var j = 0; j < linearLayout.ChildCount; j++)
            {
                var childAt = linearLayout.GetChildAt(j);
                if (childAt is ChartColorParameterView view && view.DataContext == selectedParameter)
                    return childAt;
            }
        }

        return null;
    }

    private void SnapToCenterIfNeeded(object? sender, View.ScrollChangeEventArgs e)
    {
        if (_isSnappingToCenter)
            return;

        // Threshold = max(10, step − 10). A 50 px step gives 40, so a position 30 px from centre
        // snaps. A 15 px step gives max(10, 5) = 10. A step of zero never snaps.
        var scrollXChangeSize = Math.Abs(e.ScrollX - e.OldScrollX);
        var scrollXDistanceFromCenter = Math.Abs(e.ScrollX - _scrollXCenterPosition);
        var snapToCenterThreshold = Math.Max(SnapToCenterMinThreshold, scrollXChangeSize - SnapToCenterMinThreshold);

        if (scrollXChangeSize != 0 && scrollXDistanceFromCenter <= snapToCenterThreshold)
            SnapToCenter();
    }

    private void SnapToCenter()
    {
        if (HorizontalScrollView is not { } horizontalScrollView)
            return;

        // The flag only guards ScrollChange events raised during the SmoothScrollTo call itself.
        // Events from the later animation still pass through.
        _isSnappingToCenter = true;
        horizontalScrollView.SmoothScrollTo(_scrollXCenterPosition, 0);
        _isSnappingToCenter = false;
    }

    /// <summary>
    /// Example: a button with Left 400 and Width 80 in a 300 px wide scroll view gives 400 − 150 +
    /// 40 = 290. The button's centre, 440, then sits in the middle of the view, at 290 + 150.
    /// Returns 0 when there is no selected view or no scroll view.
    /// </summary>
    private int CalculateScrollXCenterPosition()
    {
        if (_selectedParameterView is null || HorizontalScrollView is not {} scrollView)
            return 0;

        var selectedParameterPosition = _selectedParameterView.Left;
        var containerCenter = scrollView.Width / 2;
        var buttonCenter = _selectedParameterView.Width / 2;
        
        return selectedParameterPosition - containerCenter + buttonCenter;
    }

    private HorizontalItemsControl? HorizontalItemsControl => FindViewById<HorizontalItemsControl>(Resource.Id.HorizontalItemsControl);
    private HorizontalScrollView? HorizontalScrollView => FindViewById<HorizontalScrollView>(Resource.Id.HorizontalScrollView);

    private bool _isSnappingToCenter;
    /// <summary>
    /// This value stays 0 until ScrollToSelectedParameter first computes a centre.
    /// </summary>
    private int _scrollXCenterPosition;
    private View? _selectedParameterView;
}

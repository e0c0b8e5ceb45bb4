/*
 * Holds one crosshair on one panel. SetDesiredChartPoint stores the pixel, resolves the chart
 * point, converts the pixel to a bar index for the shared crosshair model and feeds the price to
 * its own price line; Clear undoes all of this. Both methods assert the UI thread and end by
 * raising change notifications for every property. The text properties are computed on each read
 * from the current chart point.
 */
using System;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Chart.Crosshair;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Chart.Panels.Lines.PriceLine;
using Mobile.ViewModels.Chart.Panels.Title.CurrentBar;

using Mobile.ViewModels.Chart.Crosshair;

namespace Mobile.ViewModels.Chart.Crosshair.CrosshairPanel;

/// <summary>
/// Keeps the crosshair's pixel and chart point, and reports the bar index and price to the shared
/// crosshair model so other panels and the title follow it. Lives on the UI thread.
/// </summary>
public sealed class CrosshairPanelViewModel : ViewModel, ICrosshairPanelViewModel
{
    private readonly IPanelContext _panelContext;
    private readonly ICrosshairModel _crosshairModel;
    /// <summary>
    /// Drives the price line built in the constructor: it holds the chart point's price while
    /// placed and null after Clear.
    /// </summary>
    private readonly CrosshairPriceValueSource _priceValueSource = new();

    public CrosshairPanelViewModel(IPanelContext panelContext, ICrosshairModel crosshairModel,
        IUIThreadPriceLineViewModelFactory priceLineViewModelFactory)
    {
        _panelContext = panelContext;
        _crosshairModel = crosshairModel;
        UIThreadPriceLineViewModel = priceLineViewModelFactory.Create(_priceValueSource, panelContext);
    }

    public PixelCoordinates? PixelCoordinates { get; private set; }

    public ChartPoint? ChartPoint { get; private set; }

    public IUIThreadPriceLineViewModel UIThreadPriceLineViewModel { get; }

    /// <summary>
    /// The price is formatted as a close value. With no chart point the text is empty.
    /// </summary>
    public string PriceText => ChartPoint is { } chartPoint
        ? _panelContext.PriceFormattingService.Format(chartPoint.Price, BarComponent.Close)
        : string.Empty;

    /// <summary>
    /// Converted from UTC to user time and printed with the current culture's short "g" date and
    /// time pattern.
    /// </summary>
    public string DateTimeText => ChartPoint is { } chartPoint
        ? _panelContext.ChartContext.DateTimeTransformationCalculator.UtcToUserTime(chartPoint.DateTime).ToString("g")
        : string.Empty;

    public void SetDesiredChartPoint(PixelCoordinates pixelCoordinates, bool updateChartPoint)
    {
        ThreadAssert.IsUI();

        PixelCoordinates = pixelCoordinates;
        // With updateChartPoint false, the earlier chart point is kept and only the pixel moves. A
        // first call always computes one, so ChartPoint has a value below.
        if (updateChartPoint || ChartPoint is null)
        {
            ChartPoint = _panelContext.GetChartPoint(pixelCoordinates);
        }

        var chartContext = _panelContext.ChartContext;
        // Floor turns a fractional index such as 12.7 into 12 and -0.3 into -1.
        var index = (int)Math.Floor(chartContext.DateTimeTransformationCalculator.GetIndexByPixel(chartContext.DateTimeTransformation,
            pixelCoordinates.X));
        _crosshairModel.Update(index, ChartPoint.Value.Price, _panelContext.PanelId);

        _priceValueSource.SetPrice(ChartPoint.Value.Price);
        RaiseAllPropertiesChanged();
    }

    public void Clear()
    {
        ThreadAssert.IsUI();

        // Already clear: returning early skips a repeated deactivation and a round of change
        // notifications.
        if (PixelCoordinates is null && ChartPoint is null && !_crosshairModel.IsActive)
        {
            return;
        }

        PixelCoordinates = null;
        ChartPoint = null;
        _crosshairModel.Deactivate();
        _priceValueSource.SetPrice(null);
        RaiseAllPropertiesChanged();
    }

    public override void Dispose()
    {
        // The price line was created in the constructor, so it is disposed here.
        UIThreadPriceLineViewModel.Dispose();
        base.Dispose();
    }
}

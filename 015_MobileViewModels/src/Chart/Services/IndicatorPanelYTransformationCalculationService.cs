/*
 * Builds an indicator panel's Y transformation from the visible range of the panel's main
 * indicator. On the way, it initialises each instance's own YTransformation to map that instance's
 * range onto the main range. When the main indicator has no visible values, no instance is touched
 * and a null range goes to the shared calculator.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Services;

[Export(typeof(IIndicatorPanelYTransformationCalculationService))]
public class IndicatorPanelYTransformationCalculationService : IIndicatorPanelYTransformationCalculationService
{
    private readonly IDimensions _dimensions;
    private readonly IIndicatorPanelMinMaxProvider _indicatorPanelMinMaxProvider;
    private readonly IYTransformationCalculationService _yTransformationCalculationService;

    public IndicatorPanelYTransformationCalculationService(
        IDimensions dimensions,
        IIndicatorPanelMinMaxProvider indicatorPanelMinMaxProvider,
        IYTransformationCalculationService yTransformationCalculationService)
    {
        _dimensions = dimensions;
        _indicatorPanelMinMaxProvider = indicatorPanelMinMaxProvider;
        _yTransformationCalculationService = yTransformationCalculationService;
    }

    /// <inheritdoc cref="IIndicatorPanelYTransformationCalculationService.Calculate"/>.
    public IYTransformation Calculate(IIndicatorPanelViewModel panelViewModel)
    {
        var minMax = _indicatorPanelMinMaxProvider.TryToCalculate(panelViewModel, panelViewModel.MainIndicatorInstance);
        MinMax? minMaxPercentage = null;
        
        if (minMax != null)
        {
            // No linear transformation can be applied to this range.
            if (minMax.Value.Delta == 0)
            {
                // A flat range is widened by one on each side; for example, 5..5 becomes 4..6.
                minMax = new MinMax(minMax.Value.Min - 1, minMax.Value.Max + 1);
            }

            // All percentage indicators share one combined range, so they stay comparable; for
            // example, 20..60 and 10..50 combine into 10..60.
            foreach (var instance in panelViewModel.IndicatorInstances)
            {
                if (instance.Settings.Metadata.IsPercentage)
                {
                    var percentageMinMax = _indicatorPanelMinMaxProvider.TryToCalculate(panelViewModel, instance);
                    if (percentageMinMax != null)
                    {
                        minMaxPercentage = minMaxPercentage == null
                            ? percentageMinMax
                            : new MinMax(
                                Math.Min(minMaxPercentage.Value.Min, percentageMinMax.Value.Min),
                                Math.Max(minMaxPercentage.Value.Max, percentageMinMax.Value.Max));
                    }
                }
            }

            foreach (var instance in panelViewModel.IndicatorInstances)
            {
                // A percentage instance uses the shared range. A non-percentage instance, or a
                // percentage instance when no percentage values were found, uses its own range.
                if (instance.Settings.Metadata.IsPercentage && minMaxPercentage is { } percentageMinMax)
                {
                    instance.YTransformation.Init(percentageMinMax, minMax.Value);
                }
                else
                {
                    // An instance with no visible values keeps its previous YTransformation,
                    // because Init is not called.
                    var instanceMinMax = _indicatorPanelMinMaxProvider.TryToCalculate(panelViewModel, instance);
                    if (instanceMinMax != null)
                    {
                        instance.YTransformation.Init(instanceMinMax.Value, minMax.Value);
                    }
                }
            }
        }

        // The same padding is passed for both the top edge and the bottom edge.
        var verticalPadding = _dimensions.IndicatorPanelVerticalPadding;
        return _yTransformationCalculationService.Calculate(
            minMax,
            panelViewModel.VerticalSizeProvider.HeightInPixels,
            verticalPadding,
            verticalPadding);
    }
}

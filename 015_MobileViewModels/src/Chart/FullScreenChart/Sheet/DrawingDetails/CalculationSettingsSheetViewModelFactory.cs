/*
 * Creates calculation settings sheets for risk-reward drawings. It passes three call-time
 * arguments, together with three services fixed at construction, to the sheet's constructor.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// Holds the shared services; the per-chart contexts come with each Create call, and every call
/// builds a new sheet.
/// </summary>
[Export(typeof(ICalculationSettingsSheetViewModelFactory))]
public sealed class CalculationSettingsSheetViewModelFactory : ICalculationSettingsSheetViewModelFactory
{
    /// <summary>
    /// The three services are only stored and forwarded; this factory never calls them, so every
    /// sheet it makes shares the same instances.
    /// </summary>
    private readonly IRiskRewardEntryPriceSizeParameterService _entryPriceSizeService;
    private readonly IRiskRewardCalculationSettingsParametersSheetElementCollectionFactory _parametersSheetElementCollectionFactory;
    private readonly IValidationAdapterFactory _validationAdapterFactory;

    public CalculationSettingsSheetViewModelFactory(
        IRiskRewardCalculationSettingsParametersSheetElementCollectionFactory parametersSheetElementCollectionFactory,
        IValidationAdapterFactory validationAdapterFactory,
        IRiskRewardEntryPriceSizeParameterService entryPriceSizeService)
    {
        _parametersSheetElementCollectionFactory = parametersSheetElementCollectionFactory;
        _validationAdapterFactory = validationAdapterFactory;
        _entryPriceSizeService = entryPriceSizeService;
    }

    /// <summary>
    /// The chart context, drawing repository and symbol context go first, then the services,
    /// matching the sheet constructor's order. Nothing is cached, so two calls for one chart return
    /// two separate sheets.
    /// </summary>
    public ICalculationSettingsSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository, ISymbolContext symbolContext) =>
        new CalculationSettingsSheetViewModel(threadSafeChartContext, mainThreadDrawingRepository, symbolContext,
            _parametersSheetElementCollectionFactory, _validationAdapterFactory, _entryPriceSizeService);
}

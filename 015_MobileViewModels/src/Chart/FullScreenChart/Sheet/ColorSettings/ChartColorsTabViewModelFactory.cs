/*
 * Creates a color settings tab view model for a given tab, passing every tab the same injected
 * sheet element factory. The tab builds its rows in its constructor, so each Create call also
 * builds that tab's parameter rows.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

[Export(InstanceKind.FactoryMethod)]
public sealed class ChartColorsTabViewModelFactory: IChartColorsTabViewModelFactory
{
    private readonly IChartColorsParametersSheetElementCollectionFactory _parametersSheetElementCollectionFactory;
    
    public ChartColorsTabViewModelFactory(
        IChartColorsParametersSheetElementCollectionFactory parametersSheetElementCollectionFactory)
    {
        _parametersSheetElementCollectionFactory = parametersSheetElementCollectionFactory;
    }

    public IChartColorSettingsTabViewModel Create(ChartColorsTabs tab) =>
        new ChartColorSettingsTabViewModel(tab, _parametersSheetElementCollectionFactory);
}

/*
 * Limits a chart to 15 indicators in total and 15 separate indicator panels, and shows a message
 * box that explains the limit. Overlay indicators draw on an existing panel, so they need only the
 * total check; other indicators also need room for a new panel.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Chart.Services;

[Export(typeof(IIndicatorLimitService))]
public class IndicatorLimitService : IIndicatorLimitService
{
    private const int MaxAmountOfIndicators = 15;

    private readonly IDialogService _dialogService;

    public IndicatorLimitService(IDialogService dialogService)
    {
        _dialogService = dialogService;
    }

    public bool CanAddOneMoreIndicator(IMainThreadIndicatorService mainThreadIndicatorService)
    {
        // Counts indicators in every group, including the main group.
        var amountOfIndicators = mainThreadIndicatorService.IndicatorGroups.SelectMany(x => x.Indicators).Count();

        return amountOfIndicators < MaxAmountOfIndicators;
    }

    public bool CanAddIndicator(IMainThreadIndicatorService mainThreadIndicatorService, IndicatorMetadata metadata)
    {
        if (!CanAddOneMoreIndicator(mainThreadIndicatorService))
        {
            return false;
        }

        if (metadata.IsOverlay)
        {
            return true;
        }

        return CanAddIndicatorPanel(mainThreadIndicatorService);
    }

    public bool CanAddIndicatorPanel(IMainThreadIndicatorService mainThreadIndicatorService)
    {
        // Only non-main groups count as panels, and they share the same limit of 15 as the
        // indicator total.
        var amountOfIndicatorPanels = mainThreadIndicatorService.IndicatorGroups.Count(x => !x.IsMainGroup);
        return amountOfIndicatorPanels < MaxAmountOfIndicators;
    }

    public async Task ShowWarning()
    {
        // The limit is put into the localized text, and a second localized line asking to remove
        // indicators is appended on a new line.
        var warningText = string.Format(
                              MobileStrings.DueToMobileVersionPerformanceLimitationsYouCanOnlyUseUpTo__0__Indicators,
                              MaxAmountOfIndicators)
                          + System.Environment.NewLine + MobileStrings.Indicators_PleaseRemoveSomeIndicatorsBeforeAddingNewOnes;
        await _dialogService.ShowMessageBoxAsync(MobileStrings.Indicators_AddNewIndicator, warningText, MobileStrings.OK);
    }
}

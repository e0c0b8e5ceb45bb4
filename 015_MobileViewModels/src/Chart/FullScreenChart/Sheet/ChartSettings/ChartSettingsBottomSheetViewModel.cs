/*
 * Backs the chart settings bottom sheet, which exchanges settings with a web view through
 * IChartSettingsMediator. The constructor registers two handlers with the mediator: one applies
 * incoming settings, and the other opens the colors sheet. It then posts the current settings from
 * the translation service. An incoming batch is applied one setting at a time. Bool changes that
 * report a real change lead to one options-updated event and one chart save. Magnet-type changes
 * are applied and announced with an alert. Dispose unregisters both handlers, so the mediator does
 * not keep calling into a disposed instance.
 */
using Mobile.Domain.Chart.Settings.Json;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Chart.Tutorial;
using Mobile.Domain.Chart.Settings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;

[Export]
public sealed class ChartSettingsBottomSheetViewModel : BottomSheetViewModelBase, IChartSettingsBottomSheetViewModel
{
    private readonly IAlertMessageService _alertMessageService;
    private readonly IAnalyticService _analyticService;
    private readonly IChartRepository _chartRepository;
    private readonly IChartSettingsMediator _chartSettingsMediator;
    private readonly IChartSettingsTranslationService _chartSettingsTranslationService;
    private readonly INavigationService _navigationService;
    private readonly INavigationCommand _showTutorialCommand;

    public ChartSettingsBottomSheetViewModel(
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        IChartRepository chartRepository,
        IChartSettingsMediator chartSettingsMediator,
        IAlertMessageService alertMessageService, IChartSettingsTranslationService chartSettingsTranslationService, IAnalyticService analyticService) : base(navigationService,
        navigationCommandFactory)
    {
        _navigationService = navigationService;
        _chartRepository = chartRepository;
        _chartSettingsMediator = chartSettingsMediator;
        _alertMessageService = alertMessageService;
        _chartSettingsTranslationService = chartSettingsTranslationService;
        _analyticService = analyticService;
        _showTutorialCommand = navigationCommandFactory.Create(ShowTutorial);

        _chartSettingsMediator.RegisterSetChartSettingsHandler(SetChartSettings);
        _chartSettingsMediator.RegisterGoToChartColorHandler(() =>
            navigationService.Push(typeof(IChartColorsBottomSheetViewModel)));

        // The current settings are posted only after both handlers are registered, so the sheet is
        // seeded with the values held at construction.
        _chartSettingsMediator.PostChartSettings(_chartSettingsTranslationService.GetCurrentChartSettings());
    }

    public override string Title => MobileStrings.ChartSettings;
    public override string AnalyticScreenId => "ChartSettingsBottomSheet";
    public Core.Binding.Core.IMobileCommand ShowTutorialCommand => _showTutorialCommand;

    private void ShowTutorial()
    {
        _analyticService.Track(new ChartTutorialStarted(ChartTutorialStartedMethod.Settings));
        _navigationService.Push(typeof(IChartTutorialViewModel));
    }
    
    /// <summary>
    /// Returns Success for every batch. An empty batch, or one holding only unrecognised setting
    /// types, skips the loop body and triggers no update.
    /// </summary>
    private WebViewActionResult SetChartSettings(ChartSettingsRootDto settings)
    {
        var shouldUpdate = false;
        foreach (var setting in settings.Settings)
        {
            if (setting is WebViewBoolChartSetting boolChartSetting)
            {
                // The |= keeps shouldUpdate true once any bool setting reports a change. For
                // example, results false, true, false leave it true, so the chart is refreshed and
                // saved once after the loop rather than once per setting.
                shouldUpdate |= _chartSettingsTranslationService.SetBoolChartSetting(boolChartSetting.SettingType, boolChartSetting.Value);
                continue;
            }

            if (setting is not WebViewMagnetTypeChartSetting magnetTypeChartSetting)
            {
                continue;
            }

            // A magnet change never sets shouldUpdate, so on its own it raises no options update
            // and no save here. The alert shows the new mode's display name and icon.
            _chartSettingsTranslationService.SetMagnetTypeSetting(magnetTypeChartSetting.Value);
            _alertMessageService.ShowAlert(magnetTypeChartSetting.Value.ToDisplayName(), magnetTypeChartSetting.Value.ToAlertIcon());
        }

        if (shouldUpdate)
        {
            _chartRepository.LocalChartContext.RaiseOptionsUpdated();
            _chartRepository.LocalChartContext.SaveChart();
        }

        return WebViewActionResult.Success();
    }

    public override void Dispose()
    {
        // Both mediator handlers are unregistered first, and only then are the tutorial command
        // and the base disposed.
        _chartSettingsMediator.UnregisterGoToChartColorHandler();
        _chartSettingsMediator.UnregisterSetChartSettingsHandler();
        _showTutorialCommand.Dispose();
        base.Dispose();
    }
}

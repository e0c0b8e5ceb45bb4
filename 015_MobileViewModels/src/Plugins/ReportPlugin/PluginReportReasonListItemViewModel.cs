/*
 * One selectable row in the plugin report sheet, bound to a single plugin and reason. Its async
 * command sends the report, deletes the plugin, closes all bottom sheets, shows a confirmation
 * alert and tracks an analytics event, in that order. The row owns the command and disposes it in
 * Dispose.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Mobile.ViewModels.Services.Plugin;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Plugins.ReportPlugin;

public class PluginReportReasonListItemViewModel : IPluginReportReasonListItemViewModel
{
    private readonly IAlertMessageService _alertMessageService;
    private readonly IAnalyticService _analyticService;
    private readonly IDeleteItemFromBackStackService _deleteItemFromBackStackService;
    private readonly IPluginDeleteService _pluginDeleteService;
    private readonly IPluginInfo _pluginInfo;
    private readonly IPluginReportService _pluginReportService;
    private readonly PluginReportReason _reportReason;
    private readonly ITopViewModelService _topViewModelService;

    public PluginReportReasonListItemViewModel(
        IPluginInfo pluginInfo,
        PluginReportReason reportReason,
        IPluginReportService pluginReportService,
        IPluginDeleteService pluginDeleteService,
        IAsyncMobileRelayCommandFactory commandFactory,
        IDeleteItemFromBackStackService deleteItemFromBackStackService,
        IAlertMessageService alertMessageService,
        IAnalyticService analyticService,
        ITopViewModelService topViewModelService)
    {
        _pluginInfo = pluginInfo;
        _reportReason = reportReason;
        _pluginReportService = pluginReportService;
        _pluginDeleteService = pluginDeleteService;
        _deleteItemFromBackStackService = deleteItemFromBackStackService;
        _alertMessageService = alertMessageService;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;

        SendReportCommand = commandFactory.Create(SendReportAsync);
    }

    /// <summary>
    /// Recomputed on each read, and throws for a reason the extension does not map.
    /// </summary>
    public string Title => _reportReason.ToLocalizedString();
    public IAsyncMobileCommand SendReportCommand { get; }

    /// <summary>
    /// The steps are awaited one after another. If sending the report throws, the plugin is not
    /// deleted and nothing after it runs. If deletion throws, the report has already been sent.
    /// </summary>
    private async Task SendReportAsync()
    {
        await _pluginReportService.SendReportAsync(_pluginInfo, _reportReason);
        await _pluginDeleteService.DeletePluginAsync(_pluginInfo, PublicCancellationToken.None);
        // Runs only after both the report and the deletion have completed.
        _deleteItemFromBackStackService.RemoveAllBottomSheets();
        _alertMessageService.ShowAlert(MobileStrings.ReportPluginReportSent, AlertMessageIcon.GreenCheckMark);
        LogPluginReport();
    }

    private void LogPluginReport()
    {
        // The reason goes to analytics by its enum name, so Scam is sent as "Scam" rather than as
        // the localized title.
        _analyticService.Track(new WebviewPluginsReportEvent(GetCurrentScreenName(), _reportReason.ToString()));
    }

    private string GetCurrentScreenName()
    {
        // Falls back to an empty string when the current tab exposes no analytic screen id, so the
        // event is still tracked.
        return _topViewModelService.MainThreadCurrentTabViewModel is IAnalyticIdProvider analyticIdProvider ? analyticIdProvider.AnalyticScreenId : string.Empty;
    }

    public void Dispose()
    {
        SendReportCommand.Dispose();
    }
}

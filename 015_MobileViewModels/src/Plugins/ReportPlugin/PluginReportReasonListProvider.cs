/*
 * Builds the report reason rows for a plugin, one for each value Enum.GetValues returns for
 * PluginReportReason, in that order. This application-wide instance holds the services each row
 * needs and hands them to every row's constructor. Callers receive a lazy sequence and own the
 * disposal of the rows it produces.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Analytic;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Mobile.ViewModels.Services.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Plugins.ReportPlugin;

[Export(InstanceKind.SingleInstancePerApplication, typeof(IPluginReportReasonListProvider))]
public class PluginReportReasonListProvider : IPluginReportReasonListProvider
{
    /// <summary>
    /// A single static logger shared by every instance.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PluginReportReasonListProvider));

    private readonly IAlertMessageService _alertMessageService;
    private readonly IAnalyticService _analyticService;
    private readonly IAsyncMobileRelayCommandFactory _commandFactory;
    private readonly IDeleteItemFromBackStackService _deleteItemFromBackStackService;
    private readonly IPluginDeleteService _pluginDeleteService;
    private readonly IPluginReportService _pluginReportService;
    private readonly ITopViewModelService _topViewModelService;

    public PluginReportReasonListProvider(
        IPluginReportService pluginReportService,
        IPluginDeleteService pluginDeleteService,
        IAsyncMobileRelayCommandFactory commandFactory,
        IDeleteItemFromBackStackService deleteItemFromBackStackService,
        IAlertMessageService alertMessageService,
        IAnalyticService analyticService,
        ITopViewModelService topViewModelService)
    {
        _pluginReportService = pluginReportService;
        _pluginDeleteService = pluginDeleteService;
        _commandFactory = commandFactory;
        _deleteItemFromBackStackService = deleteItemFromBackStackService;
        _alertMessageService = alertMessageService;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
    }

    public IEnumerable<IPluginReportReasonListItemViewModel> GetReasonItems(IPluginInfo pluginInfo)
    {
        // Select is lazy. Each enumeration of the result creates new rows and writes new log
        // lines, so a caller should materialize it once, as the report sheet does with ToList.
        return Enum.GetValues<PluginReportReason>().Select(reason => CreateReasonViewModel(pluginInfo, reason));
    }

    private IPluginReportReasonListItemViewModel CreateReasonViewModel(IPluginInfo pluginInfo, PluginReportReason reason)
    {
        // Written once per reason each time the sequence is enumerated.
        _logger.Info($"Creating report reason view model for reason {reason}");
        
        return new PluginReportReasonListItemViewModel(pluginInfo, reason, _pluginReportService, _pluginDeleteService, _commandFactory, _deleteItemFromBackStackService, _alertMessageService, _analyticService, _topViewModelService);
    }
}

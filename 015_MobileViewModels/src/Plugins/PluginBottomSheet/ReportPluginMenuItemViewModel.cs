/*
 * Defines the report entry of the plugin context menu: alert icon, localized title and a
 * destructive flag. Its command pushes the plugin report bottom sheet with the plugin info as the
 * parameter.
 */
using Core.Binding.Core;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ContextMenu;
using Mobile.ViewModels.Plugins.ReportPlugin;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet;

public class ReportPluginMenuItemViewModel : IContextMenuItemViewModel, IDisposable
{
    public ReportPluginMenuItemViewModel(
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationService navigationService,
        IPluginInfo pluginInfo)
    {
        // The plugin info is captured by the lambda, so the command always reports the plugin it
        // was created for.
        Command = mobileRelayCommandFactory.Create(
            () => navigationService.Push(typeof(IPluginReportBottomSheetViewModel), pluginInfo));
    }

    public ContextMenuIcon Icon => ContextMenuIcon.Alert;

    public IMobileCommand? Command { get; }

    public string Title => MobileStrings.ReportContentToModerators;

    public bool IsDestructive => true;

    /// <summary>
    /// Disposes the command this item created.
    /// </summary>
    public void Dispose()
    {
        Command?.Dispose();
    }
}

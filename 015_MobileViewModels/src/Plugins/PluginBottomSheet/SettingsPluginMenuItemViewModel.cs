/*
 * Defines the settings entry of the plugin context menu: settings icon, localized title and a
 * non-destructive flag. Its command pushes the plugin settings bottom sheet with the plugin info
 * as the parameter.
 */
using Core.Binding.Core;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ContextMenu;
using Mobile.ViewModels.Plugins.PluginSettings;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet;

public class SettingsPluginMenuItemViewModel : IContextMenuItemViewModel, IDisposable
{
    public SettingsPluginMenuItemViewModel(
        INavigationService navigationService,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IPluginInfo pluginInfo)
    {
        // The plugin info is captured by the lambda, so the command always opens settings for the
        // plugin it was created for.
        Command = mobileRelayCommandFactory.Create(
            () => navigationService.Push(typeof(IPluginSettingsBottomSheetViewModel), pluginInfo));
    }

    public ContextMenuIcon Icon => ContextMenuIcon.Settings;

    public IMobileCommand? Command { get; }

    public string Title => MobileStrings.Settings;

    public bool IsDestructive => false;

    /// <summary>
    /// Disposes the command this item created.
    /// </summary>
    public void Dispose()
    {
        Command?.Dispose();
    }
}

/*
 * Adds parameters for a plugin, optional symbol and placement to its URL.
 */
using System;
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Services.Plugin;

public interface IPluginUrlParametersService
{
    string? AddParameters(IPluginInfo pluginInfo, string? symbolName, PluginPlacement placement);
}

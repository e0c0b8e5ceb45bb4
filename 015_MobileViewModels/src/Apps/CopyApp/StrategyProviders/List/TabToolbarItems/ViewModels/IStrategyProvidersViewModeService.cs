/*
 * Holds whether the strategy list uses cards; the switcher item calls Switch and listens to
 * UseCardChanged.
 */
using System;
using Core.Container;
using Core.Mapper.Configuration;
using Core.Tools.Extensions;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;

public interface IStrategyProvidersViewModeService
{
    bool UseCard { get; }
    event Action? UseCardChanged;
    void Switch();
}

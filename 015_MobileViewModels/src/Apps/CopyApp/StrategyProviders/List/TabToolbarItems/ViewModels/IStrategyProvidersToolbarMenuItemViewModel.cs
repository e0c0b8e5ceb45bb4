/*
 * Marker for the strategies toolbar menu. It adds nothing to the menu contract, and the strategies
 * tab obtains it through a factory of this type.
 */
using System;
using System.Collections.Generic;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Core.Tools.Extensions;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;

public interface IStrategyProvidersToolbarMenuItemViewModel : IToolbarMenuViewModel
{
}

/*
 * Marker for the search toolbar item. It adds nothing, but the strategies tab obtains the item
 * through a factory of this type.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Search;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.LocalizedStrings;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

public interface IStrategyProvidersSearchToolbarItemViewModel : IToolbarItemViewModel
{
}

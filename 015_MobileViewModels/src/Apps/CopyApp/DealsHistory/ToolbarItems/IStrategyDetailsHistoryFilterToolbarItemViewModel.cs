/*
 * Strategy-details variant of the history filter toolbar item. It adds no members, only property
 * change notifications and a type of its own.
 */
using System;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;

public interface IStrategyDetailsHistoryFilterToolbarItemViewModel : INotifyPropertyChanged, IDisposable, ICopyHistoryFilterToolbarItemViewModel
{
}

/*
 * Details card of the overview tab: the USD currency code as its own value and the provider's main
 * details view model.
 */
using System;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Core.Container;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public interface IStrategyProviderDetailsCardViewModel : INotifyPropertyChanged, IDisposable
{
    string UsdCurrencyCode { get; }
    IStrategyProviderMainDetailsViewModel MainDetailsViewModel { get; }
}

/*
 * Footer of the strategies tab, which exposes through CanLoadMore whether more providers can be
 * fetched, with change notification.
 */
using System;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

public interface IStrategyProvidersTabFooterViewModel : INotifyPropertyChanged, IDisposable
{
    bool CanLoadMore { get; }
}

/*
 * An empty interface that joins property change notification and disposal, so a main history tab
 * view model can be bound by a view and released by its owner. It adds no members of its own, and
 * callers reach its state only through those two contracts.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Time;
using Mobile.Domain.Trade.History;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Trading.Deals;
using Mobile.ViewModels.Apps.TradeApp.History.Header;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.Formatting;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public interface IMainHistoryTabViewModel : INotifyPropertyChanged, IDisposable
    {
    }
}

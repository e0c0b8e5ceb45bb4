/*
 * Declares the main positions tab contract, which adds nothing to property change notification and
 * disposal.
 */
using System;
using Core.Container;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;
using Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;
using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Persistence;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

/// <summary>
/// An empty contract: through it callers get only INotifyPropertyChanged and IDisposable, so any
/// other member needs a different type.
/// </summary>
public interface IMainPositionsTabViewModel : INotifyPropertyChanged, IDisposable
{
}

using System;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;
using Core.Binding.Core;
using Mobile.ViewModels.Chart.Targets.Common.Trade;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;

/// <summary>
/// What the target sheet shows of the selected signal: its term, the symbol with the target price, the publish time
/// in the user's time, the details and settings buttons and the trade controls.
/// </summary>
public interface ITargetActionSheetContentViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IMobileCommand ShowDetailsCommand { get; }

    IMobileCommand ShowSettingsCommand { get; }

    string TargetTermString { get; }

    string SymbolNameAndTargetPrice { get; }

    string UserDateTimeString { get; }

    ITargetTradeViewModel TradeViewModel { get; }
}

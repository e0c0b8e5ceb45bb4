/*
 * Exposes only the command that opens the affected symbol list. Because it is also
 * INotifyPropertyChanged and IDisposable, views can bind to the card and the card can be released
 * when it leaves the feed.
 */
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events.BrokerMessages;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages.Details;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Symbols.AffectedSymbols;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages
{
    public interface IBrokerNewsAffectedSymbolsItemViewModel : INotifyPropertyChanged, IDisposable
    {
        INavigationCommand ShowAffectedSymbolsCommand { get; }
    }
}

/*
 * A memberless interface over IAsyncMobileCommand, so that a single asynchronous command can be
 * injected and found by this type alone.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Dialogs;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists
{
    public interface IManageSymbolInWatchlistCommand : IAsyncMobileCommand
    {
    }
}

/*
 * Adds no members to IAsyncMobileCommand; the empty interface only gives one asynchronous command
 * a type of its own.
 */
using Mobile.ViewModels.Commands.Async;
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Watchlist;
using Mobile.Domain.CId.Watchlist;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands
{
	public interface IEditSymbolsCommand : IAsyncMobileCommand
	{
	}
}

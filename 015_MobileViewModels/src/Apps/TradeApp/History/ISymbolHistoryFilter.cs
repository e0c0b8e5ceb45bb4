/*
 * An empty marker over IHistoryFilter that adds no members of its own.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Deals;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History;

public interface ISymbolHistoryFilter : IHistoryFilter
{
}

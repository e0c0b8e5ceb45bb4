using System;

namespace Mobile.ViewModels.Apps.TradeApp.MarketWatch.MarketDepth.QuoteSubscription;

/// <summary>
/// Keeps the market depth quotes of a symbol subscribed while it is wanted; disposing it ends the
/// subscription.
/// </summary>
public interface IDepthQuoteSubscriber : IDisposable
{
}

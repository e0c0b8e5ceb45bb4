using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Sentiments;
using Mobile.Infrastructure.Server.Connection.CId.Sentiment;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The traders' sentiment that the symbol overview shows, made by the program's container: subscribing asks the
/// account server for the symbol's sentiment, and its event gives the buy and sell shares.
/// </summary>
public class SymbolSentimentTests
{
    [Fact]
    public void The_sentiment_event_gives_the_buy_and_sell_shares_of_the_subscribed_symbol()
    {
        var hub = Fake.Of<ICIdCommunicator>(("IsReady", true));
        var container = new ExportContainer([typeof(LiveSentimentRepository).Assembly, typeof(ILiveSentimentRepository).Assembly]);
        container.RegisterInstance(hub);
        var sentiments = container.Resolve<ILiveSentimentRepository>();
        var sentiment = sentiments.GetSentiment("EURUSD");

        sentiments.Subscribe("EURUSD");
        Assert.Equal("EURUSD", Assert.IsType<ProtoCHSubscribeMarketSentimentReq>(Assert.Single(Fake.Sent(hub))).SymbolName);
        Assert.False(sentiment.HasData);

        Fake.Push(hub, new ProtoCHMarketSentimentEvent { SymbolName = "EURUSD", BuySentiment = 0.62 });
        Assert.True(sentiment.HasData);
        Assert.Equal((62m, 38m), (sentiment.BuyPercentage, sentiment.SellPercentage));
    }
}

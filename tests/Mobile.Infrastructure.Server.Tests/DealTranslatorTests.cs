/*
 * Translates one protocol deal with a close detail and checks the two USD volumes derived from it.
 * Both volumes are multiplied by the deal's own BaseToUsdConversionRate, and the fakes passed to
 * the translator are not needed for that.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// A deal's details: its volume in USD is its volume at the base-to-USD rate that the deal carries.
/// </summary>
public class DealTranslatorTests
{
    [Fact]
    public void A_closing_deals_usd_volume_is_its_closed_volume_at_the_deals_base_to_usd_rate()
    {
        var translator = new ProtoDealToDealTranslator(Fake.Of<ISymbolRepository>(), Fake.Of<IProfitCalculationService>());

        var deal = translator.Translate(new ProtoDeal
        {
            DealId = 30, PositionId = 20, SymbolId = 1, Volume = 100_000, FilledVolume = 100_000, ExecutionPrice = 1.1234, TradeSide = ProtoTradeSide.SELL,
            BaseToUsdConversionRate = 1.1234,
            ClosePositionDetail = new ProtoClosePositionDetail { EntryPrice = 1.12, Profit = 340, ClosedVolume = 50_000, MoneyDigits = 2 },
        }, PositionAndOrderRepositoriesTests.CreateSymbol());

        // Protocol volumes read as hundredths: FilledVolume 100_000 is 1,000, times 1.1234 gives
        // 1,123.4; ClosedVolume 50_000 is 500, giving 561.7.
        Assert.Equal((1_123.4m, 561.7m), (deal.FilledUsdVolume, deal.ClosedUsdVolume));
    }
}

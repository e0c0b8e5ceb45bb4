using System;
using Core.Protobuf.Common.Extensions;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Trading;

/// <summary>
/// Relative distances (relative stop loss, relative lanme tor) go to the server as a price
/// difference in server quote units (1/100000 of the price).
/// </summary>
public static class RelativePipsExtensions
{
    public static long DomainPipsToRelativePips(this decimal pips, DigitsInfo digitsInfo)
    {
        var priceDistance = digitsInfo.RoundPrice(pips * digitsInfo.PipSize);
        return checked((long)Math.Round(priceDistance * ProtoServerValueExtensions.ServerQuoteScale));
    }
}

/*
 * Shared contract for order protection settings, held as a pips value and an enabled flag, each
 * with a change event. SetPips takes a nullable protection price and GetPrice returns a nullable
 * price. Both work relative to an entry price, a trade side and the symbol's digits.
 */
using System;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Context
{
    public interface IProtectionContext
    {
        decimal PipsValue { get; set; }

        bool IsEnabled { get; set; }

        event Action PipsValueChanged;
        event Action IsEnabledChanged;

        void SetPips(decimal? protectionPrice, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice);
        decimal? GetPrice(TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice);
    }
}

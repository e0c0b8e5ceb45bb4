/*
 * One disposable protection level on a symbol, with a title, side, type, size, entry and
 * protection prices, and a removable flag. It has an Updated event and calls to remove it, modify
 * it through a promise, and scroll it to a price.
 */
using Mobile.Domain.Promises;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using System;

namespace Mobile.Domain.Protection
{
    public interface IProtection : IDisposable
    {
        string Title { get; }

        ISymbol Symbol { get; }

        TradeSide TradeSide { get; }

        ProtectionType ProtectionType { get; }

        Size Size { get; }

        decimal EntryPrice { get; }

        decimal? ProtectionPrice { get; }

        bool IsRemovable { get; }

        event Action? Updated;

        void RemoveProtection();

        /// <summary>
        /// Takes a double?, whereas ProtectionPrice is a decimal?.
        /// </summary>
        IPromise<PromiseResult> ModifyProtection(double? newProtectionPrice);

        void Scroll(double? price);
    }
}

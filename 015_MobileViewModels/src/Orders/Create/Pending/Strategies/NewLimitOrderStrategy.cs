using System;
using Core.Container;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Orders.Create.Pending.Strategies
{
    /// <summary>
    /// Without a quote on the side the order is compared with, the order cannot be placed.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(INewLimitOrderStrategy))]
    public sealed class NewLimitOrderStrategy : INewLimitOrderStrategy
    {
        public Boolean CanSell(ISymbol symbol, Decimal sellPrice)
        {
            var bid = symbol.Bid;
            return bid.HasValue && sellPrice > bid.Value.Value;
        }

        public Boolean CanBuy(ISymbol symbol, Decimal buyPrice)
        {
            var ask = symbol.Ask;
            return ask.HasValue && buyPrice < ask.Value.Value;
        }
    }
}

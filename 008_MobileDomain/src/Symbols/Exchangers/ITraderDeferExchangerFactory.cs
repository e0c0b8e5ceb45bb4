/*
 * Creates an IDeferExchanger between two assets, with the same signature as
 * IDeferExchangerFactory.
 */
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Symbols.Exchangers
{
    public interface ITraderDeferExchangerFactory
    {
        IDeferExchanger CreateExchanger(IAsset fromAsset, IAsset toAsset);
    }
}

/*
 * Creates an IDeferExchanger that converts from one asset to another.
 */
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Symbols.Exchangers
{
    public interface IDeferExchangerFactory
    {
        IDeferExchanger CreateExchanger(IAsset fromAsset, IAsset toAsset);
    }
}

/*
 * Creates deferred exchangers keyed by a source asset or by a target asset, for deposit exchange.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Exchangers;

// NOTE: for changing balance with exchange
public interface IDepositDeferExchangerWrapperFactory
{
    IDeferExchanger CreateExchangerForFromAsset(IAsset fromAsset);

    IDeferExchanger CreateExchangerForToAsset(IAsset toAsset);
}

/*
 * Creates deferred exchangers between the deposit asset and another asset, either by named
 * direction or with the direction passed explicitly.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Exchangers;

// NOTE: for changing balance with exchange
public interface IDepositDeferExchangerFactory
{
    IDeferExchanger CreateExchangerFromDepositAssetTo(IAsset toAsset);

    IDeferExchanger CreateExchangerToDepositAssetFrom(IAsset fromAsset);
        
    IDeferExchanger CreateExchanger(IAsset asset, ExchangeDirection exchangeDirection);
}

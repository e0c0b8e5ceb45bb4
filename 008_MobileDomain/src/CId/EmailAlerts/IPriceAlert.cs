/*
 * Price alert for a symbol with a price, a quote type and a condition, plus a message and a show
 * flag. It carries an id and refreshes from another alert.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;

namespace Mobile.Domain.CId.EmailAlerts;

public interface IPriceAlert : ICIdNotification, IHasUtcLastUpdateTime, IDomainObjectWithId
{
    string AlertMessage { get; }

    ConditionType ConditionType { get; }

    string SymbolName { get; }

    decimal Price { get; }

    QuoteType QuoteType { get; }

    bool ShowAlert { get; }

    void UpdateFrom(IPriceAlert other);
}

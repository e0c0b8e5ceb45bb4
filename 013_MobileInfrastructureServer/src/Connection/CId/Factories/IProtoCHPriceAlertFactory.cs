using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Connection.CId.Factories;

/// <summary>
/// Builds the proto of a price alert for create (no Id yet) and update (existing Id) requests.
/// </summary>
public interface IProtoCHPriceAlertFactory
{
    ProtoCHPriceAlert Create(string symbolName, QuoteType quoteType, ConditionType conditionType, decimal price,
        string alertMessage, bool showAlert);

    ProtoCHPriceAlert Create(long id, string symbolName, QuoteType quoteType, ConditionType conditionType,
        decimal price, string alertMessage, bool showAlert);
}

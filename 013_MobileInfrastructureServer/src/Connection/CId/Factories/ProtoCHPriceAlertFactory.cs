using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Connection.CId.Factories;

/// <summary>
/// Builds the account server's price alert from the app's values. The alert watches the ask for
/// QuoteType.Ask and the bid otherwise; a new alert has no id yet (the server gives it one).
/// </summary>
[Export(InstanceKind.Single, typeof(IProtoCHPriceAlertFactory))]
public class ProtoCHPriceAlertFactory : IProtoCHPriceAlertFactory
{
    public ProtoCHPriceAlert Create(string symbolName, QuoteType quoteType, ConditionType conditionType, decimal price,
        string alertMessage, bool showAlert)
    {
        var alert = new ProtoCHPriceAlert
        {
            SymbolName = symbolName,
            Price = (double)price,
            QuoteType = quoteType == QuoteType.Ask ? ProtoCHPriceAlertQuoteType.ASK : ProtoCHPriceAlertQuoteType.BID,
            ConditionType = conditionType == ConditionType.LessOrEqual ? ProtoCHPriceAlertConditionType.LESS_OR_EQUAL : ProtoCHPriceAlertConditionType.GREATER_OR_EQUAL,
            ShowAlert = showAlert,
        };
        if (alertMessage != null)
        {
            alert.AlertMessage = alertMessage;
        }

        return alert;
    }

    public ProtoCHPriceAlert Create(long id, string symbolName, QuoteType quoteType, ConditionType conditionType,
        decimal price, string alertMessage, bool showAlert)
    {
        var alert = Create(symbolName, quoteType, conditionType, price, alertMessage, showAlert);
        alert.Id = id;
        return alert;
    }
}

using System;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Connection.CId.Factories;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

/// <summary>
/// Maps price alerts between the account server and the app. The server's alert carries no time,
/// so a translated alert counts as updated when it was received; its account id is filled by the
/// request that sends it.
/// </summary>
[Export(InstanceKind.Single, typeof(ICIdPriceAlertTranslator))]
public class CIdPriceAlertTranslator : ICIdPriceAlertTranslator
{
    private readonly IProtoCHPriceAlertFactory _protoCHPriceAlertFactory;

    public CIdPriceAlertTranslator(IProtoCHPriceAlertFactory protoCHPriceAlertFactory)
    {
        _protoCHPriceAlertFactory = protoCHPriceAlertFactory;
    }

    public IPriceAlert ToDomain(ProtoCHPriceAlert proto)
    {
        return new CIdPriceAlert(
            DateTime.UtcNow,
            proto.Id,
            proto.ShouldSerializeAlertMessage() ? proto.AlertMessage : null,
            proto.ConditionType == ProtoCHPriceAlertConditionType.LESS_OR_EQUAL ? ConditionType.LessOrEqual : ConditionType.GreaterOrEqual,
            proto.SymbolName,
            (decimal)proto.Price,
            proto.QuoteType == ProtoCHPriceAlertQuoteType.ASK ? QuoteType.Ask : QuoteType.Bid,
            proto.ShowAlert);
    }

    public ProtoCHPriceAlert ToProto(IPriceAlert domain)
    {
        return _protoCHPriceAlertFactory.Create(domain.Id, domain.SymbolName, domain.QuoteType, domain.ConditionType,
            domain.Price, domain.AlertMessage, domain.ShowAlert);
    }
}

/*
 * Binds the PositionModifiedReversedEvent proto type to the shared position-modified translation.
 * The base class does all the mapping, and the result carries the single
 * PositionModifiedBlotterItem type.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;

namespace Mobile.Infrastructure.Blotter.Translators.Trade;

public class BlotterPositionModifiedReversedEventTranslator : BlotterPositionModifiedEventTranslatorBase
{
    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.PositionModifiedReversedEvent;

    public override BlotterItemType[] DomainItemTypes { get; } =
    [
        Domain.Blotter.Events.Trade.PositionModifiedBlotterItem.BlotterItemType
    ];

    /// <summary>
    /// Passes the repository straight to the base class for the trader account lookup.
    /// </summary>
    public BlotterPositionModifiedReversedEventTranslator(ILoginableLinkedAccountRepository cloudCredentialsRepository) : base(
        cloudCredentialsRepository)
    {
    }
}

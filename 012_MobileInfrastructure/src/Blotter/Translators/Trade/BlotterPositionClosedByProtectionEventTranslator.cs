/*
 * Translates position-closed-by-protection events. All translation logic is inherited from
 * BlotterPositionClosedEventTranslatorBase, so this class only supplies its proto type. That type
 * picks the translator and, through ToPositionClosedType in the base, the closed type stored on
 * the resulting PositionClosedBlotterItem.
 */
using Core.Container;using Core.Protobuf.Blotter;using Core.Protobuf.Server.Common;using Core.Tools.Cancellation;using Core.Tools.Extensions;using Core.Tools.Time;using Mobile.Domain.Blotter.Events;using Mobile.Domain.Blotter.Events.Trade;
using Mobile.Domain.CId.Account;using Mobile.Domain.Deals;using Mobile.Domain.Extensions;using Mobile.Domain.Repositories.Account;using Mobile.Domain.Traders;using Mobile.Infrastructure.Server;using Mobile.Infrastructure.Server.Extensions;using static Core.Protobuf.Common.Extensions.ProtoMoneyDigitsExtensions;using static
Mobile.Infrastructure.Blotter.Translators.Extensions.LoginableLinkedAccountRepositoryExtensions;using static Mobile.Infrastructure.Blotter.Translators.Extensions.ProtoDealExtensions;
namespace Mobile.Infrastructure.Blotter.Translators.Trade
{
    public class BlotterPositionClosedByProtectionEventTranslator(ILoginableLinkedAccountRepository cloudCredentialsRepository)
        : BlotterPositionClosedEventTranslatorBase(cloudCredentialsRepository)
    {
        /// <summary>
        /// The same domain item type is shared with the stop-out and by-user translators; only this
        /// key differs.
        /// </summary>
        public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.PositionClosedByProtectionEvent;

        public override BlotterItemType[] DomainItemTypes { get; } = { PositionClosedBlotterItem.BlotterItemType };
    }
}

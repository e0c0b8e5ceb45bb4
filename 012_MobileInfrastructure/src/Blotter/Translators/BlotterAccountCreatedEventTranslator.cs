/*
 * Converts a protobuf account-creation blotter item into the domain AccountCreatedItem, pairing
 * the proto BlotterAccountCreate type with the single domain type it produces. Nothing here
 * awaits, so the result is returned as an already completed task.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators;

public class BlotterAccountCreatedEventTranslator : BlotterPayloadTranslatorBase<ProtoBlotterAccountCreateItem>
{
    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.BlotterAccountCreate;
    public override BlotterItemType[] DomainItemTypes { get; } = { AccountCreatedItem.BlotterItemType };

    protected override Task<IBlotterItem> TranslateAsync(
        ProtoBlotterItem protoBlotterItem,
        ProtoBlotterAccountCreateItem payload,
        IPublicCancellationToken cancellationToken)
    {
        // The millisecond Unix timestamp becomes a DateTime, the item type is passed on as the
        // proto enum's name, and the leverage arrives in cents and goes through ToMoneyFromCents.
        return Task.FromResult<IBlotterItem>(new AccountCreatedItem(
            protoBlotterItem.ItemId,
            UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            protoBlotterItem.ItemType.ToString(),
            payload.TraderLogin,
            payload.Live,
            payload.DepositCurrency,
            payload.LeverageInCents.ToMoneyFromCents(),
            payload.TraderAccountType.ToDomain()));
    }
}

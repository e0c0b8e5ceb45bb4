/*
 * Maps a user-login blotter item to a CtidLoginItem. App, device, city, IP and coordinates come
 * from the payload; id, timestamp and type text come from the envelope. It completes
 * synchronously.
 */
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Blotter.Translators
{
  public class BlotterLoginEventTranslator : BlotterPayloadTranslatorBase<ProtoBlotterUserLoginItem>
  {
    protected override Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, ProtoBlotterUserLoginItem payload, IPublicCancellationToken cancellationToken)
    {
      // The item id is passed as-is, without the ShouldSerializeItemId check that the economic
      // calendar translator uses.
      return Task.FromResult<IBlotterItem>(new CtidLoginItem(
        protoBlotterItem.ItemId,
        UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
        protoBlotterItem.ItemType.ToString(),
        payload.AppName,
        payload.DeviceName,
        payload.City,
        payload.ClientIp,
        payload.Latitude,
        payload.Longitude
      ));
    }

    #region Ctor and overrides

    /// <summary>
    /// Pairs the proto CsUserLogin type with CtidLoginItem's domain type.
    /// </summary>
    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.CsUserLogin;
    public override BlotterItemType[] DomainItemTypes { get; } = { CtidLoginItem.BlotterItemType };

    public BlotterLoginEventTranslator()
    {
    }

    #endregion
  }
}

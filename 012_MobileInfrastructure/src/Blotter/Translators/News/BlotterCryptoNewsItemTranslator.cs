/*
 * Crypto news variant of the FxStreet news translator; it handles CryptoNewsItem and picks the
 * domain type by whether an image is present.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Translators.News;

public class BlotterCryptoNewsItemTranslator : BlotterFxStreetNewsItemTranslatorBase
{
    /// <summary>
    /// A null or empty ImageUrl gives CryptoNews; any other value gives CryptoNewsWithImage.
    /// </summary>
    protected override BlotterItemType GetBlotterItemType(ProtoCIDFXStreetNews protoItem)
        => string.IsNullOrEmpty(protoItem.ImageUrl) ? BlotterItemType.CryptoNews : BlotterItemType.CryptoNewsWithImage;

    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.CryptoNewsItem;
    public override BlotterItemType[] DomainItemTypes { get; } = { BlotterItemType.CryptoNewsWithImage, BlotterItemType.CryptoNews };
}

/*
 * Checks the sign-in translator on its own. A sign-in payload is serialized into a server item,
 * read back through ProtoDeserializer as the translator's payload type, and then translated. The
 * result must be a CtidLogin item that carries the item's id, its time converted from Unix
 * milliseconds, and every payload field unchanged. The translator must also report the server item
 * type and the domain item types it handles.
 */
using System.IO;
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Mobile.Domain.Blotter.Events;
using Mobile.Infrastructure.Blotter.Translators;

namespace Mobile.Infrastructure.Tests;

public class BlotterLoginEventTranslatorTests
{
    [Fact]
    public async Task ServerLoginItemBecomesDomainLoginItem()
    {
        var payload = new ProtoBlotterUserLoginItem
        {
            AppName = "Mobile app",
            DeviceName = "Pixel 8",
            City = "Limassol",
            ClientIp = "10.1.2.3",
            Latitude = 34.68,
            Longitude = 33.04,
        };
        // UtcItemTimestamp stores this instant as milliseconds since the Unix epoch, and the
        // translated item's UtcItemTime must come back as the same instant in UTC.
        var timestamp = new DateTimeOffset(2026, 3, 1, 12, 30, 0, TimeSpan.Zero);
        var serverItem = new ProtoBlotterItem
        {
            ItemId = 4711,
            ItemType = ProtoBlotterItemType.CsUserLogin,
            UtcItemTimestamp = timestamp.ToUnixTimeMilliseconds(),
            ItemPayload = Serialize(payload),
        };

        // The payload goes over the wire as bytes and is read back as the translator's payload type.
        IBlotterPayloadTranslator translator = new BlotterLoginEventTranslator();
        var deserialized = new ProtoDeserializer().Deserialize(serverItem.ItemPayload, translator.ProtoPayloadType);
        var result = await translator.TranslateAsync(serverItem, deserialized, PublicCancellationToken.None);

        var login = Assert.IsType<CtidLoginItem>(result);
        Assert.Equal(ProtoBlotterItemType.CsUserLogin, translator.ProtoItemType);
        Assert.Equal(new[] { BlotterItemType.CtidLogin }, translator.DomainItemTypes);
        Assert.Equal(4711, login.DynamicAndNotUniqueId);
        Assert.Equal(BlotterItemType.CtidLogin, login.ItemType);
        Assert.Equal(timestamp.UtcDateTime, login.UtcItemTime);
        Assert.Equal("CsUserLogin", login.AnalyticItemType);
        Assert.Equal("Mobile app", login.Application);
        Assert.Equal("Pixel 8", login.Device);
        Assert.Equal("Limassol", login.City);
        Assert.Equal("10.1.2.3", login.IpAddress);
        Assert.Equal(34.68, login.Latitude);
        Assert.Equal(33.04, login.Longitude);
    }

    /// <summary>
    /// Serializes any message with protobuf-net into a byte array.
    /// </summary>
    private static byte[] Serialize<T>(T message)
    {
        using var stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, message);
        return stream.ToArray();
    }
}

using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items {
    /// <summary>
    /// Keeps the record's id, time and raw type number, so an untranslated record still shows.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IUnknownBlotterItemFactory))]
    public class UnknownBlotterItemFactory : IUnknownBlotterItemFactory {
        public IUnknownBlotterItem Create(ProtoBlotterItem protoBlotterItem) {
            return new UnknownBlotterItem(protoBlotterItem.ItemId, protoBlotterItem.UtcItemTimestamp.GetDateTimeFromMilliseconds(),
                protoBlotterItem.ItemType.ToString(), (int) protoBlotterItem.ItemType);
        }
    }
}

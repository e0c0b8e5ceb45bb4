/*
 * Declares creation of an IUnknownBlotterItem from a raw ProtoBlotterItem, with the protobuf
 * message as the only input.
 */
using Core.Protobuf.Blotter;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items
{
    public interface IUnknownBlotterItemFactory
    {
        IUnknownBlotterItem Create(ProtoBlotterItem protoBlotterItem);
    }
}

/*
 * Blotter entry that adds only a numeric protocol event type to the base item fields.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface IUnknownBlotterItem : IBlotterItem
    {
        int ProtocolEventType { get; }
    }
}

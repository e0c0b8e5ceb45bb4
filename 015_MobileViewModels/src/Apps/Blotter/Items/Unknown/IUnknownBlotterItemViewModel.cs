/*
 * Fallback blotter item that exposes only the raw protocol event type number.
 */
namespace Mobile.ViewModels.Apps.Blotter.Items.Unknown;

public interface IUnknownBlotterItemViewModel : IBlotterItemViewModel
{
    long ProtocolEventType { get; }
}

/*
 * Porter-Duff compositing modes that ColorFilterSettings pairs with a colour.
 */
namespace Mobile.Views.Canvas;

public enum PorterDuffMode
{
    Source,
    SourceOver,
    SourceIn,
    Destination,
    DestinationOver,
    DestinationIn,
    Clear,
}

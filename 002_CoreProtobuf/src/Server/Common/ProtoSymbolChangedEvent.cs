/*
 * Carries the symbol a change refers to; the symbol may be null.
 */
namespace Core.Protobuf.Server.Common;

public class ProtoSymbolChangedEvent
{
    public ProtoSymbol? Symbol { get; set; }
}

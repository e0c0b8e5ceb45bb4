/*
 * Holds a symbol's digit count and pip position as two required ints in a protobuf-net message.
 * Both are written even when they are 0, and the log method writes them in the order they are
 * declared.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("Digits:{Digits};PipPosition:{PipPosition}")]
public class ProtoSymbolInfo : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"digits", IsRequired = true)]
    public int Digits { get; set; }

    [ProtoMember(2, Name = @"pipPosition", IsRequired = true)]
    public int PipPosition { get; set; }

    /// <summary>
    /// Digits comes first, then PipPosition, matching name order.
    /// </summary>
    void Core.Protobuf.Common.ILoggableProtoObject.Log( IProtoLogBuilder builder )
        => builder.Property( Digits, nameof(Digits) ).Property( PipPosition, nameof(PipPosition) );
}

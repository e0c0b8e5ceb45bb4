/*
 * Reports a failed trendbar insertion as a protobuf-net message pairing the trendbar id with a
 * required error text. Both fields are required, so each is written even when it is 0 or empty,
 * and the message writes both to a log builder.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("ErrorDescription:{ErrorDescription};TrendbarId:{TrendbarId}")]
public class ProtoInsertTrendbarError : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// The trendbar_id that failed insertion
    /// </summary>
    [ProtoMember(1, Name = @"trendbarId", IsRequired = true)]
    public int TrendbarId { get; set; }

    /// <summary>
    /// Error description
    /// </summary>
    [ProtoMember(2, Name = @"errorDescription", IsRequired = true)]
    public string ErrorDescription { get; set; }

    /// <summary>
    /// Logs the description before the id, in name order.
    /// </summary>
    void Core.Protobuf.Common.ILoggableProtoObject.Log( Core.Protobuf.Common.IProtoLogBuilder builder )
        => builder
           .Property( ErrorDescription, nameof(ErrorDescription) )
           .Property( TrendbarId, nameof(TrendbarId) );
}

/*
 * Defines the protobuf-net reply to the create-strategy-provider request, carrying the required id
 * of the new strategy provider. It follows the same optional payload type pattern as the request,
 * and it logs only the id.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay( "PayloadType:{PayloadType};StrategyProviderId:{StrategyProviderId}" )]
public class ProtoCHCreateStrategyProviderRes : ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    private ProtoCHPayloadType? __pbn__PayloadType;
    [ProtoMember( 1, IsRequired = false, Name = @"payloadType", DataFormat = DataFormat.TwosComplement )]
    [DefaultValue( ProtoCHPayloadType.CH_CREATE_STRATEGY_PROVIDER_RES )]
    public ProtoCHPayloadType PayloadType
    {
        // Unset, this reads as CH_CREATE_STRATEGY_PROVIDER_RES but is not written;
        // ResetPayloadType returns it to that state.
        get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CREATE_STRATEGY_PROVIDER_RES;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCHPayloadType?);

    [ProtoMember( 2, Name = @"strategyProviderId", IsRequired = true )]
    public long StrategyProviderId { get; set; }

    void ILoggableProtoObject.Log( IProtoLogBuilder builder )
        => builder
           .Property( StrategyProviderId, nameof(StrategyProviderId) );

    /// <summary>
    /// A negative payload value throws OverflowException here instead of wrapping.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}

/*
 * Request message naming a trader by a required long TraderLogin, with a payloadType tag that
 * reads as the manager get-initial-balance request type when unset. Only TraderLogin is logged.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};TraderLogin:{TraderLogin}")]
public class ProtoManagerGetInitialBalanceReq: IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_GET_INITIAL_BALANCE_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_MANAGER_GET_INITIAL_BALANCE_REQ);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// IsRequired means the login is always serialized, even a value of 0, and no ShouldSerialize
    /// or Reset pair exists for it.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"traderLogin")]
    public long TraderLogin { get; set; }
    
    void ILoggableProtoObject.Log(IProtoLogBuilder builder) => builder.Property(TraderLogin, nameof(TraderLogin));

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}

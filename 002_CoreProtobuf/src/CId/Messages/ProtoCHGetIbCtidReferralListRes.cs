/*
 * Reply listing IB CTID referrals as repeated field 2, with the usual optional payload type in
 * field 1. Its log hook writes only the referral list.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay($"{nameof(PayloadType)}:{{{nameof(PayloadType)}}};{nameof(Referral)}:{{{nameof(Referral)}}}")]
public class ProtoCHGetIbCtidReferralListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null until set, so the getter falls back to CH_GET_IB_CTID_REFERRAL_LIST_RES and the field
    /// is not written.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_IB_CTID_REFERRAL_LIST_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_IB_CTID_REFERRAL_LIST_RES);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder) => builder.ListProperty(Referral, nameof(Referral));

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    /// <summary>
    /// Get-only and created empty, so a new instance never holds a null list. protobuf-net adds
    /// each field 2 item to this existing list when reading.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = "referral")]
    public List<ProtoCHIbCtidReferral> Referral { get; } = new List<ProtoCHIbCtidReferral>();
}

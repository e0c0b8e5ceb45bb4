/*
 * Delete-preference reply that carries nothing but its payload type, mapped by protobuf-net to
 * field 1.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHDeletePreferenceRes : IExtensible, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null until set. PayloadType then reads CH_DELETE_PREFERENCE_RES, and
    /// ShouldSerializePayloadType keeps field 1 out of the output.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_DELETE_PREFERENCE_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_DELETE_PREFERENCE_RES);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// The checked conversion throws OverflowException for a value outside uint.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}

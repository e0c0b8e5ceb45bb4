/*
 * Response holding the mirroring accounts as repeated field 2, next to the payload type. The list
 * is getter-only and created with the instance, so it is never null, and callers add to it rather
 * than replace it. An empty list encodes no entries. Log passes the whole list to ListProperty.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("MirroringAccount:{MirroringAccount};PayloadType:{PayloadType}")]
    public partial class ProtoCHManagerGetMirroringAccountsListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_GET_MIRRORING_ACCOUNTS_LIST_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_GET_MIRRORING_ACCOUNTS_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"mirroringAccount", IsRequired = false)]
        public List<ProtoCHManagerMirroringAccount> MirroringAccount { get; } = new();

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The list goes to the builder as a whole; the builder is left to handle each account
            // entry.
            builder
                .ListProperty(MirroringAccount, nameof(MirroringAccount));
        }
        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}

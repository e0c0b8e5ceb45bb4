/*
 * Response returning mirroring positions as repeated field 2, tagged by default with the mirroring
 * positions list response code that pairs with the positions list request. The list is getter-only
 * and created with the object, so it is never null, and an empty list puts no entries on the wire.
 * Log hands the whole list to ListProperty.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("MirroringPosition:{MirroringPosition};PayloadType:{PayloadType}")]
    public partial class ProtoCHManagerGetPositionsAccountsListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_GET_MIRRORING_POSITIONS_LIST_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to the positions list response code until assigned, and is written only
            // after ShouldSerializePayloadType turns true.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_GET_MIRRORING_POSITIONS_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"mirroringPosition", IsRequired = false)]
        public List<ProtoCHManagerMirroringPosition> MirroringPosition { get; } = new();

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .ListProperty(MirroringPosition, nameof(MirroringPosition));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}

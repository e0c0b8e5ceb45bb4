/*
 * Request carrying a repeated list of plant ids behind its payload type; Log passes that list to a
 * log builder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Request for the copy service status of some plants.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMPlantStatusListReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_PLANT_STATUS_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Field 1 stays unwritten until assigned, and reading it while unset still gives
            // JM_PLANT_STATUS_LIST_REQ.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_PLANT_STATUS_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Getter-only and created empty, so callers add ids rather than replace the list; an empty
        /// list writes no field 2 at all, and duplicate ids are kept as sent.
        /// </summary>
        [ProtoMember(2, Name = @"plantId")]
        public List<string> PlantId { get; } = new List<string>();

        /// <summary>
        /// Gives callers that only know the interface the enum as a raw number.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(PlantId, nameof(PlantId));
        }
    }
}

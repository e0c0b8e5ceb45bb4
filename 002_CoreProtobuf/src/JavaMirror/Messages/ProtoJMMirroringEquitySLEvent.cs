/*
 * Event message that names a plant and a trader login and is tagged with its payload type;
 * protobuf-net reads and writes it through the attributes below.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public class ProtoJMMirroringEquitySLEvent : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_MIRRORING_EQUITY_SL_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // Unset reads as JM_MIRRORING_EQUITY_SL_EVENT, yet field 1 is written only after an
            // explicit assignment; ResetPayloadType returns it to unset.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MIRRORING_EQUITY_SL_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required fields are written even at their default value, for example a TraderLogin of 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}

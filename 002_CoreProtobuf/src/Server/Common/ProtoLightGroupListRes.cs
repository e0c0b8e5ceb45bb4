/*
 * Response to the light group list request: a list of ProtoLightGroup entries and an optional
 * last-update timestamp, under the response payload code. The list is created with the object and
 * has no setter, so protobuf-net fills it in place when reading and it is never null. The
 * timestamp uses a nullable backing field so that an absent value can be told apart from 0. Log
 * hands both values to the builder in one chained call.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    [DebuggerDisplay("LightGroup:{LightGroup};PayloadType:{PayloadType};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
    public class ProtoLightGroupListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCSPayloadType? __pbn__PayloadType;
        /// <summary>
        /// Null until UtcLastUpdateTimestamp is assigned or read from the wire. Its state drives
        /// ShouldSerializeUtcLastUpdateTimestamp and the presence flag given to the log builder.
        /// </summary>
        private long? __pbn__UtcLastUpdateTimestamp;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_LIGHT_GROUP_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LIGHT_GROUP_LIST_RES;
            }

            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        /// <summary>
        /// Getter-only and created up front. Deserializing into an existing instance appends to the
        /// entries it already holds rather than replacing them.
        /// </summary>
        [ProtoMember(2, Name = @"lightGroup")]
        [SuppressMessage("ReSharper", "CollectionNeverUpdated.Global")]
        public List<ProtoLightGroup> LightGroup { get; } = new();

        [ProtoMember(3, Name = @"utcLastUpdateTimestamp")]
        public long UtcLastUpdateTimestamp
        {
            get
            {
                return __pbn__UtcLastUpdateTimestamp ?? default;
            }

            set => __pbn__UtcLastUpdateTimestamp = value;
        }

        public bool ShouldSerializeUtcLastUpdateTimestamp()
        {
            return __pbn__UtcLastUpdateTimestamp != null;
        }

        public void ResetUtcLastUpdateTimestamp()
        {
            __pbn__UtcLastUpdateTimestamp = null;
        }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(LightGroup, nameof(LightGroup), ListPropertyOptions.None)
                .TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), nameof(UtcLastUpdateTimestamp));
        }
        
        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}

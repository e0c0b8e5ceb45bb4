/*
 * Request message for the light group list, with an optional FromTimestamp next to the payload
 * code. Each optional field pairs a nullable backing field with ShouldSerialize and Reset methods
 * that protobuf-net calls by name. That keeps "never set" apart from "set to zero", both on the
 * wire and in the log call.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    [DebuggerDisplay("FromTimestamp:{FromTimestamp};PayloadType:{PayloadType}")]
    public class ProtoLightGroupListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCSPayloadType? __pbn__PayloadType;
        /// <summary>
        /// Holds the presence flag and the value together. A new instance reads FromTimestamp as 0
        /// and omits tag 2. After FromTimestamp = 0 the getter still returns 0, but
        /// ShouldSerializeFromTimestamp is true and the tag is written.
        /// </summary>
        private long? __pbn__FromTimestamp;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_LIGHT_GROUP_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LIGHT_GROUP_LIST_REQ;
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

        [ProtoMember(2, Name = @"fromTimestamp")]
        public long FromTimestamp
        {
            get
            {
                return __pbn__FromTimestamp ?? default;
            }

            set => __pbn__FromTimestamp = value;
        }

        public bool ShouldSerializeFromTimestamp()
        {
            return __pbn__FromTimestamp != null;
        }

        /// <summary>
        /// Returns the field to the unset state, so it is dropped from the next serialization and
        /// logged as absent.
        /// </summary>
        public void ResetFromTimestamp()
        {
            __pbn__FromTimestamp = null;
        }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(FromTimestamp, ShouldSerializeFromTimestamp(), nameof(FromTimestamp));
        }

        /// <summary>
        /// The checked cast makes an enum value outside the uint range throw OverflowException
        /// instead of wrapping around.
        /// </summary>
        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}

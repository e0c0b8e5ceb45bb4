/*
 * Request for a list of traders within a time window, optionally narrowed by group and by two
 * flags. FromTimestamp and ToTimestamp are required and always serialized. GroupId,
 * HideIbParameters and OnlySubAccounts each pair a nullable backing field with ShouldSerialize and
 * Reset methods that protobuf-net finds by name. The class also implements
 * IProtoPerGroupListRequest. Log walks the fields in alphabetical order and gives the builder a
 * presence flag for each optional one.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    [DebuggerDisplay("FromTimestamp:{FromTimestamp};GroupId:{GroupId};HideIbParameters:{HideIbParameters};OnlySubAccounts:{OnlySubAccounts};PayloadType:{PayloadType};ToTimestamp:{ToTimestamp}")]
    public class ProtoTraderListReq : IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoPerGroupListRequest
    {
        private IExtension __pbn__extensionData;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_TRADER_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_TRADER_LIST_REQ;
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
        /// Required, so it is sent even when 0. A request built without assigning both bounds sends
        /// a window that starts or ends at 0.
        /// </summary>
        [ProtoMember(2, Name = @"fromTimestamp", IsRequired = true)]
        public long FromTimestamp { get; set; }

        [ProtoMember(3, Name = @"toTimestamp", IsRequired = true)]
        public long ToTimestamp { get; set; }

        /// <summary>
        /// Null means no group filter was given: GroupId reads 0 and tag 4 is omitted. Setting
        /// GroupId = 0 sends an explicit 0, which a receiver can tell apart from an absent field.
        /// </summary>
        private long? __pbn__GroupId;
        [ProtoMember(4, Name = @"groupId")]
        public long GroupId
        {
            get
            {
                return __pbn__GroupId ?? default;
            }

            set => __pbn__GroupId = value;
        }

        public bool ShouldSerializeGroupId()
        {
            return __pbn__GroupId != null;
        }

        public void ResetGroupId()
        {
            __pbn__GroupId = null;
        }

        /// <summary>
        /// Same presence pattern: an unset value reads false and tag 5 is not written.
        /// </summary>
        private bool? __pbn__HideIbParameters;
        [ProtoMember(5, Name = @"hideIbParameters")]
        public bool HideIbParameters
        {
            get
            {
                return __pbn__HideIbParameters ?? default;
            }

            set => __pbn__HideIbParameters = value;
        }

        public bool ShouldSerializeHideIbParameters()
        {
            return __pbn__HideIbParameters != null;
        }

        public void ResetHideIbParameters()
        {
            __pbn__HideIbParameters = null;
        }

        /// <summary>
        /// An unset value reads false and is not sent. Assigning false writes tag 6 with the value
        /// false.
        /// </summary>
        private bool? __pbn__OnlySubAccounts;

        [ProtoMember(6, Name = @"onlySubAccounts")]
        public bool OnlySubAccounts
        {
            get
            {
                return __pbn__OnlySubAccounts ?? default;
            }

            set => __pbn__OnlySubAccounts = value;
        }

        public bool ShouldSerializeOnlySubAccounts()
        {
            return __pbn__OnlySubAccounts != null;
        }

        public void ResetOnlySubAccounts()
        {
            __pbn__OnlySubAccounts = null;
        }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The two timestamps go through TimestampProperty without a presence flag, since they
            // have no nullable backing field. The three optional fields pass their ShouldSerialize
            // result.
            builder.TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .Property(GroupId, ShouldSerializeGroupId(), nameof(GroupId))
                .Property(HideIbParameters, ShouldSerializeHideIbParameters(), nameof(HideIbParameters))
                .Property(OnlySubAccounts, ShouldSerializeOnlySubAccounts(), nameof(OnlySubAccounts))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
        }

        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}

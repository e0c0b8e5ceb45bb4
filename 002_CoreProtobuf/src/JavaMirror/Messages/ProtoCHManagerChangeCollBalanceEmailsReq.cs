/*
 * Carries a request that replaces a broker's notification email text. protobuf-net serializes it
 * as field 1 (payload type), field 2 (broker name) and an optional field 3 (emails). Optional
 * values sit in nullable backing fields, so the ShouldSerialize and Reset pairs can tell an unset
 * value from an assigned one. Log feeds the name and emails to the shared log builder, and the
 * IHasPayloadType view returns the type code as a number.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};BrokerNotificationEmails:{BrokerNotificationEmails};PayloadType:{PayloadType}")]
    public partial class ProtoCHManagerChangeCollBalanceEmailsReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        /// <summary>
        /// Holds fields that the contract does not declare, so a message that is read and then
        /// written again keeps them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_CHANGE_COLL_BALANCE_EMAILS_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_CHANGE_COLL_BALANCE_EMAILS_REQ;
            set => __pbn__PayloadType = value;
        }

        /// <summary>
        /// protobuf-net calls this to decide whether to write field 1, so a fresh instance leaves
        /// out its type code even though the getter returns one.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        [ProtoMember(3, Name = @"brokerNotificationEmails", IsRequired = false)]
        [DefaultValue("")]
        public string BrokerNotificationEmails
        {
            // Reads as an empty string when unset. Assigning "" still counts as set:
            // ShouldSerialize turns true and field 3 is written. Assigning null returns the
            // property to unset.
            get => __pbn__BrokerNotificationEmails ?? "";
            set => __pbn__BrokerNotificationEmails = value;
        }
        public bool ShouldSerializeBrokerNotificationEmails() => __pbn__BrokerNotificationEmails != null;
        public void ResetBrokerNotificationEmails() => __pbn__BrokerNotificationEmails = null;
        private string __pbn__BrokerNotificationEmails;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The emails go to SecureProperty together with their set flag, so the builder learns
            // whether the value was assigned or is only the empty fallback.
            builder
                .Property(BrokerName, nameof(BrokerName))
                .SecureProperty(BrokerNotificationEmails, ShouldSerializeBrokerNotificationEmails(), nameof(BrokerNotificationEmails));
        }
        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}

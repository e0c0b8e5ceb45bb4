/*
 * Request that sets a broker's notification balance threshold as a 64-bit USD amount, alongside
 * the payload type and broker name. The amount is a plain required property with no nullable
 * backing field, so it has no unset state. A zero is encoded like any other value.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};NotificationBalanceUsd:{NotificationBalanceUsd};PayloadType:{PayloadType}")]
    public partial class ProtoCHManagerChangeCollBalanceNotificationReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_CHANGE_COLL_BALANCE_NOTIFICATION_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to the request code while unset. Because ShouldSerializePayloadType stays
            // false until the setter runs, a fresh instance omits field 1 but still reports the
            // right type through this getter.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_CHANGE_COLL_BALANCE_NOTIFICATION_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        [ProtoMember(3, Name = @"notificationBalanceUsd", IsRequired = true)]
        public long NotificationBalanceUsd { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The amount is logged through SecureProperty rather than Property. No set flag is
            // passed, since this required field has no unset state.
            builder
                .Property(BrokerName, nameof(BrokerName))
                .SecureProperty(NotificationBalanceUsd, nameof(NotificationBalanceUsd));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}

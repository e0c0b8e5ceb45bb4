/*
 * Empty response to the notification balance request, carrying only its payload type. The type
 * defaults to the response code and is written only after it has been assigned.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public partial class ProtoCHManagerChangeCollBalanceNotificationRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_CHANGE_COLL_BALANCE_NOTIFICATION_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // Unset reads give the response code; ResetPayloadType restores that state, and
            // ShouldSerializePayloadType then returns false again.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_CHANGE_COLL_BALANCE_NOTIFICATION_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}

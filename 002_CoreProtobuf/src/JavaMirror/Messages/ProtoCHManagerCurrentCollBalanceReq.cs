/*
 * Requests a broker's current balance settings, carrying only the payload type and the required
 * broker name. The type defaults to the request code through its nullable backing field, and Log
 * records only the broker name.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};PayloadType:{PayloadType}")]
    public partial class ProtoCHManagerCurrentCollBalanceReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_MANAGER_CURRENT_COLL_BALANCE_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Unset reads give the request code. ShouldSerializePayloadType is false until the
            // setter runs, and ResetPayloadType returns the property to that state.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_CURRENT_COLL_BALANCE_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }


        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .Property(BrokerName, nameof(BrokerName));
        }

        /// <summary>
        /// Casts the enum to uint, so callers that hold only IHasPayloadType can read the message
        /// code.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}

/*
 * Response message carrying a trader id and a temporary password, serialized with protobuf-net.
 * PayloadType falls back to the matching response code and is written only after an explicit
 * assignment, which a nullable backing field tracks. TraderId and TemporaryPassword are required
 * tags 2 and 3. Any unknown incoming fields are kept in the extension store.
 */
using Core.Protobuf.Common;
using JetBrains.Annotations;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    [DebuggerDisplay("PayloadType:{PayloadType};TemporaryPassword:{TemporaryPassword};TraderId:{TraderId}")]
    public class ProtoCreateTemporaryTraderPasswordRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        /// <summary>
        /// Null means PayloadType was never assigned. The getter then returns the response code and
        /// ShouldSerializePayloadType returns false, so tag 1 is not emitted.
        /// </summary>
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_CREATE_TEMPORARY_TRADER_PASSWORD_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CREATE_TEMPORARY_TRADER_PASSWORD_RES;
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

        [ProtoMember(2, Name = @"traderId", IsRequired = true)]
        public long TraderId { get; set; }

        [ProtoMember(3, Name = @"temporaryPassword", IsRequired = true)]
        [CanBeNull]
        public string TemporaryPassword { get; set; }

        /// <summary>
        /// TemporaryPassword is not passed to the builder, so the log output holds only the trader
        /// id.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(TraderId, nameof(TraderId));
        }

        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}

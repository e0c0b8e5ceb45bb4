/*
 * Response to an order details request: a required order snapshot plus lists of deals and order
 * actions. GetResponse exposes the snapshot through IResponseContainer, so generic callers get the
 * ProtoOrder without touching the lists. Log is public rather than an explicit interface member.
 * It passes both lists with ListPropertyOptions.LogAll, then the snapshot.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    public class ProtoOrderDetailsRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IResponseContainer<ProtoOrder>
    {
        private IExtension __pbn__extensionData;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_ORDER_DETAILS_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_DETAILS_RES;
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
        /// Wire tags decide the layout, not declaration order: orderSnapshot is tag 2 although it
        /// is declared after deal (3) and action (4).
        /// </summary>
        [ProtoMember(3, Name = @"deal")]
        [SuppressMessage("ReSharper", "CollectionNeverUpdated.Global")]
        public List<ProtoDeal> Deal { get; } = new();

        [ProtoMember(4, Name = @"action")]
        [SuppressMessage("ReSharper", "CollectionNeverUpdated.Global")]
        public List<ProtoOrderAction> Action { get; } = new();

        [ProtoMember(2, Name = @"orderSnapshot", IsRequired = true)]
        public ProtoOrder OrderSnapshot { get; set; }

        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger.ListProperty(Action, "Action", ListPropertyOptions.LogAll)
                .ListProperty(Deal, "Deal", ListPropertyOptions.LogAll)
                .Property(OrderSnapshot, "OrderSnapshot");
        }

        /// <summary>
        /// Returns the snapshot reference itself, which is null on a fresh instance until
        /// OrderSnapshot is assigned.
        /// </summary>
        public ProtoOrder GetResponse() => OrderSnapshot;
    }
}

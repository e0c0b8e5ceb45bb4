/*
 * Reports a new used-margin figure for one position as a protobuf-net message whose payload type
 * defaults to the position margin changed event. The payload type is also exposed as a uint
 * through IHasPayloadType, so code holding only that interface can read it as a number. Optional
 * fields keep a nullable backing value: null means not sent, the getter then returns the default,
 * and the matching ShouldSerialize method returns false, which keeps the field off the wire.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// The margin used by one position changed, for example after a conversion rate moved.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("MoneyDigits:{MoneyDigits};PositionId:{PositionId};UsedMargin:{UsedMargin}")]
    public class ProtoMarginChangedEvent : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoPositionChangedEvent
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_POSITION_MARGIN_CHANGED_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            // When unset, this still reads the event's own payload type, but
            // ShouldSerializePayloadType stays false, so the value is not written; assigning it
            // explicitly makes it written.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_POSITION_MARGIN_CHANGED_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"usedMargin")]
        public long UsedMargin { get; set; }

        [ProtoMember(4, Name = @"moneyDigits")]
        public int MoneyDigits
        {
            // An unset value reads 0, so check ShouldSerializeMoneyDigits before treating 0 as a
            // value that was sent.
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private int? __pbn__MoneyDigits;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(PositionId, nameof(PositionId))
                .Property(UsedMargin, nameof(UsedMargin))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}

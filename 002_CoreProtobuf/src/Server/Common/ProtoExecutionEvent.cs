/*
 * Reports one execution outcome as a protobuf-net message. The required ExecutionType says what
 * happened, and the optional Order, Position, Deal, DepositWithdraw and ErrorCode carry whatever
 * applies. IsOrderPartiallyFilled is false when Order is null, and is true only when
 * ExecutedVolume is above 0 and below Order.TradeData.Volume, for example 40000 of 100000.
 * TradeData is read only after the ExecutedVolume > 0 check passes.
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
    /// What the server did with an order or the balance: the order, position and deal involved, or
    /// the error.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Deal:{Deal};DepositWithdraw:{DepositWithdraw};ErrorCode:{ErrorCode};ExecutionType:{ExecutionType};Order:{Order};Position:{Position}")]
    public class ProtoExecutionEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_EXECUTION_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            // An unset payload type reads as PROTO_EXECUTION_EVENT and is written only after an
            // explicit set.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_EXECUTION_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"executionType")]
        public ProtoExecutionType ExecutionType { get; set; }

        [ProtoMember(3, Name = @"order")]
        public ProtoOrder Order { get; set; }

        [ProtoMember(4, Name = @"position")]
        public ProtoPosition Position { get; set; }

        [ProtoMember(5, Name = @"deal")]
        public ProtoDeal Deal { get; set; }

        [ProtoMember(6, Name = @"errorCode")]
        [DefaultValue("")]
        public string ErrorCode
        {
            // Never returns null: an unset code reads as an empty string, so test
            // ShouldSerializeErrorCode to see whether an error was sent.
            get => __pbn__ErrorCode ?? "";
            set => __pbn__ErrorCode = value;
        }
        public bool ShouldSerializeErrorCode() => __pbn__ErrorCode != null;
        public void ResetErrorCode() => __pbn__ErrorCode = null;
        private string __pbn__ErrorCode;

        [ProtoMember(7, Name = @"depositWithdraw")]
        public ProtoDepositWithdraw DepositWithdraw { get; set; }

        /// <summary>
        /// True when the order was filled for part of its volume only.
        /// </summary>
        public bool IsOrderPartiallyFilled()
            => Order != null && Order.ExecutedVolume > 0 && Order.ExecutedVolume < Order.TradeData.Volume;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(ExecutionType, nameof(ExecutionType))
                .Property(Order, nameof(Order))
                .Property(Position, nameof(Position))
                .Property(Deal, nameof(Deal))
                .Property(ErrorCode, ShouldSerializeErrorCode(), nameof(ErrorCode))
                .Property(DepositWithdraw, nameof(DepositWithdraw));
        }
    }
}

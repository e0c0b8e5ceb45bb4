/*
 * Carries one account trading record for protobuf-net: the trader login, a symbol name, and up to
 * four nested payloads (position, order, deal and deposit/withdraw). Each optional member keeps a
 * private backing field. Its ShouldSerialize method reports whether that field is non-null, which
 * decides whether the member is written, and its Reset method clears the field back to unset. Log
 * walks the same members in field-number order.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of a trading record of an account: the position, order, deal or balance change it concerns.
    /// </summary>
    [ProtoContract()]
    public class ProtoCSBlotterExecutionEvent : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Holds wire fields this contract has no member for, so protobuf-net can keep them and
        /// write them out again with the object.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// IsRequired makes protobuf-net write this number even when it is 0, unlike the optional
        /// members below.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        private string __pbn__SymbolName;
        [ProtoMember(2, Name = @"symbolName")]
        public string SymbolName
        {
            // An unset name reads as empty here, but ShouldSerializeSymbolName still tells unset
            // (null) from an explicitly assigned empty string.
            get => __pbn__SymbolName ?? "";
            set => __pbn__SymbolName = value;
        }
        public bool ShouldSerializeSymbolName() => __pbn__SymbolName != null;
        public void ResetSymbolName() => __pbn__SymbolName = null;

        private ProtoPosition __pbn__Position;
        [ProtoMember(3, Name = @"position")]
        public ProtoPosition Position
        {
            // No default is substituted here: an unset Position reads as null, and the same holds
            // for Order, Deal and DepositWithdraw.
            get => __pbn__Position;
            set => __pbn__Position = value;
        }
        public bool ShouldSerializePosition() => __pbn__Position != null;
        public void ResetPosition() => __pbn__Position = null;

        private ProtoOrder __pbn__Order;
        [ProtoMember(4, Name = @"order")]
        public ProtoOrder Order
        {
            get => __pbn__Order;
            set => __pbn__Order = value;
        }
        public bool ShouldSerializeOrder() => __pbn__Order != null;
        public void ResetOrder() => __pbn__Order = null;

        private ProtoDeal __pbn__Deal;
        [ProtoMember(5, Name = @"deal")]
        public ProtoDeal Deal
        {
            get => __pbn__Deal;
            set => __pbn__Deal = value;
        }
        public bool ShouldSerializeDeal() => __pbn__Deal != null;
        public void ResetDeal() => __pbn__Deal = null;

        private ProtoDepositWithdraw __pbn__DepositWithdraw;
        [ProtoMember(6, Name = @"depositWithdraw")]
        public ProtoDepositWithdraw DepositWithdraw
        {
            get => __pbn__DepositWithdraw;
            set => __pbn__DepositWithdraw = value;
        }
        public bool ShouldSerializeDepositWithdraw() => __pbn__DepositWithdraw != null;
        public void ResetDepositWithdraw() => __pbn__DepositWithdraw = null;

        public void Log(IProtoLogBuilder builder)
        {
            // Every member is handed over without a set flag, so the nested payloads may reach the
            // builder as null.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(SymbolName, nameof(SymbolName))
                .Property(Position, nameof(Position))
                .Property(Order, nameof(Order))
                .Property(Deal, nameof(Deal))
                .Property(DepositWithdraw, nameof(DepositWithdraw));
        }
    }
}

/*
 * Carries the free margin and other money figures of an account as a protobuf-net message, with a
 * payload type that identifies it on the wire. Each optional field keeps a nullable backing value.
 * Its public getter turns an unset value into a default, and its ShouldSerialize method reports
 * whether it was set; protobuf-net and Log both rely on that flag. All money amounts share the one
 * MoneyDigits scale, so they must be read together with it.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Response to ProtoJMAvailableFundsReq. Money fields are in units of 10^-MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("FreeMargin:{FreeMargin};MoneyDigits:{MoneyDigits};NonWithdrawableBonus:{NonWithdrawableBonus};UnrealizedManagementFee:{UnrealizedManagementFee};UnrealizedPerformanceFee:{UnrealizedPerformanceFee}")]
    public class ProtoJMAvailableFundsRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Holds wire fields that this class has no member for, so they are kept through a read and
        /// a later write; it is created only when GetExtensionObject is called with createIfMissing
        /// true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_AVAILABLE_FUNDS_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset payload type reads as this message's own type, so a fresh instance reports
            // the right type without anyone assigning it.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_AVAILABLE_FUNDS_RES;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// protobuf-net finds this by naming convention. It stays false until PayloadType is
        /// assigned, so a fresh instance leaves field 1 off the wire, and ResetPayloadType returns
        /// to that state.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Marked required, so it is written even when it is 0; a value of 12345 with MoneyDigits 2
        /// means 123.45.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"freeMargin")]
        public long FreeMargin { get; set; }

        [ProtoMember(3, Name = @"nonWithdrawableBonus")]
        public long NonWithdrawableBonus
        {
            // Reads 0 both when never set and when reset, so 0 alone cannot tell absence from an
            // explicit zero; ShouldSerializeNonWithdrawableBonus can.
            get => __pbn__NonWithdrawableBonus.GetValueOrDefault();
            set => __pbn__NonWithdrawableBonus = value;
        }
        public bool ShouldSerializeNonWithdrawableBonus() => __pbn__NonWithdrawableBonus != null;
        public void ResetNonWithdrawableBonus() => __pbn__NonWithdrawableBonus = null;
        private long? __pbn__NonWithdrawableBonus;

        [ProtoMember(4, Name = @"unrealizedManagementFee")]
        public long UnrealizedManagementFee
        {
            get => __pbn__UnrealizedManagementFee.GetValueOrDefault();
            set => __pbn__UnrealizedManagementFee = value;
        }
        public bool ShouldSerializeUnrealizedManagementFee() => __pbn__UnrealizedManagementFee != null;
        public void ResetUnrealizedManagementFee() => __pbn__UnrealizedManagementFee = null;
        private long? __pbn__UnrealizedManagementFee;

        [ProtoMember(5, Name = @"unrealizedPerformanceFee")]
        public long UnrealizedPerformanceFee
        {
            get => __pbn__UnrealizedPerformanceFee.GetValueOrDefault();
            set => __pbn__UnrealizedPerformanceFee = value;
        }
        public bool ShouldSerializeUnrealizedPerformanceFee() => __pbn__UnrealizedPerformanceFee != null;
        public void ResetUnrealizedPerformanceFee() => __pbn__UnrealizedPerformanceFee = null;
        private long? __pbn__UnrealizedPerformanceFee;

        [ProtoMember(6, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // Falls back to 2 when unset, matching the DefaultValue above; with 3 instead, the
            // same FreeMargin of 12345 would mean 12.345.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// Exposes the enum as its raw number for code that handles messages only through
        /// IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Required FreeMargin is logged plainly; each optional field is passed with its
            // presence flag, because its getter gives 0 (or 2 for MoneyDigits) whether or not it
            // was set.
            builder.Property(FreeMargin, nameof(FreeMargin))
                .Property(NonWithdrawableBonus, ShouldSerializeNonWithdrawableBonus(), nameof(NonWithdrawableBonus))
                .Property(UnrealizedManagementFee, ShouldSerializeUnrealizedManagementFee(), nameof(UnrealizedManagementFee))
                .Property(UnrealizedPerformanceFee, ShouldSerializeUnrealizedPerformanceFee(), nameof(UnrealizedPerformanceFee))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}

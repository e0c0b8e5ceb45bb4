/*
 * Holds the fields of an account-created blotter record, with protobuf-net presence tracking on
 * every field except the login. Each optional field keeps a nullable backing value. Its getter
 * turns null into the type's default, its ShouldSerialize method reports whether a value was
 * assigned so protobuf-net writes only those, and its Reset method returns the field to absent.
 * Log hands all five fields to the log builder in field-number order.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of an account-created record: login, live or demo, deposit currency, leverage in cents and account type.
    /// </summary>
    [ProtoContract()]
    public class ProtoBlotterAccountCreateItem : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps fields read from the wire that this class does not declare, so they survive a read
        /// and rewrite; GetExtensionObject creates it only when asked to.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when it is 0, and it has no presence methods.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        private bool? __pbn__Live;
        [ProtoMember(2, Name = @"live")]
        public bool Live
        {
            get => __pbn__Live.GetValueOrDefault();
            // Assigning false still marks the field present, so ShouldSerializeLive turns true and
            // the false value is sent.
            set => __pbn__Live = value;
        }
        public bool ShouldSerializeLive() => __pbn__Live != null;
        public void ResetLive() => __pbn__Live = null;

        private string __pbn__DepositCurrency;
        [ProtoMember(3, Name = @"depositCurrency")]
        public string DepositCurrency
        {
            get => __pbn__DepositCurrency ?? "";
            set => __pbn__DepositCurrency = value;
        }
        public bool ShouldSerializeDepositCurrency() => __pbn__DepositCurrency != null;
        public void ResetDepositCurrency() => __pbn__DepositCurrency = null;

        private long? __pbn__LeverageInCents;
        [ProtoMember(4, Name = @"leverageInCents")]
        public long LeverageInCents
        {
            get => __pbn__LeverageInCents.GetValueOrDefault();
            set => __pbn__LeverageInCents = value;
        }
        public bool ShouldSerializeLeverageInCents() => __pbn__LeverageInCents != null;
        public void ResetLeverageInCents() => __pbn__LeverageInCents = null;

        private ProtoAccountType? __pbn__TraderAccountType;
        [ProtoMember(5, Name = @"traderAccountType")]
        public ProtoAccountType TraderAccountType
        {
            get => __pbn__TraderAccountType.GetValueOrDefault();
            set => __pbn__TraderAccountType = value;
        }
        public bool ShouldSerializeTraderAccountType() => __pbn__TraderAccountType != null;
        public void ResetTraderAccountType() => __pbn__TraderAccountType = null;

        public void Log(IProtoLogBuilder builder)
        {
            // DepositCurrency is passed without a presence flag, so an unset currency reaches the
            // builder as the empty string from its getter.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(Live, ShouldSerializeLive(), nameof(Live))
                .Property(DepositCurrency, nameof(DepositCurrency))
                .Property(LeverageInCents, ShouldSerializeLeverageInCents(), nameof(LeverageInCents))
                .Property(TraderAccountType, ShouldSerializeTraderAccountType(), nameof(TraderAccountType));
        }
    }
}

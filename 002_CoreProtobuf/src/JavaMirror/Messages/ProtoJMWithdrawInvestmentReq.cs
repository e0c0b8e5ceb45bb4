/*
 * Requests a withdrawal of Amount for the follower named by StrategyFollowerId; the reply is
 * ProtoJMWithdrawInvestmentRes. Both of those fields are required and always written. NewWay is
 * optional, with a nullable backing field so that a flag never sent can be told apart from false.
 * Log passes that presence flag along.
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
    /// Moves money from a copying account back to its parent account; Amount is in units of
    /// 10^-digits of the deposit currency.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Amount:{Amount};NewWay:{NewWay};StrategyFollowerId:{StrategyFollowerId}")]
    public class ProtoJMWithdrawInvestmentReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_WITHDRAW_INVESTMENT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset PayloadType reads as JM_WITHDRAW_INVESTMENT_REQ, so the type is known even
            // when the field is not written.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_WITHDRAW_INVESTMENT_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"strategyFollowerId")]
        public long StrategyFollowerId { get; set; }

        /// <summary>
        /// Whole units of 10^-digits: with 2 digits, 5000 asks for 50.00. A long holds no fraction,
        /// so the caller scales the amount before setting it.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"amount")]
        public long Amount { get; set; }

        [ProtoMember(4, Name = @"newWay")]
        public bool NewWay
        {
            // Unset reads as false; ShouldSerializeNewWay is the only way to tell unset apart from
            // an explicit false.
            get => __pbn__NewWay.GetValueOrDefault();
            set => __pbn__NewWay = value;
        }
        public bool ShouldSerializeNewWay() => __pbn__NewWay != null;
        public void ResetNewWay() => __pbn__NewWay = null;
        private bool? __pbn__NewWay;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The required fields go without a presence flag, and NewWay goes with its
            // ShouldSerialize result.
            builder.Property(StrategyFollowerId, nameof(StrategyFollowerId))
                .Property(Amount, nameof(Amount))
                .Property(NewWay, ShouldSerializeNewWay(), nameof(NewWay));
        }
    }
}

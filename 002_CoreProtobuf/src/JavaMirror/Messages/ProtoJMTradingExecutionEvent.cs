/*
 * Reports one execution on a trader's account, with EventType choosing which of two optional
 * payloads, Deal or DepositWithdraw, carries the details. TraderLogin and EventType are required.
 * PlantId and StrategyProviderId use nullable backing fields, so their absence can be told apart
 * from an empty string or zero. Log passes those presence flags along with the values.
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
    /// A deal or a balance operation happened on a copy account (identified by its login); Deal or
    /// DepositWithdraw is set by EventType.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Deal:{Deal};DepositWithdraw:{DepositWithdraw};EventType:{EventType};PlantId:{PlantId};StrategyProviderId:{StrategyProviderId};TraderLogin:{TraderLogin}")]
    public class ProtoJMTradingExecutionEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_TRADING_EXECUTION_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset PayloadType reads as JM_TRADING_EXECUTION_EVENT, so a fresh instance
            // already names its own type.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_TRADING_EXECUTION_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// Read this before touching Deal or DepositWithdraw, since either of them may be null.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"eventType")]
        public ProtoCHTradingExecutionEventType EventType { get; set; }

        /// <summary>
        /// An optional message field: null when absent and then not written, so check for null
        /// before use; DepositWithdraw follows the same rule.
        /// </summary>
        [ProtoMember(4, Name = @"deal")]
        public ProtoJMDeal Deal { get; set; }

        [ProtoMember(5, Name = @"depositWithdraw")]
        public ProtoJMDepositWithdraw DepositWithdraw { get; set; }

        [ProtoMember(6, Name = @"plantId")]
        [DefaultValue("")]
        public string PlantId
        {
            // Never returns null; an unset PlantId reads as an empty string, and
            // ShouldSerializePlantId tells unset apart from an empty string that was really sent.
            get => __pbn__PlantId ?? "";
            set => __pbn__PlantId = value;
        }
        public bool ShouldSerializePlantId() => __pbn__PlantId != null;
        public void ResetPlantId() => __pbn__PlantId = null;
        private string __pbn__PlantId;

        /// <summary>
        /// Set when the account copies a strategy provider, or is one.
        /// </summary>
        [ProtoMember(7, Name = @"strategyProviderId")]
        public long StrategyProviderId
        {
            // Absent reads as 0, so a real 0 and a missing provider look the same through the
            // getter; ShouldSerializeStrategyProviderId tells them apart.
            get => __pbn__StrategyProviderId.GetValueOrDefault();
            set => __pbn__StrategyProviderId = value;
        }
        public bool ShouldSerializeStrategyProviderId() => __pbn__StrategyProviderId != null;
        public void ResetStrategyProviderId() => __pbn__StrategyProviderId = null;
        private long? __pbn__StrategyProviderId;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Deal and DepositWithdraw go in without a presence flag, so a null one is passed as
            // null; the two optional scalars are passed with their ShouldSerialize results.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(EventType, nameof(EventType))
                .Property(Deal, nameof(Deal))
                .Property(DepositWithdraw, nameof(DepositWithdraw))
                .Property(PlantId, ShouldSerializePlantId(), nameof(PlantId))
                .Property(StrategyProviderId, ShouldSerializeStrategyProviderId(), nameof(StrategyProviderId));
        }
    }
}

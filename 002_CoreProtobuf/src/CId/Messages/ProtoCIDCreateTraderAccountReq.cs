/*
 * Carries a request to open a trader account as a protobuf-net message with three kinds of field:
 * required ones in plain auto-properties, optional ones backed by nullable fields, and the payload
 * type. For each optional field the getter substitutes a default when unset. A ShouldSerialize
 * method reports whether a value was assigned, and the serializer uses it to decide whether to
 * write the field. Log walks the same fields into a log builder and passes that presence flag for
 * the optional ones.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Opens a new trader account for the signed-in user. Leverage is in cents (1:100 is 10000).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AccessRights:{AccessRights};AccountType:{AccountType};BrokerName:{BrokerName};Currency:{Currency};DepositAmount:{DepositAmount};FrenchRisk:{FrenchRisk};GroupId:{GroupId};IsLive:{IsLive};LeverageInCents:{LeverageInCents};PlantId:{PlantId};SwapFree:{SwapFree}")]
    public class ProtoCIDCreateTraderAccountReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_CREATE_TRADER_ACCOUNT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_CREATE_TRADER_ACCOUNT_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required fields are written even when they hold their type's default, so a
        /// LeverageInCents of 0 or an IsLive of false still goes on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"brokerName")]
        public string BrokerName { get; set; }

        [ProtoMember(3, Name = @"plantId")]
        [DefaultValue("")]
        public string PlantId
        {
            // Reading an unset PlantId gives an empty string rather than null; callers that need
            // to tell unset from an explicit empty value must use ShouldSerializePlantId.
            get => __pbn__PlantId ?? "";
            set => __pbn__PlantId = value;
        }
        public bool ShouldSerializePlantId() => __pbn__PlantId != null;
        public void ResetPlantId() => __pbn__PlantId = null;
        private string __pbn__PlantId;

        [ProtoMember(4, Name = @"depositAmount")]
        public double DepositAmount
        {
            // An unset deposit reads as 0.0, the same as an explicit zero; only
            // ShouldSerializeDepositAmount separates the two cases.
            get => __pbn__DepositAmount.GetValueOrDefault();
            set => __pbn__DepositAmount = value;
        }
        public bool ShouldSerializeDepositAmount() => __pbn__DepositAmount != null;
        public void ResetDepositAmount() => __pbn__DepositAmount = null;
        private double? __pbn__DepositAmount;

        [ProtoMember(5, IsRequired = true, Name = @"currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Scaled by 100 against the ratio given in the summary, so 1:500 is sent as 50000 and 1:1
        /// as 100.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"leverageInCents")]
        public int LeverageInCents { get; set; }

        [ProtoMember(7, Name = @"accountType")]
        [DefaultValue(ProtoCHTraderAccountType.HEDGED)]
        public ProtoCHTraderAccountType AccountType
        {
            // Unlike the numeric options, the fallback here is a named member, HEDGED, matched by
            // the DefaultValue attribute above; change both together.
            get => __pbn__AccountType ?? ProtoCHTraderAccountType.HEDGED;
            set => __pbn__AccountType = value;
        }
        public bool ShouldSerializeAccountType() => __pbn__AccountType != null;
        public void ResetAccountType() => __pbn__AccountType = null;
        private ProtoCHTraderAccountType? __pbn__AccountType;

        [ProtoMember(8, Name = @"swapFree")]
        public bool SwapFree
        {
            get => __pbn__SwapFree.GetValueOrDefault();
            set => __pbn__SwapFree = value;
        }
        public bool ShouldSerializeSwapFree() => __pbn__SwapFree != null;
        public void ResetSwapFree() => __pbn__SwapFree = null;
        private bool? __pbn__SwapFree;

        [ProtoMember(9, IsRequired = true, Name = @"isLive")]
        public bool IsLive { get; set; }

        [ProtoMember(10, Name = @"groupId")]
        public long GroupId
        {
            // An unset group reads as 0, so a caller cannot use GroupId == 0 to mean absent; check
            // ShouldSerializeGroupId instead.
            get => __pbn__GroupId.GetValueOrDefault();
            set => __pbn__GroupId = value;
        }
        public bool ShouldSerializeGroupId() => __pbn__GroupId != null;
        public void ResetGroupId() => __pbn__GroupId = null;
        private long? __pbn__GroupId;

        [ProtoMember(11, Name = @"frenchRisk")]
        public bool FrenchRisk
        {
            get => __pbn__FrenchRisk.GetValueOrDefault();
            set => __pbn__FrenchRisk = value;
        }
        public bool ShouldSerializeFrenchRisk() => __pbn__FrenchRisk != null;
        public void ResetFrenchRisk() => __pbn__FrenchRisk = null;
        private bool? __pbn__FrenchRisk;

        [ProtoMember(12, Name = @"accessRights")]
        public ProtoCHTraderAccountAccessRights AccessRights
        {
            // Falls back to the enum's zero value rather than a named member, since this property
            // has no DefaultValue attribute.
            get => __pbn__AccessRights.GetValueOrDefault();
            set => __pbn__AccessRights = value;
        }
        public bool ShouldSerializeAccessRights() => __pbn__AccessRights != null;
        public void ResetAccessRights() => __pbn__AccessRights = null;
        private ProtoCHTraderAccountAccessRights? __pbn__AccessRights;

        /// <summary>
        /// Lets code that only knows IHasPayloadType read the message type as a uint without a cast
        /// of its own.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Chains calls in field-number order. Required fields go without a presence flag.
            // Optional ones pass their ShouldSerialize result, so the builder receives both the
            // substituted default and whether the value was really set. PayloadType is left out of
            // the log.
            builder.Property(BrokerName, nameof(BrokerName))
                .Property(PlantId, ShouldSerializePlantId(), nameof(PlantId))
                .Property(DepositAmount, ShouldSerializeDepositAmount(), nameof(DepositAmount))
                .Property(Currency, nameof(Currency))
                .Property(LeverageInCents, nameof(LeverageInCents))
                .Property(AccountType, ShouldSerializeAccountType(), nameof(AccountType))
                .Property(SwapFree, ShouldSerializeSwapFree(), nameof(SwapFree))
                .Property(IsLive, nameof(IsLive))
                .Property(GroupId, ShouldSerializeGroupId(), nameof(GroupId))
                .Property(FrenchRisk, ShouldSerializeFrenchRisk(), nameof(FrenchRisk))
                .Property(AccessRights, ShouldSerializeAccessRights(), nameof(AccessRights));
        }
    }
}

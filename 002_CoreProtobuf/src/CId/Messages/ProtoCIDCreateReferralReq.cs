/*
 * Message carrying three optional referral fields beside its payload type, each with its own
 * presence tracking so a sender can supply any subset. Strings read as empty and TraderId as 0
 * while unset; ShouldSerialize methods decide what protobuf-net writes and Reset methods clear a
 * field. Log reports the three content fields with their presence flags and leaves PayloadType
 * out.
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
    /// Links the signed-in cTID to the introducing broker account that referred it.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("IbEnvironmentName:{IbEnvironmentName};PlantId:{PlantId};TraderId:{TraderId}")]
    public class ProtoCIDCreateReferralReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_CREATE_REFERRAL_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_CREATE_REFERRAL_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"ibEnvironmentName")]
        [DefaultValue("")]
        public string IbEnvironmentName
        {
            get => __pbn__IbEnvironmentName ?? "";
            set => __pbn__IbEnvironmentName = value;
        }
        public bool ShouldSerializeIbEnvironmentName() => __pbn__IbEnvironmentName != null;
        public void ResetIbEnvironmentName() => __pbn__IbEnvironmentName = null;
        private string __pbn__IbEnvironmentName;

        [ProtoMember(3, Name = @"plantId")]
        [DefaultValue("")]
        public string PlantId
        {
            get => __pbn__PlantId ?? "";
            set => __pbn__PlantId = value;
        }
        public bool ShouldSerializePlantId() => __pbn__PlantId != null;
        public void ResetPlantId() => __pbn__PlantId = null;
        private string __pbn__PlantId;

        /// <summary>
        /// Example: for a new instance with only PlantId assigned, ShouldSerializePlantId is true
        /// and the other two flags are false, so only field 3 is written and TraderId still reads
        /// 0.
        /// </summary>
        [ProtoMember(4, Name = @"traderId")]
        public long TraderId
        {
            get => __pbn__TraderId.GetValueOrDefault();
            set => __pbn__TraderId = value;
        }
        public bool ShouldSerializeTraderId() => __pbn__TraderId != null;
        public void ResetTraderId() => __pbn__TraderId = null;
        private long? __pbn__TraderId;

        /// <summary>
        /// Gives CID_CREATE_REFERRAL_REQ, or an assigned override, as a uint to code that sees only
        /// IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// The Property calls follow field order 2 to 4; a new field needs its own call here.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(IbEnvironmentName, ShouldSerializeIbEnvironmentName(), nameof(IbEnvironmentName))
                .Property(PlantId, ShouldSerializePlantId(), nameof(PlantId))
                .Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId));
        }
    }
}

/*
 * Asks to close position PositionId, fully or in part, with optional Volume or Stake. It can also
 * carry a channel string, a list of ProtoAdditionalChannel entries, a Method string, DesiredVWAP,
 * a CheckTolerance flag and CloseWithPID. Every optional scalar keeps a nullable backing value, so
 * which fields the sender set reaches both the wire and the log.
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
    /// Closes all or part of a position. Volume and Stake are in cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Channel:{Channel};CheckTolerance:{CheckTolerance};CloseWithPID:{CloseWithPID};DesiredVWAP:{DesiredVWAP};Method:{Method};PositionId:{PositionId};Stake:{Stake};Volume:{Volume}")]
    public class ProtoClosePositionReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_CLOSE_POSITION_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CLOSE_POSITION_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required and the only value that must be sent. A request with nothing else set carries
        /// only PositionId on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        /// <summary>
        /// In cents, so 150000 asks to close 1500.00 units. Unset reads as 0, so check
        /// ShouldSerializeVolume before treating 0 as a size.
        /// </summary>
        [ProtoMember(3, Name = @"volume")]
        public long Volume
        {
            get => __pbn__Volume.GetValueOrDefault();
            set => __pbn__Volume = value;
        }
        public bool ShouldSerializeVolume() => __pbn__Volume != null;
        public void ResetVolume() => __pbn__Volume = null;
        private long? __pbn__Volume;

        /// <summary>
        /// Has its own presence flag, independent of Volume. Nothing here stops both or neither
        /// from being set.
        /// </summary>
        [ProtoMember(4, Name = @"stake")]
        public long Stake
        {
            get => __pbn__Stake.GetValueOrDefault();
            set => __pbn__Stake = value;
        }
        public bool ShouldSerializeStake() => __pbn__Stake != null;
        public void ResetStake() => __pbn__Stake = null;
        private long? __pbn__Stake;

        [ProtoMember(5, Name = @"channel")]
        [DefaultValue("")]
        public string Channel
        {
            // Channel and Method read "" when unset. Setting either one to "" still marks it as
            // sent, because only null means unset.
            get => __pbn__Channel ?? "";
            set => __pbn__Channel = value;
        }
        public bool ShouldSerializeChannel() => __pbn__Channel != null;
        public void ResetChannel() => __pbn__Channel = null;
        private string __pbn__Channel;

        /// <summary>
        /// Get-only and never null; items are added in place. The list is logged whether or not it
        /// is empty.
        /// </summary>
        [ProtoMember(6, Name = @"additionalChannel")]
        public List<ProtoAdditionalChannel> AdditionalChannel { get; } = new List<ProtoAdditionalChannel>();

        [ProtoMember(7, Name = @"method")]
        [DefaultValue("")]
        public string Method
        {
            get => __pbn__Method ?? "";
            set => __pbn__Method = value;
        }
        public bool ShouldSerializeMethod() => __pbn__Method != null;
        public void ResetMethod() => __pbn__Method = null;
        private string __pbn__Method;

        /// <summary>
        /// Reads 0.0 when unset. ShouldSerializeDesiredVWAP tells that apart from a value sent as
        /// 0.0.
        /// </summary>
        [ProtoMember(8, Name = @"desiredVWAP")]
        public double DesiredVWAP
        {
            get => __pbn__DesiredVWAP.GetValueOrDefault();
            set => __pbn__DesiredVWAP = value;
        }
        public bool ShouldSerializeDesiredVWAP() => __pbn__DesiredVWAP != null;
        public void ResetDesiredVWAP() => __pbn__DesiredVWAP = null;
        private double? __pbn__DesiredVWAP;

        /// <summary>
        /// Unset reads false, the same as a sent false. Only ShouldSerializeCheckTolerance shows
        /// which one it is.
        /// </summary>
        [ProtoMember(9, Name = @"checkTolerance")]
        public bool CheckTolerance
        {
            get => __pbn__CheckTolerance.GetValueOrDefault();
            set => __pbn__CheckTolerance = value;
        }
        public bool ShouldSerializeCheckTolerance() => __pbn__CheckTolerance != null;
        public void ResetCheckTolerance() => __pbn__CheckTolerance = null;
        private bool? __pbn__CheckTolerance;

        /// <summary>
        /// Optional long that reads 0 when unset. ResetCloseWithPID takes it back off the wire.
        /// </summary>
        [ProtoMember(10, Name = @"closeWithPID")]
        public long CloseWithPID
        {
            get => __pbn__CloseWithPID.GetValueOrDefault();
            set => __pbn__CloseWithPID = value;
        }
        public bool ShouldSerializeCloseWithPID() => __pbn__CloseWithPID != null;
        public void ResetCloseWithPID() => __pbn__CloseWithPID = null;
        private long? __pbn__CloseWithPID;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Follows tag order and passes each optional field with its ShouldSerialize result.
        /// AdditionalChannel goes through ListProperty with no flag.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(PositionId, nameof(PositionId))
                .Property(Volume, ShouldSerializeVolume(), nameof(Volume))
                .Property(Stake, ShouldSerializeStake(), nameof(Stake))
                .Property(Channel, ShouldSerializeChannel(), nameof(Channel))
                .ListProperty(AdditionalChannel, nameof(AdditionalChannel))
                .Property(Method, ShouldSerializeMethod(), nameof(Method))
                .Property(DesiredVWAP, ShouldSerializeDesiredVWAP(), nameof(DesiredVWAP))
                .Property(CheckTolerance, ShouldSerializeCheckTolerance(), nameof(CheckTolerance))
                .Property(CloseWithPID, ShouldSerializeCloseWithPID(), nameof(CloseWithPID));
        }
    }
}

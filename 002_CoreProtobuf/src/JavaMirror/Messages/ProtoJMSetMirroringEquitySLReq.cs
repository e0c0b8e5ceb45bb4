/*
 * Request that sets an equity stop level for one trader login on one plant. The three required
 * fields are always written and the optional NewWay only when set, and Log records all four,
 * passing NewWay together with its set flag.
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
    /// Sets the equity level at which copying stops (0 removes it); in units of 10^-digits of the
    /// deposit currency.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AccountSlEquityThreshold:{AccountSlEquityThreshold};NewWay:{NewWay};PlantId:{PlantId};TraderLogin:{TraderLogin}")]
    public class ProtoJMSetMirroringEquitySLReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_SET_MIRRORING_EQUITY_SL_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Unset reads as JM_SET_MIRRORING_EQUITY_SL_REQ; field 1 goes out only after an
            // assignment.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_SET_MIRRORING_EQUITY_SL_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// Under the scale stated in the summary, with 2 digits a value of 150000 means 1500.00; a
        /// value of 0 is still written because the field is required.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"accountSlEquityThreshold")]
        public long AccountSlEquityThreshold { get; set; }

        [ProtoMember(5, Name = @"newWay")]
        public bool NewWay
        {
            // Unset reads false, the same as an explicit false; only ShouldSerializeNewWay tells
            // the two apart.
            get => __pbn__NewWay.GetValueOrDefault();
            set => __pbn__NewWay = value;
        }
        /// <summary>
        /// A null backing field means unset; ResetNewWay restores that state, and field 5 is then
        /// left out.
        /// </summary>
        public bool ShouldSerializeNewWay() => __pbn__NewWay != null;
        public void ResetNewWay() => __pbn__NewWay = null;
        private bool? __pbn__NewWay;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Only NewWay is passed with its set flag, because it is the only optional field
            // logged.
            builder.Property(PlantId, nameof(PlantId))
                .Property(TraderLogin, nameof(TraderLogin))
                .Property(AccountSlEquityThreshold, nameof(AccountSlEquityThreshold))
                .Property(NewWay, ShouldSerializeNewWay(), nameof(NewWay));
        }
    }
}

/*
 * Asks for trader statistics for one login on one plant over a time window; the reply is
 * ProtoJMTraderStatisticsRes. PayloadType falls back to JM_TRADER_STATISTICS_REQ when unset. The
 * four data fields are required, so they are always written.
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
    /// Request for the statistics of a copy account between two dates (Unix milliseconds).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("FromDate:{FromDate};PlantId:{PlantId};ToDate:{ToDate};TraderLogin:{TraderLogin}")]
    public class ProtoJMTraderStatisticsReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps fields this contract does not declare, so they survive being read and written
        /// again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_TRADER_STATISTICS_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset PayloadType reads as this message's own type, so a receiver sees the right
            // type even when the sender never assigned one.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_TRADER_STATISTICS_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// protobuf-net calls this to decide whether to write payloadType; it is true only after an
        /// explicit set, and ResetPayloadType makes it false again.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        /// <summary>
        /// Both ends are in milliseconds; a one-day window has ToDate minus FromDate equal to
        /// 86,400,000.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"fromDate")]
        public long FromDate { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"toDate")]
        public long ToDate { get; set; }

        /// <summary>
        /// Exposes the enum as a raw uint for code that dispatches through IHasPayloadType without
        /// knowing ProtoCHPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(PlantId, nameof(PlantId))
                .Property(FromDate, nameof(FromDate))
                .Property(ToDate, nameof(ToDate));
        }
    }
}

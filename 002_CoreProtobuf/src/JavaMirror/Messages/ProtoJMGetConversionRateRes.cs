/*
 * Response that holds one required double, the conversion rate, tagged with its payload type. Log
 * records only the rate.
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
    /// Response to ProtoJMGetConversionRateReq: one unit of FromAsset is Rate units of ToAsset.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Rate:{Rate}")]
    public class ProtoJMGetConversionRateRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Reads as JM_GET_CONVERSION_RATE_RES until a value is assigned, and is only written after
        /// that.
        /// </summary>
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_CONVERSION_RATE_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_CONVERSION_RATE_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Example: Rate 1.25 means 100 units of FromAsset equal 125 units of ToAsset, so
        /// converting back divides by 1.25. Because the field is required, 0 is still written.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"rate")]
        public double Rate { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Rate, nameof(Rate));
        }
    }
}

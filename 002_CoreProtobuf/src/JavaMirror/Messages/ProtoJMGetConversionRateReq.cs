/*
 * Request that names two assets and an account, all required, plus an optional Environment string.
 * The payload type and Environment both use a nullable backing field. An unset value is therefore
 * left off the wire, while its getter still returns the default. Log writes the four required
 * values directly and writes Environment together with its presence flag.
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
    /// Request for the rate that converts FromAsset into ToAsset for an account.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Environment:{Environment};FromAsset:{FromAsset};PlantId:{PlantId};ToAsset:{ToAsset};TraderLogin:{TraderLogin}")]
    public class ProtoJMGetConversionRateReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_CONVERSION_RATE_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_CONVERSION_RATE_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Order matters: the response converts FromAsset into ToAsset, so swapping the two asks
        /// for the conversion the other way.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"fromAsset")]
        public string FromAsset { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"toAsset")]
        public string ToAsset { get; set; }

        /// <summary>
        /// PlantId and TraderLogin identify the account the rate is asked for. Both are required
        /// and are written on every encode.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// While unset, the getter returns the default string. Assigning any non-null string, the
        /// default included, marks the field as set and makes it written as field 6. Assigning null
        /// clears it, just as ResetEnvironment does.
        /// </summary>
        [ProtoMember(6, Name = @"environment")]
        [DefaultValue("")]
        public string Environment
        {
            get => __pbn__Environment ?? "";
            set => __pbn__Environment = value;
        }
        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;
        private string __pbn__Environment;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(FromAsset, nameof(FromAsset))
                .Property(ToAsset, nameof(ToAsset))
                .Property(PlantId, nameof(PlantId))
                .Property(TraderLogin, nameof(TraderLogin))
                .Property(Environment, ShouldSerializeEnvironment(), nameof(Environment));
        }
    }
}

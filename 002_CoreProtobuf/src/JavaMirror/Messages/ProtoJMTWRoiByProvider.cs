/*
 * Defines one data point keyed by provider and timestamp, with no payload type of its own. It is
 * used only nested, as the list items of ProtoJMTWRoiByProviderRes. Log chains all three fields
 * into the builder.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// One time-weighted return point of a strategy provider: the provider, the time in milliseconds and the value in server percent.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMTWRoiByProvider : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        /// <summary>
        /// Held as a whole long, not a floating value; IsRequired keeps even 0 on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"providerTimeWeightedRoi")]
        public long ProviderTimeWeightedRoi { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // Each Property call returns the builder, which lets the three fields be chained.
            builder.Property(StrategyProviderId, nameof(StrategyProviderId))
                .Property(Timestamp, nameof(Timestamp))
                .Property(ProviderTimeWeightedRoi, nameof(ProviderTimeWeightedRoi));
        }
    }
}

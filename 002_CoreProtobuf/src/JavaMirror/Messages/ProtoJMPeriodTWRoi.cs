/*
 * Pairs a time frame with an ROI value stored as a long. Both fields are marked required, and the
 * public Log method writes both.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    using global::ProtoBuf;
    using Core.Protobuf.Common;

    [ProtoContract()]
    public class ProtoJMPeriodTWRoi : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = "timeFrameRoi")]
        public ProtoTimeFrameRoi TimeFrameRoi { get; set; }

        /// <summary>
        /// The field is required, so the default 0 is still written.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "roi")]
        public long Roi { get; set; }

        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger.Property(Roi, nameof(Roi)).Property(TimeFrameRoi, nameof(TimeFrameRoi));
        }
    }
}

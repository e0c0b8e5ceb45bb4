/*
 * Pairs a broker name with an isolation type, both marked required, in a protobuf-net message that
 * has no payload type and logs both fields.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};IsolationType:{IsolationType}")]
    public class ProtoJMBrokerNameStatus : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        /// <summary>
        /// This enum field has no initializer, so a new instance holds the enum's value 0. That
        /// value is still written because the field is required.
        /// </summary>
        [ProtoMember(2, Name = "isolationType", IsRequired = true)]
        public ProtoJMIsolationType IsolationType { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(BrokerName, nameof(BrokerName)).Property(IsolationType, nameof(IsolationType));
        }
    }
}

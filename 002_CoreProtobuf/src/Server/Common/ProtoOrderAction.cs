/*
 * Records one action taken on an order as a protobuf-net message. The order id and a timestamp are
 * required and always written, and Action is an optional text. Log sends the timestamp through
 * TimestampProperty and passes the text with its presence flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    [DebuggerDisplay("Action:{Action};OrderId:{OrderId};Timestamp:{Timestamp}")]
    public class ProtoOrderAction : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"orderId")]
        public long OrderId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(3, Name = @"action")]
        [DefaultValue("")]
        public string Action
        {
            // An unset value reads as empty. Assigning null returns it to unset, so
            // ShouldSerializeAction then returns false and nothing is written.
            get => __pbn__Action ?? "";
            set => __pbn__Action = value;
        }
        public bool ShouldSerializeAction() => __pbn__Action != null;
        public void ResetAction() => __pbn__Action = null;
        private string __pbn__Action;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(OrderId, nameof(OrderId))
                .TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(Action, ShouldSerializeAction(), nameof(Action));
        }
    }
}

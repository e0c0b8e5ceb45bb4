/*
 * Event message pairing an update action with the affected copying account. The payload tag
 * defaults to the follower-event constant and is exposed as a uint through IHasPayloadType. Log
 * writes the action, then the nested follower.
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
    /// A copying account of the user was added, removed or changed.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Action:{Action};LightFollower:{LightFollower}")]
    public class ProtoJMFollowerEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps wire fields not declared here, so a read-then-write keeps them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_FOLLOWER_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_FOLLOWER_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        /// <summary>
        /// Null means unset: the getter returns the follower-event constant and nothing is written.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"action")]
        public ProtoCHStrategyFollowerUpdateAction Action { get; set; }

        /// <summary>
        /// A nested ProtoJMFollower, written as a length-delimited sub-message. Its own optional
        /// fields keep their set or unset state across the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"lightFollower")]
        public ProtoJMFollower LightFollower { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The nested follower also implements ILoggableProtoObject and has its own Log for its
            // fields.
            builder.Property(Action, nameof(Action))
                .Property(LightFollower, nameof(LightFollower));
        }
    }
}

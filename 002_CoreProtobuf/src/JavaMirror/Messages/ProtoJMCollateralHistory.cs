/*
 * Records one collateral history entry: a required creation timestamp, required limit and
 * collateral deltas in fields 2 and 3, and an optional comment. The comment reads as an empty
 * string when unset and is written only once assigned. Logging passes the comment's presence flag
 * and formats the creation timestamp through TimestampProperty.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    using System.ComponentModel;
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract()]
    [DebuggerDisplay("Comment:{Comment};CreateTimestamp:{CreateTimestamp};DeltaCollateralInUsd:{DeltaCollateralInUsd};DeltaLimitInUsd:{DeltaLimitInUsd}")]
    public class ProtoJMCollateralHistory : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = "createTimestamp")]
        public long CreateTimestamp { get; set; }

        /// <summary>
        /// Both deltas are plain longs with no conversion in this class. Because they are required,
        /// they are always written, even when 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "deltaLimitInUsd")]
        public long DeltaLimitInUsd { get; set; }

        [ProtoMember(3, IsRequired = true, Name = "deltaCollateralInUsd")]
        public long DeltaCollateralInUsd { get; set; }

        /// <summary>
        /// Null marks the comment as absent, and the getter hides this by returning "".
        /// </summary>
        private string __pbn__Comment;
        [ProtoMember(4, Name = @"comment")]
        [DefaultValue("")]
        public string Comment
        {
            get => __pbn__Comment ?? "";
            set => __pbn__Comment = value;
        }
        public bool ShouldSerializeComment() => __pbn__Comment != null;
        public void ResetComment() => __pbn__Comment = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
               .Property(Comment, ShouldSerializeComment(), nameof(Comment))
               .TimestampProperty(CreateTimestamp, nameof(CreateTimestamp))
               .Property(DeltaCollateralInUsd, nameof(DeltaCollateralInUsd))
               .Property(DeltaLimitInUsd, nameof(DeltaLimitInUsd))
                ;
        }
    }
}

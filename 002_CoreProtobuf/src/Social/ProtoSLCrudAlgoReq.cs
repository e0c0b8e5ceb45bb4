/*
 * Request message in which Operation picks the CRUD action, and the same message carries the
 * description, the file bytes and the metadata string that action needs. The optional fields track
 * presence as elsewhere. The file is raw bytes that stay null until set, and Log records the file
 * only by its length.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// Creates, updates or deletes an algorithm of the user: its description, its file and the
    /// file's metadata (JSON).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AlgoFile:{AlgoFile};AlgoInfo:{AlgoInfo};Metadata:{Metadata};Operation:{Operation}")]
    public class ProtoSLCrudAlgoReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_CRUD_ALGO_REQ)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_CRUD_ALGO_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so protobuf-net writes it even when it holds the enum's zero value. With no
        /// presence tracking, an unassigned request sends that zero value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"operation")]
        public ProtoSLCrudOperation Operation { get; set; }

        [ProtoMember(3, Name = @"algoInfo")]
        public ProtoSLUpdatableAlgoInfo AlgoInfo { get; set; }

        [ProtoMember(4, Name = @"algoFile")]
        public byte[] AlgoFile
        {
            // There is no fallback: unlike the string fields, an unset file reads as null, so
            // readers must check it before using Length.
            get => __pbn__AlgoFile;
            set => __pbn__AlgoFile = value;
        }
        public bool ShouldSerializeAlgoFile() => __pbn__AlgoFile != null;
        public void ResetAlgoFile() => __pbn__AlgoFile = null;
        private byte[] __pbn__AlgoFile;

        [ProtoMember(5, Name = @"metadata")]
        [DefaultValue("")]
        public string Metadata
        {
            get => __pbn__Metadata ?? "";
            set => __pbn__Metadata = value;
        }
        public bool ShouldSerializeMetadata() => __pbn__Metadata != null;
        public void ResetMetadata() => __pbn__Metadata = null;
        private string __pbn__Metadata;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Only the file's length is logged, never its bytes. For a 2048-byte file the entry is
            // AlgoFileLength = 2048, and an unset file logs 0 with a false presence flag.
            builder.Property(Operation, nameof(Operation))
                .Property(AlgoInfo, nameof(AlgoInfo))
                .Property(AlgoFile?.Length ?? 0, ShouldSerializeAlgoFile(), nameof(AlgoFile) + "Length")
                .Property(Metadata, ShouldSerializeMetadata(), nameof(Metadata));
        }
    }
}

/*
 * A protobuf-net request carrying a payload type code and the required workspace id.
 * IHasPayloadType exposes the code as a uint, and Log passes only the workspace to the builder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.DataStore
{
    /// <summary>
    /// Deletes a chart workspace of the user by id.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Workspace:{Workspace}")]
    public class ProtoUPSv1WorkspaceDeleteReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoDSPayloadType.PROTO_UPS_V1_WORKSPACE_DELETE_REQ)]
        public ProtoDSPayloadType PayloadType
        {
            // An unset payload type still reads as PROTO_UPS_V1_WORKSPACE_DELETE_REQ, so a decoded
            // message without tag 1 reports the right type.
            get => __pbn__PayloadType ?? ProtoDSPayloadType.PROTO_UPS_V1_WORKSPACE_DELETE_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// protobuf-net writes tag 1 only after an explicit assignment, even one to the default
        /// value; ResetPayloadType makes it unassigned again.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoDSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"workspace")]
        public string Workspace { get; set; }

        /// <summary>
        /// Casts the enum to its numeric value for code that sees messages only through
        /// IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Workspace, nameof(Workspace));
        }
    }
}

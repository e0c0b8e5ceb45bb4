using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// An algorithm as the social server lists it: its description plus the nickname and user id
    /// of its author.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AlgoInfo:{AlgoInfo};NickName:{NickName};UserId:{UserId}")]
    public class ProtoSLAlgoInfo : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"algoInfo")]
        public ProtoSLUpdatableAlgoInfo AlgoInfo { get; set; }

        [ProtoMember(2, Name = @"nickName")]
        public string NickName { get; set; }

        [ProtoMember(3, Name = @"userId")]
        public long UserId { get; set; }

        // The metadata (JSON) of the algorithm's file, as its author sent it with ProtoSLCrudAlgoReq; a web plugin's
        // gives its placements and pages (PluginMetaDataParser). Added here: the plugin list reads it.
        [ProtoMember(4, Name = @"metadata")]
        public string Metadata { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(AlgoInfo, nameof(AlgoInfo))
                .Property(NickName, nameof(NickName))
                .Property(UserId, nameof(UserId));
        }
    }
}

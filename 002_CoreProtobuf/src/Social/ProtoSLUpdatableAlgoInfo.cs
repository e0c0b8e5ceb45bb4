using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// The editable description of an algorithm (bot, indicator or plugin) on the social server:
    /// sent when creating or updating one, and nested in ProtoSLAlgoInfo when listing them.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AlgorithmId:{AlgorithmId};Type:{Type};LocalTitle:{LocalTitle}")]
    public class ProtoSLUpdatableAlgoInfo : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// 0 when asking the server to create a new algorithm.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"algorithmId")]
        public long AlgorithmId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"type")]
        public ProtoSLAlgoType Type { get; set; }

        [ProtoMember(3, Name = @"localTitle")]
        public string LocalTitle { get; set; }

        [ProtoMember(4, Name = @"productTitle")]
        public string ProductTitle { get; set; }

        [ProtoMember(5, Name = @"description")]
        public string Description { get; set; }

        [ProtoMember(6, Name = @"pictureUrl")]
        public string PictureUrl { get; set; }

        [ProtoMember(7, Name = @"hashSum")]
        public string HashSum { get; set; }

        [ProtoMember(8, Name = @"withSourceCode")]
        public bool WithSourceCode { get; set; }

        [ProtoMember(9, Name = @"protectedForUser")]
        public bool ProtectedForUser { get; set; }

        /// <summary>
        /// Whether traders invited by the owner may get the algorithm.
        /// </summary>
        [ProtoMember(10, Name = @"availableForInvitees")]
        public bool AvailableForInvitees { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(AlgorithmId, nameof(AlgorithmId))
                .Property(Type, nameof(Type))
                .Property(LocalTitle, nameof(LocalTitle))
                .Property(ProductTitle, nameof(ProductTitle))
                .Property(HashSum, nameof(HashSum))
                .Property(WithSourceCode, nameof(WithSourceCode))
                .Property(ProtectedForUser, nameof(ProtectedForUser))
                .Property(AvailableForInvitees, nameof(AvailableForInvitees));
        }
    }
}

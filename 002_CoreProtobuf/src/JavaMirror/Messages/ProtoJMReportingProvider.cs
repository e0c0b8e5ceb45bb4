/*
 * Identifies one provider for reporting as a protobuf-net message of four required fields. It logs
 * them alphabetically through an IProtoLogBuilder and keeps unrecognised wire fields for the next
 * write.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    [DebuggerDisplay("IsFromManagerEnvironment:{IsFromManagerEnvironment};ProviderId:{ProviderId};ProviderName:{ProviderName};TraderLogin:{TraderLogin}")]
    public class ProtoJMReportingProvider : IExtensible, ILoggableProtoObject
    {
        [ProtoMember(1, Name = @"providerId", IsRequired = true)]
        public long ProviderId { get; set; }
        [ProtoMember(2, Name = @"traderLogin", IsRequired = true)]
        public long TraderLogin { get; set; }
        /// <summary>
        /// ProviderName is required but has no fallback, so it stays null until it is assigned.
        /// </summary>
        [ProtoMember(3, Name = @"providerName", IsRequired = true)]
        public string ProviderName { get; set; }
        /// <summary>
        /// Tag 4 is not used in this class, so this flag sits under tag 5 and must keep that number
        /// to match existing data.
        /// </summary>
        [ProtoMember(5, Name = @"isFromManagerEnvironment", IsRequired = true)]
        public bool IsFromManagerEnvironment { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        private IExtension __pbn__extensionData;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.Property(IsFromManagerEnvironment, nameof(IsFromManagerEnvironment))
                    .Property(ProviderId, nameof(ProviderId))
                    .Property(ProviderName, nameof(ProviderName))
                    .Property(TraderLogin, nameof(TraderLogin));
    }
}

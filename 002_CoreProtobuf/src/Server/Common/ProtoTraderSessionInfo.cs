/*
 * Holds one trader session record: its id, creation time and account login, which are all
 * required, plus an optional application type and IP address. The optional strings keep null
 * backing fields, so an unset value reads as an empty string and is not written. Log reports the
 * creation time through the timestamp formatter and the optional strings with their presence
 * flags.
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
    [DebuggerDisplay("ApplicationType:{ApplicationType};CreateTimestamp:{CreateTimestamp};Id:{Id};IpAddress:{IpAddress};Login:{Login}")]
    public class ProtoTraderSessionInfo : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        /// <summary>
        /// This field is required, so it is written even when it is 0. Its unit is not fixed here,
        /// and Log hands it to TimestampProperty rather than the plain Property.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"createTimestamp")]
        public long CreateTimestamp { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        [ProtoMember(4, Name = @"applicationType")]
        [DefaultValue("")]
        public string ApplicationType
        {
            get => __pbn__ApplicationType ?? "";
            set => __pbn__ApplicationType = value;
        }
        public bool ShouldSerializeApplicationType() => __pbn__ApplicationType != null;
        public void ResetApplicationType() => __pbn__ApplicationType = null;
        private string __pbn__ApplicationType;

        [ProtoMember(5, Name = @"ipAddress")]
        [DefaultValue("")]
        public string IpAddress
        {
            // An empty string comes back both when nothing was sent and when an empty value was
            // set. Only ShouldSerializeIpAddress tells the two apart.
            get => __pbn__IpAddress ?? "";
            set => __pbn__IpAddress = value;
        }
        public bool ShouldSerializeIpAddress() => __pbn__IpAddress != null;
        public void ResetIpAddress() => __pbn__IpAddress = null;
        private string __pbn__IpAddress;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Id, nameof(Id))
                .TimestampProperty(CreateTimestamp, nameof(CreateTimestamp))
                .Property(Login, nameof(Login))
                .Property(ApplicationType, ShouldSerializeApplicationType(), nameof(ApplicationType))
                .Property(IpAddress, ShouldSerializeIpAddress(), nameof(IpAddress));
        }
    }
}

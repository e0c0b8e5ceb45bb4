/*
 * A protobuf-net record that carries a required UserId, an optional Nickname and an optional
 * RegistrationTimestamp. Unlike the other messages here it has no payload type field. The optional
 * fields track presence in nullable backing fields, and Log forwards that presence to the log
 * builder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("Nickname:{Nickname};RegistrationTimestamp:{RegistrationTimestamp};UserId:{UserId}")]
    public class ProtoCHIbCtidReferral : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Holds undeclared incoming fields; the store is created only when createIfMissing is
        /// true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// This field has no presence flag, so an unassigned UserId reads as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"userId")]
        public long UserId { get; set; }

        [ProtoMember(2, Name = @"nickname")]
        [DefaultValue("")]
        public string Nickname
        {
            // The getter never returns null. Unset reads as "" and is not serialized, while an
            // explicit "" is written.
            get => __pbn__Nickname ?? "";
            set => __pbn__Nickname = value;
        }
        public bool ShouldSerializeNickname() => __pbn__Nickname != null;
        public void ResetNickname() => __pbn__Nickname = null;
        private string __pbn__Nickname;

        [ProtoMember(3, Name = @"registrationTimestamp")]
        public long RegistrationTimestamp
        {
            // GetValueOrDefault turns an unset field into 0, so only
            // ShouldSerializeRegistrationTimestamp can distinguish an absent value from an
            // assigned 0.
            get => __pbn__RegistrationTimestamp.GetValueOrDefault();
            set => __pbn__RegistrationTimestamp = value;
        }
        public bool ShouldSerializeRegistrationTimestamp() => __pbn__RegistrationTimestamp != null;
        public void ResetRegistrationTimestamp() => __pbn__RegistrationTimestamp = null;
        private long? __pbn__RegistrationTimestamp;

        public void Log(IProtoLogBuilder builder)
        {
            // The builder gets each optional value together with its ShouldSerialize flag, because
            // the getters alone return "" or 0 for both absent and explicitly empty fields. UserId
            // is passed without a flag because it has no presence tracking.
            builder.Property(UserId, nameof(UserId))
                .Property(Nickname, ShouldSerializeNickname(), nameof(Nickname))
                .TimestampProperty(RegistrationTimestamp, ShouldSerializeRegistrationTimestamp(), nameof(RegistrationTimestamp));
        }
    }
}

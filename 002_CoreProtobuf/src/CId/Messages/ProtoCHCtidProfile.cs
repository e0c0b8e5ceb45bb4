using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// The profile of a cTrader ID user, with the token that signs the user in.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AuthToken:{AuthToken};Email:{Email};Nickname:{Nickname};UserId:{UserId}")]
    public class ProtoCHCtidProfile : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"userId")]
        public long UserId { get; set; }

        [ProtoMember(2, Name = @"nickname")]
        [DefaultValue("")]
        public string Nickname
        {
            get => __pbn__Nickname ?? "";
            set => __pbn__Nickname = value;
        }
        public bool ShouldSerializeNickname() => __pbn__Nickname != null;
        public void ResetNickname() => __pbn__Nickname = null;
        private string __pbn__Nickname;

        [ProtoMember(3, Name = @"email")]
        [DefaultValue("")]
        public string Email
        {
            get => __pbn__Email ?? "";
            set => __pbn__Email = value;
        }
        public bool ShouldSerializeEmail() => __pbn__Email != null;
        public void ResetEmail() => __pbn__Email = null;
        private string __pbn__Email;

        [ProtoMember(4, Name = @"authToken")]
        [DefaultValue("")]
        public string AuthToken
        {
            get => __pbn__AuthToken ?? "";
            set => __pbn__AuthToken = value;
        }
        public bool ShouldSerializeAuthToken() => __pbn__AuthToken != null;
        public void ResetAuthToken() => __pbn__AuthToken = null;
        private string __pbn__AuthToken;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(UserId, nameof(UserId))
                .Property(Nickname, ShouldSerializeNickname(), nameof(Nickname))
                .Property(Email, ShouldSerializeEmail(), nameof(Email))
                .SecureProperty(AuthToken, ShouldSerializeAuthToken(), nameof(AuthToken));
        }
    }
}

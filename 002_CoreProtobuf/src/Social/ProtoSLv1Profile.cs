/*
 * Gives the same wire shape as the non-v1 profile class: field 1 is a required long id, and fields
 * 2 and 3 are optional strings. Their getters never return null and yield "" when unset, while
 * ShouldSerialize* reports whether a value was assigned, so only assigned strings are serialized;
 * Reset* returns a field to unset. Log always records the id and records the strings together with
 * those flags.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    [ProtoContract()]
    [DebuggerDisplay("Description:{Description};Nickname:{Nickname};ProfileId:{ProfileId}")]
    public class ProtoSLv1Profile : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"profileId")]
        public long ProfileId { get; set; }

        [ProtoMember(2, Name = @"nickname")]
        [DefaultValue("")]
        public string Nickname
        {
            get => __pbn__Nickname ?? "";
            set => __pbn__Nickname = value;
        }
        /// <summary>
        /// Setting Nickname to "" still counts as set; only ResetNickname or assigning null clears
        /// it.
        /// </summary>
        public bool ShouldSerializeNickname() => __pbn__Nickname != null;
        public void ResetNickname() => __pbn__Nickname = null;
        private string __pbn__Nickname;

        [ProtoMember(3, Name = @"description")]
        [DefaultValue("")]
        public string Description
        {
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;
        private string __pbn__Description;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(ProfileId, nameof(ProfileId))
                .Property(Nickname, ShouldSerializeNickname(), nameof(Nickname))
                .Property(Description, ShouldSerializeDescription(), nameof(Description));
        }
    }
}

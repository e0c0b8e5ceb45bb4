/*
 * Message with a payload type, an optional preferred language and an optional time shift.
 * PayloadType uses the nullable-backing pattern with CID_CHANGE_CTID_PROFILE_REQ as its fallback,
 * but the two later fields are plain auto-properties whose null already means absent.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCIDChangeCtidProfileReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_CHANGE_CTID_PROFILE_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_CHANGE_CTID_PROFILE_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// There is no empty-string fallback here, unlike other optional string fields in these
        /// messages, so an unset language reads as null.
        /// </summary>
        [ProtoMember(2, Name = @"preferredLanguage")]
        public string PreferredLanguage { get; set; }

        /// <summary>The user's time offset from UTC in milliseconds; not sent when null.</summary>
        [ProtoMember(3, Name = @"timezoneShift")]
        public long? TimezoneShift { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}

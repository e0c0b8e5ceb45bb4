/*
 * Defines a protobuf-net response message that carries an optional ribbon string for the in-app
 * ribbon request. The ribbon and payload type are stored in nullable backing fields, so the
 * serializer writes each only when it was assigned, and the logging hook reports whether the
 * ribbon was present.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("PayloadType:{PayloadType};Ribbon:{Ribbon}")]
    public class ProtoCIDGetInAppRibbonRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_IN_APP_RIBBON_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset field 1 reads as the ribbon response constant.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_IN_APP_RIBBON_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            // After a reset, field 1 is omitted on the next write, but the getter still reports
            // the default type.
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"ribbon")]
        [DefaultValue("")]
        public string Ribbon
        {
            // A missing ribbon reads as "", the same as an empty one; ShouldSerializeRibbon tells
            // the two apart.
            get => __pbn__Ribbon ?? "";
            set => __pbn__Ribbon = value;
        }
        
        public bool ShouldSerializeRibbon()
        {
            // True for any explicit assignment, so an empty ribbon that was set is still written.
            return __pbn__Ribbon != null;
        }

        public void ResetRibbon()
        {
            __pbn__Ribbon = null;
        }

        private string __pbn__Ribbon;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The presence flag is logged with the value so that an absent ribbon is
            // distinguishable from an empty one.
            builder
                .Property(this.Ribbon, this.ShouldSerializeRibbon(), nameof (Ribbon));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Stores unknown wire fields for round-tripping.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}

/*
 * Defines a protobuf-net response message listing brokers as two repeated fields: a string list
 * marked Obsolete and a list of ProtoCIDBrokerInfo entries. Both lists are created empty with the
 * object and exposed without setters, so callers add items to them instead of replacing them. The
 * logging hook writes both lists, BrokerInfo first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("BrokerInfo:{BrokerInfo};BrokerName:{BrokerName};PayloadType:{PayloadType}")]
    public class ProtoCIDGetBrokerNamesRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_BROKER_NAMES_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An absent field 1 reads as the broker-names response constant.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_BROKER_NAMES_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Each list is logged through ListProperty, so an empty list is still passed to the
            // builder rather than skipped.
            builder
                .ListProperty(this.BrokerInfo, nameof (BrokerInfo))
                .ListProperty(this.BrokerName, nameof (BrokerName));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        /// <summary>
        /// Repeated field 2 is marked Obsolete in C# but is still part of the contract, so it is
        /// read, written and logged next to BrokerInfo.
        /// </summary>
        [ProtoMember(2, Name = @"brokerName")]
        [Obsolete] public List<string> BrokerName { get; } = new List<string>();

        /// <summary>
        /// Getter-only and initialised to an empty list, so deserialization adds entries to this
        /// instance and the list is never null.
        /// </summary>
        [ProtoMember(3, Name = @"brokerInfo")]
        public List<ProtoCIDBrokerInfo> BrokerInfo { get; } = new List<ProtoCIDBrokerInfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Unknown fields end up here and are kept for re-serialization.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}

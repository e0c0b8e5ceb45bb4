/*
 * Describes one partner rank for serialization and logging. Only Id is required. Each other field
 * keeps a nullable backing value, so the type can tell a field that was not sent from a sent zero
 * or empty string, and the ShouldSerialize methods use this to leave absent fields off the wire.
 * Log passes those presence flags along with the values.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A partner rank: the volume that reaches it and how commissions are split at that rank.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerPercentage:{BrokerPercentage};Id:{Id};Name:{Name};ParentPartnerPercentage:{ParentPartnerPercentage};Volume:{Volume}")]
    public class ProtoTraderRank : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public int Id { get; set; }

        [ProtoMember(2, Name = @"name")]
        [DefaultValue("")]
        public string Name
        {
            // A null backing value reads as an empty string, so callers never get null here. Use
            // ShouldSerializeName to learn whether a name was set.
            get => __pbn__Name ?? "";
            set => __pbn__Name = value;
        }
        public bool ShouldSerializeName() => __pbn__Name != null;
        /// <summary>
        /// ResetName returns the field to unset, which drops it from the next serialization.
        /// </summary>
        public void ResetName() => __pbn__Name = null;
        private string __pbn__Name;

        [ProtoMember(3, Name = @"parentPartnerPercentage")]
        public int ParentPartnerPercentage
        {
            // An absent percentage reads as 0, the same as a sent 0.
            // ShouldSerializeParentPartnerPercentage tells the two apart.
            get => __pbn__ParentPartnerPercentage.GetValueOrDefault();
            set => __pbn__ParentPartnerPercentage = value;
        }
        public bool ShouldSerializeParentPartnerPercentage() => __pbn__ParentPartnerPercentage != null;
        public void ResetParentPartnerPercentage() => __pbn__ParentPartnerPercentage = null;
        private int? __pbn__ParentPartnerPercentage;

        [ProtoMember(4, Name = @"brokerPercentage")]
        public int BrokerPercentage
        {
            get => __pbn__BrokerPercentage.GetValueOrDefault();
            set => __pbn__BrokerPercentage = value;
        }
        public bool ShouldSerializeBrokerPercentage() => __pbn__BrokerPercentage != null;
        public void ResetBrokerPercentage() => __pbn__BrokerPercentage = null;
        private int? __pbn__BrokerPercentage;

        /// <summary>
        /// Monthly volume in USD cents needed for the rank.
        /// </summary>
        [ProtoMember(5, Name = @"volume")]
        public long Volume
        {
            // Example: a threshold of 5,000,000 cents is 50,000 USD. An absent volume reads as 0.
            get => __pbn__Volume.GetValueOrDefault();
            set => __pbn__Volume = value;
        }
        public bool ShouldSerializeVolume() => __pbn__Volume != null;
        public void ResetVolume() => __pbn__Volume = null;
        private long? __pbn__Volume;

        public void Log(IProtoLogBuilder builder)
        {
            // Id is logged without a presence flag because it is required and always written.
            builder.Property(Id, nameof(Id))
                .Property(Name, ShouldSerializeName(), nameof(Name))
                .Property(ParentPartnerPercentage, ShouldSerializeParentPartnerPercentage(), nameof(ParentPartnerPercentage))
                .Property(BrokerPercentage, ShouldSerializeBrokerPercentage(), nameof(BrokerPercentage))
                .Property(Volume, ShouldSerializeVolume(), nameof(Volume));
        }
    }
}

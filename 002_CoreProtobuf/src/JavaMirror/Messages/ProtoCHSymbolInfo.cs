/*
 * Symbol name, digits and pip position are plain required properties. The four optional fields
 * each keep a nullable backing field, so "not sent" stays apart from a sent default. Log passes
 * each optional field's ShouldSerialize flag to the builder, so a field that was not sent is
 * marked as absent, not logged as its default.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// The symbol of a copied position or deal, as the copy service describes it.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AssetClassDefaultLots:{AssetClassDefaultLots};BaseAssetName:{BaseAssetName};BaseAssetType:{BaseAssetType};Description:{Description};Digits:{Digits};PipPosition:{PipPosition};SymbolName:{SymbolName}")]
    public class ProtoCHSymbolInfo : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// protobuf-net keeps here the fields read from the wire that this class does not declare.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolName")]
        public string SymbolName { get; set; }

        [ProtoMember(2, Name = @"description")]
        [DefaultValue("")]
        public string Description
        {
            // A description that was never sent reads as "", so callers never get null;
            // ShouldSerializeDescription tells the two cases apart.
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        /// <summary>
        /// protobuf-net calls this to decide whether to write field 2; an explicitly set "" is
        /// still written.
        /// </summary>
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;
        private string __pbn__Description;

        /// <summary>
        /// IsRequired makes protobuf-net write Digits even when it is 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"digits")]
        public int Digits { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"pipPosition")]
        public int PipPosition { get; set; }

        [ProtoMember(5, Name = @"baseAssetName")]
        [DefaultValue("")]
        public string BaseAssetName
        {
            get => __pbn__BaseAssetName ?? "";
            set => __pbn__BaseAssetName = value;
        }
        public bool ShouldSerializeBaseAssetName() => __pbn__BaseAssetName != null;
        public void ResetBaseAssetName() => __pbn__BaseAssetName = null;
        private string __pbn__BaseAssetName;

        [ProtoMember(6, Name = @"baseAssetType")]
        public ProtoCHAssetType BaseAssetType
        {
            // An absent asset type reads as Currency (0), so check ShouldSerializeBaseAssetType
            // before treating the type as real.
            get => __pbn__BaseAssetType.GetValueOrDefault();
            set => __pbn__BaseAssetType = value;
        }
        public bool ShouldSerializeBaseAssetType() => __pbn__BaseAssetType != null;
        public void ResetBaseAssetType() => __pbn__BaseAssetType = null;
        private ProtoCHAssetType? __pbn__BaseAssetType;

        [ProtoMember(7, Name = @"assetClassDefaultLots")]
        public bool AssetClassDefaultLots
        {
            // An absent flag reads as false, the same as a sent false.
            get => __pbn__AssetClassDefaultLots.GetValueOrDefault();
            set => __pbn__AssetClassDefaultLots = value;
        }
        public bool ShouldSerializeAssetClassDefaultLots() => __pbn__AssetClassDefaultLots != null;
        public void ResetAssetClassDefaultLots() => __pbn__AssetClassDefaultLots = null;
        private bool? __pbn__AssetClassDefaultLots;

        public void Log(IProtoLogBuilder builder)
        {
            // Required fields are logged unconditionally, while optional ones carry their flag.
            builder.Property(SymbolName, nameof(SymbolName))
                .Property(Description, ShouldSerializeDescription(), nameof(Description))
                .Property(Digits, nameof(Digits))
                .Property(PipPosition, nameof(PipPosition))
                .Property(BaseAssetName, ShouldSerializeBaseAssetName(), nameof(BaseAssetName))
                .Property(BaseAssetType, ShouldSerializeBaseAssetType(), nameof(BaseAssetType))
                .Property(AssetClassDefaultLots, ShouldSerializeAssetClassDefaultLots(), nameof(AssetClassDefaultLots));
        }
    }
}

/*
 * A protobuf-net message describing one asset. AssetId and Name are required and always written,
 * while DisplayName, Digits and AssetType are optional, each kept in a nullable backing field and
 * written only once set. Log passes each optional field together with its set state.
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
    /// An asset (currency, metal, index unit) that symbols quote.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AssetId:{AssetId};AssetType:{AssetType};Digits:{Digits};DisplayName:{DisplayName};Name:{Name}")]
    public class ProtoAsset : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"assetId")]
        public long AssetId { get; set; }

        /// <summary>
        /// Required, unlike DisplayName, so this is the only name always on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(3, Name = @"displayName")]
        [DefaultValue("")]
        public string DisplayName
        {
            // Null reads as an empty string, so the getter never returns null.
            get => __pbn__DisplayName ?? "";
            set => __pbn__DisplayName = value;
        }
        public bool ShouldSerializeDisplayName() => __pbn__DisplayName != null;
        public void ResetDisplayName() => __pbn__DisplayName = null;
        private string __pbn__DisplayName;

        [ProtoMember(4, Name = @"digits")]
        public int Digits
        {
            // Unset reads 0, the same as Digits = 0 through the getter; ShouldSerializeDigits
            // tells the two apart.
            get => __pbn__Digits.GetValueOrDefault();
            set => __pbn__Digits = value;
        }
        public bool ShouldSerializeDigits() => __pbn__Digits != null;
        public void ResetDigits() => __pbn__Digits = null;
        private int? __pbn__Digits;

        /// <summary>
        /// Its type comes from the JavaMirror namespace; when unset the getter returns
        /// default(ProtoCHAssetType), the enum value 0.
        /// </summary>
        [ProtoMember(5, Name = @"assetType")]
        public Core.Protobuf.JavaMirror.Messages.ProtoCHAssetType AssetType
        {
            get => __pbn__AssetType.GetValueOrDefault();
            set => __pbn__AssetType = value;
        }
        public bool ShouldSerializeAssetType() => __pbn__AssetType != null;
        public void ResetAssetType() => __pbn__AssetType = null;
        private Core.Protobuf.JavaMirror.Messages.ProtoCHAssetType? __pbn__AssetType;

        public void Log(IProtoLogBuilder builder)
        {
            // The two required fields go without a set flag; the three optional ones carry theirs.
            builder.Property(AssetId, nameof(AssetId))
                .Property(Name, nameof(Name))
                .Property(DisplayName, ShouldSerializeDisplayName(), nameof(DisplayName))
                .Property(Digits, ShouldSerializeDigits(), nameof(Digits))
                .Property(AssetType, ShouldSerializeAssetType(), nameof(AssetType));
        }
    }
}

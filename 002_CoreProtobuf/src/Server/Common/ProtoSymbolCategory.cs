/*
 * Describes one symbol category as a protobuf-net contract. The id, the owning asset class id and
 * the name are required and always written. The sorting number is optional and kept in a nullable
 * field, so an unset value can be told from zero. Log reports every field and passes whether
 * SortingNumber was set.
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
    /// A group of symbols within an asset class, such as Majors within Forex.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AssetClassId:{AssetClassId};Id:{Id};Name:{Name};SortingNumber:{SortingNumber}")]
    public class ProtoSymbolCategory : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"assetClassId")]
        public long AssetClassId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(4, Name = @"sortingNumber")]
        public double SortingNumber
        {
            // Reads 0 when unset. Only the flag from ShouldSerializeSortingNumber tells an unset
            // number from a real 0.0, and ResetSortingNumber returns the field to unset.
            get => __pbn__SortingNumber.GetValueOrDefault();
            set => __pbn__SortingNumber = value;
        }
        public bool ShouldSerializeSortingNumber() => __pbn__SortingNumber != null;
        public void ResetSortingNumber() => __pbn__SortingNumber = null;
        private double? __pbn__SortingNumber;

        /// <summary>Whether the category's symbols offer depth of market.</summary>
        [ProtoMember(5, Name = @"isDomEnabled")]
        public bool IsDomEnabled { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // IsDomEnabled is a plain bool with no ShouldSerialize or Reset pair, so it goes to
            // the log without a set flag and an unset value can't be told from false.
            builder.Property(Id, nameof(Id))
                .Property(AssetClassId, nameof(AssetClassId))
                .Property(Name, nameof(Name))
                .Property(SortingNumber, ShouldSerializeSortingNumber(), nameof(SortingNumber))
                .Property(IsDomEnabled, nameof(IsDomEnabled));
        }
    }
}

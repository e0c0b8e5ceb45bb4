/*
 * Pairs a symbol id with a free-form settings string as a protobuf message. SymbolId is required
 * and always written, while Settings is optional and tracked by its nullable backing field.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    [DebuggerDisplay("Settings:{Settings};SymbolId:{SymbolId}")]
    public class ProtoFiltersSettingsBySymbol : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(2, Name = @"settings")]
        [DefaultValue("")]
        public string Settings
        {
            // Reads as an empty string when unset. Assigning null unsets it again, while assigning
            // an empty string still makes ShouldSerializeSettings true and writes field 2.
            get => __pbn__Settings ?? "";
            set => __pbn__Settings = value;
        }
        public bool ShouldSerializeSettings() => __pbn__Settings != null;
        public void ResetSettings() => __pbn__Settings = null;
        private string __pbn__Settings;

        public void Log(IProtoLogBuilder builder)
        {
            // Passes the presence flag so the log can tell an unset Settings from an empty one.
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Settings, ShouldSerializeSettings(), nameof(Settings));
        }
    }
}

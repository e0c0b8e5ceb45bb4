/*
 * Maps one symbol name to two optional alias strings, stored in nullable-backed fields so that an
 * alias can be absent rather than merely empty. Both getters fall back to "", and Log records the
 * name plus each alias with its presence flag.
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
    [DebuggerDisplay("AutochartistAlias:{AutochartistAlias};Name:{Name};TradingCentralAlias:{TradingCentralAlias}")]
    public class ProtoSymbolAlias : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required and without a fallback, so Name reads as null until it is assigned.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(2, Name = @"autochartistAlias")]
        [DefaultValue("")]
        public string AutochartistAlias
        {
            get => __pbn__AutochartistAlias ?? "";
            set => __pbn__AutochartistAlias = value;
        }
        /// <summary>
        /// Reports whether AutochartistAlias was assigned. The getter returns "" either way, so
        /// this is how a missing alias is told from an empty one. Setting null or calling the Reset
        /// method makes it absent.
        /// </summary>
        public bool ShouldSerializeAutochartistAlias() => __pbn__AutochartistAlias != null;
        public void ResetAutochartistAlias() => __pbn__AutochartistAlias = null;
        private string __pbn__AutochartistAlias;

        [ProtoMember(3, Name = @"tradingCentralAlias")]
        [DefaultValue("")]
        public string TradingCentralAlias
        {
            get => __pbn__TradingCentralAlias ?? "";
            set => __pbn__TradingCentralAlias = value;
        }
        /// <summary>
        /// TradingCentralAlias follows the same rule: an assigned "" is written, while null or
        /// ResetTradingCentralAlias leaves it out.
        /// </summary>
        public bool ShouldSerializeTradingCentralAlias() => __pbn__TradingCentralAlias != null;
        public void ResetTradingCentralAlias() => __pbn__TradingCentralAlias = null;
        private string __pbn__TradingCentralAlias;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Name, nameof(Name))
                .Property(AutochartistAlias, ShouldSerializeAutochartistAlias(), nameof(AutochartistAlias))
                .Property(TradingCentralAlias, ShouldSerializeTradingCentralAlias(), nameof(TradingCentralAlias));
        }
    }
}

/*
 * Defines a nested record that identifies one trading account by TraderLogin, PlantId and
 * Environment. It has no payload type and travels inside other messages such as
 * ProtoJMTWRoiByTraderReq. Log chains all three fields into the builder.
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
    /// Identifies a trading account across plants: login, plant and environment.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Environment:{Environment};PlantId:{PlantId};TraderLogin:{TraderLogin}")]
    public class ProtoJMTrader : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// Required strings; a login number is only unique together with PlantId and Environment.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"environment")]
        public string Environment { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // The Property calls return the builder, so the three fields log as one chain in field
            // order.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(PlantId, nameof(PlantId))
                .Property(Environment, nameof(Environment));
        }
    }
}

using System;
using System.Collections.Generic;
using Core.Protobuf.Common;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Maps the hub cloud storage messages (watchlists and other objects kept for a cTID): the
    /// ProtoHubCloud classes.
    /// </summary>
    public class HubCloudMessagesMapModule : IProtobufTypesMapModule
    {
        private static readonly Lazy<IReadOnlyDictionary<uint, Type>> _map = new(() =>
            PayloadTypeMapBuilder.Build(type => type.Name.StartsWith("ProtoHubCloud", StringComparison.Ordinal)));

        public Type TryGetProtoTypeFor(uint payloadType)
        {
            return PayloadTypeMapBuilder.TryGet(_map.Value, payloadType);
        }
    }
}

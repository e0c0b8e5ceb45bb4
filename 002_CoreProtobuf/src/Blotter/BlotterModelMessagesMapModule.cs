using System;
using System.Collections.Generic;
using Core.Protobuf.Common;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Maps the blotter model classes that carry a payload type of their own.
    /// </summary>
    public class BlotterModelMessagesMapModule : IProtobufTypesMapModule
    {
        private static readonly Lazy<IReadOnlyDictionary<uint, Type>> _map = new(() =>
            PayloadTypeMapBuilder.Build(type => type.Namespace == typeof(BlotterModelMessagesMapModule).Namespace
                                                && !PayloadTypeMapBuilder.IsMessageName(type)));

        public Type TryGetProtoTypeFor(uint payloadType)
        {
            return PayloadTypeMapBuilder.TryGet(_map.Value, payloadType);
        }
    }
}
